using System;
using UnityEngine;


[ExecuteInEditMode]
public class CtrlCriticalLine_ConcentrationLines : MonoBehaviour
{
	public float m_alpha;

	Renderer[] m_rederers;

	// Use this for initialization
	void OnEnable()
	{
		m_rederers = GetComponentsInChildren<Renderer>();
		// Alpha is reset to 0 before the animation starts, so nothing flashes at full opacity on
		// enable.
		Array.ForEach(m_rederers, r => r.material.SetFloat("_Alpha", 0f));

		animation.Play();
	}


	// Update is called once per frame
	void LateUpdate()
	{
		// Writes the animated alpha to every child renderer each frame.
		Array.ForEach(m_rederers, r => r.material.SetFloat("_Alpha", m_alpha));
	}
}
