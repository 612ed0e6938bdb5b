/*
 * Puts a BattleSwfTargetMark under the mouse. A state machine polls until Battle2DB is ready, adds
 * the mark component, loads it and initializes it on the UniSwf root layer. It then creates the
 * mark and keeps moving it each frame.
 */
using UnityEngine;


public class Battle2UISwfTest : MonoBehaviour
{
    SimpleStateMachineWaitCnt m_sm;

    BattleSwfTargetMark m_target_mark;


    // Use this for initialization
    void Start()
    {
        m_sm = new SimpleStateMachineWaitCnt();
        m_sm.Goto(S_WAIT);
    }
    void Update()
    {
        m_sm.Update();
    }
    void S_WAIT(bool bFirst)
    {
        if( Battle2DB.isReady )
        {
            m_sm.Goto(S_SETUP);
        }
    }
    void S_SETUP(bool bFirst)
    {
        if (bFirst)
        {
            m_target_mark = gameObject.AddComponent<BattleSwfTargetMark>();
            m_target_mark.Load();
            m_target_mark.Init(UniSwf.layer.root);
            m_sm.Goto(S_TEST);
        }
    }

    void S_TEST(bool bFirst)
    {
        if( bFirst )
        {
            // On the state's first frame the mark is created at the cursor, and every later frame
            // only moves it.
            m_target_mark.CreateMark(Input.mousePosition);
        }
        else
        {
            m_target_mark.SetPosition(Input.mousePosition);
        }
    }
}
