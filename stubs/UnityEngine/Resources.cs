// Stand-in for the Unity engine: Resources (text assets from the Resources folder, prefabs), TextAsset, Texture, Material.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_Cache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<(string, Type), Object> s_Assets = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        // Text files give a TextAsset; a component type gives a prefab carrying it; other paths give a prefab
        // (with the scripts registered for the path, or blank: missing art is a blank placeholder).
        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                var text = LoadText(path);
                if (text != null || type == typeof(TextAsset)) return text;
            }
            if (type == typeof(GameObject) || type == typeof(Object)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var g = Prefab(path);
                // Adds the component when the prefab lacks it, whereas Unity returns null for a
                // prefab without that component.
                return g.GetComponent(type) ?? g.AddComponent(type);
            }
            if (type.IsAbstract) return null;
            // A missing asset of any other concrete type is made here as a new empty instance and
            // cached, whereas Unity's Load returns null.
            if (!s_Assets.TryGetValue((path, type), out var asset) || asset == null)
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = Path.GetFileName(path);
                s_Assets[(path, type)] = asset;
            }
            return asset;
        }

        static GameObject Prefab(string path)
        {
            if (s_Cache.TryGetValue(path, out var g) && g != null) return g;
            // Named as the asset is, whatever the case of the path asked for.
            string asset = Engine.s_PrefabScripts.Keys.FirstOrDefault(k => string.Equals(k, path, StringComparison.OrdinalIgnoreCase)) ?? path;
            g = new GameObject(Path.GetFileName(asset)) { m_IsPrefab = true };
            if (Engine.s_PrefabScripts.TryGetValue(path, out var build)) build(g);
            return s_Cache[path] = g;
        }

        static TextAsset LoadText(string path)
        {
            string full = Path.Combine(Engine.ResourcesRoot, path);
            string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            var match = Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == file && Path.GetExtension(f) != ".meta");
            return match == null ? null : new TextAsset(File.ReadAllBytes(match)) { name = file };
        }

        /// <summary>
        /// Does nothing in this stub; Unity unloads the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset() : this(Array.Empty<byte>()) { }
        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text ?? "")) { }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes => m_Bytes;
        public string text
        {
            get
            {
                var s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }
        public override string ToString() => text;
    }

    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetTextureOffset(string propertyName, Vector2 offset) => m_Offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => m_Offsets.TryGetValue(propertyName, out var v) ? v : Vector2.zero;
    }
}
