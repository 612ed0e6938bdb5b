/*
 * Prepares the enemies through a chain of polled states. It waits for Battle2Info.enemyData to be
 * ready, then for the coordinator's monster loading and then its instancing to report ready. Next
 * it starts the Battle2EnemyArrange on the same GameObject and waits for that component's bReady
 * before raising m_bReady. The loading and instancing checks run only from each state's second
 * tick.
 */
using UnityEngine;
public class Battle2EnemySetup: MonoBehaviour {
    public bool m_bReady { get; private set; }
    SimpleStateMachineWaitCnt m_sm;
	Battle2EnemyArrange m_arrange;
    void Start() {
        m_sm = new SimpleStateMachineWaitCnt();
        m_bReady = false;
        m_arrange = GetComponent<Battle2EnemyArrange>();
        m_sm.Goto(S_SETUPDATA);
    }

    void Update() {
        m_sm.Update();
    }

    void S_SETUPDATA(bool bFirst) {
        if (Battle2Info.enemyData != null && Battle2Info.enemyData.bReady) {
            m_sm.Goto(S_LOAD);
        }
    }
    void S_LOAD(bool bFirst) {
        if(bFirst)
        {
            
        }
        else
        {
            var bl = Battle2Coordinator.V.m_abloadMons;
            if(bl.m_bReady)
            {
                m_sm.Goto(S_INSTANCE);
            }
        }
    }
    void S_INSTANCE(bool bFirst) {
        if(bFirst)
        {
            
        }
        else
        {
            var bl = Battle2Coordinator.V.m_instmonst;
            if(bl.m_bReady)
            {
                m_sm.Goto(S_ARRANGE, 3);
            }
        }
    }

    void S_ARRANGE(bool bFirst) {
		if(bFirst){
			m_arrange.STARTARRANGE();
		}else{
			if(m_arrange.bReady)
			{
				m_sm.Goto(S_DONE);
			}
		}
	}

    void S_DONE(bool bFirst)
    {
        if(bFirst)
        {
            m_bReady = true;
        }
    }
}
