// Stands in for LitJson (LitJson.JsonWriter): named by the exporter delegates in src's LitJson files; the game
// writes no JSON with it, so it has no members.
namespace LitJson
{
    public class JsonWriter
    {
    }
}
