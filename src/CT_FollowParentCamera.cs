/*
 * Copies the parent camera's field of view and background colour onto this camera every frame.
 */
using UnityEngine;

/// <summary>
/// CT_FollowParentCamera.
/// scene時はChildのみCameraパラメータを調整できるようにし、
/// TX側のCameraはそれらを動的に訂正するためのもの.
/// </summary>
public class CT_FollowParentCamera : MonoBehaviour
{
	void Update()
	{
		Camera parCam = transform.parent.camera;

		camera.fieldOfView = parCam.fieldOfView;
		camera.backgroundColor = parCam.backgroundColor;
	}
}
