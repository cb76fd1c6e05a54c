// Stands in for the Facebook SDK for Unity (FB): a sign-in stand-in with a local test user (test-user.json, see
// FacebookTestUser). Init makes the SDK's hidden object ("UnityFacebookSDKPlugin", kept across scenes) and restores
// the session a Login saved in persistentDataPath; Login signs the test user in, Logout out; API answers "me" (with
// ?fields=), its connections (me/likes, me/friends, fields=invitable_friends, ...) and picture queries (a blank
// Texture2D of the size asked) from the file; AppRequest and Feed answer as sent (request id and "to" list; post id);
// AppEvents are logged. As in the SDK, the callbacks come on a later frame, and calls before Init throw. The engine's
// Reset destroys the hidden object, and with it the SDK's state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using Facebook;
using UnityEngine;

public static class FB
{
    static Plugin s_Plugin;

    public static bool IsInitialized { get { return s_Plugin != null && s_Plugin.initialized; } }
    public static bool IsLoggedIn { get { return s_Plugin != null && s_Plugin.userId != ""; } }
    public static string UserId { get { return s_Plugin != null ? s_Plugin.userId : ""; } }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
    {
        if (s_Plugin == null)
        {
            GameObject go = new GameObject("UnityFacebookSDKPlugin");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Plugin = go.AddComponent<Plugin>();
        }
        s_Plugin.initialized = true;
        string saved = File.Exists(SessionPath) ? File.ReadAllText(SessionPath).Trim() : "";
        string problem;
        Dictionary<string, object> data = saved == "" ? null : FacebookTestUser.Load(out problem);
        if (data != null && FacebookTestUser.Id(FacebookTestUser.Me(data)) == saved) s_Plugin.userId = saved;
        Debug.Log("[FB] Init" + (IsLoggedIn ? ", session restored for " + UserId : ""));
        Later(() => { if (onInitComplete != null) onInitComplete(); });
    }

    public static void Login(string scope = "", FacebookDelegate callback = null)
    {
        Plugin plugin = Impl;
        string problem;
        Dictionary<string, object> data = FacebookTestUser.Load(out problem);
        FBResult result;
        if (data == null) result = new FBResult("", problem);
        else
        {
            plugin.userId = FacebookTestUser.Id(FacebookTestUser.Me(data));
            File.WriteAllText(SessionPath, plugin.userId);
            result = new FBResult(ToJson(new Dictionary<string, object>
            {
                { "is_logged_in", true }, { "user_id", plugin.userId }, { "access_token", "test-access-token-" + plugin.userId },
            }));
        }
        Debug.Log("[FB] Login (" + scope + "): " + (result.Error ?? "logged in as " + plugin.userId));
        Answer(callback, result);
    }

    public static void Logout()
    {
        Impl.userId = "";
        if (File.Exists(SessionPath)) File.Delete(SessionPath);
        Debug.Log("[FB] Logout");
    }

    public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Plugin plugin = Impl;
        FBResult result = Graph(query ?? "", plugin.userId);
        Debug.Log("[FB] API " + query + ": " + (result.Error ?? (result.Texture != null ? "a blank picture" : result.Text)));
        Answer(callback, result);
    }

    // The dialog's answer: the request id and the recipients: those given, or else (the player picking in the dialog)
    // the test user's friends; less the excluded ones, at most maxRecipients.
    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
    {
        Plugin plugin = Impl;
        FBResult result;
        string problem = null;
        Dictionary<string, object> user = plugin.userId == "" ? null : FacebookTestUser.Load(out problem);
        if (user == null) result = new FBResult("", problem ?? "The user is not logged in.");
        else
        {
            IEnumerable<string> recipients = to ?? (FacebookTestUser.Connection(user, "friends") ?? new List<object>())
                .OfType<Dictionary<string, object>>().Select(FacebookTestUser.Id);
            recipients = recipients.Where(id => !string.IsNullOrEmpty(id) && (excludeIds == null || !excludeIds.Contains(id)));
            if (maxRecipients != null) recipients = recipients.Take(maxRecipients.Value);
            result = new FBResult(ToJson(new Dictionary<string, object>
            {
                { "request", (1000000000L + ++plugin.sent).ToString() }, { "to", recipients.Cast<object>().ToList() },
            }));
        }
        Debug.Log("[FB] AppRequest \"" + title + "\" \"" + message + "\": " + (result.Error ?? result.Text));
        Answer(callback, result);
    }

    // The dialog's answer: the new post's id.
    public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
        string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
        Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
    {
        Plugin plugin = Impl;
        FBResult result = plugin.userId == ""
            ? new FBResult("", "The user is not logged in.")
            : new FBResult(ToJson(new Dictionary<string, object> { { "id", plugin.userId + "_" + (2000000000L + ++plugin.sent) } }));
        Debug.Log("[FB] Feed \"" + linkName + "\" " + link + ": " + (result.Error ?? result.Text));
        Answer(callback, result);
    }

    public static class AppEvents
    {
        public static void LogEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            Plugin plugin = Impl;
            Debug.Log("[FB] AppEvent " + logEvent + (valueToSum != null ? " " + valueToSum : "")
                + (parameters != null ? " " + ToJson(parameters) : ""));
        }
    }

    // As in the SDK: every call but Init needs the SDK's object that Init makes.
    static Plugin Impl
    {
        get
        {
            if (s_Plugin == null) throw new NullReferenceException("Facebook object is not yet loaded.  Did you call FB.Init()?");
            return s_Plugin;
        }
    }

    static string SessionPath { get { return Path.Combine(Application.persistentDataPath, "facebook-session.txt"); } }

    static void Answer(FacebookDelegate callback, FBResult result)
    {
        Later(() => { if (callback != null) callback(result); });
    }

    static void Later(Action action) { s_Plugin.pending.Add(action); }

    // A Graph API query: "[/]node[/connection][?a=b&...]".
    static FBResult Graph(string query, string userId)
    {
        int q = query.IndexOf('?');
        string[] parts = (q < 0 ? query : query.Substring(0, q)).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        Dictionary<string, string> args = new Dictionary<string, string>();
        if (q >= 0)
            foreach (string pair in query.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0) args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
        if (parts.Length == 0) return GraphError("Unsupported get request.", 100);

        if (parts.Length == 2 && parts[1] == "picture")
        {
            int width = Size(args, "width"), height = Size(args, "height");
            Texture2D picture = new Texture2D(width, height);
            picture.name = "FB picture " + parts[0];
            return new FBResult("") { Texture = picture };
        }

        if (userId == "") return GraphError("An active access token must be used to query information about the current user.", 2500);
        string problem;
        Dictionary<string, object> data = FacebookTestUser.Load(out problem);
        if (data == null) return new FBResult("", problem);
        Dictionary<string, object> node = FacebookTestUser.Node(data, parts[0]);
        if (node == null) return GraphError("(#803) Some of the aliases you requested do not exist: " + parts[0], 803);
        bool isMe = node == FacebookTestUser.Me(data);

        if (parts.Length == 2)
        {
            List<object> list = isMe ? FacebookTestUser.Connection(data, parts[1]) : null;
            if (list == null) return GraphError("Unknown path components: /" + parts[1], 2500);
            return new FBResult(ToJson(new Dictionary<string, object> { { "data", list } }));
        }
        if (parts.Length > 2) return GraphError("Unknown path components: /" + string.Join("/", parts.Skip(1)), 2500);

        // The node's fields asked for (id and name where none are), a connection as {"data": [...]}; a field the
        // file lacks is left out, as Graph leaves out a field with no value.
        string fields;
        if (!args.TryGetValue("fields", out fields)) fields = "id,name";
        Dictionary<string, object> answer = new Dictionary<string, object>();
        foreach (string f in fields.Split(','))
        {
            string field = f.Trim();
            int cut = field.IndexOfAny(new[] { '.', '{' });
            if (cut >= 0) field = field.Substring(0, cut);
            object value;
            if (node.TryGetValue(field, out value)) answer[field] = value;
            else if (isMe && FacebookTestUser.Connection(data, field) != null)
                answer[field] = new Dictionary<string, object> { { "data", FacebookTestUser.Connection(data, field) } };
        }
        answer["id"] = FacebookTestUser.Id(node);
        return new FBResult(ToJson(answer));
    }

    static int Size(Dictionary<string, string> args, string name)
    {
        string text;
        int size;
        return args.TryGetValue(name, out text) && int.TryParse(text, out size) && size > 0 ? size : 50;
    }

    // As WWW reports Graph's refusals: the HTTP status as the error, Graph's error object as the text.
    static FBResult GraphError(string message, int code)
    {
        string text = ToJson(new Dictionary<string, object>
        {
            { "error", new Dictionary<string, object> { { "message", message }, { "type", "OAuthException" }, { "code", code } } },
        });
        return new FBResult(text, "400 Bad Request: " + message);
    }

    static readonly JsonSerializerOptions s_Json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    static string ToJson(object value) { return JsonSerializer.Serialize(value, s_Json); }

    // The SDK's hidden object: its state lives as long as the object; it calls the callbacks due, each frame.
    sealed class Plugin : MonoBehaviour
    {
        internal bool initialized;
        internal string userId = "";
        internal long sent;
        internal readonly List<Action> pending = new List<Action>();

        // The callbacks due when the frame began; a callback's error is thrown on to the engine after the others ran.
        void Update()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            ExceptionDispatchInfo error = null;
            foreach (Action a in due)
            {
                try { a(); }
                catch (Exception e) { if (error == null) error = ExceptionDispatchInfo.Capture(e); }
            }
            if (error != null) error.Throw();
        }
    }
}
