using UnityEngine;


[ExecuteInEditMode]
public class CtrlCriticalLine_flash : MonoBehaviour
{
	public float m_alpha;

	// Use this for initialization
	void OnEnable()
	{
		animation.Play();
	}


	// Update is called once per frame
	void LateUpdate()
	{
		// Pinned to the origin each frame.
		transform.position = Vector3.zero;
		// Pushes the animated alpha to the shader.
		renderer.material.SetFloat("_Alpha", m_alpha);
	}
}
