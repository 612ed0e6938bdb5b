// Stand-in for the Unity engine (message dispatch by name): the engine can't be had here; finds script methods by reflection, private ones too.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> s_cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        internal static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!s_cache.TryGetValue(type, out byName)) { byName = new Dictionary<string, MethodInfo[]>(); s_cache[type] = byName; }
            MethodInfo[] r;
            if (byName.TryGetValue(name, out r)) return r;
            List<MethodInfo> found = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    bool hidden = false;
                    foreach (MethodInfo f in found)
                        if (SameSignature(f, m)) { hidden = true; break; }
                    if (!hidden) found.Add(m);
                }
            }
            r = found.ToArray();
            byName[name] = r;
            return r;
        }

        static bool SameSignature(MethodInfo a, MethodInfo b)
        {
            ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
            if (pa.Length != pb.Length) return false;
            for (int i = 0; i < pa.Length; i++) if (pa[i].ParameterType != pb[i].ParameterType) return false;
            return true;
        }

        internal static bool Has(Type type, string name) { return Methods(type, name).Length > 0; }

        // Picks the overload matching the argument (or none); returns false when nothing fits.
        static MethodInfo Pick(MethodInfo[] ms, object arg, bool hasArg)
        {
            MethodInfo noParam = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) { if (noParam == null) noParam = m; continue; }
                if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(arg)))
                    return m;
                if (ps.Length == 1 && !hasArg && ps[0].IsOptional) return m;
            }
            if (noParam != null) return noParam;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && arg == null) return m;
            }
            return null;
        }

        static object[] Args(MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return null;
            object v = arg;
            if (v == null && ps[0].ParameterType.IsValueType) v = Activator.CreateInstance(ps[0].ParameterType);
            return new object[] { v };
        }

        // Calls a method by name with an optional argument; exceptions are logged. Returns the method's result.
        internal static object Call(object target, string name, object arg, bool hasArg)
        {
            MethodInfo m = Pick(Methods(target.GetType(), name), arg, hasArg);
            if (m == null) return null;
            return Invoke(target, m, Args(m, arg));
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(m.IsStatic ? null : target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // Lifecycle call with no argument; an IEnumerator result (e.g. IEnumerator Start) is run as a coroutine.
        internal static void CallLifecycle(Object target, string name)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return;
            MethodInfo m = null;
            foreach (MethodInfo x in ms) if (x.GetParameters().Length == 0) { m = x; break; }
            if (m == null) return;
            object r = Invoke(target, m, null);
            MonoBehaviour mb = target as MonoBehaviour;
            System.Collections.IEnumerator e = r as System.Collections.IEnumerator;
            if (e != null && mb != null && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
                Engine.StartCoroutine(new Coroutine(mb, e, name));
        }

        internal static void CallLifecycle(Object target, string name, object arg)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return;
            MethodInfo m = Pick(ms, arg, true);
            if (m == null) return;
            Invoke(target, m, Args(m, arg));
        }

        // SendMessage on one GameObject: every enabled-or-not MonoBehaviour that has the method gets it.
        internal static bool Send(GameObject go, string name, object arg)
        {
            bool any = false;
            if (!go.activeInHierarchy) return false;
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_destroyed) continue;
                MethodInfo m = Pick(Methods(mb.GetType(), name), arg, arg != null);
                if (m == null) continue;
                any = true;
                object r = Invoke(mb, m, Args(m, arg));
                System.Collections.IEnumerator e = r as System.Collections.IEnumerator;
                if (e != null && !mb.m_destroyed && go.activeInHierarchy) Engine.StartCoroutine(new Coroutine(mb, e, name));
            }
            return any;
        }

        internal static Type FindType(string name)
        {
            Type t;
            if (s_types.TryGetValue(name, out t)) return t;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type x in types)
                    if (x != null && (x.FullName == name || x.Name == name)) { t = x; if (x.FullName == name) break; }
                if (t != null && t.FullName == name) break;
            }
            s_types[name] = t;
            return t;
        }
    }
}
