/*
 * A MonoBehaviour whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class DgTCameraControl : MonoBehaviour {
	void Start () {
	
	}
	void Update () {
	
	}
}
