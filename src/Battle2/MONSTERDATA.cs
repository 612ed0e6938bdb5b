/*
 * Represents one enemy slot in a battle. The slot's sizePlace is fixed when it is created, and
 * ENMYDATA later fills in enemy_id, level and group. Most values, such as stats, rewards, battle
 * actions and messages, are recomputed on every read from Battle2DB master data keyed by enemy_id
 * and level, and fall back to null or -1 while the slot is empty. The scene side is reached
 * through unitIndex, which selects the entry in roundData.units, and through gobj, whose setter
 * scales the model and sets up a touch_collider child. monsterAlive moves from NONE (empty) to
 * ALIVE when filled, to DEAD when hp reaches zero, and back to NONE when cleared, which frees the
 * slot for reuse.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle2;
using Battle2AI;

namespace Battle2
{
	[Serializable]
	public class MONSTERDATA
	{
		/// <summary>
		/// Not serialized. ENMYDATA.InitAfterLoad restores it after a load.
		/// </summary>
		[NonSerialized]
		public ENMYDATA	data;
		/// <summary>
		/// Index into Battle2Info.roundData.units. Everything that reads unit, such as motionType
		/// and battle_action_message, depends on it being set correctly.
		/// </summary>
		public int					unitIndex;

		public Guid					guid;				//インスタンスを識別するための一時ID
		/// <summary>
		/// Position of this slot in ENMYDATA.monsters at the time it was created.
		/// </summary>
		public int monstersIndex{ get; private set; }

		public BattleUnit unit{ get { return Battle2Info.roundData.units[ this.unitIndex ]; } }
		public UNITMOTIONTYPE	motionType { get { return unit.motionType; } set { this.unit.motionType = value; } }
		public string			sizePlace;			//現在配置している場所
		public string			nodeName;

		public string			enemy_id;			// CRITICAL
		public int				level;
		public int				group;
		public int				enemy_no;
		public string model{ get{ return this.enemyData != null ? this.enemyData.model : null; } }
		/// <summary>
		/// True only when a model name is known and does not start with "mz".
		/// </summary>
		public bool bModelBoss { get { return ( this.model != null && ! this.model.StartsWith( "mz" ) ); } }
		public bool bSkyMonster { get { return ( this.sizePlace != null && this.sizePlace.Contains( "SK" ) ); } }

		[NonSerialized]
		GameObject	_gobj;
		/// <summary>
		/// Looked up again on every read rather than cached. The derived getters below check it for
		/// null so that empty slots yield null or -1.
		/// </summary>
		public NR_parts_mst_enemy	enemyData { get { return Battle2DB.Get_EnemyData( this.enemy_id ); } }
		public string				battle_id { get { return this.enemyData == null ? null : this.enemyData.battle_id; } }
		public NR_parts_mst_battle	battleData { get { return Battle2DB.Get_BattleData( this.battle_id ); } }

		public int					get_exp{ get { return ( this.enemyData != null ) ? this.enemyData.experience : -1; } }
		public int					get_gold{ get { return ( this.enemyData != null ) ? this.enemyData.gold : -1; } }

		// default param
		public string name{ get { return ( this.enemyData != null ) ? this.enemyData.name : null; } }
		/// <summary>
		/// These values scale with level. def_lucky is the exception and reads a flat value.
		/// </summary>
		public int def_hp_max{ get { return ( this.enemyData != null ) ? this.enemyData.hp_by_lv( this.level ) : -1; } }
		public int def_hit{ get { return ( this.enemyData != null ) ? this.enemyData.hit_by_lv( this.level ) : -1; } }
		public int def_offence{ get { return ( this.enemyData != null ) ? this.enemyData.offense_by_lv( this.level ) : -1; } }
		public int def_defence{ get { return ( this.enemyData != null ) ? this.enemyData.defense_by_lv( this.level ) : -1; } }
		public int def_avoidance{ get { return ( this.enemyData != null ) ? this.enemyData.avoidance_by_lv( this.level ) : -1; } }
		public int def_sense{ get { return ( this.enemyData != null ) ? this.enemyData.sense_by_lv( this.level ) : -1; } }
		public int def_lucky{ get { return ( this.enemyData != null ) ? this.enemyData.lucky : -1; } }
		public int def_speed{ get { return ( this.enemyData != null ) ? this.enemyData.speed_by_lv( this.level ) : -1; } }

		public GameObject gobj
		{
			get	{
				return this._gobj;
			}
			// Assigning a non-null object multiplies its existing localScale by the enemy size, so
			// each new object should be assigned only once. The setter reuses or creates a
			// touch_collider child, places it at the enemy's collide point, and drops the cached
			// control so it is fetched again from the new object. Assigning null clears only the
			// field.
			set {
				this._gobj = value;
				if ( this._gobj != null ) {
					this.gobj.transform.localScale *= MonsterModelAPI.GetSize( this.enemyData );
					this.gobj_touch_collider = HierarchyUtility.FindGameObject( this.gobj.transform, "touch_collider", false );
					if ( this.gobj_touch_collider == null )
					{
						this.gobj_touch_collider = new GameObject();
						this.gobj_touch_collider.name = "touch_collider";
						this.gobj_touch_collider.transform.parent = this.gobj.transform;
						this.gobj_touch_collider.transform.position = this.gobj.transform.position;
						this.gobj_touch_collider.transform.localRotation = Quaternion.identity;
					}
					this.gobj_touch_collider.transform.localPosition = MonsterModelAPI.GetTouchCollidePoint( this.enemyData );
					this._control = null;
				}
			}
		}

		[NonSerialized]
		GameObject _gobj_touch_collider;
		public GameObject gobj_touch_collider
		{
			get	{
				return this._gobj_touch_collider;
			}
			private set {
				this._gobj_touch_collider = value;
			}
		}
		
		[NonSerialized]
		public Vector3 m_touchColliderPos;
		/// <summary>
		/// Returns the value captured by setFixTouchColliderPos, not the live transform. It stays
		/// at zero until that method is called.
		/// </summary>
		public Vector3 getTouchColliderPos()
		{
			return m_touchColliderPos;
		}
		
		/// <summary>
		/// Needs gobj_touch_collider to exist, which means gobj must already have been assigned.
		/// </summary>
		public void setFixTouchColliderPos()
		{
			m_touchColliderPos = gobj_touch_collider.transform.position;
		}

		public Battle2ControlMonster control
		{
			// Looks up the component lazily and caches it. It returns null while gobj is null.
			get	{ 
				if ( this._control == null && this.gobj != null )
					this._control = this.gobj.GetComponent<Battle2ControlMonster>();
				return this._control; 
			}
		}

		[NonSerialized]
		Battle2ControlMonster _control;
		public UnitAIParam unitParam;

		ALIVEDEAD _mosterAlive;
		public ALIVEDEAD		monsterAlive
		{
			get	{ 
				return this._mosterAlive;
			}
			set	{
				this._mosterAlive = value;
			}
		}
		public int				order { get { return Battle2Info.roundData.GetOrder( this ); } }

		// 実行するバトルアクション
		public int battle_action_select;
		/// <summary>
		/// Each read walks the chain battle_id plus battle_action_select, then action data, then
		/// action id, then action type, then motion mode, querying Battle2DB every time.
		/// </summary>
		public Battle2DB.BattleActionData battle_action_param { get { return Battle2DB.Get_BattleDataByNum( this.battle_id, this.battle_action_select ); } }
		public string battle_action_id { get { return (battle_action_param == null) ? null : battle_action_param.battle_action_id; } }
		public Battle2ST.ACT_TYPE battle_action_type { 	get { return Battle2DB.Get_BattleActionType( this.battle_action_id ); } }
		public Battle2ST.ActionType.MOTIONMODE battle_motion_mode { get { return Battle2ST.ActionType.GetMotionMode( this.battle_action_type ); } }
		// バトルアクション成功時のメッセージ
		public string battle_action_message { get { return Battle2DB.Get_BattleActionDescription( this.unit ); } }
		public string battle_action_message_ng { get { return Battle2DB.Get_BattleActionDescriptionNG( this.name, this.battle_action_id ); } }
		public string battle_action_info { get { return Battle2DB.Get_BattleActionInfo( this.battle_id, this.battle_action_select ); } }

		public List<int> target_players;

		public MONSTERDATA()
		{
		}

		/// <summary>
		/// New slots start as NONE with a null enemy_id, which is exactly what ENMYDATA._addMonster
		/// looks for when placing an enemy.
		/// </summary>
		public MONSTERDATA( int iindex, ENMYDATA ienmydata, string isizePlace )
		{
			this.monstersIndex = iindex;
			this.data = ienmydata;
			this.sizePlace = isizePlace;
			this.monsterAlive = ALIVEDEAD.NONE;
		}

		public void BATTLE_BEGIN()
		{
			// Empty slots are skipped. Every other slot gets a fresh UnitAIParam and, when a
			// control is present, is put into idle.
			if ( this.monsterAlive == ALIVEDEAD.NONE )
				return;
			this.unitParam = new UnitAIParam();
			this.unitParam.abn.Clear();
			if ( this.control != null )
			{
				this.control.isBattleBegin = true;
				this.control.IDLE();
			}
		}

		// 逃走に伴うアニメーションが終了後、実際のデータを壊してよいならば
		public void ClearForEscaped()
		{
			// 削除としてみる
			this.enemy_id = null;
			// Only the reference is dropped. Unlike ClearIfNeed, this method does not destroy the
			// GameObject.
			this.gobj = null;
			this._control = null;
			this.monsterAlive = ALIVEDEAD.NONE;
			this.battle_action_select = 0;
		}

		// 実際に死亡後データを削除
		public void ClearIfNeed()
		{
			// ALIVE slots are left untouched. DEAD and NONE slots lose their id and object and
			// return to NONE, while level and group keep their old values.
			if ( this.monsterAlive == ALIVEDEAD.ALIVE )
				return;
			this.enemy_id = null;
			if ( this.gobj != null )
				UnityEngine.Object.Destroy( this.gobj );
			this.gobj = null;
			this.monsterAlive = ALIVEDEAD.NONE;
			this.battle_action_select = 0;
		}

		public void InitAfterLoad( ENMYDATA pd )
		{
			this.data = pd;
		}

		public void UpdateParameters()
		{
			// Only moves ALIVE to DEAD, when hp is zero or below. Nothing here revives a slot.
			if ( this.monsterAlive == ALIVEDEAD.ALIVE && this.unitParam != null )
			{
				int hp = this.unitParam.hp;
				if ( hp <= 0 )
				{
					this.monsterAlive = ALIVEDEAD.DEAD;
				}
			}
		}

		public override string ToString()
		{
			return DumpUtil.DumpWoNonSer( this );
		}
	}
}
