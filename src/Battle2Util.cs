/*
 * Static helpers shared by battle code. They read the current round, player and enemy data held in
 * Battle2Info, look up master data through Global.param.master and Battle2DB, and choose animation
 * clips by name suffix. Three setting prefabs are loaded from Resources on first request and kept
 * in static fields. Player attack helpers count units standing in the left and right attack
 * positions, and order units by attack timestamp to decide who moves next and on which side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle2AI;

public static class Battle2Util
{
	/// <summary>
	/// Cached components. Each is loaded on first request and then reused, since the fields are
	/// static.
	/// </summary>
	static Battle2CameraScenarioSetting	m_cameraScenerioSettingPrefab;
	static Battle2Effect2dSetting		m_effect2dSettingPrefab;
	static Battle2WaitSetting			m_waitSettingPrefab;

	/// <summary>
	/// Any id not starting with "mz" counts as boss or regular enemy. GetModelType maps those ids
	/// to MONSTER_BIG and "mz" ids to MONSTER_ZAKO. For example, "mz01" gives false.
	/// </summary>
	public static bool IsBossOrZako( string id )
	{
		return !id.StartsWith( "mz" );
	}

	public static SysDef.ModelType GetModelType( string id )
	{
		return IsBossOrZako( id ) ? SysDef.ModelType.MONSTER_BIG : SysDef.ModelType.MONSTER_ZAKO;
	}

	/// <summary>
	/// Casts the number to the enum and returns the member name. A number with no member comes back
	/// as its digits.
	/// </summary>
	public static string EnemyPlace( int i )
	{
		return ((SysDef.MonsterPlace)i).ToString();
	}

	public static string EnemySize( int i )
	{
		return ((SysDef.MonsterSize)i).ToString();
	}

	public static string EnemySizePlace( NR_parts_mst_enemy enmy )
	{
		return EnemySize(enmy.size) + EnemyPlace(enmy.place);
	}
	public static string EnemySizePlace( string enemy_id )
	{
		return EnemySizePlace( Global.param.master.GetMstEnemyData( enemy_id, true ) );
	}

	/// <summary>
	/// Parses "2abc_1def" into {abc:2, def:1}: each underscore-separated item's first character is
	/// a one-digit count and the rest is the key. Null or empty input gives null. A repeated key
	/// makes Add throw, and a non-digit first character makes int.Parse throw.
	/// </summary>
	public static Dictionary<string, int> To_Dic_from_encount_pattern_id(string pattern_id)
	{
		if (string.IsNullOrEmpty(pattern_id))
		{
			return null;
		}
		Dictionary<string, int> ret = new Dictionary<string, int>();
		foreach (string item in pattern_id.Split('_'))
		{
			int element_0 = int.Parse( item.Substring( 0, 1 ) );
			string element_1 = item.Substring( 1 );
			ret.Add( element_1, element_0 );
		}
		return ret;
	}
	/// <summary>
	/// Reads enemy_num_range from master data: "2-4" gives min 2 and max 4, while "3" gives 3 for
	/// both. Only the first two dash-separated parts are read.
	/// </summary>
	public static void EncoutGetMinMax( string encount_detail_id, out int min, out int max )
	{
		min = max = 0;
		string value = Global.param.master.mst_encount_detail_list[encount_detail_id].enemy_num_range;
		if( value.Contains( "-" ) ) {
			string []value2 = value.Split( '-' );
			min = int.Parse( value2[ 0 ] );
			max = int.Parse( value2[ 1 ] );
		}
		else {
			min = max = int.Parse( value );
		}
	}
	public static int EncountGetMax( string encount_detail_id )
	{
		int min;
		int max;
		EncoutGetMinMax( encount_detail_id, out min, out max );
		return max;
	}
	/// <summary>
	/// Returns null until the coordinator and stage manager exist and the stage reports ready, so
	/// callers must handle null during setup.
	/// </summary>
	public static Transform GetPlaceTrans( string s )
	{
		if( !Battle2Coordinator.V || !Battle2Coordinator.V.m_stageMan ||
			!Battle2Coordinator.V.m_stageMan.m_bReady ) {
			return null;
		}
		return Battle2Coordinator.V.m_stageMan.GetPlace( s );
	}
	/// <summary>
	/// Plays the first clip, in the Animation's enumeration order, whose name ends with the word.
	/// Nothing plays when no clip matches.
	/// </summary>
	public static void PlayAnime_EndsWith( Animation anim, string endword )
	{
		foreach( AnimationState a in anim ) {
			if( a.name.EndsWith( endword ) ) {
				anim.Play( a.name );
				break;
			}
		}
	}
	/// <summary>
	/// Picks uniformly among the matching clips. At least one must match, because indexing an empty
	/// list throws.
	/// </summary>
	public static void PlayAnime_EndsWith_Random( Animation anim, string endword )
	{
		List<string> list = new List<string>();
		foreach( AnimationState a in anim ) {
			if( a.name.EndsWith( endword ) ) {
				list.Add( a.name );
			}
		}
		string name = list[UnityEngine.Random.Range( 0, list.Count )];
		anim.Play( name );
	}
	
	/// <summary>
	/// Chooses among clips ending in action. Weapon part [1] must appear in the name. One match
	/// wins outright; with several matches and a part [2], the first clip containing it wins. For
	/// example, weapon "attack_gun_a" with "gun_a_shot" and "gun_b_shot" picks "gun_a_shot".
	/// Otherwise a random action clip plays, and with no action clip nothing plays.
	/// </summary>
	public static void PlayAnime_weapon_and_action( Animation anim, string weapon, string action )
	{
		List<string> list = new List<string>();
		foreach( AnimationState a in anim ) {
			if( a.name.EndsWith( action ) ) {
				list.Add( a.name );
			}
		}
		
		string anim_name = null;
		if( weapon != null ) {
			// weaponを_で切る
			var ts = weapon.Split( '_' );
			
			if( 2 <= ts.Length ) {
				// [0]はattack
				
				// 名前が一致してたら採用
				List<string> list2 = new List<string>();
				foreach( var nm in list ) {
					if( nm.Contains( ts[1]  ) ) {
						list2.Add( nm );
					}
				}
				if( list2.Count == 1 ) {
					anim_name = list2[0];
				}
				else if( 1 < list2.Count && 3 <= ts.Length ) {
					anim_name = list2.Find( ( i ) => {
						return i.Contains( ts[2]  );
					} );
				}
			}
		}
		
		if( anim_name == null && 0 < list.Count ) {
			anim_name = list[UnityEngine.Random.Range( 0, list.Count )];
		}
		
		if( anim_name != null ) {
			anim.Play( anim_name );
		}
	}
	
	/// <summary>
	/// Moves a randomly drawn remaining element from a copy into the result until all are moved,
	/// leaving the input unchanged.
	/// </summary>
	[System.Obsolete]
	public static List<int> RNDShuffle( List<int> list )
	{
		var ret = new List<int>(); 
		var temp = new List<int>(list); 
		for( int i = 0; i < list.Count; i++ ) {
			int rnd = Battle2AI.Random.Range( 0, temp.Count );
			ret.Add( temp[rnd] );
			temp.RemoveAt( rnd ); 
		}
		return ret;
	}
	
	/// <summary>
	/// Returns null for missing round data, a missing unit list or an out-of-range index. Otherwise
	/// it returns the stored entry, which may itself be null.
	/// </summary>
	public static Battle2AI.BattleUnit GetUnitData( int index )
	{
		if( Battle2Info.roundData == null || 
			Battle2Info.roundData.units== null 
			||	!ListUtil.IsValidIndex( Battle2Info.roundData.units, index ) ) {
			return null;
		}
		return Battle2Info.roundData.units[index]; 
	}

	/// <summary>
	/// Needs roundData and its unit list to exist. Returns null when no unit has that guid.
	/// </summary>
	public static Battle2AI.BattleUnit GetUnitData( System.Guid guid )
	{
		return Battle2Info.roundData.units.Find( ( i ) => {
			return i.guid == guid;
		} );
	}
	public static Battle2AI.BattleUnit GetPlayerUnitIfFirstInOrder()
	{
		return Battle2Info.roundData.GetPlayerUnitIfFirstInOrder();
	}
	
	
	/// <summary>
	/// Skips null units and units without chara data, then returns the first whose tank_id matches,
	/// or null.
	/// </summary>
	public static BattleUnit GetUnitDataBy_user_tank_id( long user_tank_id )
	{
		return Battle2Info.roundData.units.Find( (i)=>{
			return i != null &&
					i.m_charaData != null &&
					i.m_charaData.tank_id == user_tank_id;
		});
	}

	/// <summary>
	/// bPlayerOrEnemy true marks a player-side unit here, so only those units yield chara data.
	/// Enemies and null entries give null.
	/// </summary>
	public static Battle2.CHARADATA GetCharaData( int index )
	{
		if( Battle2Info.roundData == null || 
			Battle2Info.roundData.units== null 
			||	!ListUtil.IsValidIndex( Battle2Info.roundData.units, index ) ) {
			return null;
		}
		Battle2AI.BattleUnit ud = Battle2Info.roundData.units[index]; 
		if( ud != null && ud.bPlayerOrEnemy && ud.m_charaData != null ) {
			return ud.m_charaData;
		}
		return null;
	}

	/// <summary>
	/// Mirror of GetCharaData for enemy-side units, where bPlayerOrEnemy is false.
	/// </summary>
	public static Battle2.MONSTERDATA GetMonsterData( int index )
	{
		if( Battle2Info.roundData == null || 
			Battle2Info.roundData.units== null 
			||	!ListUtil.IsValidIndex( Battle2Info.roundData.units, index ) ) {
			return null;
		}
		Battle2AI.BattleUnit ud = Battle2Info.roundData.units[index]; 
		if( ud != null && !ud.bPlayerOrEnemy && ud.m_monsterData != null ) {
			return ud.m_monsterData;
		}
		return null;
	}
	
	/// <summary>
	/// True when no living unit is still in DAMAGE motion. Dead units are ignored, and an empty
	/// list gives true.
	/// </summary>
	public static bool Is_Done_All_Units_DAMAGE() {
		foreach( var ud in Battle2Info.roundData.units ) {
			if( ud.m_alive != Battle2.ALIVEDEAD.ALIVE ) {
				// ・死亡してるユニットはスルー
				continue;
			}
			if( ud.motionType == Battle2AI.UNITMOTIONTYPE.DAMAGE ) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Maps the member slot to a screen fraction, then scales it by screen size. For example,
	/// MEMBER1 on a 1000 by 600 screen gives (400, 150). Any other member type stays at (0,0).
	/// </summary>
	public static Vector2 GetUserStatusPos( Battle2AI.BattleUnit ud )
	{
		Vector2 status_pos = Vector2.zero;
		switch( ud.m_charaData.memberType ) {
		case MEMBERTYPE.LEADER:
			status_pos = new Vector2( 0.4f, 0.35f );
			break;
		case MEMBERTYPE.MEMBER1:
			status_pos = new Vector2( 0.4f, 0.25f );
			break;
		case MEMBERTYPE.MEMBER2:
			status_pos = new Vector2( 0.4f, 0.15f );
			break;
		case MEMBERTYPE.HELPER:
			status_pos = new Vector2( 0.4f, 0.05f );
			break;
		}
		return new Vector2( 
			SetOrthoCamera.GetScreenWidth() * status_pos.x, 
			SetOrthoCamera.GetScreenHeight() * status_pos.y );
	}
	/// <summary>
	/// The prefab must exist at this Resources path, or the call on a null GameObject throws.
	/// Get_Effect2dSetting and Get_WaitSetting follow the same load-once pattern.
	/// </summary>
	public static Battle2CameraScenarioSetting Get_CameraScenarioSetting()
	{
		if (m_cameraScenerioSettingPrefab == null)
		{
			m_cameraScenerioSettingPrefab = (Resources.Load("0700_Battle/CameraScenarioSetting") as GameObject).GetComponent<Battle2CameraScenarioSetting>();
		}
		return m_cameraScenerioSettingPrefab;
	}
	public static Battle2Effect2dSetting Get_Effect2dSetting()
	{
		if (m_effect2dSettingPrefab == null)
		{
			m_effect2dSettingPrefab = (Resources.Load("0700_Battle/Effect2dSetting") as GameObject).GetComponent<Battle2Effect2dSetting>();
		}
		return m_effect2dSettingPrefab;
	}
	public static Battle2WaitSetting Get_WaitSetting()
	{
		if (m_waitSettingPrefab == null)
		{
			m_waitSettingPrefab = (Resources.Load("0700_Battle/Battle2WaitSetting") as GameObject).GetComponent<Battle2WaitSetting>();
		}
		return m_waitSettingPrefab;
	}
	/// <summary>
	/// Looks up local chara data by member slot, but only for a living player-side unit that has
	/// chara data. Otherwise it returns null, which CheckRideTankInLocalCharaData treats as false.
	/// </summary>
	public static MLLocalCharaData.CHARADATA GetLocalCharaData( BattleUnit ud )
	{
		if( ud == null ||
			!ud.bPlayerOrEnemy ||
			ud.m_charaData == null ||
			ud.m_alive != Battle2.ALIVEDEAD.ALIVE ) {

			return null;
		}
		return MLLocalCharaData.Get( ud.m_charaData.memberType );
	}
	public static bool CheckRideTankInLocalCharaData( BattleUnit ud )
	{
		var checker = Battle2Util.GetLocalCharaData( ud );
		return checker != null && checker.GetRideTank_if_sp_exists();
	}

	/// <summary>
	/// Returns Vector3.zero when no monster has the id or it lacks a touch collider, so zero also
	/// means not found. GetScreenPositionForMonster projects the result through the current camera.
	/// </summary>
	public static Vector3 FindMonsterInScene( string enemy_id )
	{
		var md = Battle2Info.enemyData.monsters.Find( ( i ) => {
			return i.enemy_id == enemy_id;
		} );
		if( md == null ) {
			return Vector3.zero;
		}
		if( md.gobj_touch_collider == null ) {
			return Vector3.zero;
		}
		return md.getTouchColliderPos();
	}
	public static Vector3 GetScreenPositionForMonster( string enemy_id )
	{
		var v3 = Battle2Util.FindMonsterInScene( enemy_id );
		return Battle2Coordinator.V.m_camMan.m_curCam.WorldToScreenPoint( v3 );
	}
	/// <summary>
	/// True only if every living monster with a sizePlace contains "GR" or "UN", ignoring case, and
	/// its enemy data uses the down camera. No monsters gives false. If every monster is dead or
	/// lacks a sizePlace, all are skipped and the result is true.
	/// </summary>
	public static bool AreMonstersOnGroundAndShortHeight()
	{
		if( Battle2Info.enemyData == null ||
			Battle2Info.enemyData.monsters == null ||
			Battle2Info.enemyData.monsters.Count == 0 ) {
			return false;
		}
		foreach( var ud in Battle2Info.enemyData.monsters ) {
			if( ud.monsterAlive != Battle2.ALIVEDEAD.ALIVE ) {
				// 死んでるのが、一番最新かもしれないのでスルー
				continue;
			}
			if( string.IsNullOrEmpty( ud.sizePlace ) == true ) {
				// 敵情報がない場合は、配置情報がない
				continue;
			}
			if( ud.sizePlace.ToUpper().Contains( "GR" ) == false && ud.sizePlace.ToUpper().Contains( "UN" ) == false ) {
				// 空中のなにか見つけた。GRじゃねーぞ。
				return false;
			}
			
			// なんか、UNとかにもカメラをひくやつが居る。
			// ださないための工夫
			NR_parts_mst_enemy _edt = Battle2DB.Get_EnemyData( ud.enemy_id );
			bool useDownCamera = _edt != null && MonsterModelAPI.IsUseDownCamera( _edt );
			if( useDownCamera == false ) {
				// カメラをひくやつがいる
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Starts from the scenario defaults. Both y values are replaced by the model's gauge heights
	/// when at least two heights exist and the first is non-zero.
	/// </summary>
	public static Battle2CameraScenarioSetting.ZakoGageItem GetZakoGageInfo( Battle2.MONSTERDATA md )
	{
		Battle2CameraScenarioSetting.ZakoGageItem ret = new Battle2CameraScenarioSetting.ZakoGageItem();
		ret.y = Battle2Util.Get_CameraScenarioSetting().zako_gage_y;
		ret.y_diff = Battle2Util.Get_CameraScenarioSetting().zako_gage_y_diff;
		ret.model = md.model;
		NR_parts_mst_enemy _edt = Battle2DB.Get_EnemyData( md.enemy_id );
		if( _edt != null ) {
			var values = MonsterModelAPI.GetHealthGageHieght( _edt );
			if( values != null && 2 <= values.Length ) {
				if( values[0] != 0 ) {
					ret.y = values[0];
					ret.y_diff = values[1];
				}
			}
		}
		return ret;
	}

	public static bool IsWantedBattle()
	{
		return Battle2Info.enemyData != null && Battle2Info.enemyData.battleType == Battle2.BATTLETYPE.WANTED_BOSS;
	}

	/// <summary>
	/// Boss battles are exactly wanted-boss battles here.
	/// </summary>
	public static bool IsBossBattle()
	{
		return IsWantedBattle();
	}
	
	/// <summary>
	/// Effects play only when the debug switch allows them, the name is non-empty and auto command
	/// is off.
	/// </summary>
	public static bool CheckPlayEffect( string ef )
	{
		return !Battle2DbgGUI.V.m_disableEffect && !string.IsNullOrEmpty( ef ) && !Battle2Info.validAautoCommand;
	}

	/// <summary>
	/// A monster counts as centered when its world x is strictly within 10 of zero. A monster with
	/// no game object gives false.
	/// </summary>
	public static bool IsMonsterCenterInRow( Battle2.MONSTERDATA m )
	{
		if( m.gobj == null ) {
			return false;
		}
		return Mathf.Abs( m.gobj.transform.position.x ) < 10.0f;
	}


	/// <summary>
	/// A unit counts as idle if it is dead, lacks the data or object to animate, or is in IDLE
	/// motion. A player unit inside a tank is judged by the tank's motion.
	/// </summary>
	public static bool _checkIdle( BattleUnit ud )
	{
		bool idle = true;

		if( ud.bPlayerOrEnemy ) {
			if( ud.m_bGetInTank ) {
				idle = ud.m_alive != Battle2.ALIVEDEAD.ALIVE ||
					ud.m_charaData == null ||
					ud.m_charaData.tankData == null ||
					ud.m_charaData.tankData.gobj == null ||
					ud.m_charaData.tankData.motionType == Battle2AI.UNITMOTIONTYPE.IDLE;
			} else {
				idle = ud.m_alive != Battle2.ALIVEDEAD.ALIVE ||
					ud.m_charaData == null ||
					ud.m_charaData.gobj == null ||
					ud.m_charaData.motionType == Battle2AI.UNITMOTIONTYPE.IDLE;
			}
		} else {
			idle = ud.m_alive != Battle2.ALIVEDEAD.ALIVE ||
				ud.m_monsterData == null ||
				ud.m_monsterData.gobj == null ||
				ud.m_monsterData.motionType == Battle2AI.UNITMOTIONTYPE.IDLE;
		}
		return idle;
	}

	// 敵味方ともに
	// カメラ演出にあわせて
	// 生きてるやつが
	// idleとかそういうのになった
	// かどうか。
	// ユニットが戦闘中な場合にカメラ演出に従って、アニメーションさせる必要があるので、見るために使う

		
	public static bool _checkAllIdle()
	{
		// Combines every unit's result without stopping early. One non-idle unit makes the result
		// false, and an empty list gives true.
		bool idle = true;
		foreach( BattleUnit ud in Battle2Info.roundData.units ) {
			var ck = _checkIdle( ud );
			idle &= ck;
		}
		return idle;
	}
	
	public static bool IsAvailabePlayerAttackPosition( out Battle2.LEFTRIGHT leftright  )
	{
		leftright = Battle2.LEFTRIGHT.LEFT;


		// Only living players with a game object are counted. Because LEFT is the default, both
		// the empty case and the right-occupied case end on LEFT.
		int left = 0;
		int right = 0;


		foreach( var d in Battle2Info.plyrData.charas ) {
			if( d.charaAlive != Battle2.ALIVEDEAD.ALIVE ) {
				continue;
			}
			if( d.gobj == null ) {
				continue;
			}
			if( d.unit.positioMode == PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ) {
				left++;
			}
			if( d.unit.positioMode == PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION ) {
				right++;
			}
		}
		
		if( left > 1 || right > 1 ) {
			// 左右が2って、おかしい
			throw new System.Exception();
		}
		
		// 左右に攻撃中があったら、この時点では、次攻撃ないよ。
		// (攻撃中の左右は、この時点では取得できない)
		if( left == 1 && right == 1 ) {
			// 入れない
			return false;
		}
		
		// 両方いない場合がある
		// 片方のみいる場合がある
		// 両方いる場合は上記で除外している
		
		if( left == 0 && right == 0 ) {
			// どっちでも良い
			leftright = Battle2.LEFTRIGHT.LEFT;
		}
		
		if( left == 1 && right == 0 ){
			// 左に１人いるので、次の攻撃は右
			leftright = Battle2.LEFTRIGHT.RIGHT;
		}
		
		if( left == 0 && right == 1 ) {
			// 右に１人いるので、次の攻撃は左
			leftright = Battle2.LEFTRIGHT.LEFT;
		}
		
		return true;
	}
	/// <summary>
	/// Collects living players that have an object and a non-zero attack_timestamp, and sorts them
	/// by ascending timestamp. It returns the second-latest unit, and throws if there are fewer
	/// than two. For example, timestamps 3, 7 and 5 sort to 3, 5, 7 and select the unit with 5.
	/// </summary>
	public static BattleUnit GetBackwardPlayerForNextAttacker( out Battle2.LEFTRIGHT leftright )
	{
		leftright = Battle2.LEFTRIGHT.LEFT;

		List<BattleUnit> list = new List<BattleUnit>();
		
		foreach( var d in Battle2Info.plyrData.charas ) {
			if( d.charaAlive != Battle2.ALIVEDEAD.ALIVE ) {
				continue;
			}
			if( d.gobj == null ) {
				continue;
			}
			if( d.unit.attack_timestamp == 0 ) {
				continue;
			}
			list.Add( d.unit );
		}
		
		// リスト作成後、座標で並び変えて
		// [0],[1]が一番最後に移動した味方。[2]は既に攻撃しているので、リストに居ないもの。
		// [n-2]が一番最後に移動した味方の相手
		
		
		if( list.Count < 2 ) {
			// なぜか人数が一人しか居ないので、攻撃できない。
			throw new Exception();
		}
		
		list.Sort( ( a, b ) => {
			float sa = a.attack_timestamp - b.attack_timestamp;
			if( sa == 0.0f ) {
				return 0;
			}
			else if( sa < 0.0f ) {
				return -1;
			}
			return 1;
		} );
		
		// ２番目に前に出た味方
		var ret = list[ list.Count - 2 ];
		// Any position mode other than LEFT_ATTACKPOSITION is reported as RIGHT.
		leftright = ret.positioMode == PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? Battle2.LEFTRIGHT.LEFT : Battle2.LEFTRIGHT.RIGHT;
		return ret;
	}
	
	/// <summary>
	/// Fills the monster data of the unit returned for this engine index with the engine's enemy
	/// id, level and hp, a fresh UnitAIParam and the size and place from the database. It
	/// re-creates the model through the enemy manager and marks the monster alive only after that.
	/// </summary>
	public static BattleUnit BirthMonster( int baby_engine_index )
	{
		Battle2AI.AIFightEngine.CHARADATA_AI eng_m = Battle2AI.AIFightInterpreter.GetEngineCharaDataByEngineIndex( baby_engine_index );
		Battle2.MONSTERDATA m = null;

		Battle2AI.BattleUnit ud = Battle2.AIFightQuery.GetUnitDataForAddingMonster( baby_engine_index );

		m = ud.m_monsterData;
		m.enemy_id = eng_m.enemy_id;
		m.level = eng_m.level;
		m.unitParam = new UnitAIParam();
		m.unitParam._hp = eng_m.hp;
		m.sizePlace = Battle2DB.Get_sizePlace( m.enemy_id );
		
		Battle2Coordinator.V.m_enemyMan.RE_INSTANCE( m );
		
		m.monsterAlive = Battle2.ALIVEDEAD.ALIVE;
		return ud;
	}

}
