/*
 * Finds, by reflection over the executing assembly, the types whose assembly-qualified name
 * contains "CT_ACTUPDATEFUNC", and drives them by their short names. Init must run first, because
 * GetList and GetArgsFormat read the cached UpdateFuncs array. CreateObj builds an instance from a
 * short name. InitObj then calls the instance's public INIT method with the camera data, and
 * IsDone_UpdateObj calls its IS_DONE_UPDATE method with delta time and camera and expects a bool
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

public class CT_ActionsListUp
{
    public static Type[] UpdateFuncs;
    static string NAMESPACE = "CT_ACTUPDATEFUNC";

    public static void Init()
    {
        UpdateFuncs = ListUp_UpdateFunc();
    }

    /// <summary>
    /// すべてのリストを取得
    /// </summary>
    /// <returns>The list.</returns>
    public static string[] GetList()
    {
        List<string> list = new List<string>();
        // Each entry is the full type name with the namespace prefix removed, so
        // "CT_ACTUPDATEFUNC.Pan" is listed as "Pan".
        Array.ForEach<Type>(UpdateFuncs, (t) => list.Add(t.ToString().Replace(NAMESPACE + ".", string.Empty)));
        // An empty result gives null, not an empty array.
        if (list.Count == 0) return null;
        return list.ToArray();
    }

    public static string GetArgsFormat(string actname)
    {
        var i = Array.Find<Type>(UpdateFuncs, t => t.ToString() == NAMESPACE + "." + actname);
        if (i == null) return null;
        // ARGS is read as a public static field, which is why GetValue gets null as the instance;
        // an action type without ARGS gives null.
        var args = i.GetField("ARGS");
        if (args == null) return null;
        return (string)args.GetValue(null);
    }

    //名前空間に NAMESPACE を含むクラスを探して、検索結果をセットに追加
    private static Type[] ListUp_UpdateFunc()
    {
        List<Type> ret = new List<Type>();

        Assembly self = Assembly.GetExecutingAssembly();
        Type[] types = self.GetTypes();
        foreach (Type t in types)
        {
            // The match is a substring test, so a type whose assembly-qualified name contains the
            // text anywhere is included, not only types in that namespace.
            if (t.AssemblyQualifiedName.Contains(NAMESPACE))
            {
                ret.Add(t);
            }
        }
        return ret.ToArray();
    }

    public static object CreateObj(string p)
    {
        // Type.GetType with a name that has no assembly part searches only the calling assembly
        // and mscorlib; an unknown name gives null.
        Type t = Type.GetType(NAMESPACE + "." + p);
        if (t == null) return null;
        return Activator.CreateInstance(t);
    }

    public static object CreateObj(CT_CameraRawData data)
    {
        // The type name comes from the sequence data's m_strActFuncOverwrite field.
        Type t = Type.GetType(NAMESPACE + "." + data.m_seqData.m_strActFuncOverwrite);
        if (t == null) return null;

        return Activator.CreateInstance(t);
    }

    public static bool IsDone_UpdateObj(object o, float deltatime, Camera cam)
    {
        Type t = o.GetType();
        MethodInfo m = t.GetMethod("IS_DONE_UPDATE");
        // The invoked method's result is unboxed with a cast, so it must return a bool.
        return (bool)m.Invoke(o, new object[] { deltatime, cam });
    }

    public static void InitObj(object o, CT_CameraRawData data)
    {
        Type t = o.GetType();
        MethodInfo m = t.GetMethod("INIT");
        m.Invoke(o, new object[] { data });
    }
}
