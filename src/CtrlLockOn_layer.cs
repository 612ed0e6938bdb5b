/*
 * Copies m_alpha into the material's _Alpha after each update, editor included.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CtrlLockOn_layer : MonoBehaviour {
	
	
	public	float		m_alpha;
	
	void LateUpdate()
	{
		if(renderer != null)
		{
			renderer.material.SetFloat( "_Alpha", m_alpha );
		}
	}
}
