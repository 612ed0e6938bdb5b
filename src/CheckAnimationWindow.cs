using UnityEngine;
using System.Reflection;
using System;

/// <summary>
/// Holds an object and a MethodInfo; _init does nothing and IsRecording always returns false.
/// </summary>
public class CheckAnimationWindow
{
    public UnityEngine.Object m_obj;
    public MethodInfo m_mi;

    public CheckAnimationWindow()
    {
    }
    public void _init()
    {

    }

    public bool IsRecording()
    {
        return false;
    }

}
