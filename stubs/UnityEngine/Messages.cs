// Stands in for Unity (UnityEngine): calling a script's method by name (lifecycle methods, SendMessage, Invoke),
// private ones too; a method that returns IEnumerator starts as a coroutine, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<string, MethodInfo> s_Cache = new Dictionary<string, MethodInfo>();

        // The method of that name, with that many parameters (-1: the one that takes the value best).
        internal static MethodInfo Find(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == parameters) { found = m; break; }
            s_Cache[key] = found;
            return found;
        }

        internal static object Lifecycle(MonoBehaviour b, string name)
        {
            return Call(b, name, null, false);
        }

        // Calls the method on one script; the value goes to a method with one parameter.
        internal static object Call(MonoBehaviour b, string name, object value, bool returnRoutine)
        {
            MethodInfo m = Pick(b.GetType(), name, value);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
            try
            {
                object result = m.Invoke(b, args);
                if (!returnRoutine && result is IEnumerator routine && name != "Start") Engine.StartCoroutine(b, routine, name);
                return result;
            }
            catch (Exception e) { Engine.Exception(e); return null; }
        }

        // As Unity: a value goes to a method with one parameter that takes it, or else to one with none; no value
        // (null) goes only to a method with none.
        static MethodInfo Pick(Type type, string name, object value)
        {
            MethodInfo one = Find(type, name, 1), none = Find(type, name, 0);
            if (value != null && one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(value)) return one;
            if (none != null) return none;
            if (one != null)
                Debug.LogError("Failed to call function " + name + " of class " + type.Name + ": the value does not fit its parameter");
            return null;
        }

        // SendMessage: every script on the object that holds the method, enabled or not.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || b.m_Destroyed || Find(b.GetType(), name, 0) == null && Find(b.GetType(), name, 1) == null) continue;
                received = true;
                Call(b, name, value, false);
            }
            return received;
        }
    }
}
