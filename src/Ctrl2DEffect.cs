using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 2DのUV演出をアルファで透明にするシェーダ用
/// </summary>
public class Ctrl2DEffect : MonoBehaviour {

	public float fAlpha;

	private List<Renderer> m_RendererList = new List<Renderer>();
	private float m_fPrefAlpha = -1.0f;

	// Use this for initialization
	void Start () {
		// Renderers are gathered once; ones added under this object later are not faded.
		gameObject.GetComponentsInChildren<Renderer>(m_RendererList);
	}
	
	// Update is called once per frame
	void Update () {
		// The alpha goes to materials only when it changes; the start value -1 forces the first
		// write.
		if(m_fPrefAlpha != fAlpha) {
			foreach(Renderer render in m_RendererList) {
				// Renderer.material makes a per-renderer material copy, so other users of the
				// shared material keep their alpha.
				render.material.SetFloat("_Alpha", fAlpha);
			}

			m_fPrefAlpha = fAlpha;
		}
	}
}
