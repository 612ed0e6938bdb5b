using UnityEngine;

[ExecuteInEditMode]
public class CtrlCritical_text : MonoBehaviour {

	public float m_alpha;

	// Update is called once per frame
	void LateUpdate () {
		// Pushes the animated alpha to the shader each frame.
		renderer.material.SetFloat("_Alpha", m_alpha);
	}

	void OnEnable() {
		animation.Play();
	}
}
