/*
 * Drives a child camera's clip planes and field of view from this object's local scale on every
 * LateUpdate. Scale x gives the near plane, y times 100 gives the far plane, and z times 100 gives
 * a horizontal field of view in degrees, which is converted to the vertical field of view Unity
 * uses.
 */
using UnityEngine;

public class MaxCameraConverter : MonoBehaviour {
	private	Camera		m_camera;

	void Awake(){
		m_camera	= GetComponentInChildren<Camera> ();
	}

	/// <summary>
	/// 垂直方向の視野角を求める
	/// </summary>
	/// <returns>The vertical fov.</returns>
	/// <param name="i_horizontal_fov">Horizontal fov.</param>
	public float getVerticalFov( float i_horizontal_fov ){
		// Uses the current screen aspect, so 90 degrees on a 16:9 screen gives tan 45 = 1, divided
		// by 1.778 is 0.5625, atan of that is 29.4, doubled about 58.7 degrees.
		return 2.0f * Mathf.Atan (Mathf.Tan(i_horizontal_fov * Mathf.Deg2Rad / 2)/ ((float)Screen.width/(float)Screen.height))*Mathf.Rad2Deg;
	}

	void Start () {
	
	}

	void LateUpdate () {
		m_camera.nearClipPlane		= transform.localScale.x;
		m_camera.farClipPlane		= transform.localScale.y * 100.0f;
		m_camera.fieldOfView		= getVerticalFov( transform.localScale.z * 100.0f );
	}
}
