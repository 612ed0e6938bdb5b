/*
 * Root of the battle scene. Start publishes the instance in V, collects every manager from its
 * children into public fields, and either restores a saved battle in RESUME mode or initializes a
 * new one. A new battle passes through S_BATTLE_START_COM, which sends BATTLESTART and polls
 * BATTLESTART_bOk before Init2. Both paths then wait in S_WAIT_MANAGERS_READY until five managers
 * report m_bReady, after which S_START_BATTLE resumes or launches round control and the machine
 * goes idle.
 */
using System;
using UnityEngine;

public class Battle2Coordinator : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so it is still unset during other objects' Awake.
    /// </summary>
    public static Battle2Coordinator V;

    SimpleStateMachineWaitTimer m_sm;

    [NonSerialized] public Battle2StageManager m_stageMan;
    [NonSerialized] public Battle2CameraManager m_camMan;
    [NonSerialized] public Battle2TeamManager m_teamMan;
    [NonSerialized] public Battle2EnemyManager m_enemyMan;
    [NonSerialized] public Battle2UIManager m_uiMan;
    [NonSerialized] public Battle2LoadInstantStage m_ldInsStg;
    [NonSerialized] public Battle2ABLoadMonsters m_abloadMons;
    [NonSerialized] public Battle2InstantMonsters m_instmonst;
    [NonSerialized] public Battle2EnemyArrange m_arrange;
    [NonSerialized] public Battle2AIRoundControl m_roundcntl;
    [NonSerialized] public Battle2AIScenarioPlayer m_snrPlyr;
    [NonSerialized] public Battle2SequencePlay m_seqPlay;
    [NonSerialized] public Battle2UnitAction m_unitAct;
    [NonSerialized] public Battle2CameraPlay2 m_camPlay;
    [NonSerialized] public Battle2UITextPlay m_uiTextPly;
    [NonSerialized] public Battle2UIOverlay3DEffect m_uiOvr3dEf;
    [NonSerialized] public Battle2ABLoadGadgets m_abloadGdt;

    bool bOpen;

	/// <summary>
	/// Awake runs before any Start, so m_readyUseInfo is already false before any Start method
	/// runs.
	/// </summary>
	void    Awake()
    {
        Battle2Info.m_readyUseInfo = false;
    }
	// Use this for initialization
	void Start () {
        V = this;
        m_sm = new SimpleStateMachineWaitTimer();

        m_stageMan = this.GetComponentInChildren<Battle2StageManager>();
        m_camMan = this.GetComponentInChildren<Battle2CameraManager>();
        m_teamMan = this.GetComponentInChildren<Battle2TeamManager>();
        m_enemyMan = this.GetComponentInChildren<Battle2EnemyManager>();
        m_uiMan = this.GetComponentInChildren<Battle2UIManager>();
        m_ldInsStg = this.GetComponentInChildren<Battle2LoadInstantStage>();
        m_abloadMons = this.GetComponentInChildren<Battle2ABLoadMonsters>();
        m_instmonst = this.GetComponentInChildren<Battle2InstantMonsters>();
        m_arrange = this.GetComponentInChildren<Battle2EnemyArrange>();
        m_roundcntl = this.GetComponentInChildren<Battle2AIRoundControl>();
        m_snrPlyr = this.GetComponentInChildren<Battle2AIScenarioPlayer>();
        m_seqPlay = this.GetComponentInChildren<Battle2SequencePlay>();
        m_unitAct = this.GetComponentInChildren<Battle2UnitAction>();
        m_camPlay = this.GetComponentInChildren<Battle2CameraPlay2>();
        m_uiTextPly = this.GetComponentInChildren<Battle2UITextPlay>();
        m_uiOvr3dEf = this.GetComponentInChildren<Battle2UIOverlay3DEffect>();
        m_abloadGdt = this.GetComponentInChildren<Battle2ABLoadGadgets>();

        var bLoaded = false;
        // A failed restore switches the mode to NORMAL, so the new-battle path runs and
        // S_START_BATTLE later launches instead of resuming.
        if(Battle2Info.m_startMode==Battle2.STARTMODE.RESUME){
            if(Battle2Restore.Restore() ){
                bLoaded = true;
                Battle2Info.InitAfterLoad();
                m_sm.Goto(S_WAIT_MANAGERS_READY,0);
            }else{
                Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
            }
        }

        if(bLoaded==false){
            MLLocalCharaData.StartFromNewBattle();
            Battle2Info.Init();
            m_sm.Goto(S_BATTLE_START_COM,0);
        }

	}

	// Update is called once per frame
	void Update () {
        m_sm.Update();
	}

    void S_BATTLE_START_COM(bool bFirst){
        if(bFirst){
            Battle2.Com.BATTLESTART();
        }else{

            // The flag is polled on every Update after the first frame, and the state waits here
            // until the start command succeeds.
            if(Battle2.Com.BATTLESTART_bOk){

                Battle2Info.Init2();

                m_sm.Goto(S_WAIT_MANAGERS_READY , 0f);
            }
        }
    }

    void    S_WAIT_MANAGERS_READY ( bool bFirst )
    {
        // Only these five managers are waited on; the other collected components are not checked.
        var b = m_stageMan.m_bReady && m_camMan.m_bReady && m_teamMan.m_bReady && m_enemyMan.m_bReady && m_uiMan.m_bReady;
        if ( b == true )
        {
            m_sm.Goto( S_START_BATTLE,0f );
        }
    }

    void    S_START_BATTLE( bool bFirst)
    {
        if( bFirst )
        {
            m_uiMan.SetMembers();
            // SetMembers runs on entry, and round control starts on a later Update pass.
            m_sm.SetWantCnt(1f);
        }
        else
        {
            // Any mode other than RESUME or NORMAL throws here.
            if( Battle2Info.m_startMode == Battle2.STARTMODE.RESUME ){

                m_roundcntl.RESUME();

            }else if( Battle2Info.m_startMode == Battle2.STARTMODE.NORMAL ){

                m_roundcntl.LAUNCH();

            }else{

                // サブミット版ではありえないヨw
                throw new System.Exception();

            }

            m_sm.Goto( S_IDLE,0f );
        }
    }
    void    S_IDLE( bool bFirst )
    {

    }

    void    S_WANTED_PLAY(bool bFirst){
    }
}
