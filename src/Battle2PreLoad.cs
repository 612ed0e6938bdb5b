/*
 * Keeps a single persistent instance, parented under Global.staticObject, that prefetches monster
 * model asset bundles before a battle. A timer-based state machine idles until DungeonScene or
 * MapScene is loaded, waits for party loading, then calls the battle-start API for the encounter
 * enemies and a battle token. In a dungeon it loads once and rests in S_DONE_DUNGEON until the
 * scene changes. On the map it repeats the request whenever the area id changes.
 */
using UnityEngine;
using System;


public class Battle2PreLoad : MonoBehaviour
{
static Battle2PreLoad V;
SimpleStateMachineWaitTimer m_sm;

public static void Create()
{
	// Calling Create again while an instance exists does nothing.
	if ( V != null ) return;

	GameObject g = new GameObject( "Battle2PreLoad" );
	V = g.AddComponent<Battle2PreLoad>();
	g.transform.parent = Global.staticObject.transform;
}
public static bool IsValidEncount
{get{
	// && binds tighter than ||, so each side checks V and m_sm for null before asking about the
	// state.
	return V != null && V.m_sm != null && V.m_sm.CheckState( V.S_DONE_DUNGEON ) || V != null && V.m_sm != null && V.m_sm.CheckState( V.S_CHECK_MAP );
}}
public static void Reset()
{
	if ( V != null )
	{
		// Returning to idle makes the machine detect the current scene again and redo its loading.
		V.m_sm.Goto( V.S_IDLE, 0.0f );
	}
}

//
// BEGIN STATE-MACHINE
//

void Start()
{
	m_sm = new SimpleStateMachineWaitTimer();
	m_aab = new AdvAssetBundleManager();
	m_sm.Goto( S_IDLE, 0 );
}
void Update() { if ( m_sm != null ) m_sm.Update(); }

//
// コンストラクタ待ち
//
void S_IDLE( bool bFirst )
{
	if ( bFirst ) m_sm.SetWantCnt( 1 );
	else
	{
		// Any other scene name keeps the machine idle.
		if ( Application.loadedLevelName == "DungeonScene" ) m_sm.Goto( S_INIT_DUNGEON, 0 );
		else if ( Application.loadedLevelName == "MapScene" ) m_sm.Goto( S_INIT_MAP, 0 );
	}
}
bool m_waitForPartyCreation;
void S_INIT_DUNGEON( bool bFirst )
{
	if ( bFirst )
	{
		m_waitForPartyCreation = false;
		// The state advances only after PartyLoadAPI invokes this callback.
		PartyLoadAPI.Procession( ()=>{ m_waitForPartyCreation = true; }, null );
	}
	else if ( m_waitForPartyCreation )
	{
		m_sm.Goto( S_START_DUNGEON, 0 );
	}
}
void S_INIT_MAP( bool bFirst )
{
	if ( bFirst )
	{
		m_waitForPartyCreation = false;
		PartyLoadAPI.Procession( ()=>{ m_waitForPartyCreation = true; }, null );
	}
	else if ( m_waitForPartyCreation )
	{
		m_sm.Goto( S_START_MAP, 0 );
	}

}

//
// ダンジョン初期画面
//

void S_START_DUNGEON( bool bFirst )

{
	if ( bFirst ) m_sm.SetWantCnt( 3 );
	else m_sm.Goto( S_API_BATTLE_START, 0 );
}

public static string token{get; private set;}

bool m_api_done;
NR_parts_encount_enemy[] m_enemies;
/// <summary>
/// Created once and shared by every model request from this class.
/// </summary>
public static ABUtil.MARK mark {get{if ( _mark == null ) _mark = ABUtil.NEW_MARK("MONSTERMODELS"); return _mark ;} }  static ABUtil.MARK _mark;

void S_API_BATTLE_START( bool bFirst )
{
	if ( bFirst )
	{
		m_api_done = false;
		token = null;
		int retry = 0;
		// Tutorial flags choose the retry value; if both are set, 2 wins.
		if ( TQ_MainControl.Battle_TQ3_First ) retry = 1;
		if ( TQ_MainControl.Battle_TQ3_Second ) retry = 2;

		NReq_battle_start_battle request = new NReq_battle_start_battle();
		// m_api_done is set last, so the polling branch sees the enemies and token already stored.
		request.start( "MP_0000", DungeonInfo.m_dungeon_detail_id,null,null,retry,null,null,( NReq_battle_start_battle.ResponseData res )=>{
			Global.param.master.SetMstWantedList( res.wanted );
			m_enemies = res.encount_enemy;
			token = res.battle_token;
			m_api_done = true;
		});
	}
	else if ( m_api_done )
	{
		// With no enemies returned there is nothing to load, so it goes straight to done.
		if ( m_enemies == null ) m_sm.Goto( S_DONE_DUNGEON, 0 );
		else m_sm.Goto( S_LOAD_MONSTERS, 0 );
	}
}
AdvAssetBundleManager m_aab;
void S_LOAD_MONSTERS( bool bFirst )
{
	if ( bFirst )
	{
		foreach ( NR_parts_encount_enemy encount in m_enemies )
		{
			NR_parts_mst_enemy enemy = Battle2DB.Get_EnemyData( encount.enemy_id );
			// Models whose name starts with "mz" are requested as the zako type, and all others as
			// the boss type.
			if ( enemy.model.StartsWith("mz") ) m_aab.Request( mark, SysDef.ModelType.MONSTER_PS2_ZAKO, enemy.model );
			else m_aab.Request( mark, SysDef.ModelType.MONSTER_PS2_BOSS, enemy.model );
		}
	}
	else if ( m_aab.IsLoading() == false ) m_sm.Goto( S_DONE_DUNGEON, 0 );
}

void S_DONE_DUNGEON( bool bFirst )
{
	if ( Application.loadedLevelName != "DungeonScene" ) m_sm.Goto( S_IDLE, 0 );
}

//
// マップ初期画面
//
void S_START_MAP( bool bFirst )
{
	if ( bFirst )
	{
		// -1 ensures the first positive area id triggers a request.
		m_saveAreaId = -1;
		m_sm.SetWantCnt( 3 );
	}
	else m_sm.Goto( S_CHECK_MAP, 0 );
}
private int m_saveAreaId = -1;
void S_CHECK_MAP( bool bFirst )
{
	if ( bFirst )
	{
	}
	else
	{
		if ( Application.loadedLevelName != "MapScene" ) { m_sm.Goto( S_IDLE, 0 ); return; }

		// An area id of zero or below means the machine keeps waiting.
		if ( DungeonInfo.m_areaId <= 0 ) return;

		if ( DungeonInfo.m_areaId != m_saveAreaId )
		{
			m_saveAreaId = DungeonInfo.m_areaId;
			m_api_done = false;
			token = null;
			NReq_battle_start_battle request = new NReq_battle_start_battle();
			request.start( "MP_0000", DungeonInfo.m_dungeon_detail_id,m_saveAreaId.ToString(),null,0,null,null,( NReq_battle_start_battle.ResponseData res )=>{
				Global.param.master.SetMstWantedList( res.wanted );
				m_enemies = res.encount_enemy;
				token = res.battle_token;
				m_api_done = true;
			});

			m_sm.Goto( S_WAIT_DONE_CHECK_MAP, 0 );
		}
	}
}
void S_WAIT_DONE_CHECK_MAP( bool bFirst )
{
	// With no enemies it returns to checking without loading anything. m_saveAreaId is kept, so
	// the same area is not requested again.
	if ( m_api_done && m_enemies == null ) m_sm.Goto( S_CHECK_MAP, 0 );
	else if ( m_api_done ) m_sm.Goto( S_LOAD_MONSTERS_MAP, 0 );
}
void S_LOAD_MONSTERS_MAP( bool bFirst )
{
	if ( bFirst )
	{
		foreach ( NR_parts_encount_enemy encount in m_enemies )
		{
			NR_parts_mst_enemy enemy = Battle2DB.Get_EnemyData( encount.enemy_id );
			if ( enemy.model.StartsWith("mz") ) m_aab.Request( mark, SysDef.ModelType.MONSTER_PS2_ZAKO, enemy.model );
			else m_aab.Request( mark, SysDef.ModelType.MONSTER_PS2_BOSS, enemy.model );
		}
	}
	else if ( m_aab.IsLoading() == false ) m_sm.Goto( S_CHECK_MAP, 0 );
}
}
