/*
 * Wraps one land ship icon: Create loads the PrefLandShipIcon prefab from Resources, instantiates
 * it at the origin and caches its transform and CtrlDungeonIcon component.
 */
using UnityEngine;

namespace Map2
{
	public class EffectMapLandShip
	{
		public GameObject m_gobj;
		public float m_x;	// 論理座標
		public float m_y;	// 論理座標

		Transform myTransform;
		CtrlDungeonIcon m_CtrlDungeonIcon;

		static public EffectMapLandShip Create()
		{
			EffectMapLandShip p = new EffectMapLandShip();

			p.Init();	// EffectMapLandShip構造体を生成する
		
			return p;
		}

		private EffectMapLandShip()
		{

		}

		private void Init()
		{
			// EffectMapLandShip構造体を生成する
			LoadInstance();

			myTransform = m_gobj.transform;
			// GetComponent returns null when the prefab carries no CtrlDungeonIcon, and nothing
			// here checks for that.
			m_CtrlDungeonIcon = m_gobj.GetComponent<CtrlDungeonIcon>();
		}

		// EffectMapLandShip構造体を生成する
		private void LoadInstance()
		{
			GameObject obj = Resources.Load("0510_MapEffect2D/PrefLandShipIcon") as GameObject;

			m_gobj = (GameObject)GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);
		}
	}
}
