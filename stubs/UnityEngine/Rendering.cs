// Stand-in for the Unity engine (Camera, renderers, Material, Shader, Mesh, TextMesh, render settings): the engine can't be had here; state kept, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static List<Camera> Live()
        {
            var l = new List<Camera>();
            foreach (Camera c in FindObjectsOfType<Camera>())
                if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) l.Add(c);
            l.Sort((a, b) => a.depth.CompareTo(b.depth));
            return l;
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Live()) if (c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        public static Camera current { get; internal set; }
        public static Camera[] allCameras => Live().ToArray();
        public static int allCamerasCount => Live().Count;
        public static int GetAllCameras(Camera[] cameras)
        {
            List<Camera> l = Live();
            int n = Math.Min(l.Count, cameras.Length);
            for (int i = 0; i < n; i++) cameras[i] = l[i];
            return n;
        }

        public float depth { get; set; } = -1f;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public RenderTexture targetTexture { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool hdr { get; set; }
        public bool allowHDR { get => hdr; set => hdr = value; }
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public DepthTextureMode depthTextureMode { get; set; }
        public float[] layerCullDistances { get; set; } = new float[32];
        public bool layerCullSpherical { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }

        float? m_aspect;
        public float aspect
        {
            get => m_aspect ?? (pixelHeight > 0f ? pixelWidth / pixelHeight : 1f);
            set => m_aspect = value;
        }
        public void ResetAspect() { m_aspect = null; }

        Rect TargetRect => targetTexture != null
            ? new Rect(0f, 0f, targetTexture.width, targetTexture.height)
            : new Rect(0f, 0f, Screen.width, Screen.height);

        public Rect pixelRect
        {
            get
            {
                Rect t = TargetRect, r = rect;
                float x0 = Mathf.Clamp01(r.xMin), y0 = Mathf.Clamp01(r.yMin), x1 = Mathf.Clamp01(r.xMax), y1 = Mathf.Clamp01(r.yMax);
                return new Rect(x0 * t.width, y0 * t.height, (x1 - x0) * t.width, (y1 - y0) * t.height);
            }
            set
            {
                Rect t = TargetRect;
                rect = new Rect(value.x / t.width, value.y / t.height, value.width / t.width, value.height / t.height);
            }
        }
        public float pixelWidth => pixelRect.width;
        public float pixelHeight => pixelRect.height;

        Matrix4x4 CameraToWorld => Matrix4x4.TRS(transform != null ? transform.position : Vector3.zero,
            transform != null ? transform.rotation : Quaternion.identity, Vector3.one);

        Matrix4x4? m_worldToCamera;
        public Matrix4x4 worldToCameraMatrix
        {
            get => m_worldToCamera ?? (Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * CameraToWorld.inverse);
            set => m_worldToCamera = value;
        }
        public Matrix4x4 cameraToWorldMatrix => worldToCameraMatrix.inverse;
        public void ResetWorldToCameraMatrix() { m_worldToCamera = null; }

        Matrix4x4? m_projection;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_projection.HasValue) return m_projection.Value;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set => m_projection = value;
        }
        public void ResetProjectionMatrix() { m_projection = null; }

        // Screen/viewport mapping: x, y through the projection; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint3x4(position);
            Vector4 clip = projectionMatrix * new Vector4(v.x, v.y, v.z, 1f);
            float w = clip.w != 0f ? clip.w : 1f;
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f, z = position.z;
            Vector3 v;
            if (orthographic && !m_projection.HasValue)
                v = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, -z);
            else
            {
                Matrix4x4 inv = projectionMatrix.inverse;
                Vector3 nearV = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
                if (orthographic)
                    v = new Vector3(nearV.x, nearV.y, -z);
                else
                {
                    float d = nearV.z != 0f ? -z / nearV.z : 0f;
                    v = nearV * d;
                }
            }
            return cameraToWorldMatrix.MultiplyPoint3x4(v);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.width != 0f ? (position.x - p.x) / p.width : 0f, p.height != 0f ? (position.y - p.y) / p.height : 0f, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(origin, far - origin);
        }
        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

        /// <summary>
        /// These are empty here: nothing is drawn and replacement shaders have no effect, whereas
        /// Unity renders the camera's view into its target.
        /// </summary>
        public void Render() { }
        public void RenderWithShader(Shader shader, string replacementTag) { }
        public void SetReplacementShader(Shader shader, string replacementTag) { }
        public void ResetReplacementShader() { }
        /// <summary>
        /// Copies only the settings listed below plus position and rotation, unlike Unity, which
        /// copies all camera settings. Here hdr, renderingPath, eventMask, depthTextureMode,
        /// useOcclusionCulling and the cull distances stay as they were.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            if (other == null) return;
            depth = other.depth; cullingMask = other.cullingMask; orthographic = other.orthographic;
            orthographicSize = other.orthographicSize; fieldOfView = other.fieldOfView; nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane; clearFlags = other.clearFlags; backgroundColor = other.backgroundColor;
            rect = other.rect; targetTexture = other.targetTexture;
            if (transform != null && other.transform != null) { transform.position = other.transform.position; transform.rotation = other.transform.rotation; }
        }
    }

    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_byName = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
        static readonly Dictionary<string, object> s_globals = new Dictionary<string, object>();

        Shader(string name) { this.name = name; }

        /// <summary>
        /// Gives a shader for any non-empty name and creates it on first request, unlike Unity,
        /// which returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            if (!s_byName.TryGetValue(name, out s) || s == null) { s = new Shader(name); s_byName[name] = s; }
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_ids.TryGetValue(name, out id)) { id = s_ids.Count + 1; s_ids[name] = id; }
            return id;
        }
        internal static string IDToName(int id)
        {
            foreach (var kv in s_ids) if (kv.Value == id) return kv.Key;
            return "#" + id;
        }

        /// <summary>
        /// Fixed here: every shader counts as supported and has queue 2000, where Unity asks the
        /// hardware and reads the queue from the shader.
        /// </summary>
        public bool isSupported => true;
        public int maximumLOD { get; set; } = -1;
        public int renderQueue { get; internal set; } = 2000;
        public static int globalMaximumLOD { get; set; } = -1;

        public static void SetGlobalColor(string name, Color value) { s_globals[name] = value; }
        public static void SetGlobalFloat(string name, float value) { s_globals[name] = value; }
        public static void SetGlobalInt(string name, int value) { s_globals[name] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { s_globals[name] = value; }
        public static void SetGlobalTexture(string name, Texture value) { s_globals[name] = value; }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { s_globals[name] = value; }
        /// <summary>
        /// Only a value stored by SetGlobalFloat is read back. One set by SetGlobalInt is kept as
        /// an int and gives 0 here, whereas Unity stores such ints as floats.
        /// </summary>
        public static float GetGlobalFloat(string name) => s_globals.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public static Color GetGlobalColor(string name) => s_globals.TryGetValue(name, out object v) && v is Color c ? c : Color.clear;
        public static void EnableKeyword(string keyword) { s_globals["#kw:" + keyword] = true; }
        public static void DisableKeyword(string keyword) { s_globals.Remove("#kw:" + keyword); }
        public static bool IsKeywordEnabled(string keyword) => s_globals.ContainsKey("#kw:" + keyword);
        public static void WarmupAllShaders() { }
    }

    public class Material : Object
    {
        Dictionary<string, object> m_props = new Dictionary<string, object>();
        HashSet<string> m_keywords = new HashSet<string>();
        int m_renderQueue = -1;
        int m_tablesOwner; // instance id the tables belong to: an Instantiate copy takes its own on first change

        void Own()
        {
            if (m_tablesOwner == GetInstanceID()) return;
            m_props = new Dictionary<string, object>(m_props);
            m_keywords = new HashSet<string>(m_keywords);
            m_tablesOwner = GetInstanceID();
        }

        /// <summary>
        /// The material starts with only _Color and _MainTex, so HasProperty is true just for those
        /// and for names set later, unlike Unity, where it reports the properties the shader
        /// declares.
        /// </summary>
        public Material(Shader shader)
        {
            m_tablesOwner = GetInstanceID();
            this.shader = shader;
            m_props["_Color"] = Color.white;
            m_props["_MainTex"] = null;
        }
        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            m_tablesOwner = GetInstanceID();
            name = source.name;
            shader = source.shader;
            foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value;
            foreach (string k in source.m_keywords) m_keywords.Add(k);
            m_renderQueue = source.m_renderQueue;
        }
        /// <summary>
        /// The contents are only hashed into a shader name and never compiled, unlike Unity's
        /// constructor, which builds a shader from the source text.
        /// </summary>
        public Material(string contents) : this(Shader.Find("Custom/" + (contents ?? "").GetHashCode().ToString("x8"))) { }

        public Shader shader { get; set; }
        public int renderQueue
        {
            get => m_renderQueue >= 0 ? m_renderQueue : (shader != null ? shader.renderQueue : 2000);
            set => m_renderQueue = value;
        }
        /// <summary>
        /// Always 1 here, while Unity counts the passes of the shader.
        /// </summary>
        public int passCount => 1;
        public string[] shaderKeywords
        {
            get { var a = new string[m_keywords.Count]; m_keywords.CopyTo(a); return a; }
            set { Own(); m_keywords.Clear(); if (value != null) foreach (string k in value) m_keywords.Add(k); }
        }
        public void EnableKeyword(string keyword) { Own(); m_keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { Own(); m_keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) => m_keywords.Contains(keyword);

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }

        T Get<T>(string name, T fallback) => m_props.TryGetValue(name, out object v) && v is T t ? t : fallback;

        public bool HasProperty(string propertyName) => m_props.ContainsKey(propertyName);
        public bool HasProperty(int nameID) => HasProperty(Shader.IDToName(nameID));

        public void SetColor(string propertyName, Color color) { Own(); m_props[propertyName] = color; }
        public void SetColor(int nameID, Color color) { SetColor(Shader.IDToName(nameID), color); }
        public Color GetColor(string propertyName) => Get(propertyName, Color.clear);
        public Color GetColor(int nameID) => GetColor(Shader.IDToName(nameID));
        public void SetFloat(string propertyName, float value) { Own(); m_props[propertyName] = value; }
        public void SetFloat(int nameID, float value) { SetFloat(Shader.IDToName(nameID), value); }
        public float GetFloat(string propertyName) => Get(propertyName, 0f);
        public float GetFloat(int nameID) => GetFloat(Shader.IDToName(nameID));
        public void SetInt(string propertyName, int value) { Own(); m_props[propertyName] = (float)value; }
        public void SetInt(int nameID, int value) { SetInt(Shader.IDToName(nameID), value); }
        public int GetInt(string propertyName) => (int)GetFloat(propertyName);
        public int GetInt(int nameID) => GetInt(Shader.IDToName(nameID));
        public void SetVector(string propertyName, Vector4 vector) { Own(); m_props[propertyName] = vector; }
        public void SetVector(int nameID, Vector4 vector) { SetVector(Shader.IDToName(nameID), vector); }
        public Vector4 GetVector(string propertyName) => Get(propertyName, Vector4.zero);
        public Vector4 GetVector(int nameID) => GetVector(Shader.IDToName(nameID));
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { Own(); m_props[propertyName] = matrix; }
        public Matrix4x4 GetMatrix(string propertyName) => Get(propertyName, Matrix4x4.identity);
        public void SetTexture(string propertyName, Texture texture) { Own(); m_props[propertyName] = texture; }
        public void SetTexture(int nameID, Texture texture) { SetTexture(Shader.IDToName(nameID), texture); }
        public Texture GetTexture(string propertyName) => Get<Texture>(propertyName, null);
        public Texture GetTexture(int nameID) => GetTexture(Shader.IDToName(nameID));
        public void SetTextureOffset(string propertyName, Vector2 offset) { Own(); m_props[propertyName + "#offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) => Get(propertyName + "#offset", Vector2.zero);
        public void SetTextureScale(string propertyName, Vector2 scale) { Own(); m_props[propertyName + "#scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) => Get(propertyName + "#scale", Vector2.one);
        public void SetOverrideTag(string tag, string val) { Own(); m_props["#tag:" + tag] = val; }
        /// <summary>
        /// Only tags set with SetOverrideTag are found and searchFallbacks is ignored, whereas
        /// Unity also reads the shader's own tags.
        /// </summary>
        public string GetTag(string tag, bool searchFallbacks) => Get("#tag:" + tag, "");
        public string GetTag(string tag, bool searchFallbacks, string defaultValue) => Get("#tag:" + tag, defaultValue);
        public void SetPass(int pass) { }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            Own();
            foreach (var kv in mat.m_props) m_props[kv.Key] = kv.Value;
        }
        public void Lerp(Material start, Material end, float t)
        {
            Own();
            foreach (var kv in start.m_props)
            {
                if (kv.Value is Color c && end.m_props.TryGetValue(kv.Key, out object e) && e is Color ce) m_props[kv.Key] = Color.Lerp(c, ce, t);
                else if (kv.Value is float f && end.m_props.TryGetValue(kv.Key, out object e2) && e2 is float fe) m_props[kv.Key] = Mathf.Lerp(f, fe, t);
            }
        }
    }

    public class Renderer : Component
    {
        Material[] m_shared = new Material[0];
        int m_instancedFor; // instance id of the renderer whose .material made the instances (not a copy made by Instantiate)
        bool m_instanced { get => m_instancedFor != 0 && m_instancedFor == GetInstanceID(); set => m_instancedFor = value ? GetInstanceID() : 0; }

        public bool enabled { get; set; } = true;
        /// <summary>
        /// True whenever the renderer is enabled and its object is active, unlike Unity, where it
        /// means some camera currently sees the renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject != null && gameObject.activeInHierarchy;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool useLightProbes { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; }
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Transform probeAnchor { get; set; }

        public Material sharedMaterial
        {
            get => m_shared.Length > 0 ? m_shared[0] : null;
            set
            {
                if (m_shared.Length == 0) m_shared = new Material[1];
                m_shared[0] = value;
                m_instanced = false;
            }
        }
        public Material[] sharedMaterials
        {
            get => (Material[])m_shared.Clone();
            set { m_shared = value != null ? (Material[])value.Clone() : new Material[0]; m_instanced = false; }
        }

        void Instance()
        {
            if (m_instanced) return;
            for (int i = 0; i < m_shared.Length; i++)
                if (m_shared[i] != null)
                {
                    var m = new Material(m_shared[i]);
                    if (!m.name.EndsWith(" (Instance)")) m.name = m.name + " (Instance)";
                    m_shared[i] = m;
                }
            m_instanced = true;
        }

        // A renderer with no material is given the default one, as the engine does.
        public Material material
        {
            get { if (sharedMaterial == null) sharedMaterial = new Material(Shader.Find("Standard")) { name = "Default-Material" }; Instance(); return sharedMaterial; }
            set { sharedMaterial = value; m_instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set { sharedMaterials = value; m_instanced = true; }
        }

        public virtual Bounds bounds => new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);

        internal Bounds MeshWorldBounds(Mesh mesh)
        {
            if (mesh == null || transform == null) return new Bounds(transform != null ? transform.position : Vector3.zero, Vector3.zero);
            Bounds local = mesh.bounds;
            Vector3 mn = local.min, mx = local.max;
            Bounds b = new Bounds(transform.TransformPoint(mn), Vector3.zero);
            for (int i = 1; i < 8; i++)
                b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
            return b;
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter f = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
                return f != null && f.sharedMesh != null ? MeshWorldBounds(f.sharedMesh) : base.bounds;
            }
        }
        public Mesh additionalVertexStreams { get; set; }
    }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public bool skinnedMotionVectors { get; set; }
        public Bounds localBounds { get; set; }
        readonly Dictionary<int, float> m_blendShapeWeights = new Dictionary<int, float>();

        public override Bounds bounds => sharedMesh != null ? MeshWorldBounds(sharedMesh) : base.bounds;
        /// <summary>
        /// Copies the shared mesh as it is and ignores bones and blend-shape weights, whereas Unity
        /// bakes the current skinned pose.
        /// </summary>
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null || sharedMesh == null) return;
            mesh.Clear();
            mesh.vertices = sharedMesh.vertices;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
            mesh.colors = sharedMesh.colors;
            mesh.subMeshCount = sharedMesh.subMeshCount;
            for (int i = 0; i < sharedMesh.subMeshCount; i++) mesh.SetTriangles(sharedMesh.GetTriangles(i), i);
        }
        public float GetBlendShapeWeight(int index) => m_blendShapeWeights.TryGetValue(index, out float w) ? w : 0f;
        public void SetBlendShapeWeight(int index, float value) { m_blendShapeWeights[index] = value; }
    }

    public class MeshFilter : Component
    {
        Mesh m_mesh;
        int m_instancedFor;
        bool m_instanced { get => m_instancedFor != 0 && m_instancedFor == GetInstanceID(); set => m_instancedFor = value ? GetInstanceID() : 0; }

        public Mesh sharedMesh { get => m_mesh; set { m_mesh = value; m_instanced = false; } }
        public Mesh mesh
        {
            get
            {
                if (m_mesh == null) { m_mesh = new Mesh(); m_instanced = true; }
                else if (!m_instanced)
                {
                    Mesh copy = Mesh.Copy(m_mesh);
                    copy.name = m_mesh.name + " Instance";
                    m_mesh = copy;
                    m_instanced = true;
                }
                return m_mesh;
            }
            set { m_mesh = value; m_instanced = true; }
        }
    }

    [Serializable]
    public struct BoneWeight : IEquatable<BoneWeight>
    {
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }

        public bool Equals(BoneWeight o) => weight0 == o.weight0 && weight1 == o.weight1 && weight2 == o.weight2 && weight3 == o.weight3
            && boneIndex0 == o.boneIndex0 && boneIndex1 == o.boneIndex1 && boneIndex2 == o.boneIndex2 && boneIndex3 == o.boneIndex3;
        public override bool Equals(object other) => other is BoneWeight b && Equals(b);
        public override int GetHashCode() => boneIndex0.GetHashCode() ^ (boneIndex1.GetHashCode() << 2) ^ (boneIndex2.GetHashCode() >> 2) ^ (boneIndex3.GetHashCode() >> 1);
        public static bool operator ==(BoneWeight a, BoneWeight b) => a.Equals(b);
        public static bool operator !=(BoneWeight a, BoneWeight b) => !a.Equals(b);
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector4[] m_tangents = new Vector4[0];
        Vector2[] m_uv = new Vector2[0];
        Vector2[] m_uv2 = new Vector2[0];
        Color[] m_colors = new Color[0];
        BoneWeight[] m_boneWeights = new BoneWeight[0];
        Matrix4x4[] m_bindposes = new Matrix4x4[0];
        List<int[]> m_subMeshes = new List<int[]> { new int[0] };
        int m_listOwner;

        public Mesh() { name = ""; m_listOwner = GetInstanceID(); }

        void Own()
        {
            if (m_listOwner == GetInstanceID()) return;
            m_subMeshes = new List<int[]>(m_subMeshes);
            m_listOwner = GetInstanceID();
        }

        internal static Mesh Copy(Mesh src)
        {
            var m = new Mesh();
            m.name = src.name;
            m.m_vertices = (Vector3[])src.m_vertices.Clone();
            m.m_normals = (Vector3[])src.m_normals.Clone();
            m.m_tangents = (Vector4[])src.m_tangents.Clone();
            m.m_uv = (Vector2[])src.m_uv.Clone();
            m.m_uv2 = (Vector2[])src.m_uv2.Clone();
            m.m_colors = (Color[])src.m_colors.Clone();
            m.m_boneWeights = (BoneWeight[])src.m_boneWeights.Clone();
            m.m_bindposes = (Matrix4x4[])src.m_bindposes.Clone();
            m.m_subMeshes = src.m_subMeshes.ConvertAll(a => (int[])a.Clone());
            m.bounds = src.bounds;
            return m;
        }

        static T[] Copy<T>(T[] a) => a != null ? (T[])a.Clone() : new T[0];

        public bool isReadable => true;
        public int vertexCount => m_vertices.Length;
        public Bounds bounds { get; set; }
        /// <summary>
        /// Bounds are recalculated here when vertices are assigned, while Unity recalculates them
        /// when triangles are assigned.
        /// </summary>
        public Vector3[] vertices { get => Copy(m_vertices); set { m_vertices = Copy(value); RecalculateBounds(); } }
        public Vector3[] normals { get => Copy(m_normals); set => m_normals = Copy(value); }
        public Vector4[] tangents { get => Copy(m_tangents); set => m_tangents = Copy(value); }
        public Vector2[] uv { get => Copy(m_uv); set => m_uv = Copy(value); }
        public Vector2[] uv2 { get => Copy(m_uv2); set => m_uv2 = Copy(value); }
        public Vector2[] uv1 { get => uv2; set => uv2 = value; }
        public Color[] colors { get => Copy(m_colors); set => m_colors = Copy(value); }
        public Color32[] colors32
        {
            get { var r = new Color32[m_colors.Length]; for (int i = 0; i < r.Length; i++) r[i] = m_colors[i]; return r; }
            set { m_colors = new Color[value != null ? value.Length : 0]; for (int i = 0; i < m_colors.Length; i++) m_colors[i] = value[i]; }
        }
        public BoneWeight[] boneWeights { get => Copy(m_boneWeights); set => m_boneWeights = Copy(value); }
        public Matrix4x4[] bindposes { get => Copy(m_bindposes); set => m_bindposes = Copy(value); }

        public int subMeshCount
        {
            get => m_subMeshes.Count;
            set
            {
                if (value < 1) value = 1;
                Own();
                while (m_subMeshes.Count < value) m_subMeshes.Add(new int[0]);
                if (m_subMeshes.Count > value) m_subMeshes.RemoveRange(value, m_subMeshes.Count - value);
            }
        }

        public int[] triangles
        {
            get
            {
                var all = new List<int>();
                foreach (int[] s in m_subMeshes) all.AddRange(s);
                return all.ToArray();
            }
            // Any index is accepted here, while Unity rejects triangles that reference vertices
            // beyond the vertex array and logs an error.
            set
            {
                m_subMeshes = new List<int[]> { Copy(value) };
            }
        }
        public int[] GetTriangles(int submesh) => Copy(m_subMeshes[submesh]);
        public void SetTriangles(int[] triangles, int submesh)
        {
            if (submesh >= m_subMeshes.Count) subMeshCount = submesh + 1;
            Own();
            m_subMeshes[submesh] = Copy(triangles);
        }
        public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles.ToArray(), submesh);
        public int[] GetIndices(int submesh) => GetTriangles(submesh);
        /// <summary>
        /// The topology is ignored, so line or point indices are stored as triangle lists, and
        /// RecalculateNormals and the triangles getter treat them that way.
        /// </summary>
        public void SetIndices(int[] indices, MeshTopology topology, int submesh) => SetTriangles(indices, submesh);
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals.ToArray(); }
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs.ToArray(); else uv2 = uvs.ToArray(); }
        public void SetColors(List<Color> inColors) { colors = inColors.ToArray(); }

        public void Clear() => Clear(true);
        public void Clear(bool keepVertexLayout)
        {
            m_vertices = new Vector3[0]; m_normals = new Vector3[0]; m_tangents = new Vector4[0]; m_uv = new Vector2[0]; m_uv2 = new Vector2[0];
            m_colors = new Color[0]; m_boneWeights = new BoneWeight[0];
            m_subMeshes = new List<int[]> { new int[0] };
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 mn = m_vertices[0], mx = m_vertices[0];
            foreach (Vector3 v in m_vertices) { mn = Vector3.Min(mn, v); mx = Vector3.Max(mx, v); }
            Bounds b = new Bounds();
            b.SetMinMax(mn, mx);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            var n = new Vector3[m_vertices.Length];
            foreach (int[] tris in m_subMeshes)
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
                    Vector3 face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                    n[a] += face; n[b] += face; n[c] += face;
                }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_normals = n;
        }

        /// <summary>
        /// Fills in zero tangents instead of computing them from normals and UVs as Unity does.
        /// </summary>
        public void RecalculateTangents() { m_tangents = new Vector4[m_vertices.Length]; }
        public void Optimize() { }
        public void MarkDynamic() { }
        /// <summary>
        /// Has no effect here, so isReadable stays true, while Unity, when passed true, frees the
        /// CPU copy and makes the mesh unreadable.
        /// </summary>
        public void UploadMeshData(bool markNoLogerReadable) { }

        public void CombineMeshes(CombineInstance[] combine) => CombineMeshes(combine, true, true);
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) => CombineMeshes(combine, mergeSubMeshes, true);
        /// <summary>
        /// Only positions, normals, the first UV set and colors are combined. Each of the last
        /// three is kept only when every input mesh has a full set. Tangents and the second UV set
        /// are dropped, though Unity's CombineMeshes carries them over.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
        {
            var verts = new List<Vector3>(); var norms = new List<Vector3>(); var uvs = new List<Vector2>(); var cols = new List<Color>();
            var subs = new List<List<int>>();
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int offset = verts.Count;
                Matrix4x4 mat = useMatrices ? ci.transform : Matrix4x4.identity;
                foreach (Vector3 v in m.m_vertices) verts.Add(mat.MultiplyPoint3x4(v));
                if (m.m_normals.Length == m.m_vertices.Length) foreach (Vector3 v in m.m_normals) norms.Add(mat.MultiplyVector(v).normalized);
                if (m.m_uv.Length == m.m_vertices.Length) uvs.AddRange(m.m_uv);
                if (m.m_colors.Length == m.m_vertices.Length) cols.AddRange(m.m_colors);
                int si = Math.Min(Math.Max(ci.subMeshIndex, 0), m.m_subMeshes.Count - 1);
                var tris = new List<int>();
                foreach (int t in m.m_subMeshes[si]) tris.Add(t + offset);
                if (mergeSubMeshes && subs.Count > 0) subs[0].AddRange(tris); else subs.Add(tris);
            }
            Clear();
            m_vertices = verts.ToArray();
            if (norms.Count == verts.Count) m_normals = norms.ToArray();
            if (uvs.Count == verts.Count) m_uv = uvs.ToArray();
            if (cols.Count == verts.Count) m_colors = cols.ToArray();
            m_subMeshes = subs.Count > 0 ? subs.ConvertAll(l => l.ToArray()) : new List<int[]> { new int[0] };
            RecalculateBounds();
        }
    }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public string[] fontNames { get; set; } = new string[0];
        public bool dynamic => true;
        public int fontSize { get; set; }
        /// <summary>
        /// Every character counts as present here, while Unity checks the font's glyphs.
        /// </summary>
        public bool HasCharacter(char c) => true;
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font(fontname) { fontSize = size };
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float offsetZ { get; set; }
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float characterSize { get; set; } = 1f;
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
        public bool richText { get; set; } = true;
        public Color color { get; set; } = Color.white;
    }

    public class GUIElement : Behaviour
    {
        /// <summary>
        /// Hit tests always fail and screen rects are empty here, whereas Unity computes both from
        /// the element's placement on screen.
        /// </summary>
        public bool HitTest(Vector3 screenPosition) => false;
        public bool HitTest(Vector3 screenPosition, Camera camera) => false;
        public Rect GetScreenRect() => new Rect();
        public Rect GetScreenRect(Camera camera) => new Rect();
    }

    public class GUIText : GUIElement
    {
        public string text { get; set; } = "";
        public Material material { get; set; }
        public Vector2 pixelOffset { get; set; }
        public Font font { get; set; }
        public TextAlignment alignment { get; set; }
        public TextAnchor anchor { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public float tabSize { get; set; } = 4f;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool richText { get; set; } = true;
        public Color color { get; set; } = Color.white;
    }

    public sealed class RenderSettings : Object
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
        public static Material skybox { get; set; }
        public static float haloStrength { get; set; }
        public static float flareStrength { get; set; }
    }

    public sealed class QualitySettings : Object
    {
        public static ColorSpace activeColorSpace { get; set; } = ColorSpace.Gamma;
        public static ColorSpace desiredColorSpace => activeColorSpace;
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; } = 4;
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; } = 150f;
        public static float lodBias { get; set; } = 1f;
        public static int maximumLODLevel { get; set; }
        public static string[] names { get; } = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int s_level = 3;
        public static int GetQualityLevel() => s_level;
        /// <summary>
        /// Only the index is stored and no settings change, whereas Unity switches shadows, pixel
        /// lights and the other quality settings to that level.
        /// </summary>
        public static void SetQualityLevel(int index) { s_level = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = index; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
    public enum BlendMode { Zero = 0, One = 1, DstColor = 2, SrcColor = 3, OneMinusDstColor = 4, SrcAlpha = 5, OneMinusSrcColor = 6, DstAlpha = 7, OneMinusDstAlpha = 8, SrcAlphaSaturate = 9, OneMinusSrcAlpha = 10 }
    public enum CompareFunction { Disabled = 0, Never = 1, Less = 2, Equal = 3, LessEqual = 4, Greater = 5, NotEqual = 6, GreaterEqual = 7, Always = 8 }
}
