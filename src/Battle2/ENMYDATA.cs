/*
 * Builds and holds the enemy side of a battle. Init picks an encounter pattern id, either from
 * comData or from Battle2DB. AddMonsters then turns that pattern into empty MONSTERDATA slots, one
 * per counted position, and fills slots with the enemies listed in comData.encount_enemies by
 * matching each enemy's size/place. The other members answer questions about the current battle by
 * reading the shared Battle2Info state: targets from inputcmd, units through Battle2Util, and
 * wanted data from the master tables. The pattern dictionary and the group list are cached on
 * first read and never rebuilt.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Battle2AI;

namespace Battle2
{
	[Serializable]
	public class ENMYDATA
	{
		public bool bReady{ get; private set; }

		// load from DATA
		public string encount_pattern_id;

		Dictionary<string, int> _encount_pattern_dic;
		/// <summary>
		/// Parsed on first read and kept, so encount_pattern_id must be set before then. Init sets
		/// it before AddMonsters reads this property, and later changes to the id are not picked
		/// up.
		/// </summary>
		public Dictionary<string, int> encount_pattern_dic
		{
			get	{
				if ( this._encount_pattern_dic == null )
					this._encount_pattern_dic = Battle2Util.To_Dic_from_encount_pattern_id( this.encount_pattern_id );
				return this._encount_pattern_dic;
			}
		}

		/// <summary>
		/// True when every pattern key contains "SK", the same substring MONSTERDATA.bSkyMonster
		/// tests on sizePlace. A pattern mixing SK and non-SK keys makes both this and
		/// encount_pattern_all_on_ground false.
		/// </summary>
		public bool encount_pattern_all_in_air
		{
			get {
				return this.encount_pattern_dic.AllTrue( (k, v) => {
					return ( k.Contains( "SK" ) );
				});
			}
		}

		public bool encount_pattern_all_on_ground
		{
			get {
				return this.encount_pattern_dic.AllTrue( (k, v) => {
					return ( ! k.Contains( "SK" ) );
				});
			}
		}

		/// <summary>
		/// Only the first entry of the current target list is used. The entry is a unit index into
		/// Battle2Util.GetUnitData, and the result is null when nothing is targeted.
		/// </summary>
		public MONSTERDATA GetTargetMonster()
		{
			List<int> targets = Battle2Info.inputcmd.Get_Targets();
			if ( targets == null || targets.Count == 0 )
				return null;
			int index = targets[ 0 ];
			return Battle2Util.GetUnitData( index ).m_monsterData;
		}

		public BattleUnit GetTargetUnit()
		{
			MONSTERDATA monster = this.GetTargetMonster();
			return ( monster == null ) ? null : monster.unit;
		}

		/// <summary>
		/// Returns the first ALIVE slot in monsters order, or null when none is alive. Empty (NONE)
		/// and DEAD slots are passed over.
		/// </summary>
		public BattleUnit GetAnyAliveUnit()
		{
			MONSTERDATA monster = this.monsters.Find( i => i.monsterAlive == ALIVEDEAD.ALIVE );
			return ( monster == null ) ? null : monster.unit;
		}

		/// <summary>
		/// Averages the cached touch-collider positions of targeted enemy units that are alive and
		/// have a collider. Player units are skipped. For example, targets at (1,0,4) and (3,0,6)
		/// give (2,0,5). When nothing qualifies, the fallback (0,0,1000) is returned, so callers
		/// must check for it. The positions come from setFixTouchColliderPos, not from the live
		/// transforms.
		/// </summary>
		public Vector3 GetCenterOfTargetMonsters()
		{
			Vector3 iniVec = Vector3.forward * 1000.0f;
			
			List<int> targets = Battle2Info.inputcmd.Get_Targets();
			if ( targets == null || targets.Count == 0 )
				return iniVec;

			int count = 0;
			Vector3 v3 = Vector3.zero;
			foreach ( int index in targets )
			{
				BattleUnit unit = Battle2Util.GetUnitData( index );
				if ( unit.bPlayerOrEnemy )
					continue;
				if ( unit.m_alive != ALIVEDEAD.ALIVE )
					continue;
				if ( unit.m_monsterData == null )
					continue;
				if ( unit.m_monsterData.gobj_touch_collider == null )
					continue;
				v3 += unit.m_monsterData.getTouchColliderPos();
				count ++;
			}

			if ( count == 0 )
				return iniVec;

			return ( v3 / (float)count );
		}

		public BATTLETYPE battleType
		{
			get {
				// A single monster whose enemy_id contains "_W" makes the whole battle
				// WANTED_BOSS. Unfilled slots with a null id are ignored.
				bool wantedFlag = ( null != this.monsters.Find( i => { 
					return ( i.enemy_id != null && i.enemy_id.Contains( "_W" ) );
				}) );
				return ( wantedFlag ? BATTLETYPE.WANTED_BOSS : BATTLETYPE.ZAKO );
			}
		}
		// 同BATTLETYPE.WANTED_BOSSでも、MID_BOSSのBGMが再生されていることがあり(マルチで顕著に発生しやすかったらしい)バグだが様子見しておく。
		public BATTLETYPE battleMusic
		{
			// Returns ZAKO unless battleType is a wanted battle. Otherwise it uses the first
			// monster that has wanted master data: only a type of 1 gives WANTED_BOSS, and any
			// other type, or no match at all, gives MID_BOSS.
			get {
				if ( this.battleType.Equals( BATTLETYPE.ZAKO ) )
					return BATTLETYPE.ZAKO;
				NR_parts_mst_wanted wanted = null;
				foreach ( MONSTERDATA monster in this.monsters ) {
					wanted = Global.param.master.GetMstWantedData_forEnemyId( monster.enemy_id, false );
					if ( wanted != null )
						break;
				}
				if ( wanted != null ) {
					if ( wanted.type.Equals( 1 ) ) {
						return BATTLETYPE.WANTED_BOSS;
					}
				}
				return BATTLETYPE.MID_BOSS;
			}
		}

		int[] __groups = null;
		/// <summary>
		/// The distinct group values of all slots, sorted ascending. Unfilled slots keep the
		/// default group 0, so they add a 0. For example, groups 2, 1, 2 plus one empty slot give
		/// [0, 1, 2]. The array is built once, so it must not be read before the slots are filled.
		/// </summary>
		public int[] groups
		{
			get	{
				if ( this.__groups == null )
				{
					Hashtable ht = new Hashtable();
					foreach ( MONSTERDATA monster in this.monsters )
						ht[ monster.group ] = true;
					List<int> groups = new List<int>();
					foreach ( int group in ht.Keys )
						groups.Add( group );
					groups.Sort();
					this.__groups = groups.ToArray();
				}
				return this.__groups;
			}
		}

		[System.ObsoleteAttribute]
		public int TargetedMonsterUnitIndex = 0;

		public List<MONSTERDATA> monsters;
		public ENMYDATA()
		{
			this.bReady = false;
			this.monsters = new List<MONSTERDATA>();
		}

		/// <summary>
		/// Order matters here. The id must be set before AddMonsters reads encount_pattern_dic, and
		/// bReady is raised only after the slots are filled.
		/// </summary>
		public void Init()
		{
			this.encount_pattern_id = string.IsNullOrEmpty( Battle2Info.comData.encount_pattern_id ) ? 
				Battle2DB.Get_encount_pattern_id() : Battle2Info.comData.encount_pattern_id;
			this.AddMonsters();
			this.bReady = true;
		}

		/// <summary>
		/// MONSTERDATA.data is not serialized, so after a load each monster's back-reference must
		/// be restored before it is used.
		/// </summary>
		public void InitAfterLoad()
		{
			foreach ( MONSTERDATA m in this.monsters )
			{
				m.InitAfterLoad( this );
			}
			this.bReady = true;
		}

		public void UpdateParameters()
		{
			foreach ( MONSTERDATA m in this.monsters )
				m.UpdateParameters();
		}

		/// <summary>
		/// Returns DEAD whenever no slot is ALIVE, which includes a list holding only empty NONE
		/// slots.
		/// </summary>
		public ALIVEDEAD CheckAnyAlive()
		{
			if ( this.monsters.FindIndex( i => i.monsterAlive == ALIVEDEAD.ALIVE ) >= 0 )
				return ALIVEDEAD.ALIVE;
			return ALIVEDEAD.DEAD;
		}
		
		/// <summary>
		/// Works in two passes: first empty slots, then enemies placed into them. Each slot's index
		/// is the list count at creation. For example, a pattern {A:2, B:1} gives slots 0 and 1 at
		/// A and slot 2 at B.
		/// </summary>
		void AddMonsters()
		{
			foreach ( KeyValuePair<string, int> pair in this.encount_pattern_dic )
			{
				for ( int i=0; i<pair.Value; i++ )
				{
					this.monsters.Add( 
						new MONSTERDATA( this.monsters.Count, this, pair.Key ) );
				}
			}
			foreach ( NR_parts_encount_enemy monsterInfo in Battle2Info.comData.encount_enemies )
			{
				this._addMonster( monsterInfo.enemy_id,
					monsterInfo.enemy_lv, monsterInfo.group_id, monsterInfo.enemy_no );
			}
		}

		/// <summary>
		/// Candidates are slots with no enemy_id whose sizePlace equals the one Battle2DB gives for
		/// this id. When there are none, the enemy is dropped without notice.
		/// </summary>
		void _addMonster( string id, int level, int group, int enemy_no )
		{
			string sizePlace = Battle2DB.Get_sizePlace( id );
			List<MONSTERDATA> rest = new List<MONSTERDATA>(); // 発生させるIDが未割り当てのポジション
			this.monsters.ForEach( i => { 
				if ( i.enemy_id == null && i.sizePlace == sizePlace )
					rest.Add( i );
			});
			List<MONSTERDATA> rndlist = null;
			// In the tutorial with this encounter id, the choice is fixed instead of random: with
			// three free slots the first is taken, with two the second, and otherwise the first.
			if ( MLTutorialManager.IsTutorial() && Battle2Info.m_encount_id == "ECT_0190" ) {
				if ( rest != null && rest.Count == 3 ) {
					rndlist = new List<MONSTERDATA> ();
					rndlist.Add (rest [0]);
				} else if ( rest != null && rest.Count == 2 ) {
					rndlist = new List<MONSTERDATA> ();
					rndlist.Add (rest [1]);
				} else if ( rest != null && rest.Count > 0 ) {
					rndlist = new List<MONSTERDATA> ();
					rndlist.Add (rest [0]);
				}
			} else {
				rndlist = Battle2AI.Random.Select<MONSTERDATA> (rest, 1); 
			}
			if ( rndlist != null && rndlist.Count > 0 )
			{
				// Giving the slot an enemy_id removes it from later candidate lists. It also
				// becomes ALIVE and gets a fresh Guid.
				MONSTERDATA the = rndlist[ 0 ];
				the.enemy_id = id;
				the.level = level;
				the.group = group;
				the.monsterAlive = ALIVEDEAD.ALIVE;
				the.guid = Guid.NewGuid();
				the.enemy_no = enemy_no;
			}
		}

		/// <summary>
		/// Expands the pattern into one key per counted slot, in the same order AddMonsters uses.
		/// For example, {A:2, B:1} gives [A, A, B].
		/// </summary>
		public List<string> GetAllSizeScaleIds()
		{
			List<string> allIdList = new List<string>();
			foreach ( KeyValuePair<string, int> pair in this.encount_pattern_dic )
			{
				for ( int i=0; i<pair.Value; i++ )
				{
					allIdList.Add( pair.Key );
				}
			}
			return allIdList;
		}

		public override string ToString()
		{
			string value = string.Empty;
			return value;
		}
	}
}
