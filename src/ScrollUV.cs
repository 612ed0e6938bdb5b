/*
 * Scrolls the renderer's material texture offset each frame by speed times frame time, using the
 * _MainTex property when no name has been set.
 */
using UnityEngine;
using System;

public class ScrollUV : MonoBehaviour {

	[NonSerialized]
	public float m_speedU;
	[NonSerialized]
	public float m_speedV;
	[NonSerialized]
	public string m_texnameInShader;

	// 最初はゼロから始まるように
	Vector2 m_uv;
	void Update () {
		if(m_texnameInShader==null)m_texnameInShader="_MainTex";
		m_uv += new Vector2(m_speedU, m_speedV) *Time.deltaTime + Vector2.one;
		m_uv = VectorUtil.UVClamp01(m_uv);
		renderer.material.SetTextureOffset( m_texnameInShader, m_uv);
	}
}
