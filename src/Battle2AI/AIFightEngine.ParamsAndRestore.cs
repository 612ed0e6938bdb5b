using UnityEngine;
using System.Collections;
using System.Collections.Generic;
#if LOCAL_AI_RELEASE
#else
#endif
using System;
using System.IO;

namespace Battle2AI
{
	public partial class AIFightEngine
	{
		[Serializable]
		public class LOG_LIST
		{
			public int unit_id;			// id:キャラ(1.2.3.4)、敵(0～)、ライダー(-1～-5)
			public LP param;			// LP
			public int p1;				// 判定・攻撃
			public int p2;				// ダメージ
			public int p3;				// アイテム
			public string s1;
			
			public LOG_LIST()
			{
				unit_id = 0;
				param = LP.NONE;
				p1 = 0;
				p2 = 0;
				p3 = 0;
				s1 = string.Empty;
			}
		}
		
		[Serializable]
		public class PARAM_AI
		{
			public int perception;
			public int combat;
			public int operation;
			public int lucky;
			public int gloss;
			public int hit;
			public int offense;
			public int avoidance;
			public int defense;
			public int speed;
			public int critical;
			public int hit2;
			public int offense2;

			public int attr_normal;
			public int attr_fire;
			public int attr_cold;
			public int attr_electric;
			public int attr_lazer;
			public int attr_sonic;
			public int attr_air;
			public int attr_water;

			public int abnr_poison;
			public int abnr_acid;
			public int abnr_paralysis;
			public int abnr_sleep;
			public int abnr_chaos;
			public int abnr_flame;
			public int abnr_freeze;
			public int abnr_exclude;
			public int abnr_gas;
			
			public double e_hp;
			public int e_level;
			public int e_experience;
			public int e_gold;

			public PARAM_AI()
			{
				perception = 0;
				combat = 0;
				operation = 0;
				lucky = 0;
				gloss = 0;
				hit = 0;
				offense = 0;
				avoidance = 0;
				defense = 0;
				speed = 0;
				critical = 0;
				hit2 = 0;
				offense2 = 0;

				attr_normal = 100;
				attr_fire = 100;
				attr_cold = 100;
				attr_electric = 100;
				attr_lazer = 100;
				attr_sonic = 100;
				attr_air = 100;
				attr_water = 100;
				
				abnr_poison = 100;
				abnr_acid = 100;
				abnr_paralysis = 100;
				abnr_sleep = 100;
				abnr_chaos = 100;
				abnr_flame = 100;
				abnr_freeze = 100;
				abnr_exclude = 100;
				abnr_gas = 100;
				e_hp = 0;
				e_level = 0;
				e_experience = 0;
				e_gold = 0;
			}

			public PARAM_AI(int n)
			{
				perception = 0;
				combat = 0;
				operation = 0;
				lucky = 0;
				gloss = 0;
				hit = 0;
				offense = 0;
				avoidance = 0;
				defense = 0;
				speed = 0;
				critical = 0;
				hit2 = 0;
				offense2 = 0;
				
				attr_normal = n;
				attr_fire = n;
				attr_cold = n;
				attr_electric = n;
				attr_lazer = n;
				attr_sonic = n;
				attr_air = n;
				attr_water = n;
				
				abnr_poison = n;
				abnr_acid = n;
				abnr_paralysis = n;
				abnr_sleep = n;
				abnr_chaos = n;
				abnr_flame = n;
				abnr_freeze = n;
				abnr_exclude = n;
				abnr_gas = n;
				e_hp = 0;
				e_level = 0;
				e_experience = 0;
				e_gold = 0;
			}

			public PARAM_AI(NR_parts_user_character_param e, NR_parts_mst_init_character i)
			{
				perception = e.perception;
				combat = e.combat;
				operation = e.operation;
				lucky = e.lucky;
				gloss = e.gloss;
				
				hit = combat;
				offense = combat;
				avoidance = combat;
				defense = combat;
				speed = perception + combat;
				critical = combat + lucky;
				
				hit2 = combat;
				offense2 = combat;
				
				attr_normal = i.attr_normal;
				attr_fire = i.attr_fire;
				attr_cold = i.attr_cold;
				attr_electric = i.attr_electric;
				attr_lazer = i.attr_lazer;
				attr_sonic = i.attr_sonic;
				attr_air = i.attr_air;
				attr_water = i.attr_water;
				
				abnr_poison = i.abnr_poison;
				abnr_acid = i.abnr_acid;
				abnr_paralysis = i.abnr_paralysis;
				abnr_sleep = i.abnr_sleep;
				abnr_chaos = i.abnr_chaos;
				abnr_flame = i.abnr_flame;
				abnr_freeze = i.abnr_freeze;
				abnr_exclude = i.abnr_exclude;
				abnr_gas = i.abnr_gas;
				e_hp = 0;
				e_level = 0;
				e_experience = 0;
				e_gold = 0;
			}
			
			public PARAM_AI(NR_parts_user_tank_base p , PARAM_AI pl , bool cpdam = true , bool cpabnr = true)
			{
				perception = p.perception;
				combat = p.combat;
				operation = p.operation;
				lucky = p.lucky;
				gloss = 0;
				
				hit = p.hit + pl.operation;
				offense = p.offense + pl.operation;
				avoidance = p.avoidance;
				defense = p.defense + pl.operation;
				speed = p.speed + pl.perception + pl.operation;
				critical = p.critical + pl.operation + pl.lucky;
				
				hit2 = hit;
				offense2 = offense;

				if (cpdam) {
					attr_normal = paramAdd (attr_normal, p.attr_normal);
					attr_fire = paramAdd (attr_fire, p.attr_fire);
					attr_cold = paramAdd (attr_cold, p.attr_cold);
					attr_electric = paramAdd (attr_electric, p.attr_electric);
					attr_lazer = paramAdd (attr_lazer, p.attr_lazer);
					attr_sonic = paramAdd (attr_sonic, p.attr_sonic);
					attr_air = paramAdd (attr_air, p.attr_air);
					attr_water = paramAdd (attr_water, p.attr_water);
				}
				if (cpabnr) {
					abnr_poison = paramAdd (abnr_poison , p.abnr_poison);
					abnr_acid = paramAdd (abnr_acid , p.abnr_acid);
					abnr_paralysis = paramAdd (abnr_paralysis , p.abnr_paralysis);
					abnr_sleep = paramAdd (abnr_sleep , p.abnr_sleep);
					abnr_chaos = paramAdd (abnr_chaos , p.abnr_chaos);
					abnr_flame = paramAdd (abnr_flame , p.abnr_flame);
					abnr_freeze = paramAdd (abnr_freeze , p.abnr_freeze);
					abnr_exclude = paramAdd (abnr_exclude , p.abnr_exclude);
					abnr_gas = paramAdd (abnr_gas , p.abnr_gas);
				}
				e_hp = 0;
				e_level = 0;
				e_experience = 0;
				e_gold = 0;
			}

			public PARAM_AI(NR_parts_mst_enemy e)
			{
				perception = e.perception;
				combat = 0;
				operation = 0;
				lucky = e.lucky;
				gloss = 0;
				
				hit = e.hit;
				offense = e.offense;
				avoidance = e.avoidance;
				defense = e.defense;
				speed = e.speed;
				critical = 0;
				
				hit2 = 0;
				offense2 = 0;
				
				attr_normal = e.attr_normal;
				attr_fire = e.attr_fire;
				attr_cold = e.attr_cold;
				attr_electric = e.attr_electric;
				attr_lazer = e.attr_lazer;
				attr_sonic = e.attr_sonic;
				attr_air = e.attr_air;
				attr_water = e.attr_water;
				
				abnr_poison = e.abnr_poison;
				abnr_acid = e.abnr_acid;
				abnr_paralysis = e.abnr_paralysis;
				abnr_sleep = e.abnr_sleep;
				abnr_chaos = e.abnr_chaos;
				abnr_flame = e.abnr_flame;
				abnr_freeze = e.abnr_freeze;
				abnr_exclude = e.abnr_exclude;
				abnr_gas = e.abnr_gas;
				
				e_hp = e.hp;
				e_level = e.level;
				e_experience = e.experience;
				e_gold = e.gold;
			}

			public void copy(PARAM_AI a)
			{
				perception = a.perception;
				combat = a.combat;
				operation = a.operation;
				lucky = a.lucky;
				gloss = a.gloss;
				hit = a.hit;
				offense = a.offense;
				avoidance = a.avoidance;
				defense = a.defense;
				speed = a.speed;
				critical = a.critical;
				hit2 = a.hit2;
				offense2 = a.offense2;

				attr_normal = a.attr_normal;
				attr_fire = a.attr_fire;
				attr_cold = a.attr_cold;
				attr_electric = a.attr_electric;
				attr_lazer = a.attr_lazer;
				attr_sonic = a.attr_sonic;
				attr_air = a.attr_air;
				attr_water = a.attr_water;
				
				abnr_poison = a.abnr_poison;
				abnr_acid = a.abnr_acid;
				abnr_paralysis = a.abnr_paralysis;
				abnr_sleep = a.abnr_sleep;
				abnr_chaos = a.abnr_chaos;
				abnr_flame = a.abnr_flame;
				abnr_freeze = a.abnr_freeze;
				abnr_exclude = a.abnr_exclude;
				abnr_gas = a.abnr_gas;
				e_hp = a.e_hp;
				e_level = a.e_level;
				e_experience = a.e_experience;
				e_gold = a.e_gold;
			}

			public void addSatatus(NR_parts_user_character_armor e , bool cpdam = true , bool cpabnr = true)
			{
				perception += e.perception;
				combat += e.combat;
				operation += e.operation;
				lucky += e.lucky;

				hit += e.hit + e.add_hit;
				offense += e.offense + e.add_offense;
				avoidance += e.avoidance + e.add_avoidance;
				defense += e.defense + e.add_defense;
				speed += e.speed + e.add_speed;
				critical += e.critical;
				
				hit2 += e.hit + e.add_hit;
				offense2 += e.offense + e.add_offense;
				
				if (cpdam) {
					attr_normal = paramAdd (attr_normal, e.attr_normal);
					attr_fire = paramAdd (attr_fire, e.attr_fire);
					attr_cold = paramAdd (attr_cold, e.attr_cold);
					attr_electric = paramAdd (attr_electric, e.attr_electric);
					attr_lazer = paramAdd (attr_lazer, e.attr_lazer);
					attr_sonic = paramAdd (attr_sonic, e.attr_sonic);
					attr_air = paramAdd (attr_air, e.attr_air);
					attr_water = paramAdd (attr_water, e.attr_water);
				}
				if (cpabnr) {
					abnr_poison = paramAdd (abnr_poison , e.abnr_poison);
					abnr_acid = paramAdd (abnr_acid , e.abnr_acid);
					abnr_paralysis = paramAdd (abnr_paralysis , e.abnr_paralysis);
					abnr_sleep = paramAdd (abnr_sleep , e.abnr_sleep);
					abnr_chaos = paramAdd (abnr_chaos , e.abnr_chaos);
					abnr_flame = paramAdd (abnr_flame , e.abnr_flame);
					abnr_freeze = paramAdd (abnr_freeze , e.abnr_freeze);
					abnr_exclude = paramAdd (abnr_exclude , e.abnr_exclude);
					abnr_gas = paramAdd (abnr_gas , e.abnr_gas);
				}
			}
			
			public void addSatatus(NR_parts_user_character_weapon e)
			{
				perception += e.perception;
				combat += e.combat;
				operation += e.operation;
				lucky += e.lucky;

				offense += e.offense + e.add_offense;
				avoidance += e.avoidance + e.add_avoidance;
				defense += e.defense + e.add_defense;
				speed += e.speed + e.add_speed;
				critical += e.critical;
			}
			
			public void addSatatus(NR_parts_user_tank_base e , bool cpdam = true , bool cpabnr = true)
			{
				perception += e.perception;
				combat += e.combat;
				operation += e.operation;
				lucky += e.lucky;

				hit += e.hit + e.add_hit;
				offense += e.offense + e.add_offense;
				avoidance += e.avoidance + e.add_avoidance;
				defense += e.defense + e.add_defense;
				speed += e.speed + e.add_speed;
				critical += e.critical;
				
				hit2 += e.hit + e.add_hit;
				offense2 += e.offense + e.add_offense;
				
				if (cpdam) {
					attr_normal = paramAdd (attr_normal, e.attr_normal);
					attr_fire = paramAdd (attr_fire, e.attr_fire);
					attr_cold = paramAdd (attr_cold, e.attr_cold);
					attr_electric = paramAdd (attr_electric, e.attr_electric);
					attr_lazer = paramAdd (attr_lazer, e.attr_lazer);
					attr_sonic = paramAdd (attr_sonic, e.attr_sonic);
					attr_air = paramAdd (attr_air, e.attr_air);
					attr_water = paramAdd (attr_water, e.attr_water);
				}
				if (cpabnr) {
					abnr_poison = paramAdd (abnr_poison , e.abnr_poison);
					abnr_acid = paramAdd (abnr_acid , e.abnr_acid);
					abnr_paralysis = paramAdd (abnr_paralysis , e.abnr_paralysis);
					abnr_sleep = paramAdd (abnr_sleep , e.abnr_sleep);
					abnr_chaos = paramAdd (abnr_chaos , e.abnr_chaos);
					abnr_flame = paramAdd (abnr_flame , e.abnr_flame);
					abnr_freeze = paramAdd (abnr_freeze , e.abnr_freeze);
					abnr_exclude = paramAdd (abnr_exclude , e.abnr_exclude);
					abnr_gas = paramAdd (abnr_gas , e.abnr_gas);
				}
			}
			
			public void addSatatus(NR_parts_user_tank_parts e , bool cpdam = true , bool cpabnr = true)
			{
				perception += e.perception;
				combat += e.combat;
				operation += e.operation;
				lucky += e.lucky;

				offense += e.offense + e.add_offense;
				avoidance += e.avoidance + e.add_avoidance;
				            
				defense += e.defense + e.add_defense;
				speed += e.speed + e.add_speed;
				critical += e.critical;
				
				if (e.type != 1) {
					hit += e.hit + e.add_hit;
					hit2 += e.hit + e.add_hit;
					offense2 += e.offense + e.add_offense;
				}
				
				if (cpdam) {
					attr_normal = paramAdd (attr_normal, e.attr_normal);
					attr_fire = paramAdd (attr_fire, e.attr_fire);
					attr_cold = paramAdd (attr_cold, e.attr_cold);
					attr_electric = paramAdd (attr_electric, e.attr_electric);
					attr_lazer = paramAdd (attr_lazer, e.attr_lazer);
					attr_sonic = paramAdd (attr_sonic, e.attr_sonic);
					attr_air = paramAdd (attr_air, e.attr_air);
					attr_water = paramAdd (attr_water, e.attr_water);
				}
				if (cpabnr) {
					abnr_poison = paramAdd (abnr_poison , e.abnr_poison);
					abnr_acid = paramAdd (abnr_acid , e.abnr_acid);
					abnr_paralysis = paramAdd (abnr_paralysis , e.abnr_paralysis);
					abnr_sleep = paramAdd (abnr_sleep , e.abnr_sleep);
					abnr_chaos = paramAdd (abnr_chaos , e.abnr_chaos);
					abnr_flame = paramAdd (abnr_flame , e.abnr_flame);
					abnr_freeze = paramAdd (abnr_freeze , e.abnr_freeze);
					abnr_exclude = paramAdd (abnr_exclude , e.abnr_exclude);
					abnr_gas = paramAdd (abnr_gas , e.abnr_gas);
				}
			}

			public void addSatatus(NR_parts_user_doping e)
			{
				hit = (int)(hit * e.hit_rate);
				offense = (int)(offense * e.offense_rate);
				avoidance = (int)(avoidance * e.avoidance_rate);
				defense = (int)(defense * e.defense_rate);
				speed = (int)(speed * e.speed_rate);
				
				hit2 = (int)(hit2 * e.hit_rate);
				offense2 = (int)(offense2 * e.offense_rate);

				attr_normal = paramMul(attr_normal , e.attr_normal_val);
				attr_fire = paramMul(attr_fire , e.attr_fire_val);
				attr_cold = paramMul(attr_cold , e.attr_cold_val);
				attr_electric = paramMul(attr_electric , e.attr_electric_val);
				attr_lazer = paramMul(attr_lazer , e.attr_lazer_val);
				attr_sonic = paramMul(attr_sonic , e.attr_sonic_val);
				attr_air = paramMul(attr_air , e.attr_air_val);
				attr_water = paramMul(attr_water , e.attr_water_val);
				
				abnr_poison = paramMul(abnr_poison , e.abnr_poison_val);
				abnr_acid = paramMul(abnr_acid , e.abnr_acid_val);
				abnr_paralysis = paramMul(abnr_paralysis , e.abnr_paralysis_val);
				abnr_sleep = paramMul(abnr_sleep , e.abnr_sleep_val);
				abnr_chaos = paramMul(abnr_chaos , e.abnr_chaos_val);
				abnr_flame = paramMul(abnr_flame , e.abnr_flame_val);
				abnr_freeze = paramMul(abnr_freeze , e.abnr_freeze_val);
				abnr_exclude = paramMul(abnr_exclude , e.abnr_exclude_val);
				abnr_gas = paramMul(abnr_gas , e.abnr_gas_val);
			}
		}
		
		[Serializable]
		public class CALC_STAT
		{
			public int hit;
			public int offense;
			public int avoidance;
			public int defense;
			public int speed;
			public int critical;
			public int hit2;
			public int offense2;
			
			public CALC_STAT(int n = 0)
			{
				clear(n);
			}
			
			public void clear(int n = 0)
			{
				hit = n;
				offense = n;
				avoidance = n;
				defense = n;
				speed = n;
				critical = n;
				hit2 = n;
				offense2 = n;
			}
			
			public void add(CALC_STAT c)
			{
				hit += c.hit;
				offense += c.offense;
				avoidance += c.avoidance;
				defense += c.defense;
				speed += c.speed;
				critical += c.critical;
				hit2 += c.hit2;
				offense2 += c.offense2;
			}
			
			public void copy(CALC_STAT c)
			{
				hit = c.hit;
				offense = c.offense;
				avoidance= c.avoidance;
				defense = c.defense;
				speed = c.speed;
				critical = c.critical;
				hit2 = c.hit2;
				offense2 = c.offense2;
			}
		}
		
		[Serializable]
		public partial class WEAPON_STAT
		{
			public long		lid;
			public bool		mst;
			public string	sid;
			public int		hit;
			public int		offense;
			public int		avoidance;
			public int		defense;
			public int		speed;
			public int		hp;
			public int		bonus_attr_val_1;
			public int		bonus_attr_val_2;
			public int		bonus_type_val;
			public int		kind;
			public int		attack_count_min;
			public int		attack_count_max;
			public int		attack_target_type;
			public int		bullet_num;
			public int		offense_plus;
			
			public WEAPON_STAT()
			{
				lid = 0;
				mst = false;
				sid = string.Empty;
				hit = 0;
				offense = 0;
				avoidance = 0;
				defense = 0;
				speed = 0;
				hp = 0;
				bonus_attr_val_1 = 0;
				bonus_attr_val_2 = 0;
				bonus_type_val = 0;
				kind = 0;
				attack_count_min = 0;
				attack_count_max = 0;
				attack_target_type = 0;
				bullet_num = 0;
				offense_plus = 0;
			}
			
			public void setSatatus(NR_parts_user_character_weapon e , long i)
			{
				lid = i;
				mst = false;

				sid = e.character_weapon_id;
				hit = e.hit + e.add_hit;
				offense = e.offense + e.add_offense;
				avoidance = e.avoidance + e.add_avoidance;
				defense = e.defense + e.add_defense;
				speed = e.add_speed;
				hp = e.hp + e.add_hp;
				bonus_attr_val_1 = e.bonus_attr_val_1 + e.add_bonus_attr_val_1;
				bonus_attr_val_2 = e.bonus_attr_val_2 + e.add_bonus_attr_val_2;
				bonus_type_val = e.bonus_type_val + e.add_bonus_type_val;
				kind = e.kind;
				attack_count_min = e.attack_count_min;
				attack_count_max = e.attack_count_max;
				attack_target_type = e.attack_target_type;
				bullet_num = -1;
				offense_plus = 0;
			}

			public void setSatatus(NR_parts_mst_character_weapon e , long i)
			{
				lid = i;
				mst = true;

				sid = e.character_weapon_id;
				hit = e.hit;
				offense = e.offense;
				avoidance = e.avoidance;
				defense = e.defense;
				speed = e.speed;
				hp = e.hp;
				bonus_attr_val_1 = e.bonus_attr_val_1;
				bonus_attr_val_2 = e.bonus_attr_val_2;
				bonus_type_val = e.bonus_type_val;
				kind = e.kind;
				attack_count_min = e.attack_count_min;
				attack_count_max = e.attack_count_max;
				attack_target_type = e.attack_target_type;
				bullet_num = -1;
				offense_plus = 0;
			}
		}

		public static bool LoadRestoreFile()
		{
			if (restoreLoadLog == null) {
				restoreLoadLog = () => { return; };
			}
			MLDebug.Action(restoreLoadLog);

			BATTLEDATA_AI lsexp = LocalFileManager.LoadBF<BATTLEDATA_AI>(AIFightEngine.NAME);
			if(lsexp != null){
				playerList					= lsexp.playerList;
				tankList					= lsexp.tankList;
				enemyList					= lsexp.enemyList;
				speedList					= lsexp.speedList;
				killEnemy					= lsexp.killEnemy;
				logList						= lsexp.logList;
				itemList					= lsexp.itemList;
				enemyArea					= lsexp.enemyArea;
				enemyGroup					= lsexp.enemyGroup;
				enemyCountId				= lsexp.enemyCountId;
				unexpectedly				= lsexp.unexpectedly;
				roundCount					= lsexp.roundCount;
				turnCount					= lsexp.turnCount;
				leader_id					= lsexp.leader_id;
				member1_id					= lsexp.member1_id;
				member2_id					= lsexp.member2_id;
				helper_id					= lsexp.helper_id;
				leader_tank_id				= lsexp.leader_tank_id;
				member1_tank_id				= lsexp.member1_tank_id;
				member2_tank_id				= lsexp.member2_tank_id;
				helper_tank_id				= lsexp.helper_tank_id;
				tutorial					= lsexp.tutorial;
				tuto_unexp					= lsexp.tuto_unexp;
				tuto_first					= lsexp.tuto_first;
				provokePlayer				= lsexp.provokePlayer;
				provokeEnemy				= lsexp.provokeEnemy;
				coverPlayer					= lsexp.coverPlayer;
				coverPlayerId				= lsexp.coverPlayerId;
				coverEnemy					= lsexp.coverEnemy;
				coverEnemyId				= lsexp.coverEnemyId;
				escapePlayer				= lsexp.escapePlayer;
				speedList_bk				= lsexp.speedList_bk;
				roundCount_bk				= lsexp.roundCount_bk;
				turnCount_bk				= lsexp.turnCount_bk;
				tctr						= lsexp.tctr;
				escapeGuaranteed			= lsexp.jjiijiiiijjijijji;
				dbgIncrease					= lsexp.jjjjiijiiiiji;
				dbgAbnormal					= lsexp.ijijijjjjiijijji;
				dbgDig						= lsexp.jjijijjijjiiijji;
				dbgPassive					= lsexp.jjijijjiijiiij;
				dbgPassiveList				= lsexp.jjijiiiijjjiijjj;
				return true;
			}
			else
			{
				if (restoreMissingLog == null) {
					restoreMissingLog = () => { return; };
				}
				MLDebug.Action(restoreMissingLog);
			}
			return false;
		}
		
		
		//--------------------------------------------------
		// ニンジャでシリアライズ
		//--------------------------------------------------
		public static void SerializeNinja(long date, Action<System.IO.MemoryStream> collback)
		{
			BATTLEDATA_AI data = new BATTLEDATA_AI ();
			data.playerList					= playerList;
			data.tankList					= tankList;
			data.enemyList					= enemyList;
			data.speedList					= speedList;
			data.killEnemy					= killEnemy;
			data.logList					= logList;
			data.itemList					= itemList;
			data.enemyArea					= enemyArea;
			data.enemyGroup					= enemyGroup;
			data.enemyCountId				= enemyCountId;
			data.unexpectedly				= unexpectedly;
			data.roundCount					= roundCount;
			data.turnCount					= turnCount;
			data.leader_id					= leader_id;
			data.member1_id					= member1_id;
			data.member2_id					= member2_id;
			data.helper_id					= helper_id;
			data.leader_tank_id				= leader_tank_id;
			data.member1_tank_id			= member1_tank_id;
			data.member2_tank_id			= member2_tank_id;
			data.helper_tank_id				= helper_tank_id;
			data.tutorial					= tutorial;
			data.tuto_unexp					= tuto_unexp;
			data.tuto_first					= tuto_first;
			data.provokePlayer				= provokePlayer;
			data.provokeEnemy				= provokeEnemy;
			data.coverPlayer				= coverPlayer;
			data.coverPlayerId				= coverPlayerId;
			data.coverEnemy					= coverEnemy;
			data.coverEnemyId				= coverEnemyId;
			data.escapePlayer				= escapePlayer;
			data.speedList_bk				= speedList_bk;
			data.roundCount_bk				= roundCount_bk;
			data.turnCount_bk				= turnCount_bk;
			data.tctr						= tctr;
			data.jjiijiiiijjijijji			= escapeGuaranteed;
			data.jjjjiijiiiiji				= dbgIncrease;
			data.ijijijjjjiijijji			= dbgAbnormal;
			data.jjijijjijjiiijji			= dbgDig;
			data.jjijijjiijiiij				= dbgPassive;
			data.jjijiiiijjjiijjj			= dbgPassiveList;
			//
			LocalFileManager.SerializeAsync (data , collback);
		}

		//--------------------------------------------------
		// ニンジャで保存
		//--------------------------------------------------
		public static void Save_ninja(System.IO.MemoryStream sd, Action collback)
		{
			LocalFileManager.SaveAsync (AIFightEngine.NAME , sd , collback);
		}

		public static void SaveRestoreFile()
		{
			if (restoreSaveLog == null) {
				restoreSaveLog = () => { return; };
			}
			MLDebug.Action(restoreSaveLog);

			BATTLEDATA_AI data = new BATTLEDATA_AI ();
			data.date						= System.DateTime.Now.ToBinary();
			data.playerList					= playerList;
			data.tankList					= tankList;
			data.enemyList					= enemyList;
			data.speedList					= speedList;
			data.killEnemy					= killEnemy;
			data.logList					= logList;
			data.itemList					= itemList;
			data.enemyArea					= enemyArea;
			data.enemyGroup					= enemyGroup;
			data.enemyCountId				= enemyCountId;
			data.unexpectedly				= unexpectedly;
			data.roundCount					= roundCount;
			data.turnCount					= turnCount;
			data.leader_id					= leader_id;
			data.member1_id					= member1_id;
			data.member2_id					= member2_id;
			data.helper_id					= helper_id;
			data.leader_tank_id				= leader_tank_id;
			data.member1_tank_id			= member1_tank_id;
			data.member2_tank_id			= member2_tank_id;
			data.helper_tank_id				= helper_tank_id;
			data.tutorial					= tutorial;
			data.tuto_unexp					= tuto_unexp;
			data.tuto_first					= tuto_first;
			data.provokePlayer				= provokePlayer;
			data.provokeEnemy				= provokeEnemy;
			data.coverPlayer				= coverPlayer;
			data.coverPlayerId				= coverPlayerId;
			data.coverEnemy					= coverEnemy;
			data.coverEnemyId				= coverEnemyId;
			data.escapePlayer				= escapePlayer;
			data.speedList_bk				= speedList_bk;
			data.roundCount_bk				= roundCount_bk;
			data.turnCount_bk				= turnCount_bk;
			data.tctr						= tctr;
			data.jjiijiiiijjijijji			= escapeGuaranteed;
			data.jjjjiijiiiiji				= dbgIncrease;
			data.ijijijjjjiijijji			= dbgAbnormal;
			data.jjijijjijjiiijji			= dbgDig;
			data.jjijijjiijiiij				= dbgPassive;
			data.jjijiiiijjjiijjj			= dbgPassiveList;
			//
			if(!LocalFileManager.SaveBF(AIFightEngine.NAME, data))
			{
				if (restoreSaveFailedLog == null) {
					restoreSaveFailedLog = () => { return; };
				}
				MLDebug.Action(restoreSaveFailedLog);
			}
		}
		
		public static void DeleteRestoreFile()
		{
			LocalFileManager.Delete (NAME);
		}

		// スキップ（演出なし）
		public static IEnumerator Fight_Skip_CO(int stMode = 1)
		{
			m_isRunningFifhtSkip = true;
			float timecheck = Time.realtimeSinceStartup;
			// 処理をかなり待たされている気がするので、時間監視して強制コールバックしてみます。
			System.Func<bool> _isTimeOut = () =>
			{
				float _timecheck = Time.realtimeSinceStartup;
				float _val = _timecheck - timecheck;
				// 0.02秒
				if(_val > 0.02f)
				{
					timecheck = _timecheck;
					return true;
				}
				return false;
			};

			for (int i = 9999; i > 0; i--) {
				if(_isTimeOut())
				{
					yield return null;
				}
				
				for (int d = 9999; d > 0; d--)
				{
					if (_isTimeOut ()) {
						yield return null;
					}

					if (stMode == 1) {
						stMode = -1;
					} else {
						Fight_BefAttack();	// 行動順AIから、攻撃行動を取得する（アビリティ効果を計算して、各々のAIに反映させる）
					}
					
					Fight_Attack(0,0,-1);	// 攻撃者AI相手AIにそれぞれ反映
					
					if (isBattleEnd()) {
						break;
					}
					else if (isTurnEnd()) {
						Fight_TurnEnd();	// ターン終了処理
						break;
					}
				}
				MLDebug.Action(() =>
				{
					return;
				});
				
				if (isRoundEnd()) {
					break;
				}
			}
			MLDebug.Action(() =>
			{
				return;
			});
			MLDebug.Action(() =>
			{
				return;
			});
			MLDebug.Action(() => 
			{
				foreach(LOG_LIST item in logList)
				{
				}
			});
			MLDebug.Action(() => 
			{
				foreach(ENEMY_LIST item in killEnemy)
				{
				}
			});
			m_isRunningFifhtSkip = false;
		}
	}
}
