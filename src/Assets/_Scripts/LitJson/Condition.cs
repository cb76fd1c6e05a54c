#region Header
/**
 * Condition.cs
 *   JSON lexer conditions.
 **/
#endregion


namespace LitJson
{
    /// <summary>
    /// Internal, so only LitJson code can use it; the members are numbered 0 to 4.
    /// </summary>
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
