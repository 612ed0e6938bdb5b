// Stand-in for the Unity engine (AssetBundle): the engine can't be had here; bundles are never built, so a bundle made from an existing file or bytes holds no assets.
// Missing art is a blank placeholder: a bundle file whose text names a type (the resource host's bundle files do, e.g.
// "GameObject") has a blank main asset of that type, one whose text is an object in the plain JSON prefab form (see Resources)
// has that object, and for an asset it doesn't hold a bundle gives a blank object of the asked type (a GameObject carrying an
// empty Animation and MeshRenderer, a blank Texture2D or Material).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, Object> m_assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();

        readonly Type m_mainType;
        readonly string m_prefab;
        Object m_main;

        AssetBundle(string name, Type mainType = null, string prefab = null) { this.name = name ?? ""; m_mainType = mainType; m_prefab = prefab; s_loaded.Add(this); }

        public Object mainAsset => m_main != null ? m_main
            : m_prefab != null ? m_main = PrefabReader.ReadPrefab(m_prefab, name) : m_mainType != null ? m_main = Blank(m_mainType, name) : null;
        public bool isStreamedSceneAssetBundle => false;

        public static AssetBundle LoadFromFile(string path) => LoadFromFile(path, 0u, 0UL);
        public static AssetBundle LoadFromFile(string path, uint crc) => LoadFromFile(path, crc, 0UL);
        /// <summary>
        /// crc and offset are ignored, so there is no CRC check as in Unity.
        /// </summary>
        public static AssetBundle LoadFromFile(string path, uint crc, ulong offset)
            => !string.IsNullOrEmpty(path) && File.Exists(path) ? new AssetBundle(Path.GetFileName(path)) : null;
        public static AssetBundle CreateFromFile(string path) => LoadFromFile(path);
        public static AssetBundle LoadFromMemory(byte[] binary) => LoadFromMemory(binary, 0u);
        /// <summary>
        /// crc is ignored here too.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary, uint crc) => binary != null && binary.Length > 0 ? new AssetBundle("", MainType(binary), Prefab(binary)) : null;
        static Type MainType(byte[] binary)
        {
            string t = binary.Length < 64 ? System.Text.Encoding.UTF8.GetString(binary).Trim() : "";
            return t.Length > 0 && Array.TrueForAll(t.ToCharArray(), char.IsLetterOrDigit) ? typeof(Object).Assembly.GetType("UnityEngine." + t) : null;
        }
        static string Prefab(byte[] binary) => binary[0] == (byte)'{' ? System.Text.Encoding.UTF8.GetString(binary) : null;
        /// <summary>
        /// These requests are already complete when returned, while Unity's asynchronous loads
        /// finish over later frames.
        /// </summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest(LoadFromFile(path));
        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) => new AssetBundleCreateRequest(LoadFromFile(path, crc));
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) => new AssetBundleCreateRequest(LoadFromMemory(binary));
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary, uint crc) => new AssetBundleCreateRequest(LoadFromMemory(binary, crc));
        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) => LoadFromMemoryAsync(binary);
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary) => LoadFromMemory(binary);
        public static AssetBundle[] GetAllLoadedAssetBundles()
        {
            s_loaded.RemoveAll(b => b == null);
            return s_loaded.ToArray();
        }
        public static void UnloadAllAssetBundles(bool unloadAllObjects)
        {
            foreach (AssetBundle b in s_loaded.ToArray()) if (b != null) b.Unload(unloadAllObjects);
        }

        static string Key(string name) => Path.GetFileNameWithoutExtension(name ?? "");

        public bool Contains(string name) => m_assets.ContainsKey(Key(name));
        public string[] GetAllAssetNames() { var a = new string[m_assets.Count]; m_assets.Keys.CopyTo(a, 0); return a; }
        /// <summary>
        /// This is always empty, and isStreamedSceneAssetBundle is always false, whatever the
        /// bundle was made from.
        /// </summary>
        public string[] GetAllScenePaths() => new string[0];

        public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            Object o;
            // For a name the bundle lacks, or an asset of another type, this stub gives a blank
            // object from Blank instead of the null that Unity returns. Blank itself gives null
            // only for an abstract type or a type with no parameterless constructor.
            return m_assets.TryGetValue(Key(name), out o) && o != null && (type == null || type.IsInstanceOfType(o)) ? o : Blank(type ?? typeof(Object), Key(name));
        }

        static Object Blank(Type type, string name)
        {
            if (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, true);
                go.AddComponent<Animation>();
                go.AddComponent<MeshRenderer>();
                return typeof(Component).IsAssignableFrom(type) ? (go.GetComponent(type) ?? go.AddComponent(type)) : go;
            }
            if (type.IsAssignableFrom(typeof(Texture2D))) return new Texture2D(2, 2) { name = name };
            if (type.IsAssignableFrom(typeof(Material))) return new Material(Shader.Find("Standard")) { name = name };
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
        public Object Load(string name) => LoadAsset(name);
        public Object Load(string name, Type type) => LoadAsset(name, type);
        public T Load<T>(string name) where T : Object => LoadAsset<T>(name);
        public AssetBundleRequest LoadAssetAsync(string name) => new AssetBundleRequest(LoadAsset(name));
        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object => new AssetBundleRequest(LoadAsset(name, typeof(T)));
        public AssetBundleRequest LoadAssetAsync(string name, Type type) => new AssetBundleRequest(LoadAsset(name, type));
        public AssetBundleRequest LoadAsync(string name, Type type) => LoadAssetAsync(name, type);

        public Object[] LoadAllAssets() => LoadAllAssets(typeof(Object));
        public T[] LoadAllAssets<T>() where T : Object
        {
            Object[] all = LoadAllAssets(typeof(T));
            var r = new T[all.Length];
            for (int i = 0; i < r.Length; i++) r[i] = (T)all[i];
            return r;
        }
        public Object[] LoadAllAssets(Type type)
        {
            var l = new List<Object>();
            foreach (Object o in m_assets.Values) if (o != null && (type == null || type.IsInstanceOfType(o))) l.Add(o);
            return l.ToArray();
        }
        public Object[] LoadAll() => LoadAllAssets();
        public Object[] LoadAll(Type type) => LoadAllAssets(type);
        public AssetBundleRequest LoadAllAssetsAsync() => new AssetBundleRequest(null, LoadAllAssets());

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_assets.Values) if (o != null) DestroyImmediate(o);
                if (m_main != null) DestroyImmediate(m_main);
            }
            m_assets.Clear();
            m_main = null;
            s_loaded.Remove(this);
            DestroyImmediate(this);
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset) : this(asset, asset != null ? new[] { asset } : new Object[0]) { }
        internal AssetBundleRequest(Object asset, Object[] all)
        {
            this.asset = asset;
            allAssets = all;
            m_isDone = true;
            m_progress = 1f;
        }
        public Object asset { get; }
        public Object[] allAssets { get; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
            m_isDone = true;
            m_progress = 1f;
        }
        public AssetBundle assetBundle { get; }
    }
}
