/*
 * Applies a character's battle-start passive skills and defines the serializable battle data and
 * enums that the fight engine shares, all nested inside AIFightEngine. skill_set_batt_st gathers
 * the unit's ST_BATT_ST skills, maps each effect_id to a case number through a dictionary built
 * once, and adds percentage bonuses to pasAddSub, regist_abnormal or the offense_plus of weapon
 * entries. Because every bonus is added with +=, a second call on the same unit stacks the bonuses
 * again. SPEED_AI entries make up the turn-order lists in BATTLEDATA_AI, and WP_KIND, CTYPE_ID and
 * SKILL_TURN are the values the skill code compares against.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Battle2AI
{
	/**
	戦闘制御クラス
	*/
	public partial class AIFightEngine
	{
		#region LitJson関連
		
		// 1 モンスター
		public partial class CHARADATA_AI {
			
			/* ***********************************************
				行動前パッシブスキル設定
			*********************************************** */
			
			/**
			 *戦闘開始時 パッシブスキル設定
			 **/
			public void skill_set_batt_st() {
				List<AIFightEngine.SKILL> tmp;
				// An id of 0 is the same test that active() uses to report an inactive unit, and
				// dead units gain no battle-start bonuses.
				if( id == 0 || dead ) { return ;}
				
				// When index is below 10 and ride is set, the skills of the playerList and
				// tankList entries at this same index are merged into one list. Otherwise a fresh
				// copy of this unit's own skills is used.
				if( index < 10 && ride ) {
					tmp = playerList[index].skill_get(SKILL_TURN.ST_BATT_ST) ;
					tmp.AddRange(tankList[index].skill_get(SKILL_TURN.ST_BATT_ST)) ;
				} else {
					// モンスターもしくは乗車前の搭乗者
					tmp = new List<AIFightEngine.SKILL>( skill_get(SKILL_TURN.ST_BATT_ST)) ;
				}
				// Returns before the lookup table is built when there are no skills to apply.
				if( tmp.Count == 0 ) { return ; }
				
				foreach( AIFightEngine.SKILL sk in tmp )
				{
					if(sk.effect_id != null){
						string effectId = sk.effect_id;int effectIndex;
						// The effect-name table is built on first use and kept in battleStartEffectIndex. An
						// effect_id missing from it matches no case and is skipped without error.
						if(battleStartEffectIndex == null)
						{
							// The capacity of 17 matches the 17 names added below. Because Add
							// throws on a duplicate key, every name in the table must be distinct.
							Dictionary<string,int> dictionary=new Dictionary<string,int>(17);
							dictionary.Add( "up_offense", 0);
							dictionary.Add( "up_defense", 1);
							dictionary.Add( "up_hit", 2);
							dictionary.Add( "up_avoidance", 3);
							dictionary.Add( "up_speed", 4);
							dictionary.Add( "up_critical", 5);
							dictionary.Add( "up_regist_abnormal", 6);
							dictionary.Add( "up_offense_equip_weapon_combat", 7);
							dictionary.Add( "up_offense_equip_weapon_shoot", 8);
							dictionary.Add( "up_defense_equip_armor", 9);
							dictionary.Add( "up_offense_equip_weapon_sub_all", 10);
							dictionary.Add( "up_offense_equip_weapon_main_all", 11);
							dictionary.Add( "up_offense_equip_weapon_se_all", 12);
							dictionary.Add( "up_avoid", 13);
							dictionary.Add( "up_weapon_all", 14);
							dictionary.Add( "up_offense_weapon_all", 15);
							dictionary.Add( "up_offense_unequip", 16);
							battleStartEffectIndex = dictionary;
						}
						// The switch runs only when the name is found, so unknown effect ids do
						// nothing.
						if(battleStartEffectIndex.TryGetValue(effectId,out effectIndex))
						{
							switch(effectIndex)
							{
							case 0:
							{
								// 装備武器の攻撃力も含める
								int playerAttackPower = 0 ;
								// selectWeapon must be a valid index into weaponStat, because
								// cases 0, 10, 11, 12, 15 and 16 index weaponStat with it
								// directly.
								playerAttackPower = weaponStat[selectWeapon].offense ;
								// Example: param.offense 100, a selected weapon offense of 50 and
								// val 10 give (150 × 0.1) = 15 added to offense, while offense2
								// gets 100 × 0.1 = 10, which leaves out the weapon.
								pasAddSub.offense += (int)Math.Round((param.offense + playerAttackPower) * (sk.val / 100f));
								pasAddSub.offense2 += (int)Math.Round(param.offense  * (sk.val / 100f));
								break;
							}
							case 1:
								// This case truncates where the other cases round. Defense 95 with
								// val 10 gives 9.5, which becomes 9 here, while Math.Round would
								// give 10.
								pasAddSub.defense += (int)(param.defense * (sk.val / 100f));
								break;
							case 2:
								pasAddSub.hit += (int)Math.Round(param.hit * (sk.val / 100f));
								break;
							case 3:
								pasAddSub.avoidance += (int)Math.Round(param.avoidance * (sk.val / 100f));
								break;
							case 4:
								pasAddSub.speed += (int)Math.Round(param.speed * (sk.val / 100f));
								break;
							case 5:
								pasAddSub.critical += (int)Math.Round(param.critical * (sk.val / 100f));
								break;
							case 6:
								// The value is assigned rather than added, so when several skills
								// carry this effect the last one in the list decides.
								regist_abnormal = sk.val;
								break;
							case 7:
								// 戦闘習得
								if( character_class != (int)CTYPE_ID.NONE ) {
									foreach( AIFightEngine.WEAPON_STAT ws in weaponStat ) {
										if( ws.kind == (int)WP_KIND.WK_COMBAT ) {
											// Each matching weapon gets its own bonus from its own
											// offense. For example, offense 40 with val 25 adds 10
											// to offense_plus.
											ws.offense_plus += (int)Math.Round(ws.offense * (sk.val / 100f));
										}
									}
								}
								break;
							case 8:
								// 射撃習得
								if( character_class != (int)CTYPE_ID.NONE ) {
									foreach( AIFightEngine.WEAPON_STAT ws in weaponStat ) {
										if( ws.kind == (int)WP_KIND.WK_SHOOT ) {
											ws.offense_plus += (int)Math.Round(ws.offense * (sk.val / 100f));
										}
									}
								}
								break;
							case 9:
								// 防具
								if( character_class != (int)CTYPE_ID.NONE ) {
									pasAddSub.defense += (int)Math.Round(armorDefense * (sk.val / 100f));
								}
								break;
							case 10:
								// Cases 10 to 12 affect only the currently selected weapon, and
								// only while riding with a weapon of the matching kind: VICE, MAIN
								// or SE respectively.
								if( ride && weaponStat[selectWeapon].kind == (int)WP_KIND.WK_VICE ) {
									weaponStat[selectWeapon].offense_plus += (int)Math.Round(weaponStat[selectWeapon].offense * (sk.val/100f));
								}
								break;
							case 11:
								if( ride && weaponStat[selectWeapon].kind == (int)WP_KIND.WK_MAIN ) {
									weaponStat[selectWeapon].offense_plus += (int)Math.Round(weaponStat[selectWeapon].offense * (sk.val/100f));
								}
								break;
							case 12:
								if( ride && weaponStat[selectWeapon].kind == (int)WP_KIND.WK_SE ) {
									weaponStat[selectWeapon].offense_plus += (int)Math.Round(weaponStat[selectWeapon].offense * (sk.val/100f));
								}
								break;
							case 13:
								// Uses the same formula as case 3, but applies it only while ride
								// is set.
								if( ride ) {
									pasAddSub.avoidance += (int)Math.Round(param.avoidance * (sk.val / 100f));
								}
								break;
							case 14:
								// Applies to every weapon entry whatever its kind, but only for
								// units whose index is below 10.
								if( index < 10 ) {
									// すべて武器攻撃
									foreach(AIFightEngine.WEAPON_STAT ws in weaponStat ) {
										ws.offense_plus += (int)Math.Round(ws.offense * (sk.val/100f)) ;
									}
								}
								break;
							case 15:
								// 現在選択中の武器攻撃
								if( index < 10 ) {
									weaponStat[selectWeapon].offense_plus +=  (int)Math.Round(weaponStat[selectWeapon].offense * (sk.val / 100f));
								}
								break;
							case 16:
								// 武器非装備(素手のみ)
								if( character_class!=(int)CTYPE_ID.NONE && weaponStat.Count==1 && weaponStat[selectWeapon].sid == "HW_99999"){
									pasAddSub.offense += (int)Math.Round(param.offense * (sk.val/100f));
								}
								break;
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Only a zero id counts as inactive. The dead flag is not checked here.
			/// </summary>
			public bool	active() {
				if ( id == 0L ) {
					return false;
				}
				return true;
			}
		}
		
		[System.Serializable]
		public class SPEED_AI {
			public AIFightEngine.UNIT_TYPE memberType;
			public int index;
			public int speed;
			public bool exec;		// 行動終了したかどうか、どうせ、リスト丸ごとじゃ面倒なので。
			
			public SPEED_AI() {
				memberType  = AIFightEngine.UNIT_TYPE.NONE;
				index = 0;
				speed = 0;
				exec = false;
			}
			public SPEED_AI(AIFightEngine.UNIT_TYPE p, int ind, int spd ) {
				memberType = p;
				index = ind;
				speed = spd;
				exec = false;
				
			}
			/// <summary>
			/// The text shows only the type and the index. Speed and exec are left out.
			/// </summary>
			public override string ToString() {
				StringBuilder strb = new StringBuilder( 64 );
				strb.AppendFormat( "TYPE:{0},INDEX:{1}", this.memberType.ToString(), this.index);
				return strb.ToString();
			}
		}
		
		/** 戦闘データ */
		[System.Serializable]
		public class BATTLEDATA_AI
		{
			public bool execFlag;
		
			
			/** セットする日付 秒で保存	*/
			public long								date;
			/**	対敵モンスターの数 */
			public int 								enemyCountId;
			
			/** 不意を討たれるフラグ */
			public int								unexpectedly;
			/// <summary>
			/// Both counters start at zero for a new battle object.
			/// </summary>
			public int								roundCount = 0;
			public int								turnCount  = 0;
			/// <summary>
			/// Character ids and tank ids come in four parallel slots, which follow the LEADER,
			/// MEMBER1, MEMBER2 and HELPER values of UNIT_TYPE.
			/// </summary>
			public long								leader_id;
			public long								member1_id;
			public long								member2_id;
			public long								helper_id;
			
			public long								leader_tank_id;
			public long								member1_tank_id;
			public long								member2_tank_id;
			public long								helper_tank_id;
			
			/** チュートリアルモード つまり 明示的にチュートリアル用か、通常戦闘か */
			public bool								tutorial;
			/** チュートリアル使用時 不意を突かれているかどうかの判断用 */
			public bool								tuto_unexp;
			public int								tuto_first;
			
			public bool								statusFlag	= false;
			
			
			/* ***********************************************
				挑発数  player>0  enemy<0
			*********************************************** */
			public int								provokePlayer		= 0;
			public int								provokeEnemy		= 0;
			
			
			/* ***********************************************
				かばう
			*********************************************** */
			public int								coverPlayer;
			public int								coverPlayerId;
			public int								coverEnemy;
			public int								coverEnemyId;
			
			public int								escapePlayer;
			
			
			/* ***********************************************
				プレイヤー味方データ
			*********************************************** */
			public List<AIFightEngine.CHARADATA_AI>	playerList				= new List<AIFightEngine.CHARADATA_AI>();
			/// <summary>
			/// skill_set_batt_st reads playerList and tankList at the same index, so the two lists
			/// must stay aligned slot for slot.
			/// </summary>
			public List<AIFightEngine.CHARADATA_AI>	tankList				= new List<AIFightEngine.CHARADATA_AI>();
			
			/** モンスターデータ 敵	*/
			public List<AIFightEngine.CHARADATA_AI> 	enemyList				= new List<AIFightEngine.CHARADATA_AI>();
			
			/** speedList	優先行動順を求めるリスト*/
			public List<AIFightEngine.SPEED_AI>		speedList				= new List<AIFightEngine.SPEED_AI>();
			
			/** speedList_bk	優先行動順を求めるリスト バックアップ*/
			public List<AIFightEngine.SPEED_AI>		speedList_bk	= new List<AIFightEngine.SPEED_AI>();
			
			public List<AIFightEngine.ENEMY_LIST>	killEnemy				= new List<AIFightEngine.ENEMY_LIST>();
			
			/** ログ用リスト */
			public List<AIFightEngine.LOG_LIST>		logList					= new List<AIFightEngine.LOG_LIST>();
			
			/** アイテムリスト 使用可能なもののみ	*/
			public List<AIFightEngine.SKILL>			itemList	 		= new List<AIFightEngine.SKILL>();
			
			/** 敵がうろうろしているエリアはここに格納 */
			public List<AIFightEngine.AREA>			enemyArea	 			= new List<AIFightEngine.AREA>();
			
			/** 敵グループ */
			public List<AIFightEngine.GROUP>			enemyGroup				= new List<AIFightEngine.GROUP>();

			public int								tctr;

			// コマンドメニュー選択処理が終了したかどうかを判断
			public int								commandEnd;
			
			public int								roundCount_bk;
			public int								turnCount_bk;

			// Stored by name (BinaryFormatter), so the names stay: these hold AIFightEngine.escapeGuaranteed,
			// dbgIncrease, dbgAbnormal, dbgDig, dbgPassive and dbgPassiveList, in that order.
			public bool								jjiijiiiijjijijji;
			public int								jjjjiijiiiiji;
			public bool								ijijijjjjiijijji;
			public bool								jjijijjijjiiijji;
			public bool								jjijijjiijiiij;
			/// <summary>
			/// Unlike the other fields in this group, this list has no initializer, so it is null
			/// until something assigns it.
			/// </summary>
			public List<string>						jjijiiiijjjiijjj;

			//	------------------------
			//	再起動対象ため追加 ----
			public bool restartFlag;
			public bool restartFlag2;
			/// <summary>
			/// This list has no initializer either, and it stays null until it is assigned.
			/// </summary>
			public List<string> restartList;
		}

		/// <summary>
		/// The parameterless constructor leaves s null and id 0.
		/// </summary>
		public class abn_stock
		{
			public string s;
			public int id;
			
			public abn_stock()
			{
			}
		}
#endregion

		
		// enum 定義
		public enum LP {
			/// <summary>
			/// Apart from NONE, the values are implicit and run upward in declaration order.
			/// Inserting a member shifts every later number, so any value stored or compared as an
			/// integer would change meaning.
			/// </summary>
			NONE = 0,
			ATTACK,
			COMBAT,
			DAMAGE,
			ABNORMAL,
			GROUP_AT,
			GETTING_OFF,
			PROTECT,
			PASSIVE,
			ITEM,
			UNEXPECTEDLY,
			DEAD,
			SKILL,
			ESCAPE,
			HIDE,
			EXCLUSION,
			HIT,
			OFFENSE,
			AVOIDANCE,
			DEFENSE,
			SPEED,
			CRITICAL,
			SUICIDEBOMB,
			RECOVERY,
			DIG,
			PLAYFUL,
			PEE,
			BARK,
			RESURECT,
			PROVOKE,
			COVER,
			GUARD,
			INCREASE, 
			REGIST,
			S_AMULET,
			APRAXIA,
			WEAPONSEL,
			MESSAGE, 
			FIGHTSKIP,
			TURNEND,
		};
		// ------------------------------------------
		/** ABNORMAL_GRP 状態異常グループ */
		public enum ABNORMAL_GRP {
			NONE = 0,
			/// <summary>
			/// The members are numbered 0 to 3 in declaration order.
			/// </summary>
			CONTINUOUS,				// 継続 累積ダメージ
			TEMPORALY,				// 戦闘中のみ
			GAS						// ガスを受けた時
		};
		// ------------------------------------------
		/** SKILL.SKILL_TIMING*/
		public enum SKILL_TIMING {
			NONE = 0,
			PASSIVE,	// パッシブ
			ACTIVE,     // 発動
		};
		
		// ------------------------------------------
		/**	SKILL_TURN 技ターン */
		public enum SKILL_TURN {
			ST_NONE = 0,
			/// <summary>
			/// This is the timing that skill_set_batt_st passes to skill_get.
			/// </summary>
			ST_BATT_ST,											// 戦闘開始時
			ST_ROUND_ST,										// ラウンド開始時
			ST_BEF_AT,											// 攻撃モーション入る直前
			ST_AT,												// 攻撃時
			ST_AT_DM,											// ダメージ直前
			ST_AFT_AT,											// 攻撃モーション終了直後
			ST_DEAD,											// HP0時
			ST_ROUND_ED,										// ラウンド終了時
			ST_BATT_ED,											// 戦闘終了時
			
			EX_CMD,												// コマンド使用時
			EX_MAP,												// マップ使用時
			EX_ALWAYS											// 常に
		};
		
		/**	UNIT_TYPE ユニット種別 */
		public enum UNIT_TYPE {
			/// <summary>
			/// A SPEED_AI built with the default constructor carries NONE.
			/// </summary>
			NONE = 0,
			LEADER,
			MEMBER1,
			MEMBER2,
			HELPER,
			PLAYER,
			TANK,
			ENEMY,
			ANIMAL,
			ALL
		};
		
		public enum WP_KIND {
			WK_NONE = 0,
			WK_COMBAT	= 1,		// 戦闘 
			WK_SHOOT	= 2,		// 射撃
			
			/// <summary>
			/// The weapon-slot kinds start at 11, apart from the combat and shoot kinds at 1 and 2.
			/// Cases 7 and 8 compare against COMBAT and SHOOT, and cases 10 to 12 compare against
			/// VICE, MAIN and SE.
			/// </summary>
			WK_MAIN		= 11,		// === WEAPON KIND ===
			WK_VICE		= 12,		// === WEAPON KIND ===
			WK_SE		= 13,		// === WEAPON KIND ===
		};
		
		public enum ATTR_ID {
			NONE = 0,
			NORMAL,
			FIRE,
			COLD,
			ELECTRIC,
			LAZER,
			SONIC,
			AIR,	/* 空気*/
			WATER	/* 水 */
		};
		
		public enum CTYPE_ID
		{
			/// <summary>
			/// The skill code compares character_class against NONE, and the values above 6 jump in
			/// steps of ten.
			/// </summary>
			NONE     = 0,
			BIO      = 1,
			MACHINE  = 2,
			CYBER    = 3,
			VEHICLE  = 4,
			UNKNOWN  = 5,
			WANTED   = 6,
			HUNTER   = 110,
			MECHANIC = 120,
			SOLDIER  = 130,
			ANIMAL   = 140,
		};
		
		public enum ABNORMAL_ID {
			NONE = 0,
			POISON,			// 毒
			ACID,			// 酸
			PARALYSIS,		// 麻痺
			SLEEP,			// 睡眠
			CONFUSE,		// 混乱
			BURN,			// やけど
			FROST, 			// 凍結
			EXCLUSION,		// 除外
			/// <summary>
			/// The numbering skips 9. GAS_SLEEP through GAS_CONFUSE then take 11 to 14, and
			/// ONGOING, PRIMARY and GAS take 90, 91 and 92.
			/// </summary>
			GAS_DETH = 10,	// がす死亡
			GAS_SLEEP,
			GAS_PALSY,
			GAS_POISON,
			GAS_CONFUSE,
			ONGOING = 90,
			PRIMARY,
			GAS
		};
		
		
	}
}
