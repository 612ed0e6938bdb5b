/*
 * Debug scene for starting a dungeon directly, chosen by room and number, by detail ID, or by
 * dungeon name. A SimpleStateMachine, updated every frame from _update, runs one state method at a
 * time. Each state does its setup on the call with bFirst set, and on later calls it replaces
 * m_guiFunc, which OnGUI invokes to draw Unity immediate-mode buttons. Button handlers inside
 * those closures switch state or write static DungeonInfo and debug flags, then load
 * DungeonPreScene. m_avalist, m_select and the scroll positions are shared by the two list states.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using STAGE_ID = SysDef.STAGE_ID;

public class DungeonDbgSelScene : MLSceneBase
{	
	/// <summary>
	/// m_guiFunc is the draw callback of the current state; it is null until S_INIT assigns one, so
	/// nothing is drawn before that.
	/// </summary>
	SimpleStateMachine m_sm;
	System.Action m_guiFunc;

	List<string> m_avalist;
	/// <summary>
	/// Index into m_avalist of the dungeon whose detail panel is shown. It starts at 0, so the
	/// first entry is preselected, and it keeps its value when moving between the two list states.
	/// </summary>
	int m_select;

	Vector2 m_scpos1;
	Vector2 m_scpos2;

	public DungeonDbgSelScene() {}

	protected sealed override void _awake()
	{
		this.m_disableUniSWF = true;

		// User tank and avatar data are loaded in _awake, before _start creates the state machine.
		TankDataUtil.Instance.LoadAllUserData();
		AvatarDataUtil.Instance.LoadAllUserData();
	}
	protected sealed override void _start()
	{
		m_sm = new SimpleStateMachine();
		m_guiFunc = null;

		m_sm.Goto( S_INIT );
	}
	protected sealed override void _update( float i_DeltaTime )
	{
		m_sm.Update();
	}

	void OnGUI()
	{
		// OnGUI can run more than once per frame, so a closure may draw and handle clicks several
		// times between state updates.
		if( m_guiFunc != null )
		{
			m_guiFunc();
		}
	}

	/// <summary>
	/// The first call does nothing; later calls show a waiting panel until DungeonDB reports ready,
	/// then move to the mode menu.
	/// </summary>
	void S_INIT( bool bFirst )
	{
		if( bFirst )
		{
			return;
		}

		int w = 200;
		int h = 120;
		m_guiFunc = ()=>
		{
			GUILayout.BeginArea( RectUtil.GetCenterRectOnScreen( w, h ));
			GUILayout.Button( "サーバ通信中・・・", GUILayout.Height(h) );
			GUILayout.EndArea();
		};

		if( DungeonDB.isReady )
		{ 
			m_sm.Goto( S_SELECT );
		}
	}
	void S_SELECT( bool bFirst )
	{
		if( bFirst )
		{
			// Refreshes local character data once on entering the menu.
			MLLocalCharaData.Update();
			return;
		}

		int w = 200;
		int h = 240;
		m_guiFunc = ()=>
		{
			GUILayout.BeginArea( RectUtil.GetCenterRectOnScreen( w, h ));
			if( GUILayout.Button( "部屋と番号を入力", GUILayout.Height(50) ) )
			{
				// Each mode button sets the debug-dungeon flag before switching state; the back
				// button clears it and leaves for DebugMenuScene.
				DungeonInfo.m_bDungeonDebungOn = true;
				m_sm.Goto( S_INPUT_ROOM_AND_NUMBER );
			}
			if( GUILayout.Button( "ダンジョンＩＤを選択", GUILayout.Height(50) ) )
			{
				DungeonInfo.m_bDungeonDebungOn = true;
				m_sm.Goto( S_SELECT_DUNGEON_DETAIL_ID );
			}
			if( GUILayout.Button( "ダンジョン名を選択", GUILayout.Height(50) ) )
			{
				DungeonInfo.m_bDungeonDebungOn = true;
				m_sm.Goto( S_SELECT_DUNGEON_NAME );
			}
			if( GUILayout.Button( "戻る", GUILayout.Height(50) ) )
			{
				DungeonInfo.m_bDungeonDebungOn = false;
				MLSceneManager.ChangeScene( "DebugMenuScene" );
			}
			GUILayout.EndArea();
		};
	}
	void S_INPUT_ROOM_AND_NUMBER( bool bFirst )
	{
		if( bFirst )
		{
			// Entering room-and-number mode turns the specified-room option on, and a dungeon type
			// of NONE or LANDSHIP is replaced with RM_Wld1 as the default.
			DungeonInfo.dbg_bUseSpecifiedRoom = true;

			if( DungeonInfo.m_dungeonType == SysDef.DungeonType.NONE || DungeonInfo.m_dungeonType == SysDef.DungeonType.LANDSHIP ) {
				DungeonInfo.dbg_SetDungeonType( SysDef.DungeonType.RM_Wld1 );
			}

			return;
		}

		int w = 200;
		int h = 500;
		m_guiFunc = ()=>
		{
			GUILayout.BeginArea( RectUtil.GetCenterRectOnScreen( w, h ) );
			// The start label shows the current room, stage append and room comment from
			// DungeonSetup2, reread on each OnGUI pass.
			if( GUILayout.Button( "ダンジョンスタート\n" + DungeonSetup2.dbg_room+ DungeonSetup2.dbg_StageAppend+ DungeonSetup2.dbg_room_comment, GUILayout.Height(50) ) )
			{

				// The detail ID is looked up from the room; this path does not delete restore
				// files, unlike the start in the detail-ID list.
				DungeonInfo.m_dungeon_detail_id = DungeonDB.Get_dungeon_id_by_room_id( DungeonSetup2.dbg_room);
				DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NORMAL;
				MLLocalCharaData.Reset();	// 所持データ初期化
				if (DungeonInfo.m_ai != null) {
					DungeonInfo.m_ai.Clear();	// AI 初期化
				}
				// Reset runs first, so bRideTank is read from the freshly reset front character;
				// riding a tank makes m_charaOrTank false.
				DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;	// わざわざ MLLocalCharaData.Update() ～呼ばなくていいようにしました

				MLSceneManager.ChangeScene( "DungeonPreScene" );
			}
			if( GUILayout.Button( "ルーム", GUILayout.Height(50) ) )
			{
				DungeonSetup2.dbg_room = "change";
			}
			if( GUILayout.Button( "部屋番号", GUILayout.Height(50) ) )
			{
				DungeonSetup2.dbg_StageAppend = "change";
			}
			// Each toggle flips a static debug flag; its label reflects the value read when the
			// button was drawn.
			if( GUILayout.Button( MLDebugDungeon.Encount.m_use ? "エンカウント\n有効中":"エンカウント\n無効中", GUILayout.Height(50) ) )
			{
				MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
			}
			if( GUILayout.Button( MLDebugDungeon.ShowAllTreasures.m_use ? "宝箱・埋蔵物\n全表示":"宝箱・埋蔵物\nDB設定", GUILayout.Height(50) ) )
			{
				MLDebugDungeon.ShowAllTreasures.m_use = !MLDebugDungeon.ShowAllTreasures.m_use;
			}
			if( GUILayout.Button( MLDebugDungeon.ShowAllMachines.m_use ? "自販機\n全表示":"自販機\nDB設定", GUILayout.Height(50) ) )
			{
				MLDebugDungeon.ShowAllMachines.m_use = !MLDebugDungeon.ShowAllMachines.m_use;
			}
			if( GUILayout.Button( "デバッグＧＵＩ:" + ( MLDebugPrimary.USE_DEBUG_GUI.m_use ? "ON" : "Off" ), GUILayout.Height(50) ) )
			{
				MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
			}
			GUILayout.Space(20);
			if( GUILayout.Button( "戻る", GUILayout.Height(50) ) )
			{
				m_sm.Goto( S_SELECT );
			}
			GUILayout.EndArea();
		};
	}
	void S_SELECT_DUNGEON_DETAIL_ID(bool bFirst)
	{
		if( bFirst )
		{
			// The list modes turn the specified-room option off and reset both scroll views to the
			// top.
			DungeonInfo.dbg_bUseSpecifiedRoom = false;
			m_scpos1 = Vector2.zero;
			m_scpos2 = Vector2.zero;
			return;
		}

		// The available ID list is fetched once for MP_0000 and kept in m_avalist, so the name
		// mode reuses the same list.
		if( m_avalist == null )
		{
			m_avalist = DungeonDB.Get_abailable_All_dungeon_detail_id(STAGE_ID.MP_0000.ToString());
		}

		m_guiFunc = ()=>
		{
			const int ITEM_SIZE = 100;
			// The column count comes from the screen width: at 1280 pixels this gives 12 buttons
			// per row.
			int COL = Screen.width / ITEM_SIZE;

			// The detail panel is drawn only while m_select indexes the list; an empty list shows
			// only the grid area.
			if( 0 <= m_select && m_select < m_avalist.Count )
			{
				// These DungeonDB queries run again on every OnGUI pass for the selected ID.
				string detail_id = m_avalist[m_select];
				string dungeon_name = DungeonDB.Get_dungeon_name_by_detail_id(detail_id);
				int rnd_index;
				string rnds = DungeonDB.Get_room_pattern_string( detail_id, out rnd_index );
				SysDef.DungeonType dungeon_type = DungeonDB.Get_DungeonType(detail_id);
				int treasure_num = DungeonDB.Get_treasure_num( detail_id );
				int deposit_num = DungeonDB.Get_deposit_num( detail_id );
				string[] machine_ids = DungeonDB.Get_machine_id_list( detail_id );
				int machine_num = ( machine_ids == null ) ? 0 : machine_ids.Length;
				var encounts = DungeonDB.Get_encount_id_list( detail_id );// エンカウント取得
				string enconutstr = string.Empty;
				int scwidth = 240;
				// Every ID is followed by a comma, so two IDs a and b give "a,b,".
				foreach( var encount in encounts )
				{// 文字列化
					enconutstr += encount + ",";
				}
				
				// scwidth is used as the height of the top detail panel, which starts 50 pixels
				// down.
				GUILayout.BeginArea( new Rect( 0, 50, Screen.width, scwidth ) );
				m_scpos1 = GUILayout.BeginScrollView( m_scpos1 );
				if( GUILayout.Button( "スタート : " + detail_id + "," + dungeon_name + "," + dungeon_type.ToString() + "," + rnd_index + " of [" + rnds + "],\n" + "encount_id_list [" + enconutstr + "]" , GUILayout.Height(50) ) )
				{
					DungeonInfo.m_dungeon_detail_id = detail_id;
					// The dungeon ID is the detail ID up to its first underscore, e.g. "D1_2"
					// gives "D1"; an ID without an underscore is used whole.
					DungeonInfo.m_dungeon_id = detail_id.Split( new char[1]{'_'} )[0];
					DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NORMAL;
					// The map, dungeon and battle restore files are deleted before starting,
					// keeping this start apart from the resume button below.
					MapRestore.DeleteRestoreFile();
					DungeonRestore.DeleteRestoreFile();
					Battle2Restore.DeleteRestoreFile();
					if (DungeonInfo.m_ai != null) {
						DungeonInfo.m_ai.Clear();	// AI 初期化
					}
					MLLocalCharaData.Reset();	// 所持データ初期化
					// Uses GetRideTank_and_check_sp after Reset, where the name-list start reads
					// bRideTank instead.
					DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();

					MLSceneManager.ChangeScene( "DungeonPreScene" );
				}

				// 復旧
				if( MLDebugBattle.Resume.m_use && GUILayout.Button("新規ダンジョン【復旧】プレイ前にメニュー[Test→復旧]で\nデータをセットして下さい！", GUILayout.Height(40)))
				{
					// The resume button is drawn only while the Resume debug flag is on. With a
					// dungeon restore file, the dungeon resumes, and if a map restore file also
					// exists the map resumes too, with both files loaded before the scene change.
					// Without a dungeon restore file it falls back to a fresh start, clearing all
					// restore files and setting the map start mode to normal.
					if (DungeonRestore.ExistsFile())
					{
						if (MapRestore.ExistsFile())
						{
							DungeonInfo.m_mainFrow_callFromMap = true;
							DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
							DungeonInfo.m_MapStartMode = Battle2.STARTMODE.RESUME;

							MapRestore.Load();
							DungeonRestore.Load();
							MLSceneManager.ChangeScene("DungeonPreScene");
						}
						else
						{
							DungeonInfo.m_mainFrow_callFromMap = true;
							DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
							DungeonRestore.Load();

							MLSceneManager.ChangeScene("DungeonPreScene");
						}
					}
					else
					{
						DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NORMAL;
						MapRestore.DeleteRestoreFile();
						DungeonRestore.DeleteRestoreFile();
						Battle2Restore.DeleteRestoreFile();
						if (DungeonInfo.m_ai != null)
						{
							DungeonInfo.m_ai.Clear();    // AI 初期化
						}
						MLLocalCharaData.Reset();    // 所持データ初期化
						DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
						MLSceneManager.ChangeScene("DungeonPreScene");
					}
				}
				GUILayout.BeginHorizontal ();
				if( GUILayout.Button( MLDebugDungeon.Encount.m_use ? "エンカウント\n有効中":"エンカウント\n無効中", GUILayout.Height(50) ) )
				{
					MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
				}
				if( GUILayout.Button( DungeonInfo.dbg_useTempModel ? "仮モデル使用":"本番モデル使用", GUILayout.Height(50) ) )
				{
					DungeonInfo.dbg_useTempModel = !DungeonInfo.dbg_useTempModel;
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal ();
				if( GUILayout.Button( MLDebugDungeon.ShowAllTreasures.m_use ? "宝箱・埋蔵物\n全表示":"宝箱・埋蔵物\nDB設定:"+treasure_num+","+deposit_num, GUILayout.Height(50) ) )
				{
					MLDebugDungeon.ShowAllTreasures.m_use = !MLDebugDungeon.ShowAllTreasures.m_use;
				}
				if( GUILayout.Button( MLDebugDungeon.ShowAllMachines.m_use ? "自販機\n全表示":"自販機\nDB設定:"+machine_num, GUILayout.Height(50) ) )
				{
					MLDebugDungeon.ShowAllMachines.m_use = !MLDebugDungeon.ShowAllMachines.m_use;
				}
				GUILayout.EndHorizontal();
				if( GUILayout.Button( "デバッグＧＵＩ:" + ( MLDebugPrimary.USE_DEBUG_GUI.m_use ? "ON" : "Off" ), GUILayout.Height(50) ) )
				{
					MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
				}
				if( GUILayout.Button( "戻る", GUILayout.Height(50) ) )
				{
					m_sm.Goto( S_SELECT );
				}
				GUILayout.EndScrollView();
				GUILayout.EndArea();
			}

			GUILayout.BeginArea( new Rect( 0, 260, Screen.width, Screen.height - 260 ) );
			m_scpos2 = GUILayout.BeginScrollView( m_scpos2 ,GUILayout.Width(Screen.width) , GUILayout.Height( Screen.height-260) );
			// Rows step by COL, and the inner loop breaks once idx passes the end; e.g. 30 IDs
			// with 12 columns give rows at 0, 12 and 24, the last holding 6 buttons.
			for( int i = 0; i < m_avalist.Count; i+= COL )
			{
				GUILayout.BeginHorizontal();
				for( int j = 0; j < COL; ++j )
				{
					int idx = i + j;
					if( idx >= m_avalist.Count )
					{
						break;
					}
					
					if( GUILayout.Button( m_avalist[idx] , GUILayout.Width(ITEM_SIZE), GUILayout.Height(50) ) )
					{
						// A click only selects; the detail panel for the new index appears on the
						// next OnGUI pass.
						m_select = idx;
					}
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		};
	}

	/// <summary>
	/// Same flow as the detail-ID mode, but the list shows one full-description row per ID and the
	/// top panel is 200 pixels tall.
	/// </summary>
	void S_SELECT_DUNGEON_NAME(bool bFirst)
	{
		if( bFirst )
		{
			DungeonInfo.dbg_bUseSpecifiedRoom = false;

			m_scpos1 = Vector2.zero;
			m_scpos2 = Vector2.zero;
			return;
		}

		if( m_avalist == null )
		{
			m_avalist = DungeonDB.Get_abailable_All_dungeon_detail_id(STAGE_ID.MP_0000.ToString());
		}

		m_guiFunc = ()=>
		{
			const int ITEM_SIZE = 100;
			int COL = Screen.width / ITEM_SIZE;
			
			if( 0 <= m_select && m_select < m_avalist.Count )
			{
				string detail_id = m_avalist[m_select];
				string dungeon_name = DungeonDB.Get_dungeon_name_by_detail_id(detail_id);
				int rnd_index;
				string rnds = DungeonDB.Get_room_pattern_string( detail_id, out rnd_index );
				SysDef.DungeonType dungeon_type = DungeonDB.Get_DungeonType(detail_id);
				int treasure_num = DungeonDB.Get_treasure_num( detail_id );
				int deposit_num = DungeonDB.Get_deposit_num( detail_id );
				string[] machine_ids = DungeonDB.Get_machine_id_list( detail_id );
				int machine_num = ( machine_ids == null ) ? 0 : machine_ids.Length;

				GUILayout.BeginArea( new Rect( 0, 50, Screen.width, 200 ) );
				m_scpos1 = GUILayout.BeginScrollView( m_scpos1 );
				if( GUILayout.Button( "スタート : " + detail_id + "," + dungeon_name + "," + dungeon_type.ToString() + "," + rnd_index + " of [" + rnds + "]" , GUILayout.Height(50) ) )
				{
					DungeonInfo.m_dungeon_detail_id = detail_id;
					DungeonInfo.m_dungeon_id = detail_id.Split( new char[1]{'_'} )[0];
					DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NORMAL;
					// This start does not delete restore files; Reset again comes before the front
					// character is read.
					MLLocalCharaData.Reset();	// 所持データ初期化
					if (DungeonInfo.m_ai != null) {
						DungeonInfo.m_ai.Clear();	// AI 初期化
					}
					DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.bRideTank;	// わざわざ MLLocalCharaData.Update() ～呼ばなくていいようにしました

					MLSceneManager.ChangeScene( "DungeonPreScene" );
				}

				// 復旧
				if( MLDebugBattle.Resume.m_use && GUILayout.Button("新規ダンジョン【復旧】プレイ前にメニュー[Test→復旧]で\nデータをセットして下さい！", GUILayout.Height(40)) )
				{
					// In this mode resume only sets the dungeon start mode to RESUME; no restore
					// file is checked or loaded here.
					DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
					MLSceneManager.ChangeScene( "DungeonPreScene" );
				}
				GUILayout.BeginHorizontal ();
				if( GUILayout.Button( MLDebugDungeon.Encount.m_use ? "エンカウント\n有効中":"エンカウント\n無効中", GUILayout.Height(50) ) )
				{
					MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
				}
				if( GUILayout.Button( DungeonInfo.dbg_useTempModel ? "仮モデル使用":"本番モデル使用", GUILayout.Height(50) ) )
				{
					DungeonInfo.dbg_useTempModel = !DungeonInfo.dbg_useTempModel;
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal ();
				if( GUILayout.Button( MLDebugDungeon.ShowAllTreasures.m_use ? "宝箱・埋蔵物\n全表示":"宝箱・埋蔵物\nDB設定:"+treasure_num+","+deposit_num, GUILayout.Height(50) ) )
				{
					MLDebugDungeon.ShowAllTreasures.m_use = !MLDebugDungeon.ShowAllTreasures.m_use;
				}
				if( GUILayout.Button( MLDebugDungeon.ShowAllMachines.m_use ? "自販機\n全表示":"自販機\nDB設定:"+machine_num, GUILayout.Height(50) ) )
				{
					MLDebugDungeon.ShowAllMachines.m_use = !MLDebugDungeon.ShowAllMachines.m_use;
				}
				GUILayout.EndHorizontal();
				if( GUILayout.Button( "デバッグＧＵＩ:" + ( MLDebugPrimary.USE_DEBUG_GUI.m_use ? "ON" : "Off" ), GUILayout.Height(50) ) )
				{
					MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
				}
				if( GUILayout.Button( "戻る", GUILayout.Height(50) ) )
				{
					m_sm.Goto( S_SELECT );
				}
				GUILayout.EndScrollView();
				GUILayout.EndArea();
			}

			GUILayout.BeginArea( new Rect( 0, 260, Screen.width, Screen.height - 260 ) );
			m_scpos2 = GUILayout.BeginScrollView( m_scpos2 ,GUILayout.Width(Screen.width) , GUILayout.Height( Screen.height-260) );
			// One full-description button per row, one row for every entry in the list.
			for( int i = 0; i < m_avalist.Count; ++i )
			{
				GUILayout.BeginHorizontal();
				int idx = i;
				string detail_id = m_avalist[idx];
				// Name, room pattern and type are queried for every entry on every OnGUI pass; the
				// out value, named dummy, is shown in the label as the room pattern index.
				string dungeon_name = DungeonDB.Get_dungeon_name_by_detail_id(detail_id);
				int dummy;
				string rnds = DungeonDB.Get_room_pattern_string( detail_id, out dummy );
				SysDef.DungeonType dungeon_type = DungeonDB.Get_DungeonType(detail_id);
				
				if( GUILayout.Button( detail_id + "," + dungeon_name + "," + dungeon_type.ToString() + "," + dummy + " of [" + rnds + "]" , GUILayout.Height(50) ) )
				{
					m_select = idx;
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		};
	}
}
