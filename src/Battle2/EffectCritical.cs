/*
 * Wraps one instance of the critical effect prefab loaded from Resources. Create instantiates it,
 * gives its CtrlCritical component a back-reference to this wrapper, parents it at the given
 * transform's origin and leaves it inactive. ShowUp and Hide toggle it, and IsActive is true only
 * while the object exists and is active.
 */
using UnityEngine;

namespace Battle2{
/// <summary>
/// クリティカルエフェクト
/// </summary>
public class EffectCritical{
	
	public GameObject	m_gobj;
	
	public float	m_x;
	public float	m_y;
	public float	m_dx;
	public float	m_dy;

	CtrlCritical	m_ctr;

	private EffectCritical(){}
	
	public static EffectCritical Create(Transform parent)
	{
		EffectCritical temp = new EffectCritical();
		temp.Init();
		temp.m_gobj.transform.parent = parent;
		temp.m_gobj.transform.localPosition = Vector3.zero;
		
		return temp;
	}

	private void Init(){
		m_gobj = (GameObject)Object.Instantiate(
							Resources.Load("0710_BattleEffect2D/PrefCritical"), 
							Vector3.zero, 
							Quaternion.identity);

		m_ctr = m_gobj.GetComponent<CtrlCritical>();
		m_ctr.m_eff = this;

		m_gobj.SetActive (false);
	}



	public void ShowUp(){
		if( null == m_gobj )
		{
			return;
		}
		
		m_gobj.SetActive (true);
	}


	public void Dispose(){
		if( null == m_gobj )
		{
			return;
		}
		// Only the reference is dropped and the scene object is left in place, but ShowUp, Hide
		// and IsActive then treat the effect as gone.
		m_gobj = null;
	}

	public void Hide(){
		if( null == m_gobj )
		{
			return;
		}
		
		m_gobj.SetActive (false);
	}

	public bool IsActive(){
		return m_gobj != null && m_gobj.activeSelf;
	}
}
}
