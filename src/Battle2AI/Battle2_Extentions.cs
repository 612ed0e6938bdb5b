/*
 * Holds per-unit battle state and the staged animations a battle round plays on each unit.
 * BattleUnit ties a side flag and an index to player character or enemy monster data, loads that
 * data lazily from Battle2Info, and exposes HP, life and model state from whichever side applies.
 * Each UnitActionBase subclass runs its work on a supplied MonoBehaviour, usually as a coroutine.
 * It marks itself busy through __start and finished through __end, which raise and lower the
 * shared static UnitActionSemaphore count. UnitDamageNumIcons keeps its own static counter for
 * damage-number coroutines, applies HP loss after the numbers are shown, and IsDone resets a count
 * held for over three seconds. TankShell and TankWeapon step through model name lists read once
 * from Battle2DB.
 */
using System;
using UnityEngine;
using Battle2AI;
using Battle2;

namespace Battle2AI
{
	/// <summary>
	/// Static cursor over tank shell model names. The list is fetched from Battle2DB on first
	/// access and cached, and m_idx starts at 0, so m_curMdel is the first name until NextModel is
	/// called.
	/// </summary>
	public class TankShell
	{
		static int m_idx = 0;
		public static string[] m_models
		{
			get
			{
				if (__models != null)
					return __models;
				__models = Battle2DB.Get_mst_tank_shell();
				return __models;
			}
		}
		static string[] __models = null;
		
		public static string NextModel()
		{
			// Steps forward by one and wraps: with 3 models and m_idx 2, (2 + 3 + 1) % 3 gives 0,
			// so the list starts again from the first name.
			m_idx = (m_idx + m_models.Length + 1) % m_models.Length;
			return m_models[m_idx];
		}
		
		public static string m_curMdel { get{ return m_models[m_idx]; } }
	}

	/// <summary>
	/// Same cursor as TankShell, over the tank part models fetched with the "TW" key.
	/// </summary>
	public class TankWeapon
	{
		static int m_idx = 0;
		public static string[] m_models
		{
			get
			{
				if(__models != null)
					return __models;
				__models = Battle2DB.Get_mst_tank_parts_models("TW");
				return __models;
			}
		}
		static string[] __models = null;
		
		public static string NextModel()
		{
			m_idx = (m_idx + m_models.Length + 1) % m_models.Length;
			return m_models[m_idx];
		}
		
		public static string m_curMdel { get{ return m_models[m_idx]; } }

	}

	/// <summary>
	/// One combatant in a round. When bPlayerOrEnemy is true, the unit is the player character at
	/// charaMonsterDataIndex in Battle2Info.plyrData.charas; when false, it is the monster at that
	/// index in Battle2Info.enemyData.monsters. NonSerialized fields come back null after
	/// deserialization. The cached character and monster data reload on first access; the others do
	/// not.
	/// </summary>
	[Serializable]
	public class BattleUnit
	{
		[NonSerialized]
		public RoundData data = null;
		public int index;
		public bool bPlayerOrEnemy = false;
		public int charaMonsterDataIndex;
		public UNITMOTIONTYPE motionType = UNITMOTIONTYPE.IDLE; // 攻撃か動作(最終的には回避中とかも)
		public float attack_timestamp = 0f;				// 攻撃実行開始からの経過時間
		public PLAYERPOSITIONMODE positioMode = PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION;
		public long user_character_weapon_id;
		public long user_tank_weapon_id;
		public int engine_index;
		public bool bRegain_skill_count_max = false;
		[NonSerialized]
		public EngineLogParser.LogParam actionset = null;
		[NonSerialized]
		public Battle2.UnitActionBase uact = null;
		[NonSerialized]
		public string opponent_effect = null;
		[NonSerialized]
		public string opponent_effect_se = null;
		public long m_user_weapon_id;
		[NonSerialized]
		private Battle2.CHARADATA __charaData = null;
		[NonSerialized]
		private Battle2.MONSTERDATA __monsterData = null;
		[NonSerialized]
		private UnitAIParam __unitParam = null;

		public BattleUnit() { }

		public BattleUnit(RoundData idata, int iindex, bool ibPlayerOrEnemy, int icharaMonsterIndex)
		{
			data = idata;
			index = iindex;
			bPlayerOrEnemy = ibPlayerOrEnemy;
			charaMonsterDataIndex = icharaMonsterIndex;
			attack_timestamp = 0f;
			// Player units start at the right attack position and enemies at the left, so
			// bPositionModeAttack is true for both.
			positioMode = bPlayerOrEnemy ? PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION : PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION;
		}
		public Guid guid
		{
			get
			{
				// Reads only the data for the unit's own side, so that data must exist at
				// charaMonsterDataIndex.
				return bPlayerOrEnemy ? m_charaData.guid : m_monsterData.guid;
			}
		}
		public string name
		{
			get
			{
				// Only the getter for a unit's own side ever fills its cache, so at most one of
				// these checks succeeds; "?" means neither side's data is present.
				if(m_charaData != null)
					return m_charaData.name;
				if(m_monsterData != null)
					return m_monsterData.name;
				return "?";
			}
		}
		public bool bPositionModeAttack
		{
			get
			{
				return
						positioMode == PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ||
						positioMode == PLAYERPOSITIONMODE.RIGHT_ATTACKPOSITION;
			}
		}
		
		/// <summary>
		/// Both engine getters look up by engine_index. The tank getter returns null for an index
		/// outside tankList instead of failing.
		/// </summary>
		public AIFightEngine.CHARADATA_AI engine_charadata{ get{ return AIFightInterpreter.GetEngineCharaDataByEngineIndex(engine_index);} }
		public AIFightEngine.CHARADATA_AI engine_tankdata
		{
			get
			{
				if(ListUtil.IsValidIndex(AIFightEngine.tankList, engine_index) == false)
					return null;
				return AIFightEngine.tankList[engine_index];
			}
		}
		/// <summary>
		/// Drops the per-action references so the next action starts from nulls. Identity, side and
		/// position fields are kept.
		/// </summary>
		public void ClearWork()
		{
			actionset = null;
			uact = null;
			opponent_effect = null;
			opponent_effect_se = null;
		}
		public CHARADATA m_charaData		// タンク乗車時は、タンクじゃない方のキャラ
		{
			get
			{
				// Filled once from the player party and cached; for enemy units this getter always
				// returns null.
				if(bPlayerOrEnemy	// 無条件にやるとサーバが下がるので、プレイヤー側のみ．
				&& __charaData == null
				)
					__charaData = Battle2Info.plyrData.charas[charaMonsterDataIndex];
				return __charaData;
			}
		}
		public MONSTERDATA m_monsterData
		{
			get
			{
				// Mirror of m_charaData: it fills only for enemy units, so player units always get
				// null.
				if(!bPlayerOrEnemy
				&& __monsterData == null
				)
					__monsterData = Battle2Info.enemyData.monsters[charaMonsterDataIndex];
				return __monsterData;
			}
		}
		/// <summary>
		/// The getter reads life state from whichever side's data exists and falls back to NONE.
		/// </summary>
		public ALIVEDEAD m_alive
		{
			get
			{
				if(m_charaData != null)
					return m_charaData.charaAlive;
				if(m_monsterData != null)
					return m_monsterData.monsterAlive;
				return ALIVEDEAD.NONE;
			}
			// Writes to whichever side's data exists; with neither loaded, the value is silently
			// dropped.
			set
			{
				if(m_charaData != null)
					m_charaData.charaAlive = value;
				if(m_monsterData != null)
					m_monsterData.monsterAlive = value;
			}
		}
		public GameObject m_gobj				// キャラモデル本体
		{
			get
			{
				if(m_charaData != null)
					return m_charaData.gobj;
				if(m_monsterData != null)
					return m_monsterData.gobj;
				return null;
			}
		}
		public bool m_bGetInTank						// タンク乗車してるか
		{
			get { return m_charaData != null && m_charaData.bGetInTank; }
		}
		/// <summary>
		/// Gives NONE when there is no character data or no tank, so enemies always report NONE.
		/// </summary>
		public ALIVEDEAD m_tankAlive { get{ return (m_charaData != null && m_charaData.tankData != null) ? ( m_charaData.tankData.tankAlive ) : ( ALIVEDEAD.NONE ); } }
		public bool m_bSkyMonster { get{ return m_monsterData != null && m_monsterData.bSkyMonster; } }
		
		/// <summary>
		/// The private field wins if set. Otherwise monster data is tried before character data,
		/// which for one unit means its own side's parameters, or null.
		/// </summary>
		public UnitAIParam m_unitParam
		{
			get
			{
				if(__unitParam != null)
					return __unitParam;
				if(m_monsterData != null)
					return m_monsterData.unitParam;
				if(m_charaData != null)
					return m_charaData.unitParam;
				return null;
			}

		}
		
		// UI更新用.
		public UnitAIParam m_unitParam_save{ get; private set; }
		
		/// <summary>
		/// Stores a clone for later comparison. UnitDamageNumIcons compares it with the live
		/// hp_percent to see whether HP just reached zero, so this must run before that coroutine.
		/// When m_unitParam is null, nothing is saved and any earlier copy stays.
		/// </summary>
		public void SaveUnitParam()
		{
			if(m_unitParam != null)
				m_unitParam_save = m_unitParam.Clone();
		}

		// 攻撃実行中のメッセージ
		public string GetAttackingMsg()
		{
			// Player units have no attack message. Enemy units read theirs from monster data,
			// which UnitAttack skips when it is empty or "0".
			if(bPlayerOrEnemy)
				return null;
			return m_monsterData.battle_action_message;
		}
		
		// 行動順番を取得.
		public int GetOrderNum()
		{
			// Looks up the order by the data object of the unit's own side. UpdatePlayerUI treats
			// a negative result as having no turn.
			return bPlayerOrEnemy ? ( data.GetOrder( m_charaData ) ) : ( data.GetOrder( m_monsterData ) );
		}
		
		// 死亡とかで前回と違うHP表示を初期化する.
		public void UpdatePlayerUI()
		{
			// Returns early for enemies, dead characters, a character missing from the UI list, or
			// missing parameters. Only after all these checks pass is the UI entry overwritten and
			// UpdateParam called.
			if(!bPlayerOrEnemy)
				return;
			
			var cd = m_charaData;
			if(cd.charaAlive == ALIVEDEAD.DEAD)
				return;

			var chara = Battle2Coordinator.V.m_uiMan.GetCharacterParamList().Find(i=>(i.m_user_character_id == cd.character_id));
			if(chara == null)
				return;
			
			if(m_unitParam == null)
				return ;

			chara.m_hp = m_unitParam.hp;
			chara.m_hp_max = m_unitParam.hp_max;
			chara.m_lp = m_unitParam.lp;
			// LEFT_ATTACKPOSITION maps to LEFT; every other position mode maps to RIGHT.
			chara.m_side = cd.unit.positioMode == PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? UIBattleCharacterParam.SIDE.LEFT : UIBattleCharacterParam.SIDE.RIGHT;
			// Weapon ids come from the current input command, not from this unit's own weapon
			// fields.
			chara.m_use_weapon_id = Battle2Info.inputcmd.user_character_weapon_id;
			chara.m_is_ride = cd.bGetInTank;
			chara.m_status_continuous = m_unitParam.abn.StatusContinuous;
			chara.m_status_temporary = m_unitParam.abn.StatusTemporary;
			chara.m_status_gas = m_unitParam.abn.StatusGas;
			{
				int order_num = GetOrderNum();
				// Converts the zero-based order to a one-based turn number: order 0 shows turn 1,
				// order 2 shows turn 3, and any negative order shows 0.
				chara.m_turn_no = (order_num >= 0) ? (order_num+1) : 0;
			}
			
			{
				// Tank values are copied only while the tank exists, is not dead, and the UI entry
				// has a tank panel. Otherwise the tank panel keeps its previous values.
				if(cd.tankData != null && cd.tankData.tankAlive != ALIVEDEAD.DEAD && chara.m_tank_param != null && cd.unitParam != null)
				{
					chara.m_tank_param.m_sp = cd.unitParam.sp;
					chara.m_tank_param.m_sp_max = cd.unitParam.sp_max;
					chara.m_tank_param.m_lp = cd.unitParam.lp_tank;
					chara.m_tank_param.m_use_weapon_id = Battle2Info.inputcmd.user_tank_weapon_id;
					chara.m_tank_param.m_status_continuous = m_unitParam.abn_tank.StatusContinuous;
					chara.m_tank_param.m_status_temporary = m_unitParam.abn_tank.StatusTemporary;
					chara.m_tank_param.m_status_gas = m_unitParam.abn_tank.StatusGas;
				}
			}
			
			Battle2Coordinator.V.m_uiMan.UpdateParam();
		}
	}
}

/// <summary>
/// Wait durations for battle presentation steps, held as public serialized fields on a component.
/// </summary>
public class Battle2WaitSetting : MonoBehaviour
{
	//普通の敵遭遇
	public float time_PLAY_START_SURPRISEATTACK;		// 不意打ちアニメ
	public float time_PLAY_ENEMY_STAND;					// 待ちポーズアニメ
	public float time_PLAY_ENEMY_RUN;					// 逃げる動作アニメ
	public float time_PLAY_ENEMY_RUN_FAILD;				// 逃走失敗アニメ
	public float time_PLAY_PLAYER_RUN_SUCCESS;			// 敵バトルゲーム終了
	public float time_PLAY_PLAYER_RUN_FAILD_1;			// 逃走失敗アニメその1
	public float time_PLAY_PLAYER_RUN_FAILD_2;			// 逃走失敗アニメその2
	public float time_PLAY_ENEMY_ADD_1;					// 敵新規参戦
	public float time_PLAY_ENEMY_ADD_2;					// 敵活動開始
	public float time_PLAY_DISPLAYMSG;					// メッセージ表示中
	//エネミーがバトル動作をできなくなった時のアクションセットの動作
	public float time_S_MONSTERACTIONSET_START_ENEMY_NONE_1;	// メッセージ表示
	public float time_S_MONSTERACTIONSET_START_ENEMY_NONE_2;	// 待ちポーズアニメ
	//アニマルバークミスメッセージ
	public float time_ANIMAL_BARK_MISS_MESSAGE_IFNEED;	// アニマルバークの失敗メッセージ表示
	//敵全滅時の動作
	public float time_TURNEND;
	public float time_minimumMessageDisplayingTime;
}

/// <summary>
/// Pairs a user tool record with a count that callers may change.
/// </summary>
public class BattleToolParam
{
	private int m_num;
	private NR_parts_user_tool m_data;
	private NR_parts_mst_tool m_master;

	public BattleToolParam() { }

	public BattleToolParam(NR_parts_user_tool i_data, int i_num)
	{
		m_num = i_num;
		m_data = i_data;
	}
	public int num
	{
		get { return m_num; }
		set { m_num = value; }
	}
	public NR_parts_user_tool data { get{ return m_data; } }
	/// <summary>
	/// Reads through data rather than m_master, so data must be set. The parameterless constructor
	/// leaves it null.
	/// </summary>
	public NR_parts_mst_tool master { get{ return m_data.master_data; } }
}

namespace Battle2
{
	/// <summary>
	/// Base for one staged unit action. A subclass calls __start when it begins and __end once when
	/// it finishes. Each pair raises and then lowers the global UnitActionSemaphore count, and
	/// bDone reports whether the action has ended.
	/// </summary>
	public class UnitActionBase
	{
		// 共通.
		public bool bDone
		{
			get;
			protected set;
		}
		// よく使う.
		protected void __start()
		{
			bDone = false;
			UnitActionSemaphore.INC(ToString());
		}
		protected void __end()
		{
			bDone = true;
			UnitActionSemaphore.DEC();
		}
		protected void _show(string s)
		{
			Battle2Coordinator.V.m_uiTextPly.ShowMsg(s, 1f);
		}

		// 行動アクション
		public virtual void ACTION(Battle2AI.BattleUnit ud, MonoBehaviour mono)
		{
			// Each subclass overrides only the overload it uses; calling the other one throws.
			throw new Exception();
		}
		// 行動アクション(成否付き)
		public virtual void ACTION(Battle2AI.BattleUnit ud, bool bSuccess, MonoBehaviour mono)
		{
			throw new Exception();
		}
		// 行動キャンセル
		public virtual void CANCEL(Battle2AI.BattleUnit ud, MonoBehaviour mono)
		{
			// Stops every coroutine running on mono, not only this action's. It does not call
			// __end, so bDone and the semaphore count stay as they were.
			mono.StopAllCoroutines();
		}
	}

	// 進行切り替えで使う、セマフォ．
	public class UnitActionSemaphore
	{
		/// <summary>
		/// Count of unit actions started but not yet ended, shared by all actions. INIT sets it
		/// back to zero whatever is still running.
		/// </summary>
		private static int Semaphore;

		// 初期化
		public static void INIT()
		{
			Semaphore = 0;
		}
		// スレッド進行中を増やす
		public static int INC(string n = null)
		{
			Semaphore++;
			return Semaphore;
		}
		// スレッド終了
		public static int DEC()
		{
			// Going below zero means an __end had no matching __start. The counter is left at the
			// negative value when the exception is thrown.
			Semaphore--;
			if(Semaphore < 0)
				throw new Exception();
			return Semaphore;
		}
		// 現在の進行数を返す
		public static int Get()
		{
			return Semaphore;
		}
	}

	// 動物
	public class UnitAnimal : UnitActionBase
	{
		public UnitAnimal(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit ud, bool bSuccess, MonoBehaviour mono)
		{
			// __start runs before the coroutine is started, so the action is counted even before
			// its first frame.
			__start();
			mono.StartCoroutine(_animal(ud, bSuccess, mono));
		}
		
		private System.Collections.IEnumerator _animal(Battle2AI.BattleUnit ud, bool bSuccess, MonoBehaviour mono)
		{
			// Only player animal characters animate; for any other unit the coroutine ends at
			// once. When the character is in ATTACK motion, it waits a single frame, not until the
			// motion ends.
			if(ud.bPlayerOrEnemy && ud.m_charaData.is_animal)
			{
				var cnt = ud.m_charaData.control;
				cnt.ANIMAL(bSuccess);
				if(ud.m_charaData.motionType == UNITMOTIONTYPE.ATTACK)
					yield return null;
			}
			__end();
		}
	}

	// 攻撃
	public class UnitAttack : UnitActionBase
	{
		/// <summary>
		/// Reset to false at each ACTION; nothing here sets it true.
		/// </summary>
		public bool m_bFireAttackEffect;

		public UnitAttack(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			m_bFireAttackEffect = false;
			__start();
			mono.StartCoroutine(_attack(unit, mono));
		}
		// loop
		private System.Collections.IEnumerator _attack(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{	// 「が攻撃！」を出すと、必要な時にアイテムを使った！つかコマンドがバレる.
			if(unit.bPlayerOrEnemy)
			{
				if(unit.m_charaData.bGetInTank)
				{
					if(Battle2Info.inputcmd.command != Battle2.COMMANDTYPE.ITEM
					&& Battle2Info.inputcmd.command != Battle2.COMMANDTYPE.SKILL)
					{
						_show(unit.name + "の攻撃！");
					}
					// Tank riders attack through the tank's control. The loop waits on the
					// BattleUnit's own motionType, so something else must move it out of ATTACK
					// before the action can end.
					var cnt = unit.m_charaData.tankData.control;
					cnt.ATTACK();
					while(unit.motionType == UNITMOTIONTYPE.ATTACK)		// 「攻撃」と呼べるものはAnimationEventによって終了判定されるハズだから、完了を待つ.
						yield return null;
					cnt.IDLE();
				}
				else
				{
					if(Battle2Info.inputcmd.command != Battle2.COMMANDTYPE.ITEM
					&& Battle2Info.inputcmd.command != Battle2.COMMANDTYPE.SKILL)
					{
						// Animal attacks show the input's description instead of the generic line,
						// and show nothing when that description is empty.
						if(AnimalInput.m_isAnimalAttack)
						{
							if(!string.IsNullOrEmpty(AnimalInput.m_description))
							{
								_show(AnimalInput.m_description);
							}
						}
						else
						{
							_show(unit.name + "の攻撃！");
						}
					}
					var cnt = unit.m_charaData.control;
					cnt.ATTACK();
					while(unit.motionType == UNITMOTIONTYPE.ATTACK)		// 「攻撃」と呼べるものはAnimationEventによって終了判定されるハズだから、完了を待つ.
						yield return null;
					cnt.IDLE();
				}
			}
			else
			{
				// Enemy messages are skipped when null, empty, or "0" after trimming; the debug
				// GUI then shows a placeholder instead.
				string msg = unit.GetAttackingMsg();
				if(!string.IsNullOrEmpty(msg) && msg.Trim() != "0")
					_show(msg);
				else
				if(MLDebugPrimary.USE_DEBUG_GUI.m_use)
					_show("攻撃メッセージがありません・・・");
				var cnt = unit.m_monsterData.control;
				cnt.ATTACK();
				// Enemies wait on their controller's motion type rather than the unit's.
				while(cnt.m_motionType == UNITMOTIONTYPE.ATTACK)		// 「攻撃」と呼べるものはAnimationEventによって終了判定されるハズだから、完了を待つ.
					yield return null;
				cnt.IDLE();
			}
			__end();
		}
	}
	
	// 攻撃位置へ移動
	public class UnitAttackPosition : UnitActionBase
	{
		public UnitAttackPosition(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			// プレイヤー側の攻撃位置への移動はここで瞬時に行われる.
			if(!unit.bPlayerOrEnemy)
				return ;
			// Runs start to end in one call, so the action is already done when ACTION returns.
			// Enemy units returned above without touching the semaphore.
			__start();
			var cd = unit.m_charaData;
			Transform pos;
			if(cd.bGetInTank)
			{
				// The "_e" markers are the attack points, and the position mode picks the side.
				// The tank is shown while the rider model is hidden.
				pos = (unit.m_charaData.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? Battle2Util.GetPlaceTrans("tankpoint_l_e")
					: Battle2Util.GetPlaceTrans("tankpoint_r_e"));
				cd.tankData.gobj.transform.position = pos.position;
				cd.tankData.gobj.transform.rotation = pos.rotation;
				cd.tankData.control.SHOW();
				cd.control.HIDE();
			}
			else
			{
				pos = (unit.m_charaData.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? Battle2Util.GetPlaceTrans("charapoint_l_e")
						: Battle2Util.GetPlaceTrans("charapoint_r_e"));
				cd.gobj.transform.position = pos.position;
				cd.gobj.transform.rotation = pos.rotation;
				
				cd.control.SHOW();
				// On foot, the tank is hidden only if the character has one with a controller.
				if(cd.tankData != null && cd.tankData.control != null)
					cd.tankData.control.HIDE();
			}
			__end();
		}
	}
	// 初期位置へ後退
	public class UnitBackward : UnitActionBase
	{
		public UnitBackward(){ }

		/// <summary>
		/// Read from Battle2Util on each access, so changed timings apply to the next move.
		/// </summary>
		Battle2CameraScenarioSetting setting { get{ return Battle2Util.Get_CameraScenarioSetting(); } }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			// プレイヤー側のみ移動する.
			if(!unit.bPlayerOrEnemy)
				return ;
			__start();
			var cd = unit.m_charaData;
			// The coroutine calls __end only after the move finishes, so the unit counts as busy
			// for the whole walk.
			mono.StartCoroutine(_forward_co(cd, mono));
		}

		private System.Collections.IEnumerator _forward_co(CHARADATA cd, MonoBehaviour mono)
		{
			Transform st;
			Transform et;
			if(cd.bGetInTank)
			{
				st = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "tankpoint_l_s" ) : ( "tankpoint_r_s" ) );
				et = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "tankpoint_l_e" ) : ( "tankpoint_r_e" ) );
			}
			else
			{
				st = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "charapoint_l_s" ) : ( "charapoint_r_s" ) );
				et = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "charapoint_l_e" ) : ( "charapoint_r_e" ) );
			}
			if(cd.bGetInTank)
				yield return mono.StartCoroutine(__forward_tank(cd.tankData, st, et, mono));
			else
				yield return mono.StartCoroutine(__forward_chara(cd, st, et, mono));
			__end();
		}
		
		private System.Collections.IEnumerator __forward_chara(CHARADATA cd, Transform st, Transform et, MonoBehaviour mono)
		{
			cd.control.SHOW();
			cd.control.WALK();
			// Moves from the attack point et back to the start point st over chara_backward_time,
			// then hides the model.
			MoveUtil.Interpolate ip = new MoveUtil.Interpolate(mono, (p)=> {cd.gobj.transform.position = p;}, et.position, st.position, setting.chara_backward_time);
			while(!ip.IsEnd())
				yield return null;
			cd.control.HIDE();
		}
		
		private System.Collections.IEnumerator __forward_tank(TANKDATA td, Transform st, Transform et, MonoBehaviour mono)
		{
			td.control.SHOW();
			td.control.BACKWARD();		// 方向転換.
			// Tanks make the same et-to-st move over tank_backward_time and are hidden afterwards.
			MoveUtil.Interpolate ip = new MoveUtil.Interpolate(mono, (p)=> {td.gobj.transform.position = p;}, et.position, st.position, setting.tank_backward_time);
			while(!ip.IsEnd())
				yield return null;
			td.control.HIDE();
		}
	}

	// ダメージ
	public class UnitDamage : UnitActionBase
	{
		public UnitDamage(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			__start();
			mono.StartCoroutine(_damage(unit, mono));
		}
		// loop
		private System.Collections.IEnumerator _damage(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			// Waits 0.3 seconds before the damage motion. After DAMAGE() it yields one frame
			// before first checking the motion type.
			yield return new WaitForSeconds(0.3f);
			if(unit.bPlayerOrEnemy)
			{
				var cnt = unit.m_charaData.control;
				cnt.DAMAGE();
				yield return null;
				while(unit.m_charaData.motionType == UNITMOTIONTYPE.DAMAGE)		// 「だめーじ」と呼べるものはAnimationEventによって終了判定されるハズだから、完了を待つ.
					yield return null;
				// Returns to idle only when the unit's own motion type is IDLE, so a unit already
				// in another motion keeps it.
				if(unit.motionType == UNITMOTIONTYPE.IDLE)
					cnt.IDLE();
			}
			else
			{
				var cnt = unit.m_monsterData.control;
				// A monster without a controller plays nothing but still reaches __end.
				if(cnt != null)
				{
					cnt.DAMAGE();
					yield return null;
					while(unit.m_monsterData.motionType == UNITMOTIONTYPE.DAMAGE)		// 「だめーじ」と呼べるものはAnimationEventによって終了判定されるハズだから、完了を待つ.
						yield return null;
					if(unit.motionType == UNITMOTIONTYPE.IDLE)
						cnt.IDLE();
				}
			}
			__end();
		}
	}
	
	/// <summary>
	/// Tracks damage-number coroutines with a static count separate from UnitActionSemaphore;
	/// instances hold no state.
	/// </summary>
	public class UnitDamageNumIcons
	{
		private static float _semaphore_time = 0f;
		private static int _semaphore = 0;

		public static void Clear()
		{
			_semaphore = 0;
			_semaphore_time = 0f;
		}
		/// <summary>
		/// Resets a count that has been nonzero for over three seconds. Example: the first ACTION
		/// at time 10 records 10, and a poll at 13.5 with work still pending clears everything and
		/// returns true.
		/// </summary>
		public static bool IsDone()
		{
			// たまに強制終了．
			if(_semaphore != 0 && _semaphore_time > 0f && Time.time > _semaphore_time + 3)
			{
				Clear();
			}
			return Semaphore == 0;
		}
		private static int Semaphore
		{
			// Records the time only when the count leaves zero, so later increments keep the first
			// start time. Setting it to zero clears both the count and the time.
			set
			{
				if(_semaphore == 0 && value != 0)
				{
					_semaphore_time = Time.time;
				}
				else
				if(value == 0)
					Clear();
				_semaphore = value;
			}
			get
			{
				return _semaphore;
			}
		}
		
		public void ACTION(Battle2AI.BattleUnit ud, Battle2AI.EngineLogParser.DamageParam dp, MonoBehaviour mono)
		{
			// Counted before the coroutine starts. The coroutine decrements at its end whether or
			// not dp is null.
			Semaphore++;
			mono.StartCoroutine(_damage_numIcons(ud, dp, mono));
		}

		private System.Collections.IEnumerator _damage_numIcons(Battle2AI.BattleUnit unit, Battle2AI.EngineLogParser.DamageParam dp, MonoBehaviour mono)
		{
			if(dp != null)
			{	//hpを反映させる
				// A DAMAGE log with p1 of -1, or a log that IsLogDamageAbility(false) accepts,
				// shows MISS and no damage number.
				if((dp.IsLogParam(Battle2AI.AIFightEngine.LP.DAMAGE) && dp.log.p1 == -1) || dp.IsLogDamageAbility(false))
				{
					Battle2Coordinator.V.m_uiMan.DisplayMiss(unit.index);
				}
				else
				{
					// A p2 of 1 marks a critical, which is shown first and followed by a
					// critical_wait pause. A p1 of 0 or more is then shown as the damage number.
					if(dp.IsLogParam(Battle2AI.AIFightEngine.LP.DAMAGE) && dp.log.p2 == 1)
					{
						Battle2Coordinator.V.m_uiMan.DisplayCritical(unit.index);
						yield return new WaitForSeconds(Battle2Util.Get_CameraScenarioSetting().critical_wait);
					}
					if(dp.IsLogParam(Battle2AI.AIFightEngine.LP.DAMAGE) && dp.log.p1 >= 0)
					{
						Battle2Coordinator.V.m_uiMan.DisplayDamage(unit.index , dp.log.p1);
					}
					// モンスターからのダメージ.
					if(unit.bPlayerOrEnemy && Battle2Coordinator.V.m_roundcntl.m_curUnit.m_monsterData != null)
					{
						// When a player is hit during a monster's turn, the sound, flash and 3D
						// effect play only if the fade UI reports done. The camera shake and the
						// UI Damage call always run.
						string effectSE = Battle2Coordinator.V.m_roundcntl.m_curUnit.m_monsterData.battle_action_param.effect_se;
						bool effectPlay = Battle2Coordinator.V.m_uiMan.m_fadeBhUi.IS_DONE();
						if(!string.IsNullOrEmpty(effectSE))
						{
							if(effectPlay)
								AudioManager.PlaySE(effectSE);
						}
						Battle2Coordinator.V.m_uiMan.Damage(unit.m_charaData.character_id, null);
						// Critical hits get the stronger flash and vibration.
						if(dp.bCritical)
						{
							if(effectPlay)
								Battle2Coordinator.V.m_uiMan.m_fadeBhUi.DAMAGEMAX_FLASH();
							Battle2Coordinator.V.m_camMan.VibrateCritical();
						}
						else
						{
							if(effectPlay)
								Battle2Coordinator.V.m_uiMan.m_fadeBhUi.DAMAGE_FLASH();
							Battle2Coordinator.V.m_camMan.VibrateNormal();
						}
						var battle_action_param = ( Battle2Info.roundData.GetCurUnit() == null || Battle2Info.roundData.GetCurUnit().m_monsterData == null ) ? ( null ) : ( Battle2Info.roundData.GetCurUnit().m_monsterData.battle_action_param); 
						if(battle_action_param != null)
						{
							string ef = battle_action_param.effect;
							if(ef != null && effectPlay)
								Battle2Coordinator.V.m_uiOvr3dEf.Play(ef);
						}
					}
				}
				yield return new WaitForSeconds(0.5f);
				if(dp != null)
				{
					// HP is reduced only after the numbers have been on screen for half a second.
					Calc.Consume(unit, dp.damage_hp);
					
					// 死んでいたら0にする.
					bool bDead = AIFightQuery.IsGoingToDie(unit);
					// Clamps HP to match the engine's death check: a unit that will die is set to
					// 0, and a survivor whose HP reached 0 or less is kept at 1.
					if(unit.m_unitParam != null)
					{
						if(bDead)
							unit.m_unitParam.hp = 0;
						else
						if(unit.m_unitParam.hp <= 0)
							unit.m_unitParam.hp = 1;
					}
				}
				// HPバーが0になったら減っているアニメーションを待つ.
				if(unit.m_unitParam_save.hp_percent > 0
				&& unit.m_unitParam.hp_percent == 0)
				{
					// The comparison needs SaveUnitParam to have run before this damage. It waits
					// until the boss gauge (in wanted battles) or the unit's enemy gauge drains to
					// 0, plus one frame, and skips the wait when no gauge is found.
					EffectMonsterGuage emg = null;
					if(Battle2Util.IsWantedBattle())
					{
						if(Battle2Coordinator.V.m_uiMan.m_uiBossGage != null)
							emg = Battle2Coordinator.V.m_uiMan.m_uiBossGage.m_guage;
					}
					else
					{
						if(Battle2Coordinator.V.m_uiMan.m_uiEnmyGage != null)
							emg = Battle2Coordinator.V.m_uiMan.m_uiEnmyGage.Find(unit);
					}
					if(emg != null)
					{
						while(emg.m_now_hp_percent > 0)
							yield return null;
						yield return null;
					}
				}
				
				// 死んでいたら 体力がゼロになったアニメーションを再生.
				if(unit.m_alive == ALIVEDEAD.ALIVE
				&& unit.m_unitParam != null && unit.m_unitParam.hp <= 0)
				{
					// KILLED runs only while the unit is still marked ALIVE and its HP is 0 or
					// less.
					Battle2Coordinator.V.m_unitAct.KILLED(unit);
				}
				
				// 死亡したら所持表示を初期化.
				unit.UpdatePlayerUI();
			}
			
			// Decremented once for every ACTION, so IsDone turns true when all started coroutines
			// have finished.
			Semaphore--;
		}
	}

	// 死亡
	public class UnitDead : UnitActionBase
	{
		public UnitDead(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			// Runs start to end in one call; a rider's tank is hidden when the character dies.
			__start();
			if(unit.bPlayerOrEnemy)
			{
				var cnt = unit.m_charaData.control;
				if(cnt != null)
				{
					cnt.DEAD();
				}
				if(unit.m_charaData.tankData != null && unit.m_charaData.tankData.control != null)
					unit.m_charaData.tankData.control.HIDE();
			}
			else
			{
				var cnt = unit.m_monsterData.control;
				if(cnt != null)
					cnt.DEAD();
			}
			__end();
		}
	}
	
	// 初期位置から攻撃位置へ前進
	public class UnitForward : UnitActionBase
	{
		const float time = 0.7f;	// 戻り時間.
		public UnitForward(){ }

		Battle2CameraScenarioSetting setting { get{ return Battle2Util.Get_CameraScenarioSetting(); } }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit unit, MonoBehaviour mono)
		{
			// プレイヤー側のみ移動する.
			if(!unit.bPlayerOrEnemy)
				return ;
			__start();
			var cd = unit.m_charaData;
			mono.StartCoroutine(_forward_co(cd, mono));
		}

		private System.Collections.IEnumerator _forward_co(CHARADATA cd, MonoBehaviour mono)
		{
			Transform st;
			Transform et;
			if(cd.bGetInTank)
			{
				st = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "tankpoint_l_s" ) : ( "tankpoint_r_s" ) );
				et = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "tankpoint_l_e" ) : ( "tankpoint_r_e" ) );
			}
			else
			{
				st = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "charapoint_l_s" ) : ( "charapoint_r_s" ) );
				et = Battle2Util.GetPlaceTrans( cd.unit.positioMode == Battle2AI.PLAYERPOSITIONMODE.LEFT_ATTACKPOSITION ? ( "charapoint_l_e" ) : ( "charapoint_r_e" ) );
			}
			if(cd.bGetInTank)
				yield return mono.StartCoroutine(__forward_tank(cd.tankData, st, et, mono));
			else
				yield return mono.StartCoroutine(__forward_chara(cd, st, et, mono));
			__end();
		}
		
		private System.Collections.IEnumerator __forward_chara(CHARADATA cd, Transform st, Transform et, MonoBehaviour mono)
		{
			cd.control.SHOW();
			cd.control.WALK();
			// Faces the model in the attack point's direction, walks from st to et over
			// chara_forward_time, then leaves it idle there rather than hidden.
			cd.gobj.transform.rotation = et.rotation;
			MoveUtil.Interpolate ip = new MoveUtil.Interpolate(mono, (p)=> {cd.gobj.transform.position = p;}, st.position, et.position, setting.chara_forward_time);
			while(!ip.IsEnd())
				yield return null;
			cd.control.IDLE();
		}
		
		private System.Collections.IEnumerator __forward_tank(TANKDATA td, Transform st, Transform et, MonoBehaviour mono)
		{
			td.control.SHOW();
			td.control.FORWARD();		// 前に行く.
			// Tanks do the same, moving over tank_forward_time.
			td.gobj.transform.rotation = et.rotation;
			MoveUtil.Interpolate ip = new MoveUtil.Interpolate(mono, (p)=> {td.gobj.transform.position = p;}, st.position, et.position, setting.tank_forward_time);
			while(!ip.IsEnd())
				yield return null;
			td.control.IDLE();
		}
	}
	
	// ガード
	public class UnitGuard : UnitActionBase
	{
		public UnitGuard(){ }

		// スレッド実行
		public override void ACTION(Battle2AI.BattleUnit ud, MonoBehaviour mono)
		{
			__start();
			// Tank riders guard through the tank's control; monsters only return to idle.
			if(ud.bPlayerOrEnemy)
			{
				var cnt = ud.m_charaData;
				if(cnt.bGetInTank)
					cnt.tankData.control.GUARD();
				else
					cnt.control.GUARD();
			}
			else
			{
				var cnt = ud.m_monsterData;
				cnt.control.IDLE();
			}
			// __end comes after player_guard_wait seconds, so the guard counts as running for that
			// pause.
			mono.StartCoroutine(_guard_co(ud, mono));
		}
		
		// ガード後の待ち時間.
		private System.Collections.IEnumerator _guard_co(Battle2AI.BattleUnit ud, MonoBehaviour mono)
		{
			yield return new WaitForSeconds(Battle2Util.Get_CameraScenarioSetting().player_guard_wait);
			__end();
		}
	}
}
