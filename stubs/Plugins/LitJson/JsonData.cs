// Stands in for LitJson (LitJson.JsonData): a JSON value read by JsonMapper.ToObject. As in LitJson: an object's
// property by name (a missing one throws KeyNotFoundException; a JSON null is a null JsonData), Keys of an object,
// and ToString: a string's text, a number's or a bool's ToString ("True"), "JsonData object" / "JsonData array".
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LitJson
{
    public class JsonData : IJsonWrapper
    {
        readonly JsonType m_Type;
        readonly object m_Value;                              // string, int, long, double or bool
        readonly Dictionary<string, JsonData> m_Object;
        readonly List<JsonData> m_Array;

        internal JsonData(JsonType type, object value)
        {
            m_Type = type;
            m_Value = value;
            if (type == JsonType.Object) m_Object = new Dictionary<string, JsonData>();
            if (type == JsonType.Array) m_Array = new List<JsonData>();
        }

        internal void Add(string name, JsonData value) { m_Object[name] = value; }
        internal void Add(JsonData value) { m_Array.Add(value); }

        public JsonData this[string prop_name]
        {
            get { return Properties[prop_name]; }
        }

        public ICollection<string> Keys
        {
            get { return Properties.Keys; }
        }

        Dictionary<string, JsonData> Properties
        {
            get
            {
                if (m_Object == null) throw new InvalidOperationException("Instance of JsonData is not a dictionary");
                return m_Object;
            }
        }

        public override string ToString()
        {
            switch (m_Type)
            {
                case JsonType.Object: return "JsonData object";
                case JsonType.Array: return "JsonData array";
                case JsonType.Double: return ((double)m_Value).ToString(CultureInfo.InvariantCulture);
                case JsonType.Boolean: return ((bool)m_Value).ToString();
                case JsonType.String:
                case JsonType.Int:
                case JsonType.Long: return Convert.ToString(m_Value, CultureInfo.InvariantCulture);
                default: return "Uninitialized JsonData";
            }
        }
    }
}
