#region Header
/**
 * WrapperFactory.cs
 *   Specifies the type of the factory method (which creates IJsonWrapper
 *   instances) the JsonMapper uses to create objects.
 **/
#endregion

namespace LitJson
{
    /// <summary>
    /// Takes no arguments, so the factory builds an IJsonWrapper without any input.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory();
}
