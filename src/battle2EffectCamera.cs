/*
 * Copies the parent camera's field of view and clip planes once at Start, matching its projection.
 */
using UnityEngine;

public class Battle2EffectCamera : MonoBehaviour {

	void Start () {
		camera.fieldOfView = transform.parent.camera.fieldOfView;
		camera.nearClipPlane = transform.parent.camera.nearClipPlane;
		camera.farClipPlane = transform.parent.camera.farClipPlane;
	}
	
	void Update () {
	
	}
}
