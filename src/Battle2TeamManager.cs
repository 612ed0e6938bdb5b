/*
 * Runs the party's start-up sequence as a per-frame state machine. It waits for player data, the
 * battle database and the use info flag. It then initializes the player data once, fresh or from a
 * resume, and waits for the child Battle2TeamSetup. Finally it broadcasts HIDE through its
 * hierarchy and raises m_bReady.
 */
using UnityEngine;
using System;


public class Battle2TeamManager : MonoBehaviour
{
    private SimpleStateMachineWaitCnt m_sm;
    private Battle2TeamSetup m_teamstup;
    public bool m_bReady { get; private set; }

    void Start ()
    {
        m_bReady = false;
        m_sm = new SimpleStateMachineWaitCnt();
        m_teamstup = this.GetComponentInChildren<Battle2TeamSetup>();
        m_sm.Goto(S_WAITFORREADY);
    }

    void Update ()
    {
        m_sm.Update();
    }

    private void S_WAITFORREADY(bool bFirst)
    {
        // All three conditions must hold on the same frame; the first frame they do, setup begins.
        if (Battle2Info.plyrData != null && Battle2DB.isReady && Battle2Info.m_readyUseInfo)
        {
            m_sm.Goto(S_SETUP);
        }
    }
    private void S_SETUP(bool bFirst)
    {
        if (bFirst) {
            // ルール処理
            if (Battle2Info.m_startMode == Battle2.STARTMODE.NORMAL) {
                Battle2Info.plyrData.Init();
            } else if (Battle2Info.m_startMode == Battle2.STARTMODE.RESUME) {
                // 途中再開
                Battle2Info.plyrData.InitAfterLoad();

            } else {
                // Unknown start modes throw, leaving m_bReady false.
                throw new Exception();
            }
        }
        if (m_teamstup.m_bReady) {
            m_sm.Goto(S_READY_BATTLE);
        }
    }
    private void S_READY_BATTLE(bool bFirst)
    {
        if (bFirst) {
            // DontRequireReceiver lets objects in the hierarchy that have no HIDE method ignore
            // the message instead of logging an error.
            this.BroadcastMessage("HIDE", SendMessageOptions.DontRequireReceiver);
            m_bReady = true;
        }
    }
}
