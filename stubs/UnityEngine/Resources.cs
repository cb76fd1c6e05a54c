// Stands in for Unity (UnityEngine): Resources (files under Assets/Resources), AssetBundle (a res pack: a zip of
// plain files, or a folder of them) and the assets they give: TextAsset, blank art (Texture2D, AudioClip, Material).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        // The file Assets/Resources/<path>.<any extension>; art that isn't there is a blank placeholder.
        public static Object Load(string path, Type type)
        {
            Object found;
            if (!s_Cache.TryGetValue(path, out found) || found == null)
            {
                // Only Assets/Resources itself is searched; Unity searches every folder named
                // Resources.
                string folder = Path.Combine(Engine.AssetsFolder, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(folder)
                    ? Directory.GetFiles(folder).Where(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)).OrderBy(f => f).FirstOrDefault()
                    : null;
                found = file == null ? null : Assets.FromFile(Path.GetFileName(file), () => File.ReadAllBytes(file), path);
                s_Cache[path] = found;
            }
            // Missing art gives an uncached blank named after the path; Unity returns null for any
            // asset it can't find.
            if (found == null) return Assets.IsArt(type) ? Assets.Blank(type, Path.GetFileName(path)) : null;
            if (type.IsInstanceOfType(found)) return found;
            return found is GameObject go && typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }
    }

    internal static class Assets
    {
        static readonly string[] Text = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm" };
        static readonly string[] Images = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
        static readonly string[] Sounds = { ".wav", ".ogg", ".mp3" };

        internal static bool IsArt(Type type)
        {
            return type == typeof(Texture2D) || type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(Material);
        }

        internal static Object Blank(Type type, string name)
        {
            Object o = typeof(Texture).IsAssignableFrom(type) ? new Texture2D(0, 0) : (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // By the file's extension: text, prefab, image or sound.
        internal static Object FromFile(string fileName, Func<byte[]> read, string path)
        {
            string ext = Path.GetExtension(fileName).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(fileName);
            if (ext == ".prefab")
            {
                List<GameObject> roots = PrefabReader.Read(Encoding.UTF8.GetString(read()), path + ".prefab", true);
                return roots.FirstOrDefault();
            }
            if (Text.Contains(ext)) return new TextAsset { name = name, m_Bytes = read() };
            if (Images.Contains(ext)) { Texture2D t = new Texture2D(0, 0); t.name = name; t.LoadImage(read()); return t; }
            if (Sounds.Contains(ext)) return new AudioClip { name = name };
            return new TextAsset { name = name, m_Bytes = read() };
        }
    }

    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(m_Bytes).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return m_Bytes; } }
    }

    public class AssetBundle : Object
    {
        readonly Dictionary<string, KeyValuePair<string, byte[]>> m_Files = new Dictionary<string, KeyValuePair<string, byte[]>>();
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        // A zip of plain files; null when the bytes are not one.
        internal static AssetBundle FromZip(byte[] data)
        {
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries.Where(e => e.Name.Length > 0))
                    {
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        bundle.m_Files[Path.GetFileNameWithoutExtension(e.Name)] = new KeyValuePair<string, byte[]>(e.Name, ms.ToArray());
                    }
                return bundle;
            }
            catch (InvalidDataException) { return null; }
        }

        // A folder read as the zip of its files.
        internal static byte[] ZipFolder(string folder)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f))
                {
                    ZipArchiveEntry e = zip.CreateEntry(Path.GetRelativePath(folder, f).Replace('\\', '/'));
                    using (Stream s = e.Open()) { byte[] b = File.ReadAllBytes(f); s.Write(b, 0, b.Length); }
                }
            return ms.ToArray();
        }

        public Object Load(string name)
        {
            if (m_Destroyed) return null;
            Object found;
            if (m_Loaded.TryGetValue(name, out found)) return found;
            KeyValuePair<string, byte[]> file;
            if (!m_Files.TryGetValue(name, out file)) return null;
            found = Assets.FromFile(file.Key, () => file.Value, name);
            m_Loaded[name] = found;
            return found;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (Object o in m_Loaded.Values) o.m_Destroyed = true;
            m_Loaded.Clear();
            m_Destroyed = true;
        }
    }

    public enum TextureFormat { ETC2_RGBA8 = 47 }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    // Blank art: a PNG's size is read from its header; nothing is drawn.
    public class Texture2D : Texture
    {
        byte[] m_Data = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public bool LoadImage(byte[] data)
        {
            m_Data = data ?? new byte[0];
            // Only a PNG header sets the size; any other data keeps the size it had, and true is
            // returned even for bytes that aren't an image, where Unity returns false.
            if (m_Data.Length >= 24 && m_Data[1] == 'P' && m_Data[2] == 'N' && m_Data[3] == 'G')
            {
                width = (m_Data[16] << 24) | (m_Data[17] << 16) | (m_Data[18] << 8) | m_Data[19];
                height = (m_Data[20] << 24) | (m_Data[21] << 16) | (m_Data[22] << 8) | m_Data[23];
            }
            return true;
        }
        /// <summary>
        /// Gives back the bytes passed to LoadImage as they were, not a PNG encoding of the pixels
        /// as in Unity.
        /// </summary>
        public byte[] EncodeToPNG() { return m_Data; }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always 0, where Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0; } }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Never null here, even for an unknown name; Unity returns null when no shader has that
        /// name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Copies only the name and main texture, not the shader or other textures; Unity copies
        /// the shader and all properties.
        /// </summary>
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public void SetTexture(string property, Texture texture)
        {
            m_Textures[property] = texture;
            if (property == "_MainTex") mainTexture = texture;
        }
    }
}
