// Stands in for the Facebook SDK for Unity (Facebook.HttpMethod): the method of a Graph API query (the game only reads).

namespace Facebook
{
    public enum HttpMethod
    {
        GET
    }
}
