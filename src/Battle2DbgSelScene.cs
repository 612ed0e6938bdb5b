/*
 * A debug scene for picking a battle encounter, adjusting test options and then launching
 * Battle2Scene. _start creates a state machine and _update only ticks it. Each state installs a
 * drawing delegate in m_guiFunc, which OnGUI calls, so button handlers run inside OnGUI and move
 * the state machine from there. The states run in order: wait for DungeonDB, a New Battle/Back
 * menu, a one-time reset of local character data, and the selection screen. From the selection
 * screen the flow goes either to the value editors or to closing the shutter and changing scene.
 * Public static fields keep the chosen debug options for the life of the process, across scene
 * loads.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
// <summary>
// 戦闘２デバッグシーン
// </summary>
public class Battle2DbgSelScene : MLSceneBase
{
	/// <summary>
	/// Applied to GUI.skin at the start of every OnGUI pass when assigned; a null skin leaves the
	/// current GUI skin in place.
	/// </summary>
	public GUISkin m_skin = null;

	/// <summary>
	/// Chooses which list fills the encounter area of S_SEL. It is cycled by a button, forced to
	/// TUTORIAL while the tutorial flag is on, and stepped past TUTORIAL while the flag is off.
	/// </summary>
	private enum TESTSENARIO
	{
		ALL,
		ZAKO,
		BOSS,
		ACTION_TYPES,
		TUTORIAL
	}

	/// <summary>
	/// One row of the action-type test table. The selection screen filters rows by the trimmed
	/// encount_id and stores the whole chosen row in m_dbgSenario.
	/// </summary>
	public class TSTSERITEM
	{
		public Battle2ST.ACT_TYPE acttype;
		public string name;
		public string enemy_id;
		public string battle_action_id;
		public string action_id;
		public string encount_id;
		public string comment;
	}
	/// <summary>
	/// Rows whose encount_id is only spaces trim to empty and are left out of the ACTION_TYPES
	/// list. The first row sets no acttype, so it carries the enum's zero value.
	/// </summary>
	public static List<TSTSERITEM> TESTSENARIO_CHECK_1 = new List<TSTSERITEM>
	{
		// 何もしない
		new TSTSERITEM
		{
			name = "No action(Disp Text)        ",
			enemy_id = "MNO_B00000",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_S_0002",
			encount_id = "ECT_0003",
			comment = "",
		},
		// プロテクト
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0001,
			name = "Protect                     ",
			enemy_id = "MNO_W00008",
			battle_action_id = "battle_action_id_4",
			action_id = "ACT_S_0040",
			encount_id = "ECT_0056",
			comment = "",
		},
		// 逃げる
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0002,
			name = "Escape                      ",
			enemy_id = "MNO_B00011",
			battle_action_id = "battle_action_id_4",
			action_id = "ACT_G_0000",
			encount_id = "ECT_0015",
			comment = "",
		},
		// 通常攻撃
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0003,
			name = "Normal Attack               ",
			enemy_id = "MNO_M00000",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_G_0002",
			encount_id = "ECT_0001",
			comment = "",
		},
		// 武器依存攻撃
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0004,
			name = "Attack by Attached Weapon   ",
			enemy_id = "          ",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_G_0002",
			encount_id = "        ",
			comment = "",
		},
		// ダメージを与えずに状態異常付加
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0005,
			name = "Add Abnornal with no damage ",
			enemy_id = "MNO_B00004",
			battle_action_id = "battle_action_id_1",
			action_id = "ACT_G_0003",
			encount_id = "ECT_0005",
			comment = "",
		},
		// 攻撃して状態異常付加
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0006,
			name = "Attack + Add Abnormal       ",
			enemy_id = "MNO_B00001",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_G_0013",
			encount_id = "ECT_0003",
			comment = "",
		},
		// ダメージ上昇攻撃
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0007,
			name = "Damage Up Attack            ",
			enemy_id = "MNO_V00000",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_G_0006",
			encount_id = "ECT_0001",
			comment = "",
		},
		// 味方召喚
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0008,
			name = "Call Friend                 ",
			enemy_id = "MNO_B00000",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_G_0017",
			encount_id = "ECT_0003",
			comment = "",
		},
		// 隠れる
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0009,
			name = "Hide1                       ",
			enemy_id = "MNO_M00002",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_G_0021",
			encount_id = "ECT_0020",
			comment = "",
		},
		// 隠れる
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0010,
			name = "Hide2                       ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（命中上昇）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0011,
			name = "UP MEICYUU                  ",
			enemy_id = "MNO_M00002",
			battle_action_id = "battle_action_id_1",
			action_id = "ACT_S_0017",
			encount_id = "ECT_0020",
			comment = "",
		},
		// バフ・デバフ（攻撃力アップ）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0012,
			name = "UP KOUGEGI-RYOKU            ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（回避アップ）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0013,
			name = "UP KAIHI                    ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（防衛力アップ）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0014,
			name = "UP BOUEI-RYOKU              ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（行動値アップ）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0015,
			name = "UP KOUDOUCHI                ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（命中ダウン）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0016,
			name = "Down MEICYU                 ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（攻撃力ダウン）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0017,
			name = "Down KOUGEKI-RYOKU          ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（回避ダウン）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0018,
			name = "Down KAIHI                  ",
			enemy_id = "          ",
			battle_action_id = "                  ",
			action_id = "          ",
			encount_id = "        ",
			comment = "Non for release",
		},
		// バフ・デバフ（防衛力ダウン）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0019,
			name = "Down BOUEIRYOKU             ",
			enemy_id = "MNO_C00005",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_S_0054",
			encount_id = "ECT_0116",
			comment = "",
		},
		// バフ・デバフ（行動値ダウン）
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0020,
			name = "Down KOUDOUCHI              ",
			enemy_id = "MNO_B00007",
			battle_action_id = "battle_action_id_2",
			action_id = "ACT_G_0020",
			encount_id = "ECT_0010",
			comment = "",
		},
		// 会心率アップ
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0021,
			name = "Attak Critical up           ",
			enemy_id = "MNO_M00000",
			battle_action_id = "battle_action_id_1",
			action_id = "ACT_S_0001",
			encount_id = "ECT_0001",
			comment = "",
		},
		// HP回復
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0022,
			name = "Recover HP                  ",
			enemy_id = "MNO_W00004",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_S_0035",
			encount_id = "ECT_0052",
			comment = "",
		},
		// 命中ダウン
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0023,
			name = "Random MEICYU Damage        ",
			enemy_id = "MNO_B00012",
			battle_action_id = "battle_action_id_1",
			action_id = "ACT_S_0010",
			encount_id = "ECT_0015",
			comment = "",
		},
		// 攻撃して自爆
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0024,
			name = "Self Explosion              ",
			enemy_id = "MNO_U00004",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_G_0026",
			encount_id = "ECT_0046",
			comment = "",
		},
		// ＰＣ同伴技・逃走
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0025,
			name = "PC TOUSOU                   ",
			enemy_id = "          ",
			battle_action_id = "battle_action_id_1",
			action_id = "ACT_G_0000",
			encount_id = "        ",
			comment = "",
		},
		// ＰＣ泥棒・掘る行動
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0026,
			name = "Dig                         ",
			enemy_id = "          ",
			battle_action_id = "battle_action_id_3",
			action_id = "ACT_P_0003",
			encount_id = "        ",
			comment = "",
		},
		// ＰＣ泥棒・敵の武器鞄を捨てる
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0027,
			name = "JARERU                      ",
			enemy_id = "          ",
			battle_action_id = "battle_action_id_4",
			action_id = "ACT_P_0004",
			encount_id = "        ",
			comment = "",
		},
		// ＰＣ泥棒・武器を拾う
		new TSTSERITEM
		{
			acttype = Battle2ST.ACT_TYPE.ACT_TYPE_0028,
			name = "HOERU                       ",
			enemy_id = "          ",
			battle_action_id = "battle_action_id_6",
			action_id = "ACT_P_0006",
			encount_id = "        ",
			comment = "",
		},
	};

	public enum MONSTER_LEVEL
	{
		TEST_LEVEL,
		SERVER_SPECIFIED,
	}
	/// <summary>
	/// Not stored; it is worked out on every read from the USE_MONSTER_LVL debug flag. Toggling
	/// that flag switches S_SEL between the level buttons and the notice button.
	/// </summary>
	public static MONSTER_LEVEL m_monster_level_type
	{
		get { return MLDebugPrimary.USE_MONSTER_LVL.m_use ? MONSTER_LEVEL.TEST_LEVEL : MONSTER_LEVEL.SERVER_SPECIFIED; }
	}
	/// <summary>
	/// Starts at 1, inside the 1..99 range that the setter enforces.
	/// </summary>
	private static int __monster_level = 1;
	public static int m_monster_level
	{
		get
		{
			return __monster_level;
		}
		set
		{
			// Clamping keeps every button step in range. For example, "<" at level 1 gives 0,
			// which becomes 1, and ">" at 99 gives 100, which becomes 99.
			__monster_level = Mathf.Clamp(value , 1 , 99);
		}
	}


	/// <summary>
	/// Set to 1 by TEST START and by the ACTION_TYPES view; nothing here sets it back to 0.
	/// </summary>
	public static int m_MaxMinRandomMonsterNum = 0;

	/// <summary>
	/// Incremented each time the shutter closes for a battle. S_UPDATE_LOCALCHARADATA resets local
	/// character data only while this is 0, so values edited before the first launch survive later
	/// visits.
	/// </summary>
	public static int m_dbgSelCount = 0;


	public static bool m_dbg_notUse_touchCollider_forCamera = false;

	public enum FORCE_SUPRISEATTACK
	{
		RANDOM,
		PLAYER,
		ENEMY,
		NEVER,
	}
	/// <summary>
	/// Defaults to RANDOM; the only code here that changes it is the ACTION_TYPES view, which
	/// forces ENEMY.
	/// </summary>
	public static FORCE_SUPRISEATTACK m_forceSuppriseAttack = FORCE_SUPRISEATTACK.RANDOM;

	public static bool m_bDbgMonsterAnimalInput = false;
	/// <summary>
	/// Holds the chosen TSTSERITEM while the ACTION_TYPES view is used. Every other view sets it to
	/// null on each GUI pass.
	/// </summary>
	public static TSTSERITEM m_dbgSenario = null;
	/// <summary>
	/// Both odds start at 50; TEST START sets both to 0 before launching.
	/// </summary>
	public static int m_dbg_playerOdds = 50;
	public static int m_dbg_enemyOdds = 50;

	public enum CAMERAFRONTBACK
	{
		RANDOM	,
		FRONT	,
		BACK	,
	}
	/// <summary>
	/// Cycled through RANDOM, FRONT and BACK by the Player Attack Camera button.
	/// </summary>
	public static CAMERAFRONTBACK m_dbgAttackCameraFrontOrBack = CAMERAFRONTBACK.RANDOM;


	SimpleStateMachineWaitCnt m_sm;
	/// <summary>
	/// The delegate the current state wants drawn. Replacing it switches the whole screen on the
	/// next OnGUI pass.
	/// </summary>
	Action m_guiFunc = null;

	/// <summary>
	/// 初期化。
	/// </summary>
	protected override void _start()
	{
		m_sm = new SimpleStateMachineWaitCnt();
		// Entry state: open the shutter and wait for the dungeon database before showing any menu.
		m_sm.Goto(S_WAIT_FOR_GETDB_FROMSERVER);
	}


	/// <summary>
	/// 更新。
	/// </summary>
	protected override void _update( float t )
	{
		// Only advances the state machine. All drawing happens in OnGUI through whatever m_guiFunc
		// the active state installed.
		m_sm.Update();
	}

	void OnGUI()
	{
		if(m_skin != null)
		{
			GUI.skin = m_skin;
		}


		// Null until the first state installs its drawer, so OnGUI draws nothing before that.
		if(m_guiFunc != null)
		{
			m_guiFunc();
		}
	}

	//------------------------------------
	void	S_WAIT_FOR_GETDB_FROMSERVER(bool bFirst)
	{
		// The bFirst branch sets up the screen once. Later calls poll DungeonDB.isReady and move
		// on once it is true.
		if(bFirst)
		{
			Battle2Shutter.OPEN();
			Rect r = RectUtil.GetCenterRectOnScreen(100f , 100f);

			m_guiFunc = () =>
			{
					// Used only as a centred 100x100 status label; its click result is ignored.
					GUI.Button(r , "Receiving data");
			};
		}
		else
		{
			if(DungeonDB.isReady == true)
			{
				m_sm.Goto(S_CHECK_NEW_OR_OLD);
			}
		}
	}
	//------------------------------------
	void	S_CHECK_NEW_OR_OLD(bool bFirst)
	{
		if(bFirst)
		{
			// The 400x300 menu rectangle is computed once on entry and captured by the lambda, so
			// later screen-size changes are not reflected.
			Rect r = RectUtil.GetCenterRectOnScreen ( 400f , 300f );

			m_guiFunc= () =>
				{
					GUILayout.BeginArea(r);

					{
						if( GUILayout.Button( "New Battle" , GUILayout.Height(50f) ) )
						{
							m_sm.Goto(S_UPDATE_LOCALCHARADATA);
						}
						if( GUILayout.Button( "Back" , GUILayout.Height(40f) ) )
						{
							MLSceneManager.ChangeScene("DebugMenuScene");
						}
					}

					GUILayout.EndArea();
				};
		}
	}

	/// <summary>
	/// Pass-through state that runs only its bFirst branch and then goes straight to S_SEL.
	/// </summary>
	void	S_UPDATE_LOCALCHARADATA(bool bFirst)
	{
		if(bFirst)
		{
			// Resets only before the first battle launch, so changes made in the value editors are
			// not wiped when the scene is re-entered.
			if(m_dbgSelCount == 0)
			{
				MLLocalCharaData.Reset();
			}
			m_sm.Goto(S_SEL);
		}
	}



	/// <summary>
	/// Scroll positions are fields rather than lambda locals so that scrolling persists across
	/// OnGUI passes.
	/// </summary>
	Vector2 m_pos = Vector2.zero;
	Vector2 m_pos2 = Vector2.zero;
	TESTSENARIO m_testsenario = TESTSENARIO.ALL;
	/// <summary>
	/// Builds the layout rectangles and the id-to-description dictionary once on entry. The GUI
	/// lambda captures them and redraws from them every pass.
	/// </summary>
	void	S_SEL(bool bFirst)
	{
		if(bFirst)
		{
			string[] ids = Battle2DB.m_all_encount_ids;

			// Fixed pixel bands: Back in the top-right 100x100, the start row at y 100-150,
			// options at 150-250, and the encounter list from 250 down to 50 pixels above the
			// bottom edge.
			Rect rBack		= new Rect( (float)(Screen.width-100),0f , 100f , 100f);
			Rect rStart		= new Rect( 0f ,	100f ,(float)Screen.width , 50f );
			Rect rOptions	= new Rect( 0f ,	150f ,(float)Screen.width , 100f );
			Rect rEncout	= new Rect( 0f ,	250f ,(float)Screen.width , (float)Screen.height-300 );

			// ＤＢ取得
			Dictionary<string , string> ectstrings = new Dictionary<string,string>();
			if(ids != null)
			{
				foreach(string s in ids)
				{
					// GetEncountInfo reads the current Battle2Info.m_encount_id, so each id is
					// assigned before its description is fetched. A repeated id in the array would
					// make Dictionary.Add throw an ArgumentException.
					Battle2Info.m_encount_id = s;
					ectstrings.Add(s , Battle2DB.GetEncountInfo() );
				}
			}
			// Cleared after the loop so that no encounter is preselected and both start buttons
			// stay inert until one is picked.
			Battle2Info.m_encount_id = null;

			// ＧＵＩ
			m_guiFunc= () =>
				{

					if( GUI.Button( rBack , "Back" ) )
					{
						MLSceneManager.ChangeScene("DebugMenuScene");
					}

					// とりあえずスタート
					GUILayout.BeginArea(rStart);
					{
						GUILayout.BeginHorizontal();
						// The label is rebuilt every pass from the current selection, so it shows
						// the description of whichever encounter was last clicked.
						if(GUILayout.Button( " START : " + Battle2Info.m_encount_id + "\n" + Battle2DB.GetEncountInfo()
							, GUILayout.Height(50f) ))
						{
							if(Battle2Info.m_encount_id != null)
							{
								m_sm.Goto(S_CLOSE_SHUTTER);
							}
						}
						// TEST START forces the debug GUI on, a monster count of 1, enemy action
						// input on and both odds to 0, and only then starts the same shutter close
						// as START.
						if( GUILayout.Button("TEST\nSTART" , GUILayout.Height(50f) , GUILayout.Width(200) ) )
						{
							if(Battle2Info.m_encount_id != null)
							{
								MLDebugPrimary.USE_DEBUG_GUI.m_use = true;
								m_MaxMinRandomMonsterNum = 1;
								m_bDbgMonsterAnimalInput = true;
								m_dbg_playerOdds = 0;
								m_dbg_enemyOdds = 0;
								m_sm.Goto(S_CLOSE_SHUTTER);

							}
						}
						GUILayout.EndHorizontal();
					}
					GUILayout.EndArea();


					// オプションなど
					GUILayout.BeginArea(rOptions);
					{
						m_pos = GUILayout.BeginScrollView(m_pos);
							GUILayout.BeginHorizontal();

							if (GUILayout.Button("Init Value Setting", GUILayout.Height(50f)))
							{
								m_sm.Goto(S_SET_INITIAL);
							}

							GUILayout.EndHorizontal();

							// While the tutorial flag is on, the scenario button only displays
							// TUTORIAL and clicking it changes nothing.
							if (MLDebugPrimary.USE_TUTORIAL.m_use == true)
							{
								m_testsenario = TESTSENARIO.TUTORIAL;
								GUILayout.Button("Test Scenario" + m_testsenario.ToString(), GUILayout.Height(50f));
							}
							else
							{
								if (m_testsenario == TESTSENARIO.TUTORIAL)
								{
									// With the flag off, a cycle that lands on TUTORIAL is stepped
									// again on the next pass. For example, pressing the button at
									// ACTION_TYPES reaches TUTORIAL, and this line then moves it
									// on.
									m_testsenario = EnumUtil.GetNextCyclic<TESTSENARIO>(m_testsenario);
								}
								if (GUILayout.Button("Test Scenario " + m_testsenario.ToString(), GUILayout.Height(50f)))
								{
									m_testsenario = EnumUtil.GetNextCyclic<TESTSENARIO>(m_testsenario);
								}
							}

							if( GUILayout.Button(string.Format("Debug GUI:{0}" , MLDebugPrimary.USE_DEBUG_GUI.m_use ? "ON" : "Off") , GUILayout.Height(50f) ) )
							{
								MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
							}


							GUILayout.BeginHorizontal();
							// Pressing this writes the string "change" into
							// DungeonSetup2.dbg_room; the label shows whatever value that field
							// holds.
							if( GUILayout.Button("Room:" + DungeonSetup2.dbg_room, GUILayout.Height(50f), GUILayout.Width(200) ) )
							{
								DungeonSetup2.dbg_room = "change";
							}
							if( GUILayout.Button("Weather:" , GUILayout.Height(50f) ) )
							{
							}
							GUILayout.EndHorizontal();


							GUILayout.BeginHorizontal();
							if( GUILayout.Button("Enemy Action Input\n" + (!m_bDbgMonsterAnimalInput ? "Off" : "ON"), GUILayout.Height(50f)))
							{
								m_bDbgMonsterAnimalInput =! m_bDbgMonsterAnimalInput;
							}
							GUILayout.EndHorizontal();

							GUILayout.BeginHorizontal();
							// RepeatButton reports true on every pass while held, so "<<" and ">>"
							// step continuously while "<" and ">" step once per click. All four
							// are bounded by the setter's clamp.
							if (m_monster_level_type == MONSTER_LEVEL.TEST_LEVEL)
							{
								if( GUILayout.Button( "1" , GUILayout.Height(50f) ) )
								{
									m_monster_level = 1;
								}
								if( GUILayout.RepeatButton( "<<" , GUILayout.Height(50f) ) )
								{
									m_monster_level -- ;
								}
								if( GUILayout.Button( "<" , GUILayout.Height(50f) ) )
								{
									m_monster_level -- ;
								}
								GUILayout.Label("Enemy Level：" + m_monster_level.ToString() , GUILayout.Height(50f) );
								if( GUILayout.Button( ">" , GUILayout.Height(50f) ) )
								{
									m_monster_level ++ ;
								}
								if( GUILayout.RepeatButton( ">>" , GUILayout.Height(50f) ) )
								{
									m_monster_level ++ ;
								}
							}
							else
							{
								GUILayout.Button( "環境にてCustom monster LevelをＯＮにするとモンスターレベル変更ができます"  );
							}
							GUILayout.EndHorizontal();


							// カメラアタック
							GUILayout.BeginHorizontal();
							if( GUILayout.Button("Player Attack Camera" + m_dbgAttackCameraFrontOrBack.ToString() , GUILayout.Height(50f) ) )
							{
								m_dbgAttackCameraFrontOrBack = EnumUtil.GetNextCyclic<CAMERAFRONTBACK>(m_dbgAttackCameraFrontOrBack);
							}
							GUILayout.EndHorizontal();

							GUILayout.BeginHorizontal();
							if(MLDebugPrimary.USE_TUTORIAL.m_use == true)
							{
								GUILayout.Button( "Tutorial ON" , GUILayout.Height(50f) );
							}
							string str = ((MLDebugPrimary.USE_TUTORIAL.m_use == false) ? "Make Tutorial On" : "Make Tutorial Off");
							// Flips the tutorial flag and calls Application.Quit, so the new
							// setting is used only after the application is started again.
							if(GUILayout.Button( str + "(Reboot after )" , GUILayout.Height(50f) ) )
							{
								MLDebugPrimary.USE_TUTORIAL.m_use = !MLDebugPrimary.USE_TUTORIAL.m_use;
								Application.Quit();
							}
							GUILayout.EndHorizontal();
							// Toggles m_dbg_notUse_touchCollider_forCamera; the label reads する
							// when it is true and しない when it is false.
							if( GUILayout.Button( "カメラ動作時touch_colliderを無視\n" + (m_dbg_notUse_touchCollider_forCamera ? "する" : "しない"), GUILayout.Height(100f) ) )
							{
								m_dbg_notUse_touchCollider_forCamera = !m_dbg_notUse_touchCollider_forCamera;
							}

						GUILayout.EndScrollView();
						
					}
					GUILayout.EndArea();

					// エンカウントデータ
					GUILayout.BeginArea(rEncout);
					{
						m_pos2 = GUILayout.BeginScrollView(m_pos2);

							// The chosen branch runs on every OnGUI pass, so any assignments it
							// makes are repeated each frame while that view is shown.
							if(m_testsenario == TESTSENARIO.ALL)
							{
								m_dbgSenario = null;
								if(ids != null)
								{
									foreach(string s in ids)
									{
										if( GUILayout.Button( s + "\n" + ectstrings[s] , GUILayout.Height(60f) ) )
										{
											Battle2Info.m_encount_id = s;
										}
									}
								}

							}
							else
							if(m_testsenario == TESTSENARIO.ZAKO)
							{
								m_dbgSenario = null;
								if(ids != null)
								{
									foreach(string s in ids)
									{
										// ZAKO hides every encounter whose description contains
										// "WANTED", and BOSS shows only those. The match is
										// ordinal and case-sensitive.
										if(ectstrings[s].Contains("WANTED"))
										{
											continue;
										}

										if( GUILayout.Button( s + "\n" + ectstrings[s] , GUILayout.Height(60f) ) )
										{
											Battle2Info.m_encount_id = s;
										}
									}
								}

							}
							else
							if(m_testsenario == TESTSENARIO.BOSS)
							{
								m_dbgSenario = null;
								if(ids != null)
								{
									foreach(string s in ids)
									{
										if(!ectstrings[s].Contains("WANTED"))
										{
											continue;
										}

										if( GUILayout.Button( s + "\n" + ectstrings[s] , GUILayout.Height(60f) ) )
										{
											Battle2Info.m_encount_id = s;
										}
									}
								}

							}
							else
							if(m_testsenario == TESTSENARIO.ACTION_TYPES)
							{
								// These forced settings are reapplied on every pass while the view
								// is open. They stay in effect after switching to another view,
								// because nothing here restores them.
								m_bDbgMonsterAnimalInput = true;
								m_forceSuppriseAttack = FORCE_SUPRISEATTACK.ENEMY;
								m_MaxMinRandomMonsterNum = 1;
								foreach(var sce in TESTSENARIO_CHECK_1)
								{
									// Trimming turns the space-only placeholder ids into empty
									// strings so those rows are skipped. The trimmed id is also
									// the one stored as the selection.
									string enc_id = sce.encount_id.Trim();
									if(string.IsNullOrEmpty(enc_id))
									{
										continue;
									}

									if( GUILayout.Button( sce.acttype.ToString() +":"+ enc_id + "\n" + sce.name , GUILayout.Height(60f) ) )
									{
										m_dbgSenario = sce;
										Battle2Info.m_encount_id = enc_id;
									}
								}
							}
							else
							if(m_testsenario == TESTSENARIO.TUTORIAL)
							{
								m_dbgSenario = null;
								if(ids != null)
								{
									foreach(string id in ids)
									{
										// Only these two ids pass the filter, so the else branch
										// below always means ECT_0191. The TP_END starting value
										// is always overwritten before use.
										if(id != "ECT_0190" && id != "ECT_0191")
										{
											continue;
										}
										if( GUILayout.Button( id + "\n" + ectstrings[id] , GUILayout.Height(60f) ) )
										{
											Battle2Info.m_encount_id = id;
											MLConstantEnum.Tutorial tu = MLConstantEnum.Tutorial.TP_END;
											if (id == "ECT_0190")
											{
												tu = MLConstantEnum.Tutorial.TP_TQ3_DUNGEON;
											}
											else
											{
												tu = MLConstantEnum.Tutorial.TP_TQ3_DUNGEON2;
											}
											TQ_MainControl.ResetFlags();

											// Clicking either tutorial encounter also resets
											// TQ_MainControl flags and reinitialises the tutorial
											// manager for the matching stage before any start
											// button is pressed.
											MLTutorialManager.Initialize(true , tu);
										}
									}
								}

							}

						GUILayout.EndScrollView();
					}					
					GUILayout.EndArea();
				};
		}
	}
	/// <summary>
	/// Installs a wrapper that draws a Back button and a scroll area around m_intputValueGuiFunc.
	/// It then moves at once to S_INPUTVALUE, which fills that inner delegate; the character editor
	/// later swaps the inner delegate without touching the wrapper.
	/// </summary>
	void	S_SET_INITIAL(bool bFirst)
	{
		Rect r = new Rect((float)(Screen.width - 100),0f,100f,100f);

		if (bFirst)
		{
			m_guiFunc = () =>
			{
				_inputvalueGui();
			};
			m_sm.Goto(S_INPUTVALUE);	
		}
	}

	private Action m_mainGUIFunc;
	void	S_INPUTVALUE(bool bFirst)
	{
		if (bFirst)
		{
			GUILayoutOption gh = GUILayout.Height(50f);

			m_intputValueGuiFunc = () =>
			{
				// All Reset calls MLLocalCharaData.Update, and the list below is redrawn from
				// m_data on the next pass.
				if(GUILayout.Button("All Reset" , gh))
				{
					MLLocalCharaData.Update();
				}

				GUILayout.Space(50f);

				if (MLLocalCharaData.m_data != null)
				{
					// Each entry becomes a button. Picking one stores the entry in m_dstData
					// before entering the editor state, which reads it.
					foreach (MLLocalCharaData.CHARADATA data in MLLocalCharaData.m_data)
					{
						string str = data.memberType.ToString() + "\n" + data.ToString();
						if (GUILayout.Button(str, gh))
						{
							m_dstData = data;
							m_sm.Goto(S_INPUTVALUE_CHARA);
						}
					}
				}

				GUILayout.Space(50f);
			};
		}
	}
	Vector2 m_inputvaluePos;
	Action m_intputValueGuiFunc;
	/// <summary>
	/// Set by S_INPUTVALUE before S_INPUTVALUE_CHARA is entered; the editor lambda dereferences it
	/// without a null check.
	/// </summary>
	MLLocalCharaData.CHARADATA m_dstData;

	void	S_INPUTVALUE_CHARA(bool bFirst)
	{
		GUILayoutOption gh = GUILayout.Height(50f);
		GUILayoutOption gw = GUILayout.Width(50f);
		int c = 0;
		// c works as an in/out register: the caller loads a value into c, BUTTON_UD adjusts and
		// clamps it, and the caller reads it back. For example, HP 30 of 50 with ">" becomes 31,
		// and at 50 ">" gives 51, which clamps to 50.
		Action<string,int,int> BUTTON_UD = (string name , int min , int max) =>
		{
			GUILayout.BeginHorizontal();
			{
				GUILayout.Button( string.Format("{0}({1}):{2}-{3}" , name , c , min , max) , gh );
				if(GUILayout.RepeatButton("<<" , gw,gh ) )
				{
					c--;
				}
				if(GUILayout.Button("<" , gw,gh ) )
				{
					c--;
				}
				if(GUILayout.Button(">" , gw,gh ) )
				{
					c++;
				}
				if(GUILayout.RepeatButton(">>" , gw ,gh ) )
				{
					c++;
				}
				// The clamp also pulls a starting value that is already out of range back inside.
				// For example, a skill count of 12 with max 10 is written back as 10 on the next
				// pass.
				c = Mathf.Clamp( c , min , max );
			}
			GUILayout.EndHorizontal();
		};

		bool bt = false;
		bool bc = false;
		// bt carries the flag in and out, and bc reports whether this pass had a click. The caller
		// writes back only the flag that was actually toggled.
		Action<string> BUTTON_ABN = (string name) =>
		{
			bc = false;
			if(GUILayout.Button( string.Format("{0}:{1}" , name , bt ? "ON" : "OFF" ) , gh ) )
			{
				bc = true;
				bt = !bt;
			}
		};


		if (bFirst)
		{
			m_intputValueGuiFunc = () =>
			{
				MLLocalCharaData.CHARADATA data = m_dstData;

				GUILayout.Label("" + data.memberType.ToString() + " : " + data.name , gh);
				if(GUILayout.Button("Back" , gh))
				{
					m_sm.Goto(S_INPUTVALUE);
				}

				// Each field is loaded into c, edited, and stored back, so HP and SP are written
				// to the shared record on every pass even when unchanged.
				c = data.hp;
				BUTTON_UD("HP",0 , data.hp_max);
				data.hp = c;

				c = data.sp;
				BUTTON_UD("SP" ,0, data.sp_max);
				data.sp = c;

				GUILayout.Label("--------  ※LP/LP_TANKはＤＢ側で変更して下さい。-------" );

				// ABNSTATE converts between the stored continuous-status value and individual
				// Poison, Acid and Paralysis flags. It is loaded from the record, toggled, then
				// read back through StatusContinuous.
				Battle2AI.ABNSTATE abn = new Battle2AI.ABNSTATE();
				abn.Clear();
				abn.StatusContinuous = data.chara_status_continuous;
				GUILayout.Label("== Chara == " , gh);
				GUILayout.Label("Cont. Abnormal\n" + abn.ToString(),gh);
				bt = abn.Poison;
				BUTTON_ABN("POISON");
				if (bc)
				{
					abn.Poison = bt;
				}

				bt = abn.Acid;
				BUTTON_ABN("ACID");
				if (bc)
				{
					abn.Acid = bt;
				}
				bt = abn.Paralysis;
				BUTTON_ABN("PARALAYSIS");
				if (bc)
				{
					abn.Paralysis = bt;
				}
				data.chara_status_continuous = abn.StatusContinuous;


				// The same ABNSTATE instance is cleared and reloaded for the tank status, so no
				// flag from the character section carries over.
				abn.Clear();
				abn.StatusContinuous = data.tank_status_continuous;
				NR_parts_user_tank tauk_data = Global.param.user.GetUserTankData(data.user_tank_id , true);
				// A missing tank record shows a blank name instead of failing.
				string str_tank_name = tauk_data == null ? "" : tauk_data.name;
				GUILayout.Label( string.Format("== TANK {0} == " , str_tank_name),gh);
				if (GUILayout.Button(!data.bRideTank ? "Not Ride" : "Ride", gh))
				{
					data.bRideTank = !data.bRideTank;
				}
				GUILayout.Label("Cont. Abnormal\n" + abn.StatusContinuous.ToString(),gh);

				bt = abn.Poison;
				BUTTON_ABN("POISON");
				if (bc)
				{
					abn.Poison = bt;
				}

				bt = abn.Acid;
				BUTTON_ABN("ACID");
				if (bc)
				{
					abn.Acid = bt;
				}
				bt = abn.Paralysis;
				BUTTON_ABN("PARALAYSIS");
				if (bc)
				{
					abn.Paralysis = bt;
				}
				data.tank_status_continuous = abn.StatusContinuous;

				GUILayout.Space(30f);
				GUILayout.Label("== Skill ==");

				if(data.skillrest_list != null)
				{
					// Remaining uses for each skill are edited in the range 0..10. The loop breaks
					// right after writing, because changing the dictionary while enumerating its
					// Keys would throw InvalidOperationException, so at most one skill changes per
					// pass.
					foreach(long skill_id in data.skillrest_list.Keys)
					{
						string str = Battle2DB.Get_skill_name(skill_id);
						string str2 = Battle2DB.Get_skill_id(skill_id);
						int value = data.skillrest_list[skill_id];
						c = value;
						BUTTON_UD(str + "(" + str2 + ")" , 0,10);
						if(value != c)
						{
							data.skillrest_list[skill_id] = c;
							break;
						}
					}
				}
			};
		}

	}

	/// <summary>
	/// Outer frame for the value editors: Back returns to S_SEL, and the current inner editor is
	/// drawn in a scroll view that starts 150 pixels down.
	/// </summary>
	void		_inputvalueGui()
	{
		Rect rBack		= new Rect( (float)(Screen.width-200),100f , 100f , 50f);
		if (GUI.Button(rBack, "Back"))
		{
			m_sm.Goto(S_SEL);
		}

		if(m_intputValueGuiFunc != null)
		{
			Rect rInPutValue = new Rect(0f, 150f, (float)Screen.width, (float)Screen.height - 150);

			GUILayout.BeginArea(rInPutValue);
			m_inputvaluePos = GUILayout.BeginScrollView(m_inputvaluePos);
			m_intputValueGuiFunc();
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
	}



	//-----------------------------------
	void	S_CLOSE_SHUTTER(bool bFirst)
	{
		// On entry it counts the launch, closes the shutter and sets a wait count of 20. The later
		// branch sets normal start mode, deletes the battle, map and dungeon restore files,
		// requests Battle2Scene, and parks in S_END so the change is requested once.
		if(bFirst == true)
		{
			m_dbgSelCount ++;
			Battle2Shutter.CLOSE( Battle2Shutter.TYPE.BATTLE_FIN );
			m_sm.SetWantCnt( 20 );
		}
		else
		{
			Battle2Info.m_startMode = Battle2.STARTMODE.NORMAL;
			Battle2Restore.DeleteRestoreFile();
			MapRestore.DeleteRestoreFile();
			DungeonRestore.DeleteRestoreFile();
			{
				MLSceneManager.ChangeScene("Battle2Scene");
			}

			m_sm.Goto(S_END);
		}
	}


	//-----------------------------------
	void	S_CLOSE_SHUTTER_RESTORE(bool bFirst)
	{
		// Same sequence as S_CLOSE_SHUTTER, except it leaves the start mode and the restore files
		// untouched before loading Battle2Scene.
		if(bFirst == true)
		{
			m_dbgSelCount ++;
			Battle2Shutter.CLOSE( Battle2Shutter.TYPE.BATTLE_FIN );
			m_sm.SetWantCnt( 20 );
		}
		else
		{
			MLSceneManager.ChangeScene("Battle2Scene");
			m_sm.Goto(S_END);
		}
	}

	//-----------------------------------
	void	S_END(bool bFirst)
	{

	}

}
