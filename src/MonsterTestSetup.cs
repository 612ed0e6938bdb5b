/*
 * Loads three monster models through AssetBundleManager2 and lets the user cycle through the
 * models and their animation clips with IMGUI buttons. A SimpleStateMachine, driven from Update,
 * starts in S_START, which sends the load requests and, once the manager has stopped loading,
 * fetches the prefabs and moves to S_PLAY. OnGUI draws nothing while loading, and OnDestroy asks
 * the manager to destroy everything it created.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterTestSetup : MonoBehaviour
{
	private AssetBundleManager2			m_abm;
	private SimpleStateMachine			m_sm;
	
	private int							m_mw0027_id;
	private int							m_mz0000_id;
	private int							m_mz0009_id;
	
	private Object						m_mw0027_prefab;
	private Object						m_mz0000_prefab;
	private Object						m_mz0009_prefab;
	
	int									m_curIndex;
	
	GameObject							m_curObj;
	
	List<string>						m_animList;
	int									m_curAnim;
	
	void OnDestroy()
	{
		m_abm.DestroyAllObjects();
	}

	void Start()
	{
		m_abm = new AssetBundleManager2();
		m_sm = new SimpleStateMachine();
		m_sm.Goto( S_START );
	}

	void Update()
	{
		m_sm.Update();
	}


	private void S_START(bool bFirst)
	{
		// 作り直したので、今回のデータを取得
		if( bFirst ){
		m_mw0027_id	= m_abm.Request(SysDef.ModelType.MONSTER_PS2_BOSS , "mw0027",	false,	false);
		m_mz0000_id	= m_abm.Request(SysDef.ModelType.MONSTER_PS2_ZAKO ,"mz0000",	false,	false);
		m_mz0009_id	= m_abm.Request(SysDef.ModelType.MONSTER_PS2_ZAKO ,"mz0009",	false,	false);
		}
		else
		{
			// Checked on each call until the three requests finish; only then are the ids turned
			// into prefabs and the state advanced.
			if (!m_abm.IsLoading())
			{
				m_mw0027_prefab		= m_abm.GetObject( m_mw0027_id );
				m_mz0000_prefab		= m_abm.GetObject( m_mz0000_id );
				m_mz0009_prefab		= m_abm.GetObject( m_mz0009_id );
				m_sm.Goto( S_PLAY );
			}
		}
	}

	private void S_PLAY(bool bFirst)
	{
	}
	
	private void OnGUI()
	{
		if(m_abm.IsLoading())
			return;
			
		GUILayout.BeginArea(new Rect(0,100,100,80));
		if(GUILayout.Button("MODEL" + (m_curObj!=null ? ":"+m_curObj.name : "")))
		{
			if(m_curObj!=null)
			{
				// The previous instance is destroyed at once, so only one model is in the scene at
				// a time.
				DestroyImmediate(m_curObj);
			}
			
			// m_curIndex starts at 0, so the first press shows index 1 (mz0000), then 2 (mz0009),
			// then 0 (mw0027), repeating.
			m_curIndex = (m_curIndex+1)%3;
			
			Object o = new Object[]{m_mw0027_prefab,m_mz0000_prefab,m_mz0009_prefab}[m_curIndex];
			
			m_curObj = (GameObject)Instantiate(o);
			
			MLAnimationEvent mlEvent = m_curObj.AddComponent<MLAnimationEvent>();
			mlEvent.Init( (string s) => {} );
			
			// アニメーションリストを使用したい場合は以下
			m_animList = new List<string>();
			// Collects the clip names from the instance's Animation component in enumeration
			// order; the Anim button cycles through this list.
			foreach( AnimationState animState in m_curObj.animation )
			{
				m_animList.Add( animState.clip.name );
			}
			m_curAnim = 0;
		}
		
		if(m_curObj!=null && GUILayout.Button("Anim:" + m_animList[m_curAnim]))
		{
			// Moves to the next clip, wrapping to 0 after the last one, and plays it.
			m_curAnim = (m_curAnim+1)%m_animList.Count;
			
			m_curObj.animation.Play(m_animList[m_curAnim]);
		}
		GUILayout.EndArea();
	}
}
