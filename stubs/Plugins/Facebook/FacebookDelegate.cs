// Stands in for the Facebook SDK for Unity (Facebook.FacebookDelegate): the callback of Login, API, AppRequest and Feed.
namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);
}
