/*
 * Wraps one instance of the critical line prefab. Create builds the wrapper, and _create
 * instantiates the prefab, links its CtrlCriticalLine back to the wrapper, parents it under the
 * given transform and deactivates it. ShowUp and Hide only toggle that object's active state.
 */
using UnityEngine;

namespace Battle2{
	/// <summary>
	/// 会心エフェクトの一グループ
	/// </summary>
	public class EffectCriticalLine{
		public GameObject m_gobj{get; private set;}
		public float	m_x;
		public float	m_y;

		private EffectCriticalLine(){}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="parent">Parent.</param>
		private void _create(Transform parent){
			if( m_gobj == null )
			{
				m_gobj = (GameObject)Object.Instantiate(
								Resources.Load("0710_BattleEffect2D/PrefCriticalLine"), 
								Vector3.zero, 
								Quaternion.identity);
				CtrlCriticalLine	ctrl	= m_gobj.GetComponent<CtrlCriticalLine>();
				ctrl.m_eff	= this;
				
				// Assigning parent keeps the world position, so the object stays at the world
				// origin rather than moving to the parent's origin, unlike the other effects,
				// which reset localPosition.
				m_gobj.transform.parent = parent;
				
				m_gobj.SetActive (false);
			}
		}


		/// <summary>
		/// 会心表示
		/// </summary>
		public void ShowUp(){
			m_gobj.SetActive (true);
		}

		/// <summary>
		/// 非表示
		/// </summary>
		public void Hide(){
			m_gobj.SetActive (false);
		}
		
		/// <summary>
		/// 作成
		/// </summary>
		public static EffectCriticalLine Create(Transform parent){
			EffectCriticalLine temp = new EffectCriticalLine();
			temp._create(parent);
			
			return temp;
		}
	}
}  // end namespace Battle2
