/*
 * Each frame, turns the object toward the assigned camera (Camera.main if unset) and applies the
 * optional sorting order to its renderer.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
	public Camera m_camera;
	public int? m_sortingOrder;
	public bool m_reverse;

	void Update() {
		Camera camera = (m_camera != null) ? m_camera : Camera.main;
		if (camera == null) {
			return;
		}
		Vector3 euler = camera.transform.position - transform.position;
		// Reverse mirrors the camera through the object, so it faces away: object (0,0,0) and
		// camera (0,0,5) give target (0,0,-5).
		Vector3 pt = m_reverse? transform.position - euler : camera.transform.position;
		transform.LookAt (pt);
		
		if (renderer != null) {
			if (m_sortingOrder != null) {
				renderer.sortingOrder = (int)m_sortingOrder;
			}
		}
	}
}
