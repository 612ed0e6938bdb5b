/*
 * Holds the global static state of the current battle and manages its lifecycle. Init creates
 * comData and the random data and clears Battle2AI.Random. Init2 creates the stage, enemy, player,
 * round and input objects and marks the info as ready. InitAfterLoad is the path used after a
 * restore. Destroy copies each object into its dbg_ counterpart before nulling it, so GetInfo can
 * still dump the previous battle. battleTime is advanced every frame by Framework_update. Update
 * writes a character's battle results back into a local character record.
 */
using System;
using UnityEngine;
using Battle2;

public class Battle2Info
{
	/// <summary>
	/// Stored in DungeonInfo, so reading and writing it here shares the value with dungeon code.
	/// </summary>
	public static string m_encount_id
	{
		get {
			return (DungeonInfo.m_encount_id);
		}
		set {
	        DungeonInfo.m_encount_id = value;
		}
	}
	
	public static STARTMODE 			m_startMode;
	/// <summary>
	/// Raised by Init2 or InitAfterLoad and lowered by Destroy.
	/// </summary>
	public static bool					m_readyUseInfo = false;
	////////
	public static Battle2.STAGDATA 		stageData;
	public static Battle2.ENMYDATA 		enemyData;
	public static Battle2.PLYRDATA 		plyrData;
	public static Battle2.COMDATA 		comData;
	public static Battle2.INPUTCOMMAND	inputcmd;				// プレイヤーの行動+敵の行動パターンAI関連データ
	public static Battle2AI.RoundData 	roundData;				// 管理用
	public static Battle2AI.RandomData 	randomData;				// ランダムパターンのデータ
	public static bool					validAautoCommand = false;
	public static bool					validSkipCommand = false;

	public static bool					bPlayerMultiAttack;	// AIで攻撃をしたトリガー

	////////
	public static Battle2.STAGDATA 		dbg_stageData = null;
	public static Battle2.ENMYDATA 		dbg_enemyData = null;
	public static Battle2.PLYRDATA 		dbg_plyrData = null;
	public static Battle2.COMDATA 		dbg_comData = null;
	public static Battle2.INPUTCOMMAND 	dbg_inputcmd = null;				// プレイヤーの行動+敵の行動パターンAI関連データ
	public static Battle2AI.RoundData 	dbg_roundData = null;				// 管理用
	public static Battle2AI.RandomData 	dbg_randomData = null;				// ランダムパターンのデータ

	// ゲージや数字の増減しているビジュアルが終了し、待機時間に入ったときの経過時間
	public static float battleTime{ get; private set; }

	/// <summary>
	/// The live objects are kept in the dbg_ fields so GetInfo can still report them after
	/// teardown. battleTime, m_startMode and bPlayerMultiAttack are left unchanged here.
	/// </summary>
	public static void Destroy()
	{
		dbg_stageData = Battle2Info.stageData;
		dbg_enemyData = Battle2Info.enemyData;
		dbg_plyrData = Battle2Info.plyrData;
		dbg_comData = Battle2Info.comData;
		dbg_roundData = Battle2Info.roundData;
		dbg_randomData = Battle2Info.randomData;
		dbg_inputcmd = Battle2Info.inputcmd;
		
		Battle2Info.stageData = null;
		Battle2Info.enemyData = null;
		Battle2Info.plyrData = null;
		Battle2Info.comData = null;
		Battle2Info.roundData = null;
		Battle2Info.randomData = null;
		Battle2Info.inputcmd = null;

		Battle2Info.validAautoCommand = false;
		Battle2Info.validSkipCommand = false;

		Battle2Info.m_readyUseInfo = false;
	}

	/// <summary>
	/// Must run before ENMYDATA.Init, which reads comData, because Init2 does not create comData.
	/// </summary>
	public static void Init()
	{
		Battle2Info.battleTime = 0.0f;
		Battle2Info.comData = new Battle2.COMDATA();
		Battle2Info.randomData = new Battle2AI.RandomData();
		Battle2AI.Random.Clear();
	}
	
	/// <summary>
	/// Creates a fresh ENMYDATA without calling its Init. Filling in the monsters is a separate
	/// step.
	/// </summary>
	public static void Init2()
	{
		Battle2Info.stageData = new Battle2.STAGDATA();
		Battle2Info.enemyData = new Battle2.ENMYDATA();
		Battle2Info.plyrData = new Battle2.PLYRDATA();
		Battle2Info.roundData = new Battle2AI.RoundData();
		Battle2Info.inputcmd = new Battle2.INPUTCOMMAND();

		Battle2Info.m_readyUseInfo = true;
	}

	/// <summary>
	/// Expects roundData to already hold restored data, and calls only its InitAfterLoad.
	/// </summary>
	public static void InitAfterLoad()
	{
		Battle2Info.roundData.InitAfterLoad();
		Battle2Info.m_readyUseInfo = true;
	}

	public static void Framework_update()
	{
		// Adds the frame's delta time. SetBattleTime overwrites the running total.
		Battle2Info.battleTime += Time.deltaTime;
	}

	public static void SetBattleTime( float t )
	{
		Battle2Info.battleTime = t;
	}
	
	public static Battle2AI.ROUNDCONTROLSTATE roundstate
	{
		// Reads roundData directly, so it may only be used while roundData is non-null.
		get { return Battle2Info.roundData.roundstate; }
	}
	
	public static bool fastPlay
	{
		get {
			// False when the coordinator or its UI manager does not exist.
			return ( Battle2Coordinator.V != null && Battle2Coordinator.V.m_uiMan != null && Battle2Coordinator.V.m_uiMan.m_bFast );
		}
	}

	public static Vector3 currentTeamMemberPos = Vector3.zero;
	
	/// <summary>
	/// Takes the position of the first character that passes the filter, then of the first tank
	/// that does. A qualifying tank overrides the character. isDefault keeps only members whose
	/// first child is active, and that child must exist. Otherwise x == 0 always passes, isRight
	/// keeps x &gt;= 0, and the opposite case keeps x &lt;= 0. For example, with isRight and
	/// characters at x = -2 and x = 3, the one at 3 is used. A zero or unchanged position leaves
	/// currentTeamMemberPos as it is.
	/// </summary>
	public static void UpdateCurrentTeamMemberPos(bool isDefault = false, bool isRight = false )
	{
		if ( plyrData == null )
			return;
		
		Vector3 _VEC3_ = Vector3.zero;
		bool _set_flg_ = false;
		
		foreach (var char_data in plyrData.charas)
		{
			if(char_data == null || char_data.gobj == null) continue;
			
			if (isDefault && !char_data.gobj.transform.GetChild(0).gameObject.active)
				continue;
			
			if ( !isDefault && ( ( char_data.gobj.transform.position.x != 0f ) &&
				( ( isRight && char_data.gobj.transform.position.x < 0f ) || ( ! isRight && char_data.gobj.transform.position.x > 0f ) ) ) )
				continue;
			
			_VEC3_ = char_data.gobj.transform.position;
			_set_flg_ = true;
			break;
		}
		
		foreach (var tank_data in plyrData.tanks)
		{
			if( tank_data == null || tank_data.gobj == null ) continue;
			
			if (isDefault && !tank_data.gobj.transform.GetChild(0).gameObject.active)
				continue;
			
			if ( !isDefault && ( ( tank_data.gobj.transform.position.x != 0f ) &&
				( ( isRight && tank_data.gobj.transform.position.x < 0f ) || ( ! isRight && tank_data.gobj.transform.position.x > 0f ) ) ) )
				continue;
			
			_VEC3_ = tank_data.gobj.transform.position;
			_set_flg_ = true;
			break;
		}

		if ( _set_flg_ )
		{
			if(_VEC3_ != Vector3.zero && _VEC3_ != currentTeamMemberPos)
				currentTeamMemberPos = _VEC3_;
		}
	}
	
	/// <summary>
	/// Matches the record to a battle character by memberType. It copies hp, status and lp, and
	/// copies tank values only when a tank is present. The ride state is copied only at the end of
	/// a battle. plyrData and roundData must be set, and d.index selects the unit.
	/// </summary>
	public static void Update( ref MLLocalCharaData.CHARADATA d, bool bEndOfBattle = false )
	{
		if ( d == null )
			return ;
		
		MEMBERTYPE memberType = d.memberType;
		CHARADATA charaData = plyrData.charas.Find( i => i.memberType == memberType );
		if ( charaData == null || charaData.unitParam == null )
			return ;

		MLLocalCharaData.CHARADATA param = d;
		d.hp = charaData.unitParam.hp;
		d.chara_status_continuous = charaData.unitParam.abn.StatusContinuous;
		d.battle_lp = charaData.unitParam.lp;
		if ( charaData.tankData != null && charaData.tankData.tankAlive != ALIVEDEAD.NONE )
		{
			d.sp = charaData.unitParam.sp;
			d.tank_status_continuous = charaData.unitParam.abn_tank.StatusContinuous;
			d.battle_lp_tank = charaData.unitParam.lp_tank;
			if ( bEndOfBattle )
				d.SetRideTank( charaData.bGetInTank );
		}

		Battle2AI.BattleUnit unitData = roundData.units[ d.index ];
		Global.param.user.user_character_skill_list.Foreach( p => {
			if ( p.Value.user_character_id != param.user_character_id )
				return;
			long skillId = p.Value.user_character_skill_id;
			// The count is looked up by the dictionary key p.Key, but it is stored under
			// user_character_skill_id. An existing entry is overwritten. When there is no count
			// and the unit is flagged to regain, the maximum is written, which may add a new
			// entry.
			int? skillCount = Battle2.AIFightQuery.GetSkillCount( unitData, p.Key );
			if ( skillCount != null )
			{
				if ( param.skillrest_list.ContainsKey( skillId ) )
					param.skillrest_list[ skillId ] = skillCount.Value;
			}
			else if ( unitData.bRegain_skill_count_max )
			{
				int? maxcount = MLLocalCharaData.GetSkillMaxCount( skillId );
				if ( maxcount != null )
					param.skillrest_list[ skillId ] = maxcount.Value;
			}
		});

		// Cleared after a single write-back, so the regain-to-maximum step applies only once.
		unitData.bRegain_skill_count_max = false;
	}

	public static string GetInfo()
	{
		// Dumps all static fields first, then each live object, then each dbg_ object. Null
		// objects are skipped, and party members are dumped without their non-serialized fields.
		string value = "== Battle2Info ==\n" + DumpUtil.Dump( typeof(Battle2Info) ) + "\n\n"; // all STATIC
		if ( Battle2Info.stageData != null )
			value += "== STAGDATA ==\n" + DumpUtil.Dump( Battle2Info.stageData ) + "\n\n";
		if ( Battle2Info.enemyData != null )
			value += "== ENMYDATA ==\n" + DumpUtil.Dump( Battle2Info.enemyData ) + "\n\n";
		if ( Battle2Info.plyrData != null )
			value += "== PLYRDATA ==\n" + DumpUtil.Dump( Battle2Info.plyrData ) + "\n\n";
		if ( Battle2Info.plyrData != null && Battle2Info.plyrData.leader != null )
			value += "--- LEADER  ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.plyrData.leader ) + "\n\n";
		if ( Battle2Info.plyrData != null && Battle2Info.plyrData.mem1 != null )
			value += "--- MEMBER1 ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.plyrData.mem1 ) + "\n\n";
		if ( Battle2Info.plyrData != null && Battle2Info.plyrData.mem2 != null )
			value += "--- MEMBER2 ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.plyrData.mem2 ) + "\n\n";
		if ( Battle2Info.plyrData != null && Battle2Info.plyrData.helper != null )
			value += "--- HELPER  ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.plyrData.helper ) + "\n\n";
		if ( Battle2Info.comData != null )
			value += "== COMDATA ==\n" + DumpUtil.Dump( Battle2Info.comData ) + "\n\n";
		if ( Battle2Info.inputcmd != null )
			value += "== INPUTCOMMAND == \n" + DumpUtil.Dump( Battle2Info.inputcmd ) + "\n\n";
		if ( Battle2Info.roundData != null )
			value += "== ROUNDDATA == \n" + DumpUtil.Dump( Battle2Info.roundData ) + "\n\n";
		if ( Battle2Info.randomData != null )
			value += "== RNDDATA == \n" + DumpUtil.Dump( Battle2Info.randomData ) + "\n\n";

		if ( Battle2Info.dbg_stageData != null )
			value += "== DBG STAGDATA ==\n" + DumpUtil.Dump( Battle2Info.dbg_stageData ) + "\n\n";
		if ( Battle2Info.dbg_enemyData != null )
			value += "== DBG ENMYDATA ==\n" + DumpUtil.Dump( Battle2Info.dbg_enemyData ) + "\n\n";
		if ( Battle2Info.dbg_plyrData != null )
			value += "== DBG PLYRDATA ==\n" + DumpUtil.Dump( Battle2Info.dbg_plyrData ) + "\n\n";
		if ( Battle2Info.dbg_plyrData != null && Battle2Info.dbg_plyrData.leader != null )
			value += "--- DBG LEADER  ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.dbg_plyrData.leader ) + "\n\n";
		if ( Battle2Info.dbg_plyrData != null && Battle2Info.dbg_plyrData.mem1 != null )
			value += "--- DBG MEMBER1 ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.dbg_plyrData.mem1 ) + "\n\n";
		if ( Battle2Info.dbg_plyrData != null && Battle2Info.dbg_plyrData.mem2 != null )
			value += "--- DBG MEMBER2 ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.dbg_plyrData.mem2 ) + "\n\n";
		if ( Battle2Info.dbg_plyrData != null && Battle2Info.dbg_plyrData.helper != null )
			value += "--- DBG HELPER  ---\n" + DumpUtil.DumpWoNonSer( Battle2Info.dbg_plyrData.helper ) + "\n\n";
		if ( Battle2Info.dbg_comData != null )
			value += "== DBG COMDATA ==\n" + DumpUtil.Dump( Battle2Info.dbg_comData ) + "\n\n";
		if ( Battle2Info.dbg_inputcmd != null )
			value += "== DBG INPUTCOMMAND == \n" + DumpUtil.Dump( Battle2Info.dbg_inputcmd ) + "\n\n";
		if ( Battle2Info.dbg_roundData != null )
			value += "== DBG ROUNDDATA == \n" + DumpUtil.Dump( Battle2Info.dbg_roundData ) + "\n\n";
		if ( Battle2Info.dbg_randomData != null )
			value += "== DBG RNDDATA == \n" + DumpUtil.Dump( Battle2Info.dbg_randomData ) + "\n\n";

		return value;
	}

}
