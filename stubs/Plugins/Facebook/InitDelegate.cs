// Stands in for the Facebook SDK for Unity (Facebook.InitDelegate): the callback of FB.Init.
namespace Facebook
{
    public delegate void InitDelegate();
}
