/*
 * A static registry of named target points. SetTarget creates a child GameObject under one shared
 * root, gives it a CT_RelTargetUpdate pointing at the given transform, and stores the child, not
 * the given transform, under the name. Clear destroys the root and empties the map. Lookups build
 * an array of names from the dictionary keys and search it, so their order is the dictionary's
 * enumeration order. The Next methods step through that order and either wrap around or return
 * null after the last target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CT_Targets
{
    static GameObject m_root;
    static Dictionary<string, Transform> m_targets;

    public static void Clear()
    {
        // Errors from destruction are swallowed, and the map is emptied but kept.
        try
        {
            if (m_root != null)
                GameObject.DestroyImmediate(m_root);
            m_root = null;
            if (m_targets != null)
                m_targets.Clear();
        }
        catch
        {
        }
    }

    /// <summary>
    /// Builds a new array on every read, and several methods below read it more than once per call.
    /// </summary>
    public static string[] m_targetsNames
    {
        get
        {
            List<string> result = new List<string>();
            if (m_targets != null)
            {
                foreach (var name in m_targets.Keys)
                {
                    result.Add(name);
                }
            }
            return result.ToArray();
        }
    }

    public static void SetTarget(string name, Transform tr)
    {
        if (m_targets == null)
            m_targets = new Dictionary<string, Transform>();
        if (m_root == null)
        {
            m_root = new GameObject("CT_TARGETS");
        }

        var t = new GameObject(name);
        t.transform.parent = m_root.transform;
        CT_RelTargetUpdate c = t.AddComponent<CT_RelTargetUpdate>();
        c.m_target = tr;

        // Dictionary.Add throws if the name is already present.
        m_targets.Add(name, t.transform);
    }

    public static Transform GetFirstTarget()
    {
        if (m_targetsNames != null && m_targetsNames.Length > 0 )
        {
            if (m_targets != null && m_targets.Count > 0)
            {
                return m_targets[m_targetsNames[0]];
            }
        }
        return null;
    }

    public static Transform GetNextTarget(string curname)
    {
        // An unknown name gives -1, which becomes 0, so the first target comes back; with 3
        // targets, index 2 wraps to 0.
        int index = Array.FindIndex(m_targetsNames, s => s == curname);
        index = (index + 1) % m_targetsNames.Length;

        return m_targets[m_targetsNames[index]];
    }

    public static Transform GetNextTargetWithNull(string curname)
    {
        // A null name starts at the first target, and the last target leads to null instead of
        // wrapping, giving the cycle null, first, ..., last, null.
        if (curname == null)
            return GetFirstTarget();

        if (IsLastTarget(curname))
            return null;

        return GetNextTarget(curname);
    }

    public static string GetNextTargetNameWithNull(string curname)
    {
        if (curname == null)
            return FindTargetName(GetFirstTarget());
        if (IsLastTarget(curname))
            return null;

        var ret = GetNextTarget(curname);

        return FindTargetName(ret);
    }

    public static Transform GetNextTarget(Transform t)
    {
        // Matches against the stored child transforms, as FindTargetName does.
        int index = Array.FindIndex(m_targetsNames, s => (m_targets[s] == t));
        index = (index + 1) % m_targetsNames.Length;

        return m_targets[m_targetsNames[index]];
    }

    public static string GetNextTargetName(string curname)
    {
        if (curname == null)
            return FindTargetName(GetFirstTarget());

        var ret = GetNextTarget(curname);

        return FindTargetName(ret);
    }

    public static string FindTargetName(Transform t)
    {
        int index = Array.FindIndex(m_targetsNames, s => (m_targets[s] == t));
        if (index < 0)
            return null;
        return m_targetsNames[index];
    }

    public static Transform GetTarget(string name)
    {
        int index = Array.FindIndex(m_targetsNames, s => s == name);
        if (index < 0)
            return null;
        return m_targets[name];
    }

    public static bool IsLastTarget(string name)
    {
        int index = Array.FindIndex(m_targetsNames, s => s == name);
        // An unknown name (-1) counts as last only when the map is empty, because then Count - 1
        // is also -1.
        return index == m_targets.Count - 1;
    }

    public static bool IsValid()
    {
        // Stays true after Clear, which empties the map but does not null it.
        return !(m_targets == null);
    }
}
