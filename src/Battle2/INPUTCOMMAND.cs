/*
 * Holds the command chosen for the unit whose turn it is and resolves its ids against the user and
 * master tables in Global.param. Character and tank weapon ids are not stored here; their
 * properties read and write the current unit from roundData, so they follow whichever unit is
 * current. Clear resets the per-command fields, then repairs the weapon ids so each one refers to
 * a weapon that AIFightQuery counts for that unit. Get_TargetMode turns the command and its skill,
 * tool, shell or weapon into a side and a range for targeting.
 */
using System.Collections.Generic;

namespace Battle2
{
	/// <summary>
	/// Input command.
	/// </summary>
	[System.Serializable]
	public class INPUTCOMMAND
	{
		public Battle2.COMMANDTYPE command;

		public COMMAND_SUB_MODE subcommad;

		public long user_character_skill_id;

		public long user_tool_id;

		public string tank_shell_id;

		public long user_character_weapon_id
		{
			get
			{
				// Reads 0 when there is no current unit, and the setter then does nothing.
				return Battle2Info.roundData.GetCurUnit() == null ? 0 : Battle2Info.roundData.GetCurUnit().user_character_weapon_id;
			}
			set
			{
				if(Battle2Info.roundData.GetCurUnit() != null)
					Battle2Info.roundData.GetCurUnit().user_character_weapon_id = value;
			}
		}

		public long user_tank_weapon_id
		{
			get
			{
				return Battle2Info.roundData.GetCurUnit() == null ? 0 : Battle2Info.roundData.GetCurUnit().user_tank_weapon_id;
			}
			set
			{
				if(Battle2Info.roundData.GetCurUnit() != null)
					Battle2Info.roundData.GetCurUnit().user_tank_weapon_id = value;
			}
		}

		public bool target_skill_flag;
		
		public bool bSetAuto;

        public
	    List<int>    target_special_units ;      // スキルやアイテムの効果範囲・方向
        public
	    List<int>    targets_from_GetTargets ;    // 武器の影響範囲

        /// <summary>
        /// Skill or item targets take precedence over the weapon's targets whenever their list is
        /// non-null, even if that list is empty.
        /// </summary>
        public List<int> Get_Targets()
        {
            if(target_special_units != null)
                return target_special_units;
            else
                return targets_from_GetTargets;
        }

        public Battle2AI.BattleUnit Get_TargetUnit()
        {
            List<int> list = Get_Targets();

            // The first listed unit id is treated as the main target; an empty or missing list
            // gives null.
            if(list != null && list.Count > 0)
                return Battle2Util.GetUnitData(list[0]);
            else
                return null;
        }

        public void SetUITargets()
        {
            targets_from_GetTargets = Battle2Coordinator.V.m_uiMan.GetTargets();
        }
		
		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			command = Battle2.COMMANDTYPE.NONE;
			subcommad = COMMAND_SUB_MODE.DEFAULT;
			user_character_skill_id = 0;
			user_tool_id = 0;
			tank_shell_id = null;
			// bSetAuto and the targets taken from the UI are left as they were.
			target_special_units = null;
			target_skill_flag = false;

            // コマンドと武器のリストが違っていたときの処理
            Battle2AI.BattleUnit ud = Battle2Info.roundData.GetCurUnit();
            // If the current weapon id has no count for this unit, it is cleared and the first
            // user weapon with a non-zero count is chosen, in the dictionary's enumeration order;
            // if none qualifies, it stays 0.
            int query_count = AIFightQuery.GetWeaponCount(ud, user_character_weapon_id, false);
            if(query_count == 0)
            {
                user_character_weapon_id = 0;
                foreach(var pair in Global.param.user.user_character_weapon_list)
                {
                    // This local shadows the property, so the assignment below uses this. to reach
                    // the unit's weapon id.
                    long user_character_weapon_id = pair.Key;
                    query_count = AIFightQuery.GetWeaponCount(ud, user_character_weapon_id, false);
                    if(query_count != 0)
                    {
                        this.user_character_weapon_id =user_character_weapon_id;
                        break;
                    }
                }                
            }

            // The tank weapon gets the same repair, but the candidates come from the tank weapon
            // ids listed for the unit's tank. With no unit, no character data, or a tank id of 0
            // or less, the id is left at 0.
            query_count = AIFightQuery.GetWeaponCount(ud, user_tank_weapon_id, true);

            if(query_count == 0)
            {
                user_tank_weapon_id = 0;
                long tank_id = ud==null||ud.m_charaData==null ? 0 :ud.m_charaData.tank_id;
                
                if(tank_id >0)
                {
                    var list = Battle2DB.GetTankWeaponIds(tank_id);

                    if(list.Count > 0)
                    {
                        foreach(long user_tank_weapon_id in list)
                        {
                            query_count = AIFightQuery.GetWeaponCount( ud, user_tank_weapon_id,true);
                            if(query_count != 0)
                            {
                                this.user_tank_weapon_id = user_tank_weapon_id;
                                    break;                                                       
                            }
                        }
                    }

                }
            }
		}
		
		public NR_parts_user_character_weapon  Get_user_character_weapn()
		{
			if(Global.param.user.user_character_weapon_list.ContainsKey(user_character_weapon_id )){
				return Global.param.user.user_character_weapon_list[user_character_weapon_id ];
			}
			
			return null;
		}
		
		public NR_parts_mst_character_weapon Get_mst_character_weapn()
		{
			NR_parts_user_character_weapon user = Get_user_character_weapn();
			
			if(user != null && Global.param.master.mst_character_weapon_list.ContainsKey(user.character_weapon_id)){
				return Global.param.master.mst_character_weapon_list[user.character_weapon_id];
			}
			
			return null;
		}
		
		public NR_parts_user_tank_parts  Get_user_tank_parts()
		{
			if(Global.param.user.user_tank_parts_list.ContainsKey(user_tank_weapon_id )){
				return Global.param.user.user_tank_parts_list[user_tank_weapon_id];
			}
			return null;
		}
		
		public NR_parts_mst_tank_parts Get_mst_tank_parts()
		{
			NR_parts_user_tank_parts user = Get_user_tank_parts();
			
			if(user != null && Global.param.master.mst_tank_parts_list.ContainsKey(user.tank_parts_id)){
				return Global.param.master.mst_tank_parts_list[user.tank_parts_id];
			}
			// An unmatched or unset tank part falls back to the TW_99999 master entry instead of
			// returning null.
			return Global.param.master.mst_tank_parts_list["TW_99999"];
		}
		public NR_parts_mst_tank_shell Get_mst_tank_shell()
		{
			if(tank_shell_id == null || Global.param.master.mst_tank_shell_list == null)
				return null;

			// A linear search over the shell master table for the first entry whose shell id
			// matches; Find gives a nullable pair that is empty when nothing matches.
			var pair = Global.param.master.mst_tank_shell_list.Find((k,v) =>v.tank_shell_id == tank_shell_id);

			if(!pair.HasValue)
				return null;

			return pair.Value.Value;
		}
		public NR_parts_user_tool Get_user_tool()
		{
			if(Global.param.user.user_tool_list.ContainsKey(user_tool_id )){
				return Global.param.user.user_tool_list[user_tool_id ];
			}
			return null;
		}

		public NR_parts_mst_tool Get_mst_tool()
		{
			NR_parts_user_tool user = Get_user_tool();
			if(user != null && Global.param.master.mst_tool_list.ContainsKey(user.tool_id))
				return Global.param.master.mst_tool_list[user.tool_id ];
			return null;
		}
		
		public string Get_tool_use_description()
		{
			NR_parts_mst_tool mst = Get_mst_tool();
			string des = mst == null ? null : mst.use_description;
			string targetname = Get_TargetUnit() == null? null : Get_TargetUnit().name;

			if(!string.IsNullOrEmpty(des))
			{
				// Placeholders are filled in order: [name] with the current unit's name, [target]
				// only when a target name exists, then [item] with the tool's name, so "[name]
				// used [item]" becomes the unit's name, " used " and the tool's name.
				string s1 = des.Replace("[name]", Battle2Info.roundData.GetCurUnit().name);

				string s2 = string.IsNullOrEmpty(targetname) ? s1 : s1.Replace("[target]", targetname );

				string s3 = s2.Replace("[item]", mst.name); 

				return s3;

			}
			return null;
		}
		
		public NR_parts_user_character_skill  Get_user_character_skill()
		{
			if(Global.param.user.user_character_skill_list.ContainsKey(user_character_skill_id )){
				return Global.param.user.user_character_skill_list[user_character_skill_id ];
			}
			return null;
		}
		
		public NR_parts_mst_skill Get_mst_skill()
		{
			NR_parts_user_character_skill user = Get_user_character_skill();
			
			if(user != null && Global.param.master.mst_skill_list.ContainsKey(user.skill_id)){
				return Global.param.master.mst_skill_list[user.skill_id];
			}
			return null;
		}

		public NR_parts_mst_skill_detail Get_mst_skill_detail()
		{
			NR_parts_user_character_skill user = Get_user_character_skill();

			if(user != null) {
				// Picks the first detail entry that matches both the skill id and the user's skill
				// level; no match gives null.
				foreach (var pair in Global.param.master.mst_skill_detail_list) {
					var mst = pair.Value;
					if (mst.skill_id == user.skill_id && mst.level == user.skill_level) {
						return mst;
					}
				}
			}
			return null;
		}

		public string Get_skill_use_description()
		{
			NR_parts_mst_skill_detail mst = Get_mst_skill_detail();
			string des = mst == null ? null : mst.use_description;
			
			if(!string.IsNullOrEmpty(des))
			{
				string targetname = Get_TargetUnit() == null? null : Get_TargetUnit().name;

				string s1 = des.Replace("[name]", Battle2Info.roundData.GetCurUnit().name);
				
				string s2 = string.IsNullOrEmpty(targetname) ? s1 : s1.Replace("[target]", targetname );
				
				return s2;
			}
			return null;
		}
		
		public string Get_skill_use_description_ng()
		{
			NR_parts_mst_skill_detail mst = Get_mst_skill_detail();
			string des = mst == null ? null : mst.fail_description;
			
			if(!string.IsNullOrEmpty(des))
			{
				// Unlike the success text, the failure text only substitutes [name].
				string s1 = des.Replace("[name]", Battle2Info.roundData.GetCurUnit().name);
				
				return s1;
				
			}
			return null;
		}

		public bool Is_MultiAttackTankSkill()
		{
			NR_parts_mst_skill m = Get_mst_skill();
			
			if(m != null)
			{
				string key  = m.skill_id ;
				// Only these four skill ids count as multi-attack tank skills.
				switch(key)
				{
					case "SKILL_00026":
					case "SKILL_00023":
					case "SKILL_00024":
					case "SKILL_00025":
						return true;
						
					default:break;
				}
			}
			
			return false;
			
		}
		
		public bool Is_MultiAttackCharaSkill()
		{
			NR_parts_mst_skill m = Get_mst_skill();
			
			if(m != null)
			{
				string key = m.skill_id ;
				switch(key)
				{
					// Only this single skill id counts as a multi-attack character skill.
					case "SKILL_00081":
						return true;
						
					default:break;
				}
			}
			
			return false;	
		}
		
		Battle2AI.BattleUnit curUnit{get{return Battle2Info.roundData.GetCurUnit();}}
		
		/// <summary>
		/// The default of enemy side and single range is what DIG returns. ATTACK and NONE use the
		/// weapon. ITEM and SKILL use their master data but fall back to the weapon whenever the
		/// result is still enemy and single, including when no master record is found. Any other
		/// command, such as AUTO, throws.
		/// </summary>
		public TARGETSELTYPE Get_TargetMode()
		{
			TARGETSELTYPE ret;
			ret.playerEnemy=PLAYERENEMY.ENEMY;
			ret.targetMode=MLConstantEnum.TARGET_RANGE.ONE;
			
			if(command == COMMANDTYPE.ATTACK || command == COMMANDTYPE.NONE)
			{
				return Get_TargetMode_byWeapon();
			}
			else if(command == COMMANDTYPE.ITEM)
			{
				var mstTool = Get_mst_tool();
				if(mstTool!=null)
				{
					ret.playerEnemy = (PLAYERENEMY)mstTool.target_1;
					ret.targetMode = (MLConstantEnum.TARGET_RANGE)mstTool.target_2;
				}
				
				// A shell record, when found, overrides the tool's side and range.
				var mstShell = Get_mst_tank_shell();
				if(mstShell!=null)
				{
					ret.playerEnemy = PLAYERENEMY.ENEMY;;
					ret.targetMode = (MLConstantEnum.TARGET_RANGE)mstShell.attack_target_type;
				}

				if(ret.playerEnemy == PLAYERENEMY.ENEMY && ret.targetMode == MLConstantEnum.TARGET_RANGE.ONE )
					return Get_TargetMode_byWeapon();
				
				return ret;
				
			}
			else if(command == COMMANDTYPE.SKILL)
			{
				NR_parts_mst_skill_detail mst = Get_mst_skill_detail();
				if(mst!=null)
				{
					ret.playerEnemy = (PLAYERENEMY)mst.target_1;
					ret.targetMode = (MLConstantEnum.TARGET_RANGE)mst.target_2;
				}

				if(ret.playerEnemy == PLAYERENEMY.ENEMY && ret.targetMode == MLConstantEnum.TARGET_RANGE.ONE )
					return Get_TargetMode_byWeapon();
				
				return ret;				
			}
			else if (command == COMMANDTYPE.DIG)
			{
				return ret;
			}
			
			throw new System.Exception();
		}
		
		/// <summary>
		/// The side is always the enemy. The range comes from the tank part while the unit is in a
		/// tank and from the character weapon otherwise, and it is single when the lookup gives
		/// null.
		/// </summary>
		public TARGETSELTYPE Get_TargetMode_byWeapon()
		{
			TARGETSELTYPE ret;
			ret.playerEnemy = PLAYERENEMY.ENEMY;
			
			//TargetMode
			if(curUnit.m_bGetInTank)
			{
				var mstTank = Get_mst_tank_parts();
				if(mstTank!=null)
					ret.targetMode = (MLConstantEnum.TARGET_RANGE)mstTank.attack_target_type;
				else
					ret.targetMode = MLConstantEnum.TARGET_RANGE.ONE;
			}
			else
			{
				var mst = Get_mst_character_weapn();
				if(mst != null)
					ret.targetMode = (MLConstantEnum.TARGET_RANGE)mst.attack_target_type;
				else
					ret.targetMode = MLConstantEnum.TARGET_RANGE.ONE;
			}
			return ret;
		}
	}
}
