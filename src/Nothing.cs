/*
 * Holds one shared empty object reached through instance; the private constructor blocks other
 * instances.
 */
using UnityEngine;

public sealed class Nothing
{
    private Nothing()
    {
    }

    private static readonly Nothing _instance = new Nothing();

    public static Nothing instance
    {
        get
        {
            return _instance;
        }
    }
}
