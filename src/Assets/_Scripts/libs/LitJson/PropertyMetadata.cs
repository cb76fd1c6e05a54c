#region Header
/**
 * PropertyMetadata.cs
 *   Stores information about properties and fields.
 **/
#endregion


using System;
using System.Reflection;


namespace LitJson
{
    internal struct PropertyMetadata
    {
        public System.Reflection.MemberInfo Info;
        /// <summary>
        /// Says whether Info describes a field rather than a property.
        /// </summary>
        public bool IsField;
        public System.Type Type;
    }
}
