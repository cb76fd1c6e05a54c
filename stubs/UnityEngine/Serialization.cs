// Stands in for Unity (UnityEngine): what Unity's serializer does for the game. Instantiate copies an object tree
// with its components' serialized fields (public or [SerializeField]) and points references inside the copy at the
// copy; scenes and prefabs, which Unity keeps in its own files, are read from plain text (see the README's "Prefab
// files"); an unset serialized field of an engine or NGUI type gets a blank placeholder, as the inspector's values would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly object Skip = new object();

        internal static Object Instantiate(Object original)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject root = Engine.Build(() =>
            {
                GameObject r = CopyTree(source, null, map);
                foreach (KeyValuePair<object, object> pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                return r;
            });
            root.name = source.name + "(Clone)";
            Engine.Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.m_Components)
                if (!(c is Transform) && !c.m_Destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.m_Children.ToList())
                if (!child.m_Destroyed) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        // The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized];
        // an engine type's own state is copied whole.
        internal static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(Component) || t == typeof(MonoBehaviour)) continue;
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (f.Name.StartsWith("<") && !engine) continue;
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
                }
            }
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Serialized(source.GetType()))
            {
                object v = Copy(f.GetValue(source), f.FieldType, map, 0);
                if (v != Skip) f.SetValue(target, v);
            }
        }

        static object Copy(object v, Type type, Dictionary<object, object> map, int depth)
        {
            // A null is copied as null; Unity's serializer turns a null array or list into an
            // empty one and a null value of a [Serializable] class into a new instance, so a Unity
            // clone gets those there instead.
            if (v == null) return null;
            if (v is Object o)
            {
                object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (t.IsValueType) return t.Assembly == typeof(Object).Assembly || t.IsSerializable ? v : Skip;
            if (depth > 8) return Skip;
            if (v is Array a)
            {
                Type e = t.GetElementType();
                Array copy = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object x = Copy(a.GetValue(i), e, map, depth + 1);
                    if (x != Skip) copy.SetValue(x, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                Type e = t.GetGenericArguments()[0];
                foreach (object item in (IList)v)
                {
                    object x = Copy(item, e, map, depth + 1);
                    copy.Add(x == Skip ? null : x);
                }
                return copy;
            }
            if (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(v is IDictionary) && t.GetConstructor(Type.EmptyTypes) != null)
            {
                object copy = Activator.CreateInstance(t);
                CopyFields(v, copy, map);
                return copy;
            }
            return Skip;
        }
    }

    // Reads scenes and prefabs from plain text:
    //   Name [tag=T] [layer=N] [inactive]   an object; indented two spaces under its parent
    //     [Type] [disabled]                 a script or component on the object above it
    //       field = value                   a serialized field (or property) of that component
    // Values: 12, 1.5, true, Name (an enum value or a word), "text", (x, y, z), [a, b], *3 (three placeholders), null*3,
    // &Root/Child (an object of this file, or of the live scene), <path> (an asset from Resources).
    internal static class PrefabReader
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        sealed class Pending
        {
            public Component Target;
            public MemberInfo Member;
            public string Value;
        }

        internal static List<GameObject> Read(string text, string source, bool asset)
        {
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> stack = new List<GameObject>();
            List<Pending> pending = new List<Pending>();
            List<Component> declared = new List<Component>();
            Component current = null;
            int lineNo = 0;
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                lineNo++;
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string body = line.Trim();
                try
                {
                    if (body.StartsWith("["))
                    {
                        GameObject owner = stack[depth - 1];
                        string[] parts = body.Replace("[", "").Replace("]", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        Type type = FindType(parts[0]);
                        if (type == null) throw new Exception("no type " + parts[0]);
                        current = type == typeof(Transform) ? owner.transform : owner.GetComponent(type) != null && type.Assembly == typeof(Object).Assembly ? owner.GetComponent(type) : owner.AddComponent(type);
                        if (parts.Contains("disabled") && current is Behaviour b) b.m_Enabled = false;
                        declared.Add(current);
                    }
                    else if (body.Contains(" = "))
                    {
                        int eq = body.IndexOf(" = ");
                        string name = body.Substring(0, eq).Trim();
                        MemberInfo member = (MemberInfo)current.GetType().GetField(name, Members) ?? current.GetType().GetProperty(name, Members);
                        if (member == null) throw new Exception(current.GetType().Name + " has no field " + name);
                        if (member is FieldInfo sf ? !sf.IsPublic && !sf.IsDefined(typeof(SerializeField), true) : !StandIn(current.GetType()))
                            throw new Exception(current.GetType().Name + "." + name + " is not serialized");
                        pending.Add(new Pending { Target = current, Member = member, Value = body.Substring(eq + 3).Trim() });
                    }
                    else
                    {
                        string[] parts = body.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        GameObject go = new GameObject(parts[0], asset);
                        foreach (string flag in parts.Skip(1))
                        {
                            if (flag == "inactive") go.m_ActiveSelf = false;
                            else if (flag.StartsWith("tag=")) go.tag = flag.Substring(4);
                            else if (flag.StartsWith("layer=")) go.layer = int.Parse(flag.Substring(6));
                        }
                        if (depth == 0) roots.Add(go);
                        else go.transform.SetParent(stack[depth - 1].transform, false);
                        if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                        stack.Add(go);
                        current = null;
                    }
                }
                catch (Exception e)
                {
                    throw new FormatException(source + ":" + lineNo + ": " + e.Message, e);
                }
            }
            foreach (Pending p in pending)
            {
                Type type = p.Member is FieldInfo fi ? fi.FieldType : ((PropertyInfo)p.Member).PropertyType;
                object value;
                try { value = Parse(p.Value, type, roots, p.Target.gameObject, p.Member.Name); }
                catch (Exception e) { throw new FormatException(source + ": " + p.Member.Name + " = " + p.Value + ": " + e.Message, e); }
                if (p.Member is FieldInfo f) f.SetValue(p.Target, value);
                else ((PropertyInfo)p.Member).SetValue(p.Target, value);
            }
            foreach (Component c in declared) FillPlaceholders(c);
            return roots;
        }

        // As Unity finds a script's class among the compiled scripts: the assemblies beside the program, loaded once.
        internal static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            if (s_Types.Count == 0)
                foreach (string dll in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { Assembly.LoadFrom(dll); } catch (BadImageFormatException) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                found = types.FirstOrDefault(t => t.FullName == name.Replace('.', '+') || t.FullName == name)
                        ?? types.FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                if (found != null) break;
            }
            s_Types[name] = found;
            return found;
        }

        static object Parse(string text, Type type, List<GameObject> roots, GameObject owner, string field)
        {
            if (text.StartsWith("&")) return Convert(FindObject(text.Substring(1), roots), type);
            if (text.StartsWith("<") && text.EndsWith(">"))
            {
                Object asset = Resources.Load(text.Substring(1, text.Length - 2));
                if (asset == null) throw new Exception("no asset " + text);
                return Convert(asset, type);
            }
            if (text.StartsWith("null*"))
            {
                Type e = ElementType(type);
                return Collection(type, e, new object[int.Parse(text.Substring(5))]);
            }
            if (text.StartsWith("*"))
            {
                int n = int.Parse(text.Substring(1));
                Type e = ElementType(type);
                object[] items = Enumerable.Range(0, n).Select(i => Placeholder(e, owner, field + i)).ToArray();
                return Collection(type, e, items);
            }
            if (text.StartsWith("[") && !text.StartsWith("[("))
            {
                Type e = ElementType(type);
                string inner = text.Substring(1, text.Length - 2).Trim();
                object[] items = inner.Length == 0 ? new object[0] : SplitTop(inner).Select(s => Parse(s.Trim(), e, roots, owner, field)).ToArray();
                return Collection(type, e, items);
            }
            if (text.StartsWith("\"")) return Unquote(text);
            if (text.StartsWith("("))
            {
                float[] n = text.Trim('(', ')').Split(',').Select(s => float.Parse(s.Trim(), CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
                if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
                if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
                if (type == typeof(Quaternion)) return Quaternion.Euler(n[0], n[1], n[2]);
            }
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(string)) return text;
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static string Unquote(string text)
        {
            return text.Substring(1, text.Length - 2).Replace("\\n", "\n").Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        static IEnumerable<string> SplitTop(string s)
        {
            int level = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '"' && (i == 0 || s[i - 1] != '\\')) quoted = !quoted;
                else if (!quoted && (c == '(' || c == '[')) level++;
                else if (!quoted && (c == ')' || c == ']')) level--;
                else if (!quoted && c == ',' && level == 0) { yield return s.Substring(start, i - start); start = i + 1; }
            }
            yield return s.Substring(start);
        }

        static Type ElementType(Type type)
        {
            return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        }

        static object Collection(Type type, Type element, object[] items)
        {
            if (type.IsArray)
            {
                Array a = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object o in items) list.Add(o);
            return list;
        }

        static GameObject FindObject(string path, List<GameObject> roots)
        {
            string[] parts = path.Split('/');
            GameObject root = roots.FirstOrDefault(r => r.name == parts[0]);
            if (root != null)
            {
                if (parts.Length == 1) return root;
                Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
                if (t != null) return t.gameObject;
            }
            GameObject live = Engine.SceneObjects().FirstOrDefault(g => Engine.PathOf(g) == path);
            if (live == null) throw new Exception("no object " + path);
            return live;
        }

        static object Convert(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null && type == typeof(GameObject)) return go;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                Component c = go.GetComponent(type);
                if (c == null) throw new Exception(go.name + " has no " + type.Name);
                return c;
            }
            throw new Exception(o.name + " is not a " + type.Name);
        }

        // An engine or NGUI type (NGUI's components carry [AddComponentMenu]), not one of the game's own scripts.
        static bool StandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(AddComponentMenu), true);
        }

        static void FillPlaceholders(Component c)
        {
            if (StandIn(c.GetType())) return;
            foreach (FieldInfo f in Cloner.Serialized(c.GetType()))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (typeof(Object).IsAssignableFrom(t) && StandIn(t)) f.SetValue(c, Placeholder(t, c.gameObject, f.Name));
            }
        }

        // A blank: a child object named after the field carrying the component, or a blank asset.
        static object Placeholder(Type t, GameObject owner, string name)
        {
            if (!typeof(Object).IsAssignableFrom(t)) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject))
            {
                GameObject child = new GameObject(name, owner.m_IsAsset);
                child.transform.SetParent(owner.transform, false);
                if (t == typeof(GameObject)) return child;
                if (t == typeof(Transform)) return child.transform;
                Type concrete = t.IsAbstract ? t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract).OrderBy(x => x.Name).First() : t;
                return child.AddComponent(concrete);
            }
            return Assets.Blank(t, name);
        }
    }
}
