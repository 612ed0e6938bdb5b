/*
 * Wraps one dungeon icon: Create loads the PrefDungeonIcon prefab from Resources, instantiates it
 * at the origin and caches its transform and CtrlDungeonIcon component.
 */
using UnityEngine;

namespace Map2
{
	public class EffectMapDungeon
	{
		public GameObject m_gobj;
		public float m_x;	// 論理座標
		public float m_y;	// 論理座標

		Transform myTransform;
		CtrlDungeonIcon m_CtrlDungeonIcon;

		static public EffectMapDungeon Create()
		{
			EffectMapDungeon p = new EffectMapDungeon();

			p.Init();	// EffectMapDungeon構造体を生成する
		
			return p;
		}

		private EffectMapDungeon()
		{

		}

		private void Init()
		{
			// EffectMapDungeon構造体を生成する
			LoadInstance();

			myTransform = m_gobj.transform;
			m_CtrlDungeonIcon = m_gobj.GetComponent<CtrlDungeonIcon>();
		}

		// EffectMapDungeon構造体を生成する
		private void LoadInstance()
		{
			GameObject obj = Resources.Load("0510_MapEffect2D/PrefDungeonIcon") as GameObject;

			// A missing prefab leaves obj null, and Instantiate then throws, so Create fails
			// rather than returning an empty wrapper.
			m_gobj = (GameObject)GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity);
		}
	}
}
