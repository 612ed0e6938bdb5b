/*
 * Each frame, turns the object toward the camera (m_cam, or else the main camera) after zeroing
 * the X part of the direction, and swaps in a material shader when one is set.
 */
using System;
using UnityEngine;

public class MapSign : MonoBehaviour
{
	public Shader m_shader;
	public Camera m_cam;
	
	void Update()
	{
		Camera cm = m_cam == null ? Camera.main : m_cam;
		
		Vector3 vc = cm.transform.position - transform.position;
		vc.Normalize();
		
		vc = vc.Zero_X();

		var rot = transform.rotation;
		rot.SetLookRotation( cm.transform.position - (vc * 100000.0f + Vector3.back * 100000.0f) );
		
		transform.rotation = rot;
		
		
		if( m_shader != null ) {
			
			renderer.material.shader = m_shader;
		}
			
	}
}
