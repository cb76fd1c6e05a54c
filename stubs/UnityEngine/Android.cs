// Stands in for Unity (UnityEngine): AndroidJavaClass / AndroidJavaObject. There is no Java here: each call goes to
// a small device stand-in. The game's billing object (made with its callback object's name) answers every
// purchase unpaid, a frame later, through the game's own purchase callback; the utility calls keep their one
// state (the notification switch, in the data folder's gcm.txt, as the device keeps it between starts), log the
// mail the device would open (as OpenURL logs its address) or return a plain value; analytics and the rest do nothing.
using System;
using System.Collections;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_ClassName;
        internal readonly object[] m_Args;

        public AndroidJavaObject(string className, params object[] args)
        {
            m_ClassName = className;
            m_Args = args ?? new object[0];
        }

        public void Call(string methodName, params object[] args) { AndroidDevice.Call(this, methodName, args); }
        public void CallStatic(string methodName, params object[] args) { AndroidDevice.Call(this, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)AndroidDevice.Call(this, methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class AndroidDevice
    {
        // Purchases are unpaid; only a test's own call sets this, to see the game's verify path.
        public static bool PurchasesPaid { get; set; }

        internal static void Reset() { PurchasesPaid = false; }

        static string GcmFile { get { return System.IO.Path.Combine(Engine.DataFolder, "gcm.txt"); } }

        internal static object Call(AndroidJavaObject obj, string method, object[] args)
        {
            switch (method)
            {
                case "getUUID": return "ffffffff-0000-0000-0000-000000000001";
                case "getGcmOpenStatus": return System.IO.File.Exists(GcmFile) ? int.Parse(System.IO.File.ReadAllText(GcmFile)) : 1;
                case "setGcmOpenStatus": System.IO.File.WriteAllText(GcmFile, Convert.ToInt32(args[0]).ToString()); return null;
                case "SendEmail": Engine.Log("[SendEmail] " + args[0] + " " + args[2]); return null;
                case "exit": Application.Quit(); return null;
                case "purchase":
                    if (obj.m_Args.Length > 1) AnswerPurchase((string)obj.m_Args[1], Convert.ToString(args[0]));
                    return null;
            }
            return null;
        }

        static void AnswerPurchase(string callbackObject, string pid)
        {
            string answer = PurchasesPaid
                ? "{\"ret\":\"true\",\"desc\":\"{\\\"productId\\\":\\\"" + pid + "\\\",\\\"purchaseToken\\\":\\\"test-token\\\"}\",\"sign\":\"test-signature\"}"
                : "{\"ret\":\"false\",\"desc\":\"" + pid + "\",\"sign\":\"\",\"msg\":\"unpaid\"}";
            GameObject go = new GameObject("AndroidDevice");
            go.AddComponent<Deliver>().Send(callbackObject, "BuyItemInfo_CallBack", answer);
        }

        // UnitySendMessage, as the Java side calls it: on the next frame.
        sealed class Deliver : MonoBehaviour
        {
            public void Send(string target, string method, string message) { StartCoroutine(Later(target, method, message)); }
            IEnumerator Later(string target, string method, string message)
            {
                yield return null;
                GameObject go = GameObject.Find(target);
                if (go != null) go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
                Destroy(gameObject);
            }
        }
    }
}
