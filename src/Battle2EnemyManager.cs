/*
 * Runs enemy-side battle setup as a per-frame state machine. It waits for Battle2Info.enemyData,
 * initialises it for a fresh or resumed start and picks the encounter shutter. It then waits for
 * the child Battle2EnemySetup to report ready before setting m_bReady.
 */
using UnityEngine;
using System;

public class Battle2EnemyManager : MonoBehaviour
{
public bool m_bReady{private set;get;}

SimpleStateMachineWaitCnt m_sm;

public GameObject m_playing;
public GameObject m_depot;

void Start()
{
	m_bReady = false;
	m_sm = new SimpleStateMachineWaitCnt();
	m_enmystup = GetComponentInChildren<Battle2EnemySetup>();
	m_playing = GameObjectUtil.CreateChild(gameObject, "Playing");
	m_depot = GameObjectUtil.CreateChild(gameObject, "Depot");
	m_sm.Goto( S_WAIT_BEFORE_SETUP, 0 );
}
void Update() { m_sm.Update(); }
void S_WAIT_BEFORE_SETUP( bool bFirst )
{
	if ( Battle2Info.enemyData != null ) m_sm.Goto( S_SETUP, 0 );
}
Battle2EnemySetup m_enmystup;
[NonSerialized] public Battle2.ENMYDATA dbg_enmydata;

void S_SETUP( bool bFirst )
{
	if ( bFirst )
	{
		// Any start mode other than NORMAL or RESUME throws.
		if ( Battle2Info.m_startMode == Battle2.STARTMODE.NORMAL ) Battle2Info.enemyData.Init();
		else if ( Battle2Info.m_startMode == Battle2.STARTMODE.RESUME ) Battle2Info.enemyData.InitAfterLoad();
		else throw new Exception();

		dbg_enmydata = Battle2Info.enemyData;
		Battle2Shutter.TYPE shutType = Battle2Shutter.TYPE.ZAKO_ENCOUNT;
		if ( Battle2Util.IsBossBattle() ) shutType = Battle2Shutter.TYPE.WANTED_ENCOUNT;
		Battle2Shutter.CHANGE_TYPE(shutType);
	}
	// Polled every frame, including the first, so setup can finish in the same frame.
	if ( m_enmystup.m_bReady == true ) m_sm.Goto(S_WAITBATTLE,0);
}
void S_WAITBATTLE( bool bFirst )
{
	if ( bFirst )
	{
		m_bReady = true;
	}
}

/// <summary>
/// The monster is reinstanced first and then rearranged, both through the coordinator.
/// </summary>
public void RE_INSTANCE( Battle2.MONSTERDATA md )
{
	Battle2Coordinator.V.m_instmonst.RE_INSTANCE( md );
	Battle2Coordinator.V.m_arrange.RE_ARRANGE( md );
}
}
