/*
 * Holds an optional Vector3 as a validity flag plus a value in a serializable struct, with
 * implicit conversions to and from Vector3, Vector3? and bool.
 */
using System;
using UnityEngine;

[Serializable]
public struct Vector3Box
{
    public bool bValid;
    public Vector3 Value;

    void Set(Vector3? val)
    {
        this.bValid = val.HasValue;
        // A null input leaves Value as it was, which is zero in the fresh structs the conversions
        // create.
        if (this.bValid == true)
        {
            this.Value = val.Value;
        }
    }

    void Set(Vector3 val)
    {
        this.bValid = true;
        this.Value = val;
    }

    // Vector3Box to Vector3?
    public static implicit operator Vector3?(Vector3Box val)
    {
        return val.bValid ? val.Value : (Vector3?)null;
    }
    public static implicit operator Vector3(Vector3Box val)
    {
        // Converting an empty box to Vector3 throws, so check it first through the bool
        // conversion.
        if (val.bValid == false)
        {
            throw new System.Exception();
        }
        return val.Value;
    }

    public static implicit operator bool(Vector3Box val)
    {
        return val.bValid;
    }

    // Vector3 to Vector3Box
    public static implicit operator Vector3Box(Vector3 val)
    {
        Vector3Box t = new Vector3Box();
        t.Set(val);
        return t;
    }

    // Vector3? to Vector3Box
    public static implicit operator Vector3Box(Vector3? val)
    {
        Vector3Box t = new Vector3Box();
        t.Set(val);
        return t;
    }
}
