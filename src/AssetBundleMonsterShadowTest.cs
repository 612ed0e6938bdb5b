/*
 * Loads the "mz0009" model through AssetBundleManager2, instantiates it, and gives the instance to
 * a Dungeon_MonsterShadow component on the same GameObject. A SimpleStateMachineWaitCnt goes from
 * S_START to S_SET_SHADOW. S_START requests the model on its first call and later polls until
 * loading ends.
 */
using UnityEngine;

public class AssetBundleMonsterShadowTest : MonoBehaviour {

	SimpleStateMachineWaitCnt m_sm;

	AssetBundleManager2 m_ab;
	private int m_abid;
	private int m_mz0009;
	private int m_mz0026;
	private int m_mz0042;

	GameObject m_model;

	// Use this for initialization
	void Start () 
	{
		m_sm = new SimpleStateMachineWaitCnt();
		m_ab = new AssetBundleManager2 ();
		
		m_sm.Goto( S_START , 10 );
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_sm.Update();
	}
	private void S_IDLE(bool bFirst)
	{
	}

	private void S_START(bool bFirst)
	{
		if (bFirst)
		{
			m_abid = m_ab.Request(SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0009", false, false);
		}
		else
		{
			if (!m_ab.IsLoading())
			{
				// On a load error nothing is instantiated, so S_SET_SHADOW still runs but hands
				// over a null m_model.
				if(m_ab.IsError())
				{
				}
				else
				{
					m_model = (GameObject)Instantiate(m_ab.GetObject(m_abid));
				}
				m_sm.Goto( S_SET_SHADOW , 0 );
			}
		}
	}

	private void S_SET_SHADOW(bool bFirst)
	{
		if (bFirst)
		{
			Dungeon_MonsterShadow shadow = GetComponent<Dungeon_MonsterShadow>();
			shadow.m_model = m_model;
		}
	}
}
