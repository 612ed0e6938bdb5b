/*
 * Scrolls the texture offset of the material handed to Init rather than the renderer's own, by
 * speed times frame time each frame; m_mat is null until Init runs, so Init must come before the
 * first Update.
 */
using UnityEngine;

public class ScrollUVMaterial : MonoBehaviour {
	Material m_mat;
	
	[SerializeField]
	float m_speedU;
	[SerializeField]
	float m_speedV;
	[SerializeField]
	string m_texnameInShader;
	
	Vector2 m_uv;

	public void Init(Material i_mat, float i_speedU, float i_speedV, string i_texnameInShader)
	{
		m_mat = i_mat;
		m_speedU =i_speedU;
		m_speedV = i_speedV;
		m_texnameInShader = i_texnameInShader;
	}

	void Update () {
		if(m_texnameInShader==null)m_texnameInShader="_MainTex";
		m_uv += new Vector2(m_speedU, m_speedV) *Time.deltaTime + Vector2.one;
		m_uv = VectorUtil.UVClamp01(m_uv);
		m_mat.SetTextureOffset( m_texnameInShader, m_uv);
	}
}
