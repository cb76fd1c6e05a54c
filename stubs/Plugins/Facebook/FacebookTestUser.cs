// Stands in for Facebook's servers (for FB): the local test user, read from test-user.json beside the program
// (copied from stubs/Plugins/Facebook/). "me" is the user; every other top-level key ("friends",
// "invitable_friends", "likes") is a connection of the user, a list of objects.
using System;
using System.Collections.Generic;
using System.IO;
using Facebook.MiniJSON;

internal static class FacebookTestUser
{
    internal static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "Facebook", "test-user.json"); } }

    // The whole file, or null (with the reason) when it is missing or not a JSON object with a "me" object.
    internal static Dictionary<string, object> Load(out string problem)
    {
        problem = null;
        if (!File.Exists(FilePath)) { problem = "the test user file is missing: " + FilePath; return null; }
        Dictionary<string, object> data = Json.Deserialize(File.ReadAllText(FilePath)) as Dictionary<string, object>;
        if (data == null || !(data.GetValueOrDefault("me") is Dictionary<string, object> me) || !(me.GetValueOrDefault("id") is string))
        {
            problem = "the test user file is not a JSON object with a \"me\" object that has an \"id\": " + FilePath;
            return null;
        }
        return data;
    }

    internal static Dictionary<string, object> Me(Dictionary<string, object> data) { return (Dictionary<string, object>)data["me"]; }

    internal static string Id(Dictionary<string, object> user) { return user.GetValueOrDefault("id") as string ?? ""; }

    // A connection's list ("friends", ...), or null where the file has none.
    internal static List<object> Connection(Dictionary<string, object> data, string name)
    {
        return name == "me" ? null : data.GetValueOrDefault(name) as List<object>;
    }

    // The user or the friend with that id.
    internal static Dictionary<string, object> Node(Dictionary<string, object> data, string id)
    {
        if (id == "me" || id == Id(Me(data))) return Me(data);
        foreach (KeyValuePair<string, object> pair in data)
            if (pair.Value is List<object> list)
                foreach (object o in list)
                    if (o is Dictionary<string, object> d && Id(d) == id) return d;
        return null;
    }
}
