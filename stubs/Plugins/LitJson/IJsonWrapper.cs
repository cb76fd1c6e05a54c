// Stands in for LitJson (LitJson.IJsonWrapper): the type of what a WrapperFactory makes; JsonData is one. The game
// calls none of its members.
namespace LitJson
{
    public interface IJsonWrapper
    {
    }
}
