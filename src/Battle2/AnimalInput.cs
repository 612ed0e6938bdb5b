/*
 * Drives an on-screen command menu for a player-side animal unit during its turn. commandInput
 * clears the shared input command, refreshes every unit's UI, checks the current unit, then
 * installs a GUI delegate that lets the user cycle through the numbered actions of one fixed
 * battle data set and then fight or skip. The chosen number lives in the static m_action_id. The
 * chained properties look up the battle data, action record, motion mode and description text from
 * it, and Clear resets it to null.
 */
using System;
using UnityEngine;
using Battle2;
using System.Collections.Generic;
namespace Battle2
{
	public class AnimalInput{
		public static int? m_action_id;
		private static string m_action_info;
		private static int m_action_id_num;


		public static string m_targetName;

		private static float m_animal_input_hide_10sec;

		/// <summary>
		/// True unless the action number is exactly 0; a null number, after Clear or SKIP, also
		/// counts as true.
		/// </summary>
		public static bool m_isAnimalAttack{
			get{
				return m_action_id.GetValueOrDefault() != 0 || m_action_id == null;
			}
		}

		//Properties
		static Battle2AIRoundControl m_rc{get{return Battle2Coordinator.V.m_roundcntl;}}
		static Battle2AI.BattleUnit m_curUnit{get{return m_rc.m_curUnit;}}
		static string m_battle_id{
			get{
				return "BPL_0000";
			}
		}

		public static Battle2DB.BattleActionData m_db_action_param{
			get {
				return m_action_id != null ? Battle2DB.Get_BattleDataByNum(m_battle_id, (int)m_action_id) : null;
			}
		}
		public static NR_parts_mst_battle_action m_db_battle_action{
			get{
				return m_db_action_param != null ? Battle2DB.Get_BattleAction(m_db_action_param.battle_action_id) : null;
			}
		}
		public static Battle2ST.ActionType.MOTIONMODE m_actiontTypeMotionMode{
			get{
				return m_db_battle_action != null ? 
					Battle2ST.ActionType.GetMotionMode(m_db_battle_action.battle_action_type) : 
					Battle2ST.ActionType.MOTIONMODE.NONE;
			}
		}
		public static string m_battle_action_id{
			get{
				return m_db_battle_action != null ? m_db_battle_action.battle_action_id : null;
			}
		}
		public static string m_description{
			get{
				var ret = m_db_battle_action == null ? null : m_db_battle_action.description;

				if(string.IsNullOrEmpty(ret))
					return null;

				//置き換えちゃう
				ret= ret.Replace("[name]", m_curUnit.name);

				//ターゲットがいれば置き換える
				string ret2 = ret;
				// [name] is always replaced with the current unit's name, but the [target]
				// placeholder stays in the text when no target name has been set.
				if(!string.IsNullOrEmpty(m_targetName)){
					ret2 = ret.Replace("[target]", m_targetName);
				}

				return ret2;
			}
		}

		public static string m_desctiption_fail{
			get{
				return m_db_battle_action == null ? null : m_db_battle_action.fail_description;
			}
		}
		//Functions
		public static void Clear(){
			m_action_id = null;
			m_action_info = null;
			return;
		}

		public static void commandInput(){
			if(m_action_id == null){
				m_action_id = 0;
			}

			//入力クリア
			Battle2Info.inputcmd.Clear();
			
			//各ユニットの戦闘用情報の更新
			_updateUI();


			// The menu only serves units whose bPlayerOrEnemy is true and whose character data is
			// of the animal class; any other unit throws before the delegate is installed.
			if (!m_curUnit.bPlayerOrEnemy || m_curUnit.m_charaData==null ||
				m_curUnit.m_charaData.character_class != MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL){
				throw new Exception();
			}


			Rect playerCommandArea = RectUtil.GetCenterRectOnScreen(400, 420 );
			var optHeight_1unit = GUILayout.Height(100);

			// Action numbers run from 1 to the count held in the battle data, and the menu starts
			// at 1.
			m_action_id_num=Battle2DB.Get_NumOfActions_InBattleData(m_battle_id);
			m_action_id = 1;
			m_action_info = Battle2DB.Get_BattleActionInfo(m_battle_id, (int)m_action_id);
			
			Battle2DbgGUI.V.m_guiFunc = delegate() {
				
				if (CT_ToolSetup.IsUsing( )) return;				

				// While the hide timestamp is set and less than ten seconds old, the menu draws
				// nothing; after that the timestamp is reset so the menu shows again.
				if (m_animal_input_hide_10sec > 0f && m_animal_input_hide_10sec + 10f > Time.time) return;				
				else m_animal_input_hide_10sec = 0f;
				
				GUILayout.BeginArea(playerCommandArea );
				
				//アクション決定ボタン
				if(GUILayout.Button("ACTION:" + m_action_id +"\n"+ m_action_info, optHeight_1unit)){
					//演出データを回す

					//ここはボタン入力で変更する
					var id = m_action_id-1;
					// Advances to the next action number with wrap-around; adding the count first
					// keeps the value non-negative before the modulo. With 3 actions, 3 goes 2, 5,
					// 6, 0, 1, and 1 goes to 2.
					var id2 = id + m_action_id_num;
					var id3 = id2 + 1;
					var id4 = id3 % m_action_id_num;
					var id5 = id4 + 1;
					m_action_id = id5;



					m_action_info = Battle2DB.Get_BattleActionInfo(m_battle_id, (int)m_action_id);
				}
				
				//攻撃ボタン
				GUILayout.BeginHorizontal();
				if(GUILayout.Button("FIGHT" , optHeight_1unit)){
					Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.ATTACK;
					// The delegate is removed after control passes to the round controller, so the
					// menu ends for this turn.
					m_rc.JumpNext();
					
					//アニマル操作を切る
					Battle2DbgGUI.V.m_guiFunc = null;
				}

				//スキップボタン
				if(GUILayout.Button("SKIP\n(Auto Select)" , optHeight_1unit)){
					Battle2Info.inputcmd.command = Battle2.COMMANDTYPE.AUTO;
					// A null number makes m_db_action_param and every lookup built on it return
					// null while the AUTO command is processed.
					m_action_id = null;
					m_rc.JumpNext();
					//アニマル操作を切る
					Battle2DbgGUI.V.m_guiFunc = null;
				}
				GUILayout.EndHorizontal();
				if(GUILayout.Button("HIDE 10sec\n背面を確認するため１０秒消える" , optHeight_1unit)){
					m_animal_input_hide_10sec = Time.time;
					
				}
				
				GUILayout.EndArea();
				
			};
		
		}

		static void _updateUI(){
			Battle2Info.roundData.units.ForEach(delegate(Battle2AI.BattleUnit i) {
				i.UpdatePlayerUI();
			});
		}
	}
}
