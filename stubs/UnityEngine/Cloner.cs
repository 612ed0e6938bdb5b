// Stand-in for the Unity engine (Instantiate's deep copy): the engine can't be had here; copies the object tree and its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        const int MaxDepth = 10;
        static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_allFieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcComp != null) srcGo = srcComp.m_gameObject;
            if (srcGo == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<GameObject> newObjects = new List<GameObject>();
            GameObject root = CloneTree(srcGo, map, newObjects);
            root.name = srcGo.name + "(Clone)";

            foreach (KeyValuePair<Object, Object> kv in map)
            {
                Component sc = kv.Key as Component;
                if (sc != null) CopyComponent(sc, (Component)kv.Value, map);
            }

            Transform rt = root.m_transform;
            Transform st = srcGo.m_transform;
            if (parent != null)
            {
                rt.m_parent = parent;
                parent.m_children.Add(rt);
                if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation.Value; }
                else if (worldPositionStays) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            else if (position.HasValue) { rt.localPosition = position.Value; rt.localRotation = rotation.Value; }
            else if (st.m_parent != null) { rt.localPosition = st.position; rt.localRotation = st.rotation; rt.localScale = st.lossyScale; }

            // the clone becomes live: registered, then Awake/OnEnable as on a scene load
            foreach (GameObject g in newObjects) Engine.Register(g);
            foreach (GameObject g in newObjects)
                foreach (Component c in g.m_components.ToArray())
                    if (c is MonoBehaviour) Engine.RegisterBehaviour((MonoBehaviour)c);
            Engine.Activated(root);

            return srcComp != null ? map[srcComp] : root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<GameObject> created)
        {
            GameObject g = new GameObject(src.name, true);
            g.m_isTemplate = false;
            g.m_activeSelf = src.m_activeSelf;
            g.tag = src.tag;
            g.layer = src.layer;
            g.isStatic = src.isStatic;
            created.Add(g);
            map[src] = g;
            map[src.m_transform] = g.m_transform;
            foreach (Component c in src.m_components)
            {
                if (c.m_destroyed || c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.AttachComponent(n);
                map[c] = n;
            }
            foreach (Transform ch in src.m_transform.m_children)
            {
                if (ch.m_gameObject.m_destroyed) continue;
                GameObject cg = CloneTree(ch.m_gameObject, map, created);
                cg.m_transform.m_parent = g.m_transform;
                g.m_transform.m_children.Add(cg.m_transform);
            }
            return g;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            Transform st = src as Transform;
            if (st != null)
            {
                Transform dt = (Transform)dst;
                dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
                return;
            }
            Behaviour sb = src as Behaviour;
            if (sb != null) ((Behaviour)dst).m_enabled = sb.m_enabled;
            bool script = src is MonoBehaviour;
            foreach (FieldInfo f in Fields(src.GetType(), !script))
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, 0, !script));
        }

        // Fields copied by Instantiate: for scripts the serialized ones, for engine parts all of their state.
        internal static FieldInfo[] Fields(Type type, bool all)
        {
            FieldInfo[] r;
            Dictionary<Type, FieldInfo[]> cache = all ? s_allFieldCache : s_fieldCache;
            lock (cache)
            {
                if (cache.TryGetValue(type, out r)) return r;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly && !all) continue;
                    if (all) { list.Add(f); continue; }
                    if (f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            r = list.ToArray();
            lock (cache) cache[type] = r;
            return r;
        }

        // As the engine's serializer does for a new script component: serialized lists, arrays and plain
        // [Serializable] class fields are empty values, never null.
        internal static void InitSerialized(object o, int depth = 0)
        {
            if (!(o is MonoBehaviour) && depth == 0) return;
            foreach (FieldInfo f in Fields(o.GetType(), false))
            {
                Type t = f.FieldType;
                if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(t) || t.IsValueType || t == typeof(string)) continue;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType) f.SetValue(o, Activator.CreateInstance(t));
                else if (depth < 3 && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    // Nested plain class fields are created only three levels deep here (depth 0
                    // to 2), so deeper ones stay null; Unity's serializer fills them down to its
                    // depth limit.
                    object v = Activator.CreateInstance(t);
                    f.SetValue(o, v);
                    InitSerialized(v, depth + 1);
                }
            }
        }

        internal static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer) return false;
            if (t.IsGenericType && !t.IsValueType) return false;
            if (t.Assembly == typeof(object).Assembly) return false;   // the engine keeps no other framework type
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsSerializable || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        internal static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth, bool shallowCollections)
        {
            // A null plain [Serializable] class value stays null in the copy. Unity's serializer
            // has no null for such classes, so it would give the clone an instance with default
            // fields.
            if (v == null) return null;
            Object uo = v as Object;
            if (uo != null)
            {
                Object m;
                return map != null && map.TryGetValue(uo, out m) ? m : uo;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (depth > MaxDepth) return null;
            Array arr = v as Array;
            if (arr != null && arr.Rank == 1)
            {
                Array n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) n.SetValue(CopyValue(arr.GetValue(i), t.GetElementType(), map, depth + 1, shallowCollections), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList n = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object e in src) n.Add(CopyValue(e, et, map, depth + 1, shallowCollections));
                return n;
            }
            if (shallowCollections)
            {
                // engine parts: their own dictionaries are copied, other values kept as they are
                IDictionary d = v as IDictionary;
                if (d != null && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    IDictionary n = (IDictionary)Activator.CreateInstance(t);
                    foreach (DictionaryEntry de in d) n[de.Key] = CopyValue(de.Value, typeof(object), map, depth + 1, true);
                    return n;
                }
                return v;
            }
            if (!Serializable(t)) return null;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
            object copy;
            try { copy = t.IsValueType ? Activator.CreateInstance(t) : Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            for (Type bt = t; bt != null && bt != typeof(object) && bt != typeof(ValueType); bt = bt.BaseType)
                foreach (FieldInfo f in bt.GetFields(InstanceFields))
                {
                    if (f.IsNotSerialized || f.IsStatic) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!Serializable(f.FieldType)) continue;
                    f.SetValue(copy, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, false));
                }
            return copy;
        }

        static Object CloneAsset(Object original)
        {
            Object copy;
            if (original is ScriptableObject)
            {
                copy = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (FieldInfo f in Fields(original.GetType(), false))
                    f.SetValue(copy, CopyValue(f.GetValue(original), f.FieldType, null, 0, false));
                copy.name = original.name + "(Clone)";
                Engine.RegisterAsset(copy);
                Messages.CallLifecycle(copy, "Awake");
                Messages.CallLifecycle(copy, "OnEnable");
                return copy;
            }
            copy = original.ShallowCopy();
            copy.name = original.name + "(Clone)";
            Engine.RegisterAsset(copy);
            return copy;
        }
    }
}
