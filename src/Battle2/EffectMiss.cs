/*
 * Wraps one instance of the miss effect prefab. Create instantiates it, links its CtrlMiss back to
 * this wrapper and parents it, inactive, at the given transform's origin. ShowUp has the
 * controller place it at m_x/m_y plus m_dx/m_dy before activating it. Dispose only drops the
 * reference.
 */
using UnityEngine;

namespace Battle2{
public class EffectMiss{
	
	public GameObject	m_gobj;
	
	public float	m_x;
	public float	m_y;
	public float	m_dx;
	public float	m_dy;

	CtrlMiss	m_ctr;

	private EffectMiss(){}
	
	public static EffectMiss Create(Transform parent)
	{
		EffectMiss temp = new EffectMiss();
		temp.Init();
		temp.m_gobj.transform.parent = parent;
		temp.m_gobj.transform.localPosition = Vector3.zero;
		
		return temp;
	}
	
	private void Init(){
		m_gobj = (GameObject)Object.Instantiate(
												Resources.Load("0710_BattleEffect2D/PrefMiss"), 
												Vector3.zero, 
												Quaternion.identity);

		m_ctr = m_gobj.GetComponent<CtrlMiss>();
		m_ctr.m_eff = this;
		m_gobj.SetActive (false);
	}
	
	public void ShowUp(){
		if( null == m_gobj )
		{
			return;
		}
		
		m_ctr.SetPositon();
		m_gobj.SetActive (true);
	}
	
	public void Dispose(){
		if( null == m_gobj )
		{
			return;
		}
		m_gobj = null;
	}
	
	public void Hide(){
		m_gobj.SetActive (false);
	}
	
	
}
}  // end namespace Battle2
