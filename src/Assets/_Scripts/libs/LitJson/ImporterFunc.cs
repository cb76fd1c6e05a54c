#region Header
/**
 * ImporterFunc.cs
 *   Delegates for user-defined JSON import functions.
 **/
#endregion


namespace LitJson
{
    internal delegate object ImporterFunc (object input);
    /// <summary>
    /// Typed counterpart of the internal object-to-object ImporterFunc, converting TJson into
    /// TValue.
    /// </summary>
    public delegate TValue ImporterFunc<TJson, TValue> (TJson input);
}
