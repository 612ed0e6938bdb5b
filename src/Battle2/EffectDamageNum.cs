/*
 * Wraps one instance of the damage number prefab. Create instantiates it inactive, caches its
 * CtrlDamageNum and parents it at the given transform's origin. SetNum writes the value into that
 * controller. ShowUp hands the controller this wrapper, moves the object to world (m_x, m_y) and
 * activates it. Dispose clears both references.
 */
using UnityEngine;

namespace Battle2{
/// <summary>
/// ダメージ量を表示するエフェクト
/// </summary>
public class EffectDamageNum{
	
	public GameObject	m_gobj;
	
	public float	m_x;
	public float	m_y;
	public float	m_dx;
	public float	m_dy;

	CtrlDamageNum m_ctl;

	/// <summary>
	/// A wrapper built here rather than through Create has no m_gobj, so ShowUp, Hide and SetNum
	/// all return without effect.
	/// </summary>
	public EffectDamageNum(){}
	
	/// <summary>
	/// 作成する。
	/// </summary>
	public static EffectDamageNum Create(Transform parent)
	{
		EffectDamageNum temp = new EffectDamageNum();
		temp.Init();
		temp.m_gobj.transform.parent = parent;
		temp.m_gobj.transform.localPosition = Vector3.zero;
		
		return temp;
	}
	
	/// <summary>
	/// 初期化する
	/// </summary>
	private void Init(){
		m_gobj = (GameObject)Object.Instantiate(
										Resources.Load("0710_BattleEffect2D/PrefDamage"), 
										Vector3.zero, 
										Quaternion.identity);
		m_gobj.SetActive (false);
		m_ctl = m_gobj.GetComponent<CtrlDamageNum>();
	}

	public void ShowUp(){
		if( null == m_gobj )
		{
			return;
		}
		m_ctl.m_effDmg = this;
		m_gobj.transform.position = new Vector3( m_x, m_y, 0);
		m_gobj.SetActive (true);
	}

	public void Hide(){
		if( null == m_gobj )
		{
			return;
		}
		m_gobj.SetActive (false);
	}
	
	public void Dispose(){
		if (m_gobj != null) {
			m_gobj = null;
		}
		if (m_ctl != null) {
			m_ctl = null;
		}
	}
	
	/// <summary>
	/// 数値のセット
	/// </summary>
	public void SetNum(int n){
		if( m_gobj != null ){
			
			CtrlDamageNum	dn	= m_gobj.GetComponent<CtrlDamageNum>();
			if(dn != null)
			{
	            dn.m_num = n;
			}
		}
	}
}
}
