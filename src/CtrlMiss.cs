/*
 * Places and fades the miss effect. On enable it caches the child renderer, applies m_alpha and
 * plays the animation from the wrapper's position. While the animation plays, x is the stored
 * position plus the transform's current x. Otherwise the effect follows the wrapper's base
 * position plus its offset.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CtrlMiss : MonoBehaviour {
	
	
	public Battle2.EffectMiss m_eff;
	public float		m_alpha;
	Renderer			m_rend;
	public Vector3 m_dispPosition{get; private set;}
	
	void OnEnable()
	{
		m_rend = GetComponentInChildren<Renderer>();
		LateUpdate();
		
		Play();
	}
	
	/// <summary>
	/// 位置を更新
	/// </summary>
	public void SetPositon()
	{
		if(m_eff!= null)
		{
			transform.position = new Vector3(m_eff.m_x + m_eff.m_dx, m_eff.m_y + m_eff.m_dy);
			m_dispPosition = transform.position;
		}
	}
	
	void LateUpdate()
	{	
		m_rend.material.SetFloat( "_Alpha", m_alpha );
		if(m_eff != null && ! animation.isPlaying)
		{
			transform.position = new Vector3(m_eff.m_x + m_eff.m_dx, m_eff.m_y + m_eff.m_dy);
		}
		else if(m_eff != null && animation.isPlaying)
		{
			Vector3	v	= animation.transform.position;
			transform.position = new Vector3(m_dispPosition.x + v.x, m_dispPosition.y );
		}
	}
	
	public void Play()
	{
		SetPositon();
		animation.Play();
	}
	
	void Update()
	{
		float alpha = Mathf.Clamp01(m_alpha); 
	}
}
