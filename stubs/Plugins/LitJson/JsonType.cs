// Stands in for LitJson (LitJson.JsonType): the kind of value a JsonData holds.
namespace LitJson
{
    internal enum JsonType
    {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }
}
