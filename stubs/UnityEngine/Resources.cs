// Stand-in for the Unity engine (Resources, TextAsset): the engine can't be had here; loads from the host's resources folder (EngineHost.ResourcesFolder).
//
// Files under the resources folder, looked up by path without extension as the engine does:
//   NAME.txt/.bytes/.json/.csv/.xml/.html/.yaml/.tsv/.fnt/...  -> TextAsset (text, bytes)
//   NAME.prefab   -> GameObject, written in the plain JSON form below
//   NAME.asset    -> ScriptableObject: {"type": "ClassName", "name": "optional", "fields": { ...field values... }}
//   NAME.png/.jpg/.tga/.psd/...  -> blank Texture2D of that name; NAME.mat -> blank Material; NAME.wav/.mp3/.ogg -> blank AudioClip
//   NAME.renderTexture -> blank 2x2 RenderTexture
//   (a missing file gives null, as the engine gives null for a missing asset)
//
// Prefab form (every key optional except where noted):
//   {
//     "name": "Root",                      // default: the file name
//     "active": true, "tag": "Untagged", "layer": 0,
//     "position": [0,0,0], "rotation": [0,0,0], "scale": [1,1,1],      // local; rotation as euler degrees (or [x,y,z,w])
//     "components": [
//       { "type": "ClassName",             // required: script or engine component, simple or full type name
//         "enabled": true,
//         "fields": {                      // fields (any visibility, base classes too) or settable properties, by name
//           "count": 3, "label": "text", "kind": "EnumMember",
//           "offset": [1,2,3],             // Vector2/3/4, Quaternion, Color ([r,g,b,a]), Rect ([x,y,w,h]); or {"x":..,"y":..}
//           "list": [1,2,3],               // arrays and List<T>
//           "data": { "a": 1 },            // plain [Serializable] class or struct: its fields
//           "target": {"ref": "Child/Sub"},                 // reference inside this prefab: path from the root ("" = root);
//           "label2": {"ref": "Child", "component": "UILabel"}, // gives the GameObject, its Transform or the component the
//                                                           // field's type asks for ("component" picks a type by name)
//           "prefab": {"resource": "Prefabs/Other"},        // another resource, loaded with Resources.Load(path, fieldType)
//           "m_Animations": [{"name": "stand", "length": 1}], // an asset the file holds with the object (not a GameObject or
//                                                           // component): a new one of the field's type, its fields set
//           "none": null } } ],
//     "children": [ { ...the same form... } ]
//   }
// Resources.Load of a prefab gives a template GameObject: its scripts don't run and Find doesn't see it; Instantiate clones it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] m_bytes;
        string m_text;

        public TextAsset() : this("") { }
        public TextAsset(string text) { m_text = text ?? ""; m_bytes = Encoding.UTF8.GetBytes(m_text); }
        internal TextAsset(byte[] bytes) { m_bytes = bytes ?? new byte[0]; }

        public string text
        {
            get
            {
                if (m_text == null)
                {
                    int start = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                    m_text = Encoding.UTF8.GetString(m_bytes, start, m_bytes.Length - start);
                }
                return m_text;
            }
        }
        public byte[] bytes { get { return m_bytes; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        static readonly string[] TextExt = { ".txt", ".bytes", ".json", ".csv", ".xml", ".html", ".htm", ".yaml", ".yml", ".tsv", ".fnt", ".md", ".dat", ".lua" };
        static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".tif", ".tiff", ".exr" };
        static readonly string[] AudioExt = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        internal static void ClearCache() { s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null || systemTypeInstance == null) return null;
            Type type = systemTypeInstance;
            string file = FindFile(path, type);
            if (file == null) return null;
            string key = file + "|" + KindKey(file, type);
            Object o;
            if (s_cache.TryGetValue(key, out o) && !o.m_destroyed) return Pick(o, type);
            try { o = LoadFile(file, type); }
            catch (Exception e) { Debug.LogError("Resources.Load(\"" + path + "\") failed: " + e.Message); return null; }
            if (o == null) return null;
            s_cache[key] = o;
            return Pick(o, type);
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }
        /// <summary>
        /// Loads at once inside this call and returns a request that is already done, with progress
        /// 1, unlike Unity, where a ResourceRequest finishes on a later frame and is waited on by
        /// yielding or polling isDone.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            r.m_asset = Load(path, type);
            r.m_progress = 1f; r.m_isDone = true;
            return r;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object
        {
            Object[] a = LoadAll(path, typeof(T));
            T[] r = new T[a.Length];
            for (int i = 0; i < a.Length; i++) r[i] = (T)a[i];
            return r;
        }
        public static Object[] LoadAll(string path, Type type)
        {
            List<Object> r = new List<Object>();
            string root = EngineHost.ResourcesFolder;
            if (root == null) return r.ToArray();
            string dir = Path.Combine(root, (path ?? "").Replace('\\', '/').Trim('/'));
            if (Directory.Exists(dir))
            {
                HashSet<string> seen = new HashSet<string>();
                foreach (string f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories))
                {
                    if (f.EndsWith(".meta")) continue;
                    string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                    string noExt = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    if (!seen.Add(noExt)) continue;
                    Object o = Load(noExt, type);
                    if (o != null) r.Add(o);
                }
            }
            else
            {
                Object o = Load(path, type);
                if (o != null) r.Add(o);
            }
            return r.ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> r = Engine.AllObjectsOfType(type, true);
            foreach (Object o in s_cache.Values)
                if (!o.m_destroyed && type.IsInstanceOfType(o) && !r.Contains(o)) r.Add(o);
            return r.ToArray();
        }
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            Object[] a = FindObjectsOfTypeAll(typeof(T));
            T[] r = new T[a.Length];
            for (int i = 0; i < a.Length; i++) r[i] = (T)a[i];
            return r;
        }

        /// <summary>
        /// Here the asset is only removed from the load cache, so the object stays usable and the
        /// next Load of its path reads the file again into a new object; Unity instead unloads the
        /// asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            if (ReferenceEquals(assetToUnload, null)) return;
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            foreach (KeyValuePair<string, Object> kv in new List<KeyValuePair<string, Object>>(s_cache))
                if (ReferenceEquals(kv.Value, assetToUnload)) s_cache.Remove(kv.Key);
        }

        /// <summary>
        /// Frees nothing and returns an operation that is already done, with progress 1, unlike
        /// Unity, which unloads the assets nothing references and finishes the operation later.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_progress = 1f; op.m_isDone = true;
            return op;
        }

        // --- files ------------------------------------------------------------------------
        static bool Is(string ext, string[] set) { return Array.IndexOf(set, ext) >= 0; }

        static string KindKey(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (Is(ext, TextExt)) return "text";
            return ext;
        }

        static bool Fits(string ext, Type type)
        {
            if (type == typeof(Object)) return true;
            if (ext == ".prefab") return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (ext == ".asset") return typeof(ScriptableObject).IsAssignableFrom(type);
            if (Is(ext, TextExt)) return type == typeof(TextAsset);
            if (Is(ext, ImageExt)) return type.IsAssignableFrom(typeof(Texture2D));
            if (ext == ".mat") return type == typeof(Material);
            if (ext == ".rendertexture") return type.IsAssignableFrom(typeof(RenderTexture));
            if (Is(ext, AudioExt)) return type.Name == "AudioClip";
            return false;
        }

        static int Rank(string ext)
        {
            if (ext == ".prefab") return 0;
            if (ext == ".asset") return 1;
            if (Is(ext, TextExt)) return 2;
            if (Is(ext, ImageExt)) return 3;
            return 4;
        }

        static string FindFile(string path, Type type)
        {
            string root = EngineHost.ResourcesFolder;
            if (string.IsNullOrEmpty(root)) return null;
            string rel = path.Replace('\\', '/').Trim('/');
            string[] parts = rel.Split('/');
            string dir = root;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++) dir = Entry(dir, parts[i]);
            string stem = parts[parts.Length - 1];
            if (dir == null || !Directory.Exists(dir)) return null;
            string best = null; int bestRank = int.MaxValue;
            foreach (string f in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (!string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase) || ext == ".meta") continue;
                if (!Fits(ext, type)) continue;
                int rank = Rank(ext);
                if (rank < bestRank) { best = f; bestRank = rank; }
            }
            return best;
        }

        // a folder of the path, matched without regard to case when the exact name isn't there
        static string Entry(string dir, string name)
        {
            if (!Directory.Exists(dir)) return null;
            string exact = Path.Combine(dir, name);
            if (Directory.Exists(exact)) return exact;
            foreach (string d in Directory.GetDirectories(dir))
                if (string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)) return d;
            return null;
        }

        static Object Pick(Object o, Type type)
        {
            if (type.IsInstanceOfType(o)) return o;
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return null;
        }

        /// <summary>
        /// Image, .mat, .renderTexture and audio files are never read here: each gives an empty
        /// object (a 2x2 Texture2D, a Material with the Standard shader, a 2x2 RenderTexture with a
        /// 24-bit depth buffer, a new AudioClip), unlike Unity, which loads the pixels, material
        /// properties or samples stored in the asset.
        /// </summary>
        static Object LoadFile(string file, Type type)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string stem = Path.GetFileNameWithoutExtension(file);
            Object o;
            if (ext == ".prefab") o = PrefabReader.ReadPrefab(File.ReadAllText(file), stem);
            else if (ext == ".asset") o = PrefabReader.ReadAsset(File.ReadAllText(file), stem);
            else if (Is(ext, TextExt)) o = new TextAsset(File.ReadAllBytes(file));
            else if (Is(ext, ImageExt)) o = new Texture2D(2, 2);
            else if (ext == ".mat") o = new Material(Shader.Find("Standard"));
            else if (ext == ".rendertexture") o = new RenderTexture(2, 2, 24);
            else if (Is(ext, AudioExt))
            {
                Type at = typeof(Object).Assembly.GetType("UnityEngine.AudioClip");
                o = at == null ? null : (Object)Activator.CreateInstance(at, true);
            }
            else o = null;
            if (o != null && !(o is GameObject)) o.name = stem;
            return o;
        }
    }

    // Turns the plain JSON prefab / asset form (see Resources) into objects.
    internal static class PrefabReader
    {
        const BindingFlags AllInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        class PendingRef { public object target; public MemberInfo member; public Type type; public string path; public string component; public IList list; public int index; }

        internal static GameObject ReadPrefab(string json, string defaultName)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                List<KeyValuePair<Component, JsonElement>> fields = new List<KeyValuePair<Component, JsonElement>>();
                GameObject root = BuildObject(doc.RootElement, defaultName, null, fields);
                List<PendingRef> refs = new List<PendingRef>();
                foreach (KeyValuePair<Component, JsonElement> kv in fields)
                    SetFields(kv.Key, kv.Value, refs);
                foreach (PendingRef r in refs) Resolve(root, r);
                return root;
            }
        }

        internal static ScriptableObject ReadAsset(string json, string defaultName)
        {
            using (JsonDocument doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
            {
                JsonElement e = doc.RootElement;
                string typeName = e.GetProperty("type").GetString();
                Type t = Messages.FindType(typeName);
                if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t)) throw new InvalidDataException("unknown ScriptableObject type " + typeName);
                ScriptableObject so = (ScriptableObject)Activator.CreateInstance(t, true);
                so.name = Str(e, "name") ?? defaultName;
                JsonElement f;
                if (e.TryGetProperty("fields", out f)) SetFields(so, f, null);
                Messages.CallLifecycle(so, "Awake");
                Messages.CallLifecycle(so, "OnEnable");
                return so;
            }
        }

        static string Str(JsonElement e, string name)
        {
            JsonElement v;
            return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;
        }

        static GameObject BuildObject(JsonElement e, string defaultName, Transform parent, List<KeyValuePair<Component, JsonElement>> fields)
        {
            GameObject go = new GameObject(Str(e, "name") ?? defaultName, true);
            JsonElement v;
            if (e.TryGetProperty("active", out v)) go.m_activeSelf = v.GetBoolean();
            if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
            if (e.TryGetProperty("layer", out v)) go.layer = v.GetInt32();
            Transform t = go.m_transform;
            if (e.TryGetProperty("position", out v)) t.localPosition = (Vector3)Convert(v, typeof(Vector3), null, null);
            if (e.TryGetProperty("rotation", out v))
                t.localRotation = v.GetArrayLength() == 4 ? (Quaternion)Convert(v, typeof(Quaternion), null, null) : Quaternion.Euler((Vector3)Convert(v, typeof(Vector3), null, null));
            if (e.TryGetProperty("scale", out v)) t.localScale = (Vector3)Convert(v, typeof(Vector3), null, null);
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            if (e.TryGetProperty("components", out v))
                foreach (JsonElement c in v.EnumerateArray())
                {
                    string typeName = Str(c, "type");
                    Type ct = typeName == null ? null : Messages.FindType(typeName);
                    if (ct == null || !typeof(Component).IsAssignableFrom(ct)) throw new InvalidDataException("unknown component type " + typeName);
                    Component comp;
                    if (ct == typeof(Transform)) comp = t;
                    else { comp = (Component)Activator.CreateInstance(ct, true); Cloner.InitSerialized(comp); go.AttachComponent(comp); }
                    JsonElement en;
                    if (c.TryGetProperty("enabled", out en) && comp is Behaviour) ((Behaviour)comp).m_enabled = en.GetBoolean();
                    JsonElement f;
                    if (c.TryGetProperty("fields", out f)) fields.Add(new KeyValuePair<Component, JsonElement>(comp, f));
                }
            if (e.TryGetProperty("children", out v))
                foreach (JsonElement c in v.EnumerateArray()) BuildObject(c, "GameObject", t, fields);
            return go;
        }

        static MemberInfo FindMember(Type t, string name, out Type memberType)
        {
            for (Type bt = t; bt != null; bt = bt.BaseType)
            {
                FieldInfo f = bt.GetField(name, AllInstance | BindingFlags.DeclaredOnly);
                if (f != null) { memberType = f.FieldType; return f; }
            }
            PropertyInfo p = t.GetProperty(name, AllInstance);
            if (p != null && p.CanWrite) { memberType = p.PropertyType; return p; }
            memberType = null;
            return null;
        }

        static void SetMember(object target, MemberInfo m, object value)
        {
            FieldInfo f = m as FieldInfo;
            if (f != null) f.SetValue(target, value);
            else ((PropertyInfo)m).SetValue(target, value);
        }

        static void SetFields(object target, JsonElement fields, List<PendingRef> refs)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                Type mt;
                MemberInfo m = FindMember(target.GetType(), p.Name, out mt);
                if (m == null) { Debug.LogWarning("prefab: " + target.GetType().Name + " has no field " + p.Name); continue; }
                PendingRef pr = RefOf(p.Value);
                if (pr != null)
                {
                    if (refs == null) { Debug.LogWarning("prefab: reference " + p.Name + " outside a prefab"); continue; }
                    pr.target = target; pr.member = m; pr.type = mt;
                    refs.Add(pr);
                    continue;
                }
                SetMember(target, m, Convert(p.Value, mt, refs, null));
            }
        }

        static PendingRef RefOf(JsonElement e)
        {
            JsonElement r;
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("ref", out r)) return null;
            return new PendingRef { path = r.GetString() ?? "", component = Str(e, "component") };
        }

        static void Resolve(GameObject root, PendingRef r)
        {
            Transform t = r.path.Length == 0 || r.path == "." ? root.m_transform : root.m_transform.Find(r.path);
            object value = null;
            if (t == null) Debug.LogWarning("prefab " + root.name + ": no object at " + r.path);
            else
            {
                GameObject go = t.m_gameObject;
                Type want = r.type;
                if (r.component != null)
                {
                    Type ct = Messages.FindType(r.component);
                    value = ct == null ? null : go.GetComponent(ct);
                }
                else if (want == typeof(GameObject) || want == typeof(Object) || want == typeof(object)) value = go;
                else if (want == typeof(Transform)) value = t;
                else if (typeof(Component).IsAssignableFrom(want)) value = go.GetComponent(want);
                if (value == null) Debug.LogWarning("prefab " + root.name + ": nothing of type " + (r.component ?? want.Name) + " at " + r.path);
            }
            if (r.list != null) r.list[r.index] = value;
            else SetMember(r.target, r.member, value);
        }

        static double Num(JsonElement e) { return e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble(); }

        static float[] Floats(JsonElement e, string[] names)
        {
            float[] r = new float[names.Length];
            if (e.ValueKind == JsonValueKind.Array)
            {
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray()) { if (i < r.Length) r[i] = (float)Num(x); i++; }
                return r;
            }
            for (int i = 0; i < names.Length; i++)
            {
                JsonElement v;
                if (e.TryGetProperty(names[i], out v)) r[i] = (float)Num(v);
            }
            return r;
        }

        static object Convert(JsonElement e, Type t, List<PendingRef> refs, object unused)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            Type nt = Nullable.GetUnderlyingType(t);
            if (nt != null) t = nt;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.String ? bool.Parse(e.GetString()) : e.GetBoolean();
            if (t.IsEnum)
            {
                if (e.ValueKind == JsonValueKind.String) return Enum.Parse(t, e.GetString(), true);
                return Enum.ToObject(t, e.GetInt64());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (e.ValueKind == JsonValueKind.String && t == typeof(char)) return e.GetString()[0];
                return System.Convert.ChangeType(Num(e), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector2)) { float[] f = Floats(e, new[] { "x", "y" }); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { float[] f = Floats(e, new[] { "x", "y", "z" }); return new Vector3(f[0], f[1], f[2]); }
            if (t == typeof(Vector4)) { float[] f = Floats(e, new[] { "x", "y", "z", "w" }); return new Vector4(f[0], f[1], f[2], f[3]); }
            if (t == typeof(Quaternion))
            {
                float[] f = Floats(e, new[] { "x", "y", "z", "w" });
                if (e.ValueKind == JsonValueKind.Array && e.GetArrayLength() == 3) return Quaternion.Euler(f[0], f[1], f[2]);
                return new Quaternion(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(Color))
            {
                float[] f = Floats(e, new[] { "r", "g", "b", "a" });
                if (e.ValueKind == JsonValueKind.Array && e.GetArrayLength() == 3) f[3] = 1f;
                if (e.ValueKind == JsonValueKind.Object && !e.TryGetProperty("a", out _)) f[3] = 1f;
                return new Color(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(Color32))
            {
                float[] f = Floats(e, new[] { "r", "g", "b", "a" });
                if (e.ValueKind == JsonValueKind.Array && e.GetArrayLength() == 3) f[3] = 255f;
                return new Color32((byte)f[0], (byte)f[1], (byte)f[2], (byte)f[3]);
            }
            if (t == typeof(Rect)) { float[] f = Floats(e, new[] { "x", "y", "width", "height" }); return new Rect(f[0], f[1], f[2], f[3]); }
            if (typeof(Object).IsAssignableFrom(t))
            {
                JsonElement res;
                if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("resource", out res))
                    return Resources.Load(res.GetString(), t == typeof(Object) ? typeof(Object) : t);
                if (e.ValueKind == JsonValueKind.String && t == typeof(TextAsset)) return new TextAsset(e.GetString());
                if (e.ValueKind == JsonValueKind.Object && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract)
                {
                    // an asset the prefab's file holds with it (as a model's file holds its animation clips): its fields
                    Object a = (Object)Activator.CreateInstance(t, true);
                    SetFields(a, e, null);
                    return a;
                }
                throw new InvalidDataException("a reference to " + t.Name + " must be {\"ref\": path}, {\"resource\": path} or the fields of an asset the file holds");
            }
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                Array a = Array.CreateInstance(et, e.GetArrayLength());
                int i = 0;
                foreach (JsonElement x in e.EnumerateArray())
                {
                    PendingRef pr = RefOf(x);
                    if (pr != null && refs != null) { pr.list = a; pr.index = i; pr.type = et; refs.Add(pr); }
                    else a.SetValue(Convert(x, et, refs, null), i);
                    i++;
                }
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList l = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in e.EnumerateArray())
                {
                    PendingRef pr = RefOf(x);
                    l.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                    if (pr != null && refs != null) { pr.list = l; pr.index = l.Count - 1; pr.type = et; refs.Add(pr); }
                    else l[l.Count - 1] = Convert(x, et, refs, null);
                }
                return l;
            }
            if (e.ValueKind == JsonValueKind.Object)
            {
                object o = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true);
                if (t.IsValueType)
                {
                    // boxed struct: set fields on the box, then return it
                    SetFields(o, e, null);
                    return o;
                }
                SetFields(o, e, refs);
                return o;
            }
            throw new InvalidDataException("can't turn " + e.ValueKind + " into " + t.Name);
        }
    }
}
