////////////////////////////////////////////////////////////////////////////////
//
//  CameraUtil
//		- Util Class for camera process
//
////////////////////////////////////////////////////////////////////////////////
using UnityEngine;
using System.Collections;

public static class CameraUtil {
	
	/// <summary>
	/// One flag shared by every move: Move clears it and a finishing coroutine sets it, so with
	/// overlapping moves it shows the latest change.
	/// </summary>
	static bool m_bDone_Move;
	
	// ぶつかったオブジェクトの座標を返すメソッド
	public static Vector3? GetHitPointByScreenPoint ( Camera cam, Vector2 ScreenPoint )
	{
		Ray ray = cam.ScreenPointToRay (ScreenPoint);
		RaycastHit hit;
		// Uses the default unlimited distance and all default raycast layers; returns null when
		// nothing is hit.
		if (Physics.Raycast (ray, out hit)) {
			return hit.point;
		}
		return null;
	}

	// レイキャストに当たったオブジェクトを返すメソッド
	public static RaycastHit? GetHitInfoByScreenPoint ( Camera cam, Vector2 ScreenPoint )
	{
		Ray ray = cam.ScreenPointToRay (ScreenPoint);
		RaycastHit hit;
		if (Physics.Raycast (ray, out hit)) {
			return hit;
		}
		return null;
	}

	// レイキャストに当たったオブジェクトを返すメソッド
	public static RaycastHit? GetHitInfoByScreenPoint ( Camera cam, Vector2 ScreenPoint, int layerMask )
	{
		Ray ray = cam.ScreenPointToRay (ScreenPoint);
		RaycastHit hit;
		// Only colliders in layerMask can be hit.
		if (Physics.Raycast (ray, out hit, float.MaxValue, layerMask)) {
			return hit;
		}
		return null;
	}
	
	// 座標を移動するメソッド
	public static void Move( Vector3 startpos, Quaternion startrot,
		                          Vector3 goalpos, Quaternion goalrot, float t, Camera cam, MonoBehaviour mono) {
		
		m_bDone_Move = false;
		// The coroutine runs on mono and stops if mono is destroyed or its GameObject is
		// deactivated, in which case the flag stays false.
		mono.StartCoroutine( _move(startpos, startrot, goalpos, goalrot, t, cam) );
	}
	
	private static IEnumerator _move( Vector3 startpos, Quaternion startrot,
		                              Vector3 goalpos,  Quaternion goalrot, float time, Camera cam )
	{
		float starttime = Time.time;
		
		int loop = 0;
		while (loop < 10000)
		{
			float curtime = Time.time;
			// This is the fraction of the duration that has passed: with time 2, one second in
			// gives t 0.5, and from two seconds on it stays 1.
			float t = Mathf.Clamp01( (curtime - starttime) / time );
			
			Vector3 pos = Vector3.Lerp   (startpos, goalpos, t);
			Quaternion rot = Quaternion.Lerp(startrot, goalrot, t);
			
			cam.transform.position = pos;
			cam.transform.rotation = rot;
			
			yield return null;
			
			// The break comes after the frame at t 1 has been shown. The 10000-frame cap also ends
			// the loop.
			if (t == 1.0f) {
				break;
			}
			loop++;
			
		}
		
		// Snaps to the exact goal, which also covers a loop ended by the frame cap.
		cam.transform.position = goalpos;
		cam.transform.rotation = goalrot;
		
		m_bDone_Move = true;
	}
	
	public static bool Move_isDone()
	{ 
		return m_bDone_Move; 
	}
}
