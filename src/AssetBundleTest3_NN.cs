/*
 * Requests four monster models from an AssetBundleManager2 and keeps the handles that Request
 * returns in the four int fields. Once loading ends without error, it instantiates each model and
 * names it after its request. A SimpleStateMachineWaitCnt moves the flow from S_START to the inert
 * S_IDLE.
 */
using UnityEngine;

public class AssetBundleTest3_NN : MonoBehaviour
{

	SimpleStateMachineWaitCnt m_sm;

	AssetBundleManager2 m_ab;
	int m_mz0000;
	int m_mz0009;
	int m_mz0026;
	int m_mz0042;

	// Use this for initialization
	void Start()
	{
		m_sm = new SimpleStateMachineWaitCnt();

		m_ab = new AssetBundleManager2();

		m_sm.Goto(S_START, 10);
	}

	// Update is called once per frame
	void Update()
	{
		m_sm.Update();
	}

	void S_IDLE(bool bFirst)
	{
		// dummy
	}

	void S_START(bool bFirst)
	{
		if (bFirst)
		{
			m_mz0000 = m_ab.Request(SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0000", false, false);
			m_mz0009 = m_ab.Request(SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0009", false, false);
			m_mz0026 = m_ab.Request(SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0026", false, false);
			m_mz0042 = m_ab.Request(SysDef.ModelType.MONSTER_PS2_ZAKO, "mz0042", false, false);
		}
		else
		{
			// The bFirst pass only issues the requests. Later passes wait until IsLoading is
			// false. On error nothing is instantiated, but the state still moves to S_IDLE.
			if (!m_ab.IsLoading())
			{
				if (m_ab.IsError())
				{

				}
				else
				{
					{
						GameObject go = (GameObject)Instantiate(m_ab.GetObject(m_mz0000));
						go.name="mz0000";
					}
					{
						GameObject go = (GameObject)Instantiate(m_ab.GetObject(m_mz0009));
						go.name = "mz0009";
					}
					{
						GameObject go = (GameObject)Instantiate(m_ab.GetObject(m_mz0026));
						go.name = "mz0026";
					}
					{
						GameObject go = (GameObject)Instantiate(m_ab.GetObject(m_mz0042));
						go.name = "mz0042";
					}
				}
				m_sm.Goto(S_IDLE, 0);
			}
		}
	}

}
