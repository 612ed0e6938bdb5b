/*
 * Static entry points for a camera tool and a runtime player, which exclude each other: TOOL_START
 * returns false and RUNTIME_START throws while CT_ToolSetup reports it is in use. Runtime calls
 * look sequences up by name in CT_DataManager.m_list and drive them through the CT_ReplayCamera2
 * component on the given camera. A sequence name is resolved to an AnimationState on CT_Runtime's
 * animation through the sequence's string value. RecalcRelPos records positions and target
 * matrices, and RelocatePosition reapplies a recorded position to a target's current placement.
 */
using System;
using UnityEngine;

public class CT_Util
{
    public static bool TOOL_START(GameObject referenceCamera = null)
    {
		
		if(CT_ToolSetup.IsUsing())
			return false;

		GameObject go = new GameObject("CAMERATOOL");

        var setup = go.AddComponent<CT_ToolSetup>();
        setup.m_templateCamera = referenceCamera;

		System.Action<MLMonsterModel> a;
		a = delegate(MLMonsterModel m){ };
		HierarchyUtility.TraverseComponent<MLMonsterModel>(null,a);
		
		return true;
    }

    public static void TOOL_END()
    {
		HierarchyUtility.TraverseComponent<MLMonsterModel>(null,delegate(MLMonsterModel m){ });
        if (CT_ToolSetup.V != null)
        {
            GameObject.DestroyImmediate(CT_ToolSetup.V.gameObject);
        }
    }

    public static void TOOL_SETTARGET(string name, Transform tr)
    {
        CT_Targets.SetTarget(name, tr);
    }


    public static void RUNTIME_START(GameObject prefab, Camera cam = null)
    {
		if(CT_ToolSetup.IsUsing())
			throw new Exception("CANNOT EXECUTE WITH TOOL");

        // An existing runtime object found by name is reused, and setup's fields are overwritten
        // on every call.
        var go = GameObject.Find("CAMERATOOLRUNTIME");
       if (go == null )
        {
            go = new GameObject("CAMERATOOLRUNTIME");
        }

       var setup = go.AddMissingComponent<CT_RuntimeSetup>();
       setup.m_importData = prefab;
		setup.m_cam = cam;
    }

    public static void RUNTIME_END()
    {
        if (CT_RuntimeSetup.V != null)
        {
            GameObject.Destroy(CT_RuntimeSetup.V.gameObject);
        }
    }

    public static void RUNTIME_SETTARGET(string name, Transform tr)
    {
        CT_Targets.SetTarget(name, tr);
    }

    public static void RUNTIME_SETUP(Camera cam)
    {
        CT_ReplayCamera2.Setup(cam);
    }

    public static bool RUNTIME_PLAY(string name, Camera cam, bool useRealtime = false, string overwriteLookAtTarget = null,string overwriteBaseObj = null)
    {
        // Setup runs before the lookup, so the camera is prepared even when the name is unknown
        // and false is returned.
        var rc = CT_ReplayCamera2.Setup(cam);

        var rawdata = CT_DataManager.m_list.Find(d => d.name == name);
        if (rawdata == null)
        {
            return false;
        }

        // The overrides are written into the shared list entry and stay on it after this call.
        // Passing null clears an earlier override.
        rawdata.m_seqData.m_overwiteLookAtTarget = overwriteLookAtTarget;
        rawdata.m_seqData.m_overwriteBaseObj = overwriteBaseObj;

        rc.PlaySeq(rawdata, useRealtime);

        return true;
    }

    public static bool RUNTIME_IS_PLAYING(Camera cam)
    {
        // GetComponent is used instead of Setup, so this query never attaches anything; a camera
        // without the component reports false.
        var rc = cam.GetComponent<CT_ReplayCamera2>();
        return rc != null && rc.IsPlaying();
    }

    public static void RUNTIME_STOP(Camera cam)
    {
        CT_ReplayCamera2.Stop(cam);
    }

    public static string RUNTIME_GET_ANIMATION(string name)
    {
        var rawdata = CT_DataManager.m_list.Find(d => d.name == name);
        if (rawdata == null)
        {
            return null;
        }

        return rawdata.m_seqData.GetString();
    }

    public static float RUNTIME_GET_ANIMATION_TIME(string name)
    {
        var asd = RUNTIME_GET_ANIMATIONSTATE(name);

        // The result is the playback duration in seconds at the state's speed: a 2-second clip at
        // speed 0.5 gives 4.
        float speed = asd.speed;  // animationSpeed
        float length = asd.clip.length;  // animationClipLength
        return length / speed;
    }

    /// <summary>
    /// Two-step lookup. GetString maps the sequence name to a clip name, then a linear scan of the
    /// runtime Animation's states finds that clip name. Returns null when either step finds
    /// nothing.
    /// </summary>
    public static AnimationState RUNTIME_GET_ANIMATIONSTATE(string name)
    {
        var clip = RUNTIME_GET_ANIMATION(name);

        Animation anim = CT_Runtime.GetAnimation();
        foreach (AnimationState state in anim)
        {
            if (state.name == clip)
            {
                return state;
            }
        }
        return null;
    }
    public static bool RUNTIME_GET_ANIMATION_STARTPOS(Camera cam, string camclip, out Vector3 pos, out Quaternion rot)
    {
        var asd = RUNTIME_GET_ANIMATIONSTATE(camclip);
        // With no matching state, the outputs are set to zero and identity and the method returns
        // false, so callers can tell a missing clip from a real origin.
        if(asd == null )
        {
            pos = Vector3.zero;
            rot = Quaternion.identity;
            return false;
        }

        return AnimationUtil.GetFirstPositionRoataion(asd.clip.name, out pos, out rot, cam.animation);
    }

    public static bool RUNTIME_GET_ANIMATION_ENDPOS(Camera cam, string camclip, out Vector3 pos, out Quaternion rot)
    {
        var asd = RUNTIME_GET_ANIMATIONSTATE(camclip);
        if (asd == null)
        {
            pos = Vector3.zero;
            rot = Quaternion.identity;
            return false;
        }

        return AnimationUtil.GetLastPositionRoataion(asd.clip.name, out pos, out rot, cam.animation);
    }

    public Animation GetNowAnimation()
    {
        return CT_Runtime.GetAnimation();
    }

    public static bool RUNTIME_IS_PLAYING_LOOP(Camera cam)
    {
        var anim = CT_Runtime.GetAnimation();
        return anim.wrapMode == WrapMode.Loop;
    }
		
	/// <summary>
	/// Sampling at time 0 moves the animated transform to the clip's first frame, so the returned
	/// value is that frame's world position, and the transform stays there afterwards. Any
	/// exception, such as an unknown clip name, yields null.
	/// </summary>
	public static Vector3? GetFirstPosition(string name)
	{
		try
		{
								var anim = CT_Runtime.GetAnimation();
        anim[name].time = 0;
        anim.Sample();
        return anim.transform.position;
		}
		catch
		{
		}
		return null;
	}
	/// <summary>
	/// Only applies to sequences that play an animation. It stores the clip's first-frame position
	/// in rd.pos and captures the current world-to-local matrices of the base and look-at targets.
	/// Targets that aren't found leave their previous matrix in place.
	/// </summary>
	public static void RecalcRelPos(CT_CameraRawData rd , Animation anim)
	{
		var d = rd.m_seqData;
		string clipname = null ;
		
		if(rd.m_seqData != null && d.IsAnimationPlay())
		{
			clipname = d.GetString();
		}
		
		if(clipname == null)
			return;
		
		var pos = CT_Util.GetFirstPosition(clipname);
			
		if(pos != null)
		{
		rd.pos = pos.Value;
		}
		
		var basetr = CT_Targets.GetTarget(rd.baseObj);
		if(basetr != null)
		{
			rd.relBaseMtx = CT_Util.GetOneSclaleWorldLocalMatrix(basetr);
		}
		var tar = CT_Targets.GetTarget(rd.lookAtTarget);
		if(tar != null)
		{
			rd.relTargetMtx = CT_Util.GetOneSclaleWorldLocalMatrix(tar);
		}
	}
	
	/// <summary>
	/// The position is taken into the recorded local space, then out into the target's current
	/// world space. Example: a base recorded at (10,0,0), unrotated and unscaled, with pos (12,0,0)
	/// gives local (2,0,0); if the target now sits at (0,0,5), the result is (2,0,5). A null target
	/// gives the zero vector.
	/// </summary>
	public static Vector3 RelocatePosition(Transform target, Matrix4x4 worldToLocalMatrix , Vector3 pos)
    {
        var vlocal = worldToLocalMatrix.MultiplyPoint3x4(pos);
        if (target == null)
        {
            return Vector3.zero;
        }
        return target.TransformPoint(vlocal);
	}
	public static Matrix4x4 GetOneSclaleWorldLocalMatrix(Transform t)
	{
       var go = new GameObject();
       go.transform.position = t.position;
       go.transform.rotation = t.rotation;
       go.transform.localScale = Vector3.one;

       // Matrix4x4 is a struct, so the returned matrix is a snapshot of t at this moment; later
       // moves of t don't change it.
       var rmtx = t.worldToLocalMatrix;

       GameObject.DestroyImmediate(go);
       return rmtx;
	}
}
