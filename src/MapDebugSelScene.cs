/*
 * Debug scene that waits for DungeonDB, then shows an IMGUI menu. The menu starts the map scene
 * fresh or from restore data, toggles debug flags, cycles the tutorial test mode and writes a
 * hunter rank straight to the server's user table. Each state swaps m_guiFunc, the delegate that
 * OnGUI draws, so the screen always shows the current state's view. A rank update chains
 * S_HRUPATE, S_GETUSERDB and S_GETMASTERDB, each advancing from its request's callback, and then
 * returns to S_SELECT.
 */
using System;
using System.Text;
using UnityEngine;

public class MapDebugSelScene : MLSceneBase
{
	SimpleStateMachine m_sm;
	Action m_guiFunc;
	string m_hrString;

	public MapDebugSelScene()
		: base()
	{
	}

	// =============================================
	// Mono
	// =============================================
	protected override void _awake()
	{
		m_disableUniSWF = true;
	}

	protected override void _start()
	{
		m_sm = new SimpleStateMachine();
		m_guiFunc = null;
		m_sm.Goto(S_INIT);
	}

	protected override void _update( float i_DeltaTime )
	{
		m_sm.Update();
	}
	void OnGUI()
	{
		// The GUI matrix is reset for every OnGUI call, so the 960x640 scaling is applied here.
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / 960f, Screen.height / 640f), Vector2.zero);
		if (null != m_guiFunc)
		{
			m_guiFunc();
		}
	}

	// ================================
	// - SM -
	// ================================
	
	void S_INIT(bool bFirst)
	{
		// The entry tick does nothing. From the next tick on, the waiting panel is shown and
		// DungeonDB.isReady is polled every frame.
		if (bFirst == true)
		{
			return;
		}
		int w = 200;
		int h = 120;
		m_guiFunc = () =>
		{
			GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(w, h));
			GUILayout.Button("サーバー通信中・・・", GUILayout.Height(h));
			GUILayout.EndArea();
		};

		if (DungeonDB.isReady == true)
		{
			m_sm.Goto(S_SELECT);
		}
	}

	void S_SELECT(bool bFirst)
	{
		if (bFirst == true)
		{
			// Refreshes the local character data and seeds the rank field from the stored hr. The
			// menu itself is installed from the second tick on.
			MLLocalCharaData.Update();
			m_hrString = Global.param.user.user_param.hr.ToString();
			return;
		}

		m_guiFunc = () =>
		{
			int w = 300;
			int h = 600;
			GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(w, h));

			if (GUILayout.Button("マップ\n" + MapSetup4.m_dbgMapIdStr, GUILayout.Height(50)) == true)
			{
				// With tutorial debugging on, m_tutest selects the starting step. NONE or an
				// unlisted value keeps TP_END and skips tutorial initialization.
				if (MLDebugPrimary.USE_TUTORIAL.m_use)
				{
					MLConstantEnum.Tutorial tutestepid = MLConstantEnum.Tutorial.TP_END;

					switch (DungeonInfo.m_tutest)
					{
						default:
						case TUTORIALTEST.NONE:
							break;
						case TUTORIALTEST.TQ_1:
							tutestepid = MLConstantEnum.Tutorial.TP_TQ1_MAP;
							break;
						case TUTORIALTEST.TQ_2:
							tutestepid = MLConstantEnum.Tutorial.TP_TQ2_MAP;
							break;
						case TUTORIALTEST.TQ_3:
							tutestepid = MLConstantEnum.Tutorial.TP_TQ3_GO_MAP;
							break;
					}

					if (DungeonInfo.m_tutest != TUTORIALTEST.NONE)
					{
						TQ_MainControl.ResetFlags();
						MLTutorialManager.Initialize(true, tutestepid);
					}
				}

				// dump old
				if( DungeonInfo.m_ai!=null)
				{
					DungeonInfo.m_ai.Clear();
				}

				// A fresh start sets normal mode, resets the characters, derives m_charaOrTank
				// from the front character and deletes all three restore files before loading the
				// map.
				DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NORMAL;
				MLLocalCharaData.Reset();
				DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
				MapRestore.DeleteRestoreFile();
				DungeonRestore.DeleteRestoreFile();
				Battle2Restore.DeleteRestoreFile();
				MLSceneManager.ChangeScene("MapScene");
			}

			if( MLDebugBattle.Resume.m_use)
			{
				if( GUILayout.Button("新規マップ【復旧】\nプレイ前にメニュー[Test→復旧]で\nデータをセットして下さい！", GUILayout.Height(80)) == true)
				{
					// Resumes when a map restore file exists. Otherwise it falls back to the same
					// fresh start as the first button.
					if( MapRestore.ExistsFile()==true)
					{
						DungeonInfo.m_MapStartMode = Battle2.STARTMODE.RESUME;
						MapRestore.Load();
						MLSceneManager.ChangeScene("MapScene");
					}
					else
					{
						// クリアしといて下さい！
						MapRestore.DeleteRestoreFile();
						DungeonRestore.DeleteRestoreFile();
						Battle2Restore.DeleteRestoreFile();

						// dump old
						if (DungeonInfo.m_ai != null)
						{
							DungeonInfo.m_ai.Clear();
						}

						DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NORMAL;
						MLLocalCharaData.Reset();
						DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
						MLSceneManager.ChangeScene("MapScene");
					}
				}
			}

			if( GUILayout.Button(MLDebugDungeon.Encount.m_use==false?"エンカウント\n無効中":"エンカウント\n有効中", GUILayout.Height(50))==true)
			{
				MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
			}

			if( GUILayout.Button(string.Format("デバッグＧＵＩ:{0}", MLDebugPrimary.USE_DEBUG_GUI.m_use==false?"Off":"ON"), GUILayout.Height(50))==true)
			{
				MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
			}
			GUILayout.Space(10);
		
			GUILayout.BeginHorizontal();
			GUILayout.Label("ハンターランク", GUILayout.Width(100));
			// Edits the text only; the value is parsed when the DB update button is pressed.
			m_hrString = GUILayout.TextField( m_hrString, GUILayout.Width(40));
			if( GUILayout.Button("DB更新", GUILayout.Height(50))==true)
			{
				m_sm.Goto(S_HRUPATE);
			}
			GUILayout.EndHorizontal();

            if (MLDebugPrimary.USE_TUTORIAL.m_use)
			{
				if (GUILayout.Button(("チュートリアル:" + DungeonInfo.m_tutest.ToString()), GUILayout.Height(50)) == true)
				{
					// Moves m_tutest to the next enum value, cyclically.
					DungeonInfo.m_tutest = EnumUtil.GetNextCyclic<TUTORIALTEST>(DungeonInfo.m_tutest);
				}
			}
			
			string sRet = MLDebugPrimary.USE_TUTORIAL.m_use==false?"チュートリアルを有効化する":"チュートリアルを無効化する";
			if( GUILayout.Button(sRet+ "(再起動必須)", GUILayout.Height(50))==true)
			{
				MLDebugPrimary.USE_TUTORIAL.m_use = !MLDebugPrimary.USE_TUTORIAL.m_use;
				// The flag is flipped before quitting, as the button text asks for a restart.
				Application.Quit();
			}
			GUILayout.Space(30);
			if( GUILayout.Button("戻る", GUILayout.Height(50))==true)
			{
				MLSceneManager.ChangeScene("DebugMenuScene");
			}
			GUILayout.EndArea();
		};
	}

	void S_HRUPATE(bool bFirst)
	{
		if( bFirst==true)
		{
			int iRet;
			// Input that is not an integer returns to S_SELECT, whose entry tick resets the field
			// to the stored hr; for example, "abc" is replaced by the old rank.
			if (int.TryParse(m_hrString, out iRet) == false)
			{
				m_sm.Goto(S_SELECT);
				return;
			}

			string sql = string.Format("UPDATE `db_metal_user_1`.`tbl_user_param` SET `hr` = '{0}' WHERE `tbl_user_param`.`user_id` = {1};", iRet, Global.param.user.user_param.user_id.ToString());
			// The state waits until this callback moves it to S_GETUSERDB.
			NReqWRAP.debugapi_sql("user", sql, () =>
				{
					m_sm.Goto(S_GETUSERDB);
				});

			m_guiFunc = () =>
			{
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(300, 50));
				GUILayout.Button("[1]更新中", GUILayout.Width(300), GUILayout.Height(50));
				GUILayout.EndArea();
			};
		}
	}

	void S_GETUSERDB(bool bFirst)
	{
		if( bFirst==true)
		{
			string device_id = PlayerPrefs.GetString("device_id");
			// Logs in again with the saved device_id so the user data reflects the new rank.
			NReqWRAP.base_login(device_id, 0, string.Empty, () =>
				{
					m_sm.Goto(S_GETMASTERDB);
				});

			m_guiFunc = () =>
			{
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(300, 50));
				GUILayout.Button("[2]再取得中-user-", GUILayout.Width(300), GUILayout.Height(50));
				GUILayout.EndArea();
			};
		}
	}

	void S_GETMASTERDB(bool bFirst)
	{
		if( bFirst==true)
		{
			// Reloads master data. Returning to S_SELECT then reads the updated hr into the field.
			NReqWRAP.base_get_master_data(String.Empty, () =>
				{
					m_sm.Goto(S_SELECT);
				});

			m_guiFunc = () =>
			{
				GUILayout.BeginArea(RectUtil.GetCenterRectOnScreen(300, 50));
				GUILayout.Button("[3]再取得中-master-", GUILayout.Width(300), GUILayout.Height(50));
				GUILayout.EndArea();
			};
		}
	}
}
