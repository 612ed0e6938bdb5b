/*
 * Plays its animation on enable and writes m_alpha into _Alpha every frame.
 */
using UnityEngine;

public class CtrlScnMask_render : MonoBehaviour {
	
	
	public float	m_alpha;
	
	void OnEnable()
	{
		animation.Play();
	}
	
	void Update()
	{
		
		renderer.material.SetFloat( "_Alpha", m_alpha );
		
	}
	
}
