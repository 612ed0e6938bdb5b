/*
 * Runs the player's command input for one battle turn, with state shared through
 * Battle2Info.inputcmd, the UI manager's callback fields and the round controller.
 * ProvisioningCommandInput clears the command, refreshes unit UI, installs the UI callbacks with
 * Command_Enable and arms tapping the current target. A tap or command button first calls
 * Command_Disable so no second input fires, then _commandWork either advances the round with
 * JumpNext or opens a skill or item modal. Modal results fill in weapon, tool, shell and target
 * fields and then advance. Any cancel goes through __cancel, which clears the command and re-arms
 * input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

namespace Battle2 {
using Battle2AI;

	public class PlayerInput {
		public static bool bUseTankShell;
		//==========================================================
		public static string tankShell {get{ return TankShell.m_curMdel;}}
		//==============================
		Battle2AIRoundControl	m_rc;
		bool	dbg_relDB;
		/// <summary>
		/// When true the target-tap callback ignores taps; _commandWork sets it back to false each
		/// time a command advances the round.
		/// </summary>
		bool	dbg_disabeTargetEnter;
		public PlayerInput(Battle2AIRoundControl rc){
			m_rc	= rc;
		}
		//======================================
		Battle2UIManager	m_uiMan { get { return Battle2Coordinator.V.m_uiMan; } }
		Battle2UITextPlay	m_uiTextPly { get { return Battle2Coordinator.V.m_uiTextPly; } }
		Battle2SequencePlay	m_seqPlay { get { return Battle2Coordinator.V.m_seqPlay; } }
		BattleUnit		m_curUnit { get { return m_rc.m_curUnit; } }
		//.............
		public void Target_ON_w_callback(){
			// Targeting is armed only in the PLAYER_ACTION or PLAYER_ACTION_INPUT round states;
			// otherwise the call does nothing.
			if(Battle2Info.roundData.roundstate!=ROUNDCONTROLSTATE.PLAYER_ACTION && Battle2Info.roundData.roundstate!=ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT){return;}
			// The conditions below are checked again at tap time, because pause, state or sequence
			// playback may change between arming and tapping.
			m_uiMan.TargetOn(()=>{
				if(m_uiMan.m_bPause){return;}//==ポーズ中
				// A null command callback means Command_Disable already ran or the weapon list is
				// open, so the tap must not start a second command.
				if(m_uiMan.m_commandCallback==null){return;}
				if(Battle2DbgGUI.V.m_disableGameInput){return;}
				//
				if(dbg_disabeTargetEnter){return;}
				if(Battle2Coordinator.V.m_roundcntl.m_state==ROUNDCONTROLSTATE.ENEMY_ACTION_INPUT){return;}
				if(!m_seqPlay.m_isDone){return;}
				if(MLTutorialManager.IsTutorial()) {
					// In the tutorial a target tap attacks only outside room TQ3, in free-command
					// mode, or once when targeted attack is enabled; the enable flag is reset so
					// it allows a single attack.
					if(!TQ_MainControl.Dungeon_RoomSet_TQ3 || TQ_MainControl.Battle_Free_Cmd || TQ_MainControl.Battle_EnableTargetAttack) {
						Command_Disable();
						_commandWork("attack");
						TQ_MainControl.Battle_EnableTargetAttack = false;//===
					}
				} else {
					// Callbacks are cleared before the command runs so no other button can queue a
					// second command while it is processed.
					Command_Disable();
					_commandWork("attack");
				}
			});
		}
		void Command_Enable(){
			Battle2Coordinator.V.m_roundcntl._controlSkipOn();
			// The one-pass loop lets each break skip the rest of the bullet refresh while still
			// installing the callbacks below.
			for(int ii=0;ii<1;ii++){
				//残弾の確認
				List<UIBattleCharacterParam> characterparamlist =  Battle2Coordinator.V.m_uiMan.GetCharacterParamList();
				if (characterparamlist == null) {
					break;
				}
				// The current unit's UI entry is matched by character id; no match skips the
				// refresh.
				UIBattleCharacterParam r2 = characterparamlist.Find(i => i.m_user_character_id == m_curUnit.m_charaData.character_id);

				if (r2 == null || r2.m_weapon_list == null)
				{
					break;
				}

				foreach (UIBattleWeaponParam item in r2.m_weapon_list)
				{
					int result;
					result = AIFightQuery.GetWeaponCount(m_curUnit, item.m_user_weapon_id);

					// A negative count leaves the shown value as it is; a count of 0 is written,
					// and _commandWork then treats that weapon as out of ammo.
					if (0<=result)
					{
						item.m_bullet_num = result;
					}
				}
				
				if (r2.m_tank_param == null || r2.m_tank_param.m_weapon_list == null) {
					break;
				}

				foreach(UIBattleWeaponParam item in r2.m_tank_param.m_weapon_list)
				{
					int result;
					// The extra true argument asks for tank weapon counts.
					result = AIFightQuery.GetWeaponCount(m_curUnit, item.m_user_weapon_id, true);

					if (0 <= result)
					{
						item.m_bullet_num = result;
					}
				}
			}
			m_uiMan.m_commandCallback = (string cmd)=>{
				if(Battle2DbgGUI.V.m_disableGameInput){return;}
				// While this tutorial flag is set a command button is ignored, and the callbacks
				// stay installed because the return comes before Command_Disable.
				if(TQ_MainControl.Battle_3_22_BfStart){
					return;
				}
				Command_Disable();
					_commandWork(cmd);
			};
			// Opening the weapon list drops only the command callback, so target taps and command
			// buttons are ignored until a weapon is picked and Command_Enable runs again.
			m_uiMan.m_weaponOpenCallback=()=>{
				m_uiMan.m_commandCallback=null;
			};
			m_uiMan.m_weaponCallback=(long user_weapon_id)=>{
				// In a tank the id is stored as the tank weapon and input is re-armed at once; on
				// foot the character weapon id is stored and input is re-armed only after the
				// weapon-change sequence ends.
				if(m_curUnit.m_charaData.bGetInTank){
					NR_parts_user_tank_parts		ptp		=global::Global.param.user.GetUserTankPartsData(user_weapon_id);
					NR_parts_mst_tank_parts		ptpm	=ptp==null ? 
						global::Global.param.master.GetMstTankPartsData_RunOver()
					:	global::Global.param.master.GetMstTankPartsData(ptp.tank_parts_id);
					//
					Battle2Info.inputcmd.user_tank_weapon_id	 = user_weapon_id;
					
					Command_Enable();
					Target_ON_w_callback();
				}else{
					NR_parts_user_character_weapon	ptp		=global::Global.param.user.GetUserCharacterWeaponData(user_weapon_id);
					NR_parts_mst_character_weapon	ptpm	=ptp==null ?
						global::Global.param.master.GetMstCharacterWeaponData_Fist()
					:	global::Global.param.master.GetMstCharacterWeaponData(ptp.character_weapon_id);
					Battle2Info.inputcmd.user_character_weapon_id	 = user_weapon_id;
					Weapon.SetModel(ptpm == null ? null : ptpm.model);
					m_seqPlay.PLAY_PLAYER_WEAPON_CHANGE_AT_INPUT(m_curUnit,()=>{
						Command_Enable();
						Target_ON_w_callback();
					});
				}
			};
			m_uiMan.m_rideCallback = (bool f) =>
			{
				// Boarding or leaving is offered only when the unit has tank data and that tank is
				// alive; the callbacks stay installed either way.
				if (m_curUnit.m_charaData.tankData != null && m_curUnit.m_charaData.tankData.tankAlive == ALIVEDEAD.ALIVE)
				{
					m_seqPlay.PLAYER_RIDEONOFF_TANK(m_curUnit);
				}
			};
			m_uiMan.m_autoCallback=()=>{
				m_uiMan.AutoCommand(true);

				Battle2Info.validAautoCommand = true;
				m_rc.m_disableRequest			=30;//===
				// Uses the scenario's autoSpeed when it is positive, else 2.0; for example
				// autoSpeed 0 gives double speed.
				Time.timeScale=Battle2Util.Get_CameraScenarioSetting().autoSpeed>0f ? Battle2Util.Get_CameraScenarioSetting().autoSpeed : 2.0f;//===
				Battle2Info.inputcmd.command		=COMMANDTYPE.AUTO;  m_rc.dbg_unitPlayerCommand	=DBG_UNITCOMMAND.FIRE;  m_rc.dbg_unitEnemyCommand	=DBG_UNITCOMMAND.NONE;
				{
					// Targeting is turned off before JumpNext so no tap reaches the next step.
					m_uiMan.TargetOff();
					m_rc.JumpNext();
					Battle2DbgGUI.V.m_guiFunc = null;//===
				}
			};
	}
		/// <summary>
		/// Clears all five UI callbacks; none reaches this class again until Command_Enable
		/// reinstalls them.
		/// </summary>
		void Command_Disable(){
			m_uiMan.m_commandCallback=null;
			m_uiMan.m_weaponCallback=null;
			m_uiMan.m_rideCallback = null;
			m_uiMan.m_autoCallback=null;
			m_uiMan.m_weaponOpenCallback = null;
		}
		//.............
		public void ProvisioningCommandInput(){
			Battle2Info.inputcmd.Clear();//===今からコマンド入力するときにその前にクリアする
			
			_updateUI();
			//===================================================
			Command_Enable();
			//---------------------------------------------------
			m_uiMan.UpdateParam();
			// Runs after Command_Enable has written current bullet counts into the UI character
			// parameters.
			m_uiMan.SetActive( m_curUnit.m_charaData.character_id);
			
			Target_ON_w_callback();//===現在いるキャラがターゲットになるまで
		}
		void _commandWork(string cmd){//選んでから前進のやつ
			// Pairs with the _controlSkipOn call in Command_Enable.
			Battle2Coordinator.V.m_roundcntl._controlSkipOff();

			bool next = false;
			//======
			//コマンド
			switch(cmd){
			case "attack":
				var uiChar	= m_uiMan.GetActiveCharacterParam();
				UIBattleWeaponParam uiWeapon	= null;
				if(uiChar!=null){
					uiWeapon	= uiChar.GetUseWeapon();
				}
				// An empty weapon shows an alert and leaves next false; closing the alert runs
				// __cancel to re-arm input. A null weapon falls through to a normal attack.
				if(uiWeapon!=null && uiWeapon.m_bullet_num==0){	//弾切れですってアラートを出して終了する
					m_uiMan.m_modalMan.GetComponent<UIModalGeneralPurpose>().Alert("弾切れです！",()=>{
						__cancel();
					},UIModalGeneralPurposeFlags.Caution);
				}else{
					AudioManager.PlaySE("se_056");
					Battle2Info.inputcmd.command		=COMMANDTYPE.ATTACK;  m_rc.dbg_unitPlayerCommand	=DBG_UNITCOMMAND.FIRE;  m_rc.dbg_unitEnemyCommand	=DBG_UNITCOMMAND.NONE;
					next=true;
				}
				break;
			case "run":
				Battle2Info.inputcmd.command		=COMMANDTYPE.RUN;
				next=true;
				AudioManager.PlaySE("se_037");
				break;
			case "guard":
				Battle2Info.inputcmd.command		=COMMANDTYPE.GUARD;
				next=true;
				AudioManager.PlaySE("se_035");
				break;
			case "skill":
				// Skill and item leave next false, because their modals advance the round
				// themselves.
				Battle2Info.inputcmd.command		=COMMANDTYPE.SKILL;
				_skill();
				break;
			case "item":
				Battle2Info.inputcmd.command		=COMMANDTYPE.ITEM;
				_item();
				break;
			}
	
			//===================
			m_uiMan.TargetOff();
			
			//
			bool f	= Battle2DbgGUI.V.m_dbgAiCheat == DBG_AICHEAT.PLAYER_ESCAPE_SUCCESS && cmd == "run";
			// Escape is forced only when the debug cheat is set and the command is "run"; every
			// other command clears it.
			AIFightQuery.SetDbgEscape(f);

			if (next)
			{
				m_rc.JumpNext();
				Battle2DbgGUI.V.m_guiFunc = null;//===
				dbg_disabeTargetEnter=false;
			}
		}
		void _skill() {
			var data = new List<BattleSkillParam>();
			var user_character_id = m_uiMan.GetActiveCharacterId();
			// The UI's active character must be the unit whose turn it is; a mismatch throws.
			if (m_curUnit.m_charaData.character_id != user_character_id) {
				throw new Exception();
			}
			// Without local data for the character no skill modal opens.
			var cdata = Array.Find(MLLocalCharaData.m_data, i => i.user_character_id == user_character_id);
			if (cdata == null) {
				return;
			}

			cdata.skillrest_list.Foreach(p => {
				//新スキル
				var master = Battle2DB.Get_skill_name(p.Key);
				var skillparam = new MetalActiveSkillParam();
				skillparam.Init(p.Key);
				var param = new BattleSkillParam(skillparam);
				// A skill whose count is null is left out of the modal list.
				int? count = AIFightQuery.GetSkillCount(m_curUnit, p.Key);
				if (count != null)
				{
					param.use_num = (int)count;
					data.Add(param);
				}
			});
			m_uiMan.SkillModal(data,AIFightEngine.getAllPlayerSkill(), ret => {//選んでから前進のやつ
				// A null skill result is the cancel choice.
				if (ret.m_battle_skill_param == null)
				{
					__cancel();//====
					return;//ｷｬﾝｾﾙ
				}

				Battle2Info.inputcmd.user_character_skill_id = ret.m_battle_skill_param.user_character_skill.user_character_skill_id;
				var skill = ret.m_battle_skill_param;

				var target_1 = (MLConstantEnum.TARGET_SIDE)skill.master.target_1;
				var target_2 = (MLConstantEnum.TARGET_RANGE)skill.master.target_2;
				//----------------
	
				if (skill.skill_effect_id == "atk_equip_weapon_main_all" || skill.skill_effect_id == "atk_equip_weapon_sub_all"
					|| skill.skill_effect_id == "atk_equip_weapon_se_all" || skill.skill_effect_id == "atk_equip_weapon_tank_all"
					|| skill.skill_effect_id == "atk_equip_weapon_all") {
					// Whole-equipment attack effects need no weapon or target choice, so the round
					// advances at once.
					m_rc.JumpNext();
					return;
				}

				// An enemy-side skill with no range takes the range of the equipped weapon.
				if (target_1 == MLConstantEnum.TARGET_SIDE.ENEMY && target_2 == MLConstantEnum.TARGET_RANGE.NONE)
				{
					var mode = Battle2Info.inputcmd.Get_TargetMode_byWeapon();
					target_2 = mode.targetMode;
				}

				if (skill.skill_effect_id == "atk_equip_weapon_sub_select_up_damage" || skill.skill_effect_id == "atk_equip_weapon_main_select_up_damage" || skill.skill_effect_id == "atk_equip_weapon_se_select_up_damage")
				{
					// These effects pick a weapon whose id goes into user_tank_weapon_id before
					// targets are set.
					m_uiMan.WeaponModal(skill.skill_effect_id, r1 =>
					{
						if (r1.m_weapon_param == null)
						{
							__cancel();
							return;
						}

						Battle2Info.inputcmd.user_tank_weapon_id = r1.m_weapon_param.m_user_weapon_id;
						_setTargets(skill, target_1, target_2, COMMANDTYPE.SKILL);
					});
					return;
				}

				//武器を選択するスキルですね。
				if (skill.skill_effect_id == "multiple_attack" || skill.skill_effect_id == "atk_adddmg_diffhp" || skill.skill_effect_id == "atk_weapon_combat" || skill.skill_effect_id == "atk_weapon_shoot")
				{
					// These effects pick a weapon whose id goes into user_character_weapon_id
					// before targets are set.
					m_uiMan.WeaponModal(skill.skill_effect_id, r1 =>
						{
							if (r1.m_weapon_param == null)
							{
								__cancel();
								return;
							}

							Battle2Info.inputcmd.user_character_weapon_id = r1.m_weapon_param.m_user_weapon_id;
							_setTargets(skill, target_1, target_2, COMMANDTYPE.SKILL);
						}
						);
					return;
				}

				_setTargets(skill, target_1, target_2,COMMANDTYPE.SKILL);
			});
		}
		//スキルでここまで進んだら対象選択が終わったといってよい
		//動的に対象指定する場合はここで[target_special_units]をセットしてやる
		void _setTargets(object skill, MLConstantEnum.TARGET_SIDE target_1, MLConstantEnum.TARGET_RANGE target_2, COMMANDTYPE cm = COMMANDTYPE.ATTACK){
			bool next = false;
			//target_1は自分以外にも発動可能です
			if(target_1 == MLConstantEnum.TARGET_SIDE.OWN){
				next = true;
				Battle2Info.inputcmd.target_special_units = new List<int>{ Battle2Info.roundData.GetCurUnit().index};
			}else {
				// target_2は相手対象
				if (target_1 == MLConstantEnum.TARGET_SIDE.MIKATA){
					switch (target_2) {
						case MLConstantEnum.TARGET_RANGE.ONE:
							_target(skill);
							break;
						// ALL on the ally side takes every living player unit; GROUP and other
						// ranges throw.
						case MLConstantEnum.TARGET_RANGE.ALL:
							next = true;
							Battle2Info.inputcmd.target_special_units = new List<int>();
							foreach (var unit in Battle2Info.roundData.units){
								if (unit.bPlayerOrEnemy && unit.m_alive == ALIVEDEAD.ALIVE){
									Battle2Info.inputcmd.target_special_units.Add(unit.index);
								}
							}
							break;
						// 複数選択ない
						case MLConstantEnum.TARGET_RANGE.GROUP:
						default:
							throw new Exception();
					}
				}else if(target_1 == MLConstantEnum.TARGET_SIDE.ENEMY){
					// The command type is rewritten only for enemy-side targets.
					Battle2Info.inputcmd.command		=cm;
					
					switch (target_2){
						case MLConstantEnum.TARGET_RANGE.ONE:
						case MLConstantEnum.TARGET_RANGE.GROUP:
							_openTargetEnemy(skill);
							break;
						// ALL fills in every living enemy but still opens the enemy target UI; the
						// round advances from its tap.
						case MLConstantEnum.TARGET_RANGE.ALL:
							Battle2Info.inputcmd.target_special_units = new List<int>();
							foreach (var unit in Battle2Info.roundData.units){
								if (!unit.bPlayerOrEnemy && unit.m_alive == ALIVEDEAD.ALIVE){
									Battle2Info.inputcmd.target_special_units.Add(unit.index);
								}
							}
							_openTargetEnemy(skill);
							break;
						default:
							throw new Exception();
					}
				}
			}

			if(next){m_rc.JumpNext();}
		}
		//========
		//===================================================
		void _item(){
			var tool_list = new List<BattleToolParam>();
			var toollist = AIFightEngine.getItemList();
			
			toollist.Do(e => {
				// With no owned tool matching the item id, FirstOrDefault yields a default pair
				// and its Value is passed on.
				var data = Global.param.user.user_tool_list.Where(m => m.Value.item_id == e.sid).FirstOrDefault().Value;
				var param = new BattleToolParam(data,e.count);// 新アイテムの 
				tool_list.Add(param);
			});

			//***************************
			var tank_shell_list = new List<BattleTankShellParam>();
			var uiparam = m_uiMan.GetActiveCharacterParam();
			// No tank parameter gives tank id 0.
			long user_tank_id = uiparam.m_tank_param == null ? 0 : uiparam.m_tank_param.m_user_tank_id;
			var utank = Global.param.user.GetUserTankData(user_tank_id);
			Hashtable hash = new Hashtable();
			// Shells are listed only when the user's tank data exists and that tank accepts
			// shells.
			if (utank != null)
			{
				var isAttachable = Battle2DB.IsAttachableTankShell(user_tank_id);
				if (isAttachable) {
					var shells = AIFightEngine.getShellList(AIFightEngine.now_player());
					foreach(var e in shells) {
						var shellparam = new MetalTankShellParam(e.sid,e.count);
						var param = new BattleTankShellParam(shellparam);
						tank_shell_list.Add(param);
					}
				}
			}//

			m_uiMan.ItemModal(tool_list,tank_shell_list, AIFightEngine.getAllPlayerSkill(),ret => {
				//itemからここに来るときはinputcmd.user_tool_idを作る
				//戦車用から来るときはuser_tank_weapon_idを作る
				if (ret.m_battle_tool_param != null)
				{
					Battle2Info.inputcmd.user_tool_id = ret.m_battle_tool_param.data.user_tool_id;
					var item = ret.m_battle_tool_param;
					var target_1 = (MLConstantEnum.TARGET_SIDE)item.master.target_1;
					var target_2 = (MLConstantEnum.TARGET_RANGE)item.master.target_2;
					if (target_1 == MLConstantEnum.TARGET_SIDE.ENEMY && target_2 == MLConstantEnum.TARGET_RANGE.NONE) {
						var mode = Battle2Info.inputcmd.Get_TargetMode_byWeapon();
						target_2 = mode.targetMode;
					}
					_setTargets(item, target_1, target_2,COMMANDTYPE.ITEM);
					return;
				}else if (ret.m_battle_shell_param != null)
				{
					// A shell is used only if it is in the master shell list; then the tank must
					// have an attachable weapon, or an exception is thrown.
					if (Global.param.master.mst_tank_shell_list.Find<string,NR_parts_mst_tank_shell>((k, v) => v.tank_shell_id == ret.m_battle_shell_param.data.tank_shell_id) != null) {
						var list = Battle2DB.ListAttachableTankShell(this.m_curUnit.m_charaData.tank_id);
						if (list.Count > 0) {
							m_uiMan.WeaponShellModal(r1 =>{
								if (r1.m_weapon_param == null)
								{
									__cancel();
									return;
								}
								Battle2Info.inputcmd.user_tank_weapon_id = r1.m_weapon_param.m_user_weapon_id;
								__checkshell(ret);
							});
						} else {
							throw new Exception();
						}
						return;
					}
				}
				// Reached when neither a tool nor a known shell was chosen, which counts as
				// cancel.
				__cancel();//====
			});
		}

		/// <summary>
		/// Repeats the setup of ProvisioningCommandInput without the unit UI refresh.
		/// </summary>
		void __cancel() {
			Battle2Info.inputcmd.Clear();//===今からコマンド入力するときにその前にクリアする
			Command_Enable();
			Target_ON_w_callback();//===現在いるキャラがターゲットになるまで
		}

		void __checkshell(BattleItemList.PassingData ret)
		{
			Battle2Info.inputcmd.tank_shell_id = ret.m_battle_shell_param.data.tank_shell_id;
			var item = ret.m_battle_shell_param;
			// Shells always target the enemy side; the range comes from the shell's
			// attack_target_type, or from the equipped weapon when that is NONE.
			var target_1 = MLConstantEnum.TARGET_SIDE.ENEMY;
			var target_2 = (MLConstantEnum.TARGET_RANGE)item.data.attack_target_type;
			if (target_2 == MLConstantEnum.TARGET_RANGE.NONE) {
				target_2 = Battle2Info.inputcmd.Get_TargetMode_byWeapon().targetMode;
			}
			switch (target_2) {
				// Unlike _setTargets, ALL here advances at once without opening the target UI.
				case MLConstantEnum.TARGET_RANGE.ALL:
					Battle2Info.inputcmd.target_special_units = new List<int>();
					foreach (var unit in Battle2Info.roundData.units){
						if (!unit.bPlayerOrEnemy && unit.m_alive == ALIVEDEAD.ALIVE){
							Battle2Info.inputcmd.target_special_units.Add(unit.index);
						}
					}
					m_rc.JumpNext();
					break;
				case MLConstantEnum.TARGET_RANGE.ONE:
				case MLConstantEnum.TARGET_RANGE.GROUP:
					_openTargetEnemy(item);
					break;
				default:
					throw new Exception();
			}
		}

		/***************************************************************/
		void _target(object item){
			// target_special_units is reset to null first, so staying null after the matching
			// below means nothing was chosen and the input is cancelled.
			m_uiMan.TargetModal(item,AIFightEngine.getAllPlayerSkill(),ret=>{//選んでから前進のやつ
				Battle2Info.inputcmd.target_special_units = null;
				if (ret.m_battle_chara_param != null)
				{
					var find = Battle2Info.roundData.units.Find(i => {
						return i.m_charaData != null && i.m_charaData.character_id == ret.m_battle_chara_param.m_user_character_id;
					});

					if (find != null) {
						Battle2Info.inputcmd.target_special_units = new List<int> { find.index };
						if (MLDebugPrimary.USE_DEBUG_GUI.m_use)
						{
							m_uiTextPly.ShowMsg(ret.m_battle_chara_param.m_user_character.name + " が選択された", 1.0f);
						}
					}
				}else if(ret.m_battle_tank_param != null)
				{
					// Choosing a tank stores the tank's id in user_tank_weapon_id.
					Battle2Info.inputcmd.user_tank_weapon_id = ret.m_battle_tank_param.m_user_tank_id;
					var find = Battle2Util.GetUnitDataBy_user_tank_id(ret.m_battle_tank_param.m_user_tank_id);
					if (find != null) {
						Battle2Info.inputcmd.target_special_units = new List<int> { find.index };
						if (MLDebugPrimary.USE_DEBUG_GUI.m_use)
						{
							m_uiTextPly.ShowMsg(ret.m_battle_tank_param.m_user_tank.name + " が選択された", 1.0f);
						}
					}
				}
				if(Battle2Info.inputcmd.target_special_units != null){
					m_rc.JumpNext();
				}else{
					__cancel();//===
				}
			});
			
		}
		void _openTargetEnemy(object item) {
			// The target tap is registered before the monster list opens; a tap closes the list
			// and advances, and closing the list instead runs __cancel.
			m_uiMan.TargetOn(() => {
				AudioManager.PlaySE("se_056");
				m_uiMan.CloseTargetMonster();
				m_uiMan.TargetOff();
				m_rc.JumpNext();
			});

			m_uiMan.OpenTargetMonster(item,()=> {
				__cancel();
			});
		}
		public void UpdateForResult(){
			_updateUI();
		}
		void _updateUI (){
			// Each unit refreshes its own player UI.
			Battle2Info.roundData.units.ForEach(i=>{i.UpdatePlayerUI();});
		}
		public void Destroy(){
		}
	}
}
