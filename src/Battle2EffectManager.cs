/*
 * Preloads battle effect prefabs from Resources and hands out effect instances, wrapped in
 * Battle2.EffectPlayBase, during play. SetPlayerEffect and the SetMonsterEffedct overloads walk
 * team, weapon, encounter, enemy and battle records down to effect names, and each of those paths
 * ends in GetEffectObject. GetEffectObject loads "Effects/06_battle/" plus the name and clones the
 * prefab. It names the clone after the effect, parents it under the depot transform and pushes it
 * onto the front of m_cache. StopAllEffect destroys every child of the depot, and EffectNumCheck
 * prunes cache entries past the first 50.
 */
using UnityEngine;
using System.Collections.Generic;


public class Battle2EffectManager : MonoBehaviour
{
	/// <summary>
	/// Member names are appended as text to status effect names, so renaming a member changes the
	/// prefab path: "fx_bs_poison" becomes "fx_bs_poison_00", or "fx_bs_poison_10" when big.
	/// </summary>
	private enum EFFECT_TYPE
	{
		_00,
		_10,
	}

	//**********//

	private Transform _depot; // 一旦デポ
	/// <summary>
	/// Falls back to this component's own transform, so every spawned effect becomes a child of
	/// this object; StopAllEffect relies on that by iterating the same transform.
	/// </summary>
	private Transform m_depot
	{
		get
		{
			if( null == _depot ) _depot = transform;
			return _depot;
		}
	}

	private List<GameObject> _m_cache; // 実体はいらない
	/// <summary>
	/// Created on first use with capacity 50, the same count EffectNumCheck keeps untouched at the
	/// front of the list.
	/// </summary>
	private List<GameObject> m_cache
	{
		get
		{
			if( null == _m_cache ) _m_cache = new List<GameObject>( 50 );
			return _m_cache;
		}
	}

	//----------------//

	private string[] abnr_effect = new string[]{
		string.Empty,		// STATUS_ABNORMAL.NORMAL	(ｸｴｽﾄ指定での確認がおそらく必要。)
		"fx_bs_poison",		// STATUS_ABNORMAL.POISON	毒
		"fx_bs_acid",		// STATUS_ABNORMAL.ACID		酸
		"fx_bs_palsy",		// STATUS_ABNORMAL.PARALYSIS麻痺
		"fx_bs_sleep",		// STATUS_ABNORMAL.SLEEP	睡眠
		"fx_bs_confusion",	// STATUS_ABNORMAL.CONFUSION混乱
		"fx_bs_flames",		// STATUS_ABNORMAL.BURNING	炎上
		"fx_bs_freezing",	// STATUS_ABNORMAL.FREEZING	凍結
		string.Empty,		// STATUS_ABNORMAL.UNDEAD	不死
		string.Empty,		// STATUS_ABNORMAL.WHEELIE	ｳｨﾘｰ
		"fx_bs_gasDeath",	// STATUS_ABNORMAL.GAS_POSITION
		"fx_bs_gasSleep",	// STATUS_ABNORMAL.GAS_SLEEP
		"fx_bs_gasPalsy",	// STATUS_ABNORMAL.GAS_PARALYSIS
		"fx_bs_gasPoison",	// STATUS_ABNORMAL.GAS_POISON
		"fx_bs_gasConfusion",//STATUS_ABNORMAL.GAS_CONFUSION
	};
	private string[] tank_damage = new string[]{
		"fx_bs_wreck_00",	// NOT_WRECK
		"fx_bs_wreck_10",	// WRECH
	};

	//----------------//

	private string	EFFCT_PATH = "Effects/06_battle/";

	//********************************************************************//
	// Prefab                                                             //
	//********************************************************************//

	public void Init()
	{
		Clear();
	}

	/// <summary>デフラグ処理</summary>
	public void Defrag( Dictionary<string,bool> needEffects )
	{
		Resources.UnloadUnusedAssets();
	}

	//********************************************************************//
	// インスタンス                                                       //
	//********************************************************************//

	// プレイヤー情報からエフェクトデータの準備
	public void SetPlayerEffect()
	{
		// Preloads weapon effects for the leader and both members, the helper only when flagged,
		// and then the team's tanks.
		NR_parts_user_team currentTeam = Global.param.user.GetUserMainTeam();

		SetUserEffect( Global.param.user.GetUserCharacterData( currentTeam.leader_user_character_id, false ) );
		SetUserEffect( Global.param.user.GetUserCharacterData( currentTeam.member1_user_character_id, false ) );
		SetUserEffect( Global.param.user.GetUserCharacterData( currentTeam.member2_user_character_id, false ) );

		// The helper character is included only when helper_flag is positive.
		if( 0 < currentTeam.helper_flag )
		{
			SetUserEffect( Global.param.user.GetUserHelperData( true ) );
		}

		// 後ろ暗い対応
		SetUserEffect( Global.param.user.GetUserTankData( currentTeam.leader_user_tank_id, false ) );
		SetUserEffect( Global.param.user.GetUserTankData( currentTeam.member1_user_tank_id, false ) );
		SetUserEffect( Global.param.user.GetUserTankData( currentTeam.member1_user_tank_id, false ) );
		SetUserEffect( Global.param.user.GetUserTankData( currentTeam.helper_user_tank_id, false ) );
	}
	/// <summary>
	/// A weapon id of 0 marks an empty slot and is skipped. Each weapon found loads its attack and
	/// hit effects, and every load makes a new instance, so two equal weapons give two instances.
	/// </summary>
	private void SetUserEffect( NR_parts_user_character  character )
	{
		List<long> weaponIDs = new List<long>();
		weaponIDs.Add( character.user_weapon_id_1 );
		weaponIDs.Add( character.user_weapon_id_2 );
		weaponIDs.Add( character.user_weapon_id_3 );

		for( int i = 0, max = weaponIDs.Count; i < max; ++i )
		{
			if( 0 != weaponIDs[i] )
			{
				NR_parts_user_character_weapon weaponInstance = Global.param.user.GetUserCharacterWeaponData( weaponIDs[i], false );
				if( null != weaponInstance )
				{
					GetEffectObject( weaponInstance.master_data.attack_eff );
					GetEffectObject( weaponInstance.master_data.hit_eff );
				}
			}
		}
	}
	/// <summary>
	/// Six slots, chassis first and then turret, are looked up through the same character weapon
	/// lookup and handled exactly like character weapons.
	/// </summary>
	private void SetUserEffect( NR_parts_user_tank tank )
	{
		List<long> weaponIDs = new List<long>();
		weaponIDs.Add( tank.user_chassis_weapon_id_1 );
		weaponIDs.Add( tank.user_chassis_weapon_id_2 );
		weaponIDs.Add( tank.user_chassis_weapon_id_3 );

		weaponIDs.Add( tank.user_turret_weapon_id_1 );
		weaponIDs.Add( tank.user_turret_weapon_id_2 );
		weaponIDs.Add( tank.user_turret_weapon_id_3 );

		for( int i = 0, max = weaponIDs.Count; i < max; ++i )
		{
			if( 0 != weaponIDs[i] )
			{
				NR_parts_user_character_weapon weaponInstance = Global.param.user.GetUserCharacterWeaponData( weaponIDs[i], false );
				if( null != weaponInstance )
				{
					GetEffectObject( weaponInstance.master_data.attack_eff );
					GetEffectObject( weaponInstance.master_data.hit_eff );
				}
			}
		}
	}

	// モンスターパック情報からエフェクトデータの準備
	public void SetMonsterEffedct( string[] encountIDs )
	{
		// A null or empty array does nothing.
		if( null == encountIDs ) return;
		if( 0 >= encountIDs.Length ) return;

		for( int i = 0, count = encountIDs.Length; i < count; ++i )
		{
			SetMonsterEffedct( encountIDs[i] );
		}
	}
	public void SetMonsterEffedct( string encountID )
	{
		// Each encounter detail row resolves to an enemy, that enemy's battle record, and finally
		// that record's effect names.
		List<NR_parts_mst_encount_detail> encountDetail = Global.param.master.GetMstEncountDetailDataListByEncountId( encountID, true );

		for( int i = 0, count = encountDetail.Count; i < count; ++i )
		{
			SetMonsterEffedct( Global.param.master.GetMstEnemyData( encountDetail[i].enemy_id, false ) );
		}
	}
	public void SetMonsterEffedct( NR_parts_mst_enemy enemy )
	{
		if( null == enemy ) return;
		SetMonsterEffedct( Global.param.master.GetMstBattleData( enemy.battle_id, false ) );
	}
	/// <summary>
	/// Twelve effect name fields are read; null or empty names are skipped.
	/// </summary>
	private void SetMonsterEffedct( NR_parts_mst_battle battle )
	{
		if( null == battle ) return;

		List<string> actionEffects = new List<string>();
		actionEffects.Add( battle.action_effect_1 );
		actionEffects.Add( battle.action_effect_2 );
		actionEffects.Add( battle.action_effect_3 );
		actionEffects.Add( battle.action_effect_4 );
		actionEffects.Add( battle.action_effect_5 );
		actionEffects.Add( battle.action_effect_6 );
		actionEffects.Add( battle.effect_1 );
		actionEffects.Add( battle.effect_2 );
		actionEffects.Add( battle.effect_3 );
		actionEffects.Add( battle.effect_4 );
		actionEffects.Add( battle.effect_5 );
		actionEffects.Add( battle.effect_6 );

		for( int i = 0, count = actionEffects.Count; i < count; ++i )
		{
			if( !string.IsNullOrEmpty( actionEffects[i] ) ) GetEffectObject( actionEffects[i] );

			// 条件撃破や死亡ｷｬﾗｴﾌｪｸﾄ等はこの時読み込まない
		}
	}

	//********************************************************************//
	// 動的インスタンス                                                   //
	//********************************************************************//

	// キャラごとにステータス異常エフェクトを大小付ける
	public Battle2.EffectPlayBase GetEffectPlay( MLConstantEnum.STATUS_ABNORMAL n, bool big=false )
	{
		// An index outside abnr_effect leaves eff empty, so the string overload returns null.
		// Entries that are string.Empty (NORMAL, UNDEAD, WHEELIE) also return null. Example:
		// FREEZING with big=true gives "fx_bs_freezing_10".
		int index = (int)n;
		string eff = string.Empty;
		if( 0 <= index && index < abnr_effect.Length ) 						// 守り
		{
			eff = abnr_effect[ index ];
			if( string.IsNullOrEmpty( eff ) ) return( null );		// ない場合はnull
			if( big ) 	eff += EFFECT_TYPE._10.ToString();
			else		eff += EFFECT_TYPE._00.ToString();
		}

		return( GetEffectPlay( eff ) );
	}
	public Battle2.EffectPlayBase GetEffectPlay( string n )
	{
		if( string.IsNullOrEmpty( n ) ) return( null );

		// Every call wraps a newly instantiated object. If the prefab is missing, m_obj is null
		// but the wrapper is still returned.
		Battle2.EffectPlayBase r = new Battle2.EffectPlayBase();
		r.m_obj = GetEffectObject( n );
		return( r );
	}

	// 実体を返す
	private GameObject GetEffectObject( string n )
	{
		if( string.IsNullOrEmpty( n ) ) return( null );

		// Resources.Load returns null when no asset exists at the path; nothing is cached in that
		// case.
		GameObject _prefab = Resources.Load<GameObject>( EFFCT_PATH + n );
		if( _prefab == null )
		{
			return null;
		}

		GameObject new_object = ( GameObject )GameObject.Instantiate( _prefab );
		// New objects go to index 0, so the oldest drift past index 50, where EffectNumCheck
		// looks.
		m_cache.Insert( 0, new_object );
		new_object.name = n;
		// Assigning transform.parent keeps the clone's world position.
		new_object.transform.parent = m_depot.transform;

		return( new_object );
	}


	//********************************************************************//
	// インスタンスマネージメント                                         //
	//********************************************************************//

	// m_cacheをできうる限り上の方を空く
	private void EffectNumCheck()
	{
		// Only entries from index 50 onward are examined. Null (destroyed) entries are dropped,
		// inactive ones are destroyed then dropped, and active ones stay. Example: with 53
		// entries, an inactive one at 51 and a null at 52, both go and 51 remain.
		int max = m_cache.Count;
		if( ( 50 ) < max )
		{
			List<int> removeIndex = new List<int>();

			// 空にできるｷｬｯｼｭを削除
			for( int i = ( 50 ); i < max ; ++i )
			{
				if( null == m_cache[i] ) removeIndex.Add( i );
				if( null != m_cache[i] && !m_cache[i].activeSelf )
				{
					Destroy( m_cache[i] );
					removeIndex.Add( i );
				}
			}

			// Removing from the highest index down keeps the lower recorded indices valid.
			for( int i = removeIndex.Count - 1; i >= 0; --i )
			{
				m_cache.RemoveAt( removeIndex[i] );
			}
		}
	}

	// 全てのエフェクトを停止、削除する。
	public void StopAllEffect()
	{
		// m_cache is not touched here. Its references then compare equal to null once Unity
		// finishes the end-of-frame destroy, so EffectNumCheck later drops them.
		foreach( Transform item in m_depot )
		{
			Destroy( item.gameObject );
		}
	}

	//********************************************************************//
	// クリア                                                            //
	//********************************************************************//
	public void Clear()
	{
	}
}
