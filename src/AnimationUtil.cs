using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Extension method for animation.
/// </summary>
public class AnimationUtil
{
	/// <summary>
	/// Clears all clips.
	/// </summary>
	/// <param name="anim">Animation.</param>
	public static void ClearAllClips(Animation anim)
	{
		// States are collected first so no clip is removed while the Animation is being
		// enumerated.
		var list = new List<AnimationClip>();
		
		// remove all.
		foreach (AnimationState i in anim)
		{
			list.Add(i.clip);
		}
		
		list.ForEach(c => anim.RemoveClip(c));
	}

	/// <summary>
	/// Copies all clips.
	/// </summary>
	/// <param name="src">Source.</param>
	/// <param name="dst">Dst.</param>
	public static void CopyAllClips(Animation src, Animation dst)
	{
		// dst is emptied first, so the copy replaces rather than merges. Passing the same
		// Animation as src and dst leaves it with no clips.
		ClearAllClips(dst);
		foreach (AnimationState i in src)
		{
			var p = i.clip;
			// Registered under the clip's own name, which can differ from the state name in src.
			dst.AddClip(p, p.name);
		}
	}

	/// <summary>
	/// Determines whether the specified anim has clip[name] exist.
	/// </summary>
	/// <returns><c>true</c> if this instance is exist the specified anim to clip name; otherwise, <c>false</c>.</returns>
	/// <param name="anim">Animation.</param>
	/// <param name="name">Name.</param>
	public static bool IsExist(Animation anim, string name)
	{
		if (anim == null) return false;
		
		foreach (AnimationState i in anim)
		{
			if (i.name == name)
				return true;
		}
		
		return false;
	}

	/// <summary>
	/// Gets the now playing.
	/// </summary>
	/// <returns>The now playing.</returns>
	/// <param name="anim">Animation.</param>
	public static string GetNowPlaying(Animation anim)
	{
		if (anim == null) return null;

		foreach(AnimationState i in anim)
		{
			var s=i.name;
			// Returns the first playing state in enumeration order. When several are playing, only
			// that one is reported.
			if (anim.IsPlaying(s)) return s;
		}
		return null;
	}

	/// <summary>
	/// Gets the now playing.
	/// </summary>
	/// <returns>The now playing.</returns>
	/// <param name="go">Go.</param>
	public static string GetNowPlaying(GameObject go)
	{
		// Returns null when no Animation is found in go or its children. A null go throws.
		var anim = go.GetComponentInChildren<Animation>();
		return GetNowPlaying(anim);
	}

	/// <summary>
	/// Gets the first position.
	/// </summary>
	/// <returns>The first position.</returns>
	/// <param name="name">Name.</param>
	/// <param name="anim">Anim.</param>
	public static Vector3 GetFirstPosition(string name, Animation anim=null)
	{
        return _GetPositionInAnimation(name, anim, 0f);
	}

	/// <summary>
	/// Gets the last position.
	/// </summary>
	/// <returns>The last position.</returns>
	/// <param name="name">Name.</param>
	/// <param name="anim">Anim.</param>
	public static Vector3 GetLastPosition(string name, Animation anim=null)
	{
        return _GetPositionInAnimation(name, anim, 1f);
	}

	/// <summary>
	/// Gets the position.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="name">Name.</param>
	/// <param name="firstOrLast">If set to <c>true</c> first or last.</param>
	/// <param name="anim">Anim.</param>
	public static Vector3 GetPosition(string name, bool firstOrLast, Animation anim=null)
	{
        // true means first (time 0) and false means last (time 1).
        float normalTime = (firstOrLast==false)?1f:0f;
        return _GetPositionInAnimation(name, anim, normalTime);
	}

    static Vector3 _GetPositionInAnimation(string name, Animation anim, float normalTime)
    {
        GameObject go = null;

        if (anim == null)
        {
            go = new GameObject();
            anim = go.AddComponent<Animation>();
        }
        // The state must exist. An unknown name gives null here and the next line throws; IsExist
        // can check first.
        AnimationState ast = anim[name];
        ast.weight = 1.0f;
        ast.normalizedTime = normalTime;
        ast.enabled = true;
        // Sample applies the enabled state once at weight 1, then the state is disabled so it does
        // not keep running. The value read is the Animation object's world position after
        // sampling.
        anim.Sample();
        ast.enabled = false;
        var result = anim.transform.position;

        if (go != null)
        {
            // Destroy is deferred to the end of the frame.
            GameObject.Destroy(go);
        }

        return result;
    }

    /// <summary>
    /// Gets the first position roataion.
    /// </summary>
    /// <returns><c>true</c>, if first position roataion was gotten, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    /// <param name="pos">Position.</param>
    /// <param name="rot">Rotate.</param>
    /// <param name="anim">Anim.</param>
    public static bool GetFirstPositionRoataion(string name, out Vector3 pos, out Quaternion rot, Animation anim = null)
    {
        return _GetPositionRotationInAnimation(name, out pos, out rot, anim, 0f);
    }

    /// <summary>
    /// Gets the last position roataion.
    /// </summary>
    /// <returns><c>true</c>, if last position roataion was gotten, <c>false</c> otherwise.</returns>
    /// <param name="name">Name.</param>
    /// <param name="pos">Position.</param>
    /// <param name="rot">Rotate.</param>
    /// <param name="anim">Anim.</param>
    public static bool GetLastPositionRoataion(string name, out Vector3 pos, out Quaternion rot, Animation anim = null)
    {
        return _GetPositionRotationInAnimation(name, out pos, out rot, anim, 1f);
    }

    static bool _GetPositionRotationInAnimation(string name, out Vector3 o_pos, out Quaternion o_rot, Animation anim, float normalTime)
    {
        GameObject go = null;

        if (anim == null)
        {
            go = new GameObject();
            anim = go.AddComponent<Animation>();
        }

        AnimationState ast = anim[name];
        ast.weight = 1.0f;
        ast.normalizedTime = normalTime;
        ast.enabled = true;
        anim.Sample();
        ast.enabled = false;

        o_pos = anim.transform.position;
        o_rot = anim.transform.rotation;

        if (go != null)
        {
            GameObject.Destroy(go);
        }

        // Always true; failures surface as exceptions instead.
        return true;
    }
}
