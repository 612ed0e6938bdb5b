/*
 * Debug launcher scene. A state machine waits for Boot.mst_bParamInitialize, and until then OnGUI
 * shows a single cancellable wait button. After that it draws a grid of buttons, each changing to
 * a test or tool scene. The grid has three columns sized from the screen. Above it sit a top-right
 * button chosen by TGSManager.IsTGS and a small scrolling column of viewer shortcuts loaded with
 * Application.LoadLevel. m_bShowMenu switches between the two views, and the team-registration
 * button clears it until its request answers. Restore files are checked once at start, and the
 * result is shown on the Title button.
 */
using System;
using UnityEngine;

public class DebugMenuScene : MLSceneBase 
{
	public GUISkin m_skin;

	// メニューを表示するかどうか
	private bool m_bShowMenu;

	// 復旧ファイル
	private bool m_bExistRestoreFiles;

	// GUI
	private Vector2 m_pos;

	SimpleStateMachine m_sm = new SimpleStateMachine();

	// 待ち画面のメッセージ
	private	string	m_wait_message	= "Receiving...\nCANCEL";

	protected override void _awake()
	{
	}

	protected override void _start()
	{
		// Checked only here. Afterwards only the delete button changes the flag, so restore files
		// written later are not shown until the scene starts again.
		m_bExistRestoreFiles = MapRestore.ExistsFile() ||
							   DungeonRestore.ExistsFile() ||
							   Battle2Restore.ExistsFile() ;

		m_sm.Goto( S_WAIT );
	}

	protected override void _update(float i_DeltaTime)
	{
		m_sm.Update() ;
	}

	protected override void _destroy()
	{
	}

	protected override void _post_render()
	{
	}

	void S_WAIT( bool bFirst )
	{
		// Polled every update. Once parameters are initialized, the menu is shown and the machine
		// moves to the empty S_LOGIN_END, which ends the polling.
		if( Boot.mst_bParamInitialize )
		{
			m_sm.Goto( S_LOGIN_END );
			m_bShowMenu = true;
		}
	}

	void S_LOGIN_END( bool bFirst )
	{
	}

	// 待ち時間用のGUI
	void WaitGUI()
	{
		GUILayout.BeginArea( RectUtil.GetCenterRectOnScreen( 200, 150 ) );
		// Pressing the wait button forces the menu on and parks the machine in S_LOGIN_END, so
		// S_WAIT stops polling even if initialization has not finished.
		if( GUILayout.Button( m_wait_message , GUILayout.Height( 100 ) ) )
		{
			m_bShowMenu = true ;
			m_sm.Goto( S_LOGIN_END ) ;
		}
		GUILayout.EndArea() ;
	}

	void OnGUI()
	{
		GUI.skin = m_skin;

		// 起動が終わってない間はGUI表示しない
		if( !m_bShowMenu )
		{
			WaitGUI();
			return ;
		}

		// Margins are 4% of the width and 3% of the height, and the gap between buttons is 1.5% of
		// the width in both directions.
		float fMarginHorizontal = Screen.width * 0.04f;
		float fMarginVertical   = Screen.height * 0.03f;

		float x = fMarginHorizontal;
		float y = fMarginVertical;

		float fWidthRate	= 0.015f;

		float fSpaceW = Screen.width * fWidthRate;

		// Eight row bands of fHeight fit between the vertical margins after two gaps. The first
		// band is left for the corner buttons.
		float fHeight = (Screen.height - y*2f - fSpaceW * 2.0f ) / 8f;

		// At 1000x600 the margins are 40 and 18 and the gap is 15. So fHeight = (600-36-30)/8 =
		// 66.75 and fWidth = (1000-80-30)/3 ≈ 296.7. The columns start at 40, 351.7 and 663.3, and
		// the last one ends at 960.
		float fWidth  = (Screen.width - (fMarginHorizontal*2f + fSpaceW*2f)) / 3f;

		x = fMarginHorizontal; 
		// Skips one band, so the grid starts below the corner buttons drawn at y = 0.
		y += fHeight + fSpaceW;

		string strRestoreFileExists = string.Empty ;
		if( m_bExistRestoreFiles )
		{
			// Appends a two-line note to the Title button label only while restore files are known
			// to exist.
			strRestoreFileExists += "\nExists RestoreFile\n復旧ファイル有" ;
		}
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Title" + strRestoreFileExists ) )
		{
			MLSceneManager.ChangeScene("TitleScene");
			// Returning right after a scene change stops the remaining buttons from being drawn in
			// this OnGUI pass.
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Battle Test") )
		{
			MLSceneManager.ChangeScene("Battle2DbgSelScene");
		}

		x += fWidth + fSpaceW;
		if( GUI.Button(new Rect(x, y, fWidth, fHeight), "Menu Test") )
		{
			MLSceneManager.ChangeScene("MenuScene");
			return;
		}


		x = fMarginHorizontal; 
		y += fHeight + fSpaceW;
		
		if( GUI.Button(new Rect(x, y, fWidth, fHeight), "Register Team") )
		{
			// The menu is hidden while the starter-kit request is in flight, so OnGUI falls back
			// to the wait button. The response callback requests a login and shows the menu again
			// without waiting for the login answer.
			NReq_debugapi_starter_kit req = new NReq_debugapi_starter_kit() ;
			req.start
			(
				( NReq_debugapi_starter_kit.ResponseData res )=>
				{
					Global.param.RequestLogin( 0, ( NReq_base_login.ResponseData res_login ) => {} ) ;
					m_bShowMenu = true ;
				}
			);
			m_bShowMenu = false ;
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Alpha's Test") )
		{
			MLSceneManager.ChangeScene("AlphaTestScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Chara Create Test") )
		{
			MLSceneManager.ChangeScene("Atavar_Tank_Make", "DebugMenuScene") ;
			return;
		}


		x = fMarginHorizontal; 
		y += fHeight + fSpaceW;
		
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Beta Test") )
		{
			MLSceneManager.ChangeScene("BetaTestScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button(new Rect(x, y, fWidth, fHeight), "Dungeon Select") )
		{
			MLSceneManager.ChangeScene("DungeonDbgSelScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Del Restore Files\n復旧File削除" ) )
		{
			MLResumeControl.DeleteAllRestoreFiles() ;

			// The flag is cleared directly, not checked again, so the Title button drops its
			// restore note from the next frame.
			m_bExistRestoreFiles = false ;
			return;
		}


		x = fMarginHorizontal; 
		y += fHeight + fSpaceW;

		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Map Test") )
		{
			MLSceneManager.ChangeScene("MapDebugSelScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Gamma's Test") )
		{
			MLSceneManager.ChangeScene("GammaTestScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Battle BG Test") )
		{
			MLSceneManager.ChangeScene("BattleTestBGScene");
			return;
		}

		x = fMarginHorizontal; 
		y += fHeight + fSpaceW;

		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Tutorial Flag Set") )
		{
			MLSceneManager.ChangeScene("TutorialSetting");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Menu Test") )
		{
			MLSceneManager.ChangeScene("Menu");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Delta's Test") )
		{
			MLSceneManager.ChangeScene("Battle2DbgSelScene2");
			return;
		}

		x = fMarginHorizontal; 
		y += fHeight + fSpaceW;

		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "My Page") )
		{
			MLSceneManager.ChangeScene("MyPageScene");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "Vender Machine") )
		{
			MLSceneManager.ChangeScene("VenderTest");
			return;
		}

		x += fWidth + fSpaceW;
		if( GUI.Button( new Rect(x, y, fWidth, fHeight), "FLASH Test" ) )
		{
			MLSceneManager.ChangeScene( "FlashTestScene" ) ;
			return ;
		}

		// TGSメニューへ遷移
		if( TGSManager.IsTGS() == true )
		{
			// The corner button sits one column left of the scroll area: x = Screen.width -
			// 2*fWidth, at the top of the screen.
			if( GUI.Button(new Rect(Screen.width - 2*fWidth, 0, fWidth, fHeight), "TGS") )
			{
				MLSceneManager.ChangeScene("TGSMenuScene");
				return;
			}
		}
		// 検証用テストメニューへ遷移
		else
		{
			if( GUI.Button(new Rect(Screen.width - 2*fWidth, 0, fWidth, fHeight), "Tester Menu") )
			{
				MLSceneManager.ChangeScene("TestMenuScene");
				return;
			}
		}


		// A scroll area one column wide and one row band tall in the top-right corner. Its buttons
		// are half a band tall, so only about two are visible without scrolling.
		GUILayout.BeginArea( new Rect( Screen.width - fWidth,0, fWidth, fHeight) );
		m_pos = GUILayout.BeginScrollView(m_pos);
		
		GUILayoutOption HEIGHT = GUILayout.Height( fHeight / 2 );
		
		if( GUILayout.Button( "Environment" , HEIGHT) )
		{
			Application.LoadLevel( "DebugEnv" );
			return;
		}

		if( GUILayout.Button( "View Values" , HEIGHT) )
		{
			Application.LoadLevel( "ValViewer" );
			return;
		}

		if( GUILayout.Button( "View DB" , HEIGHT) )
		{
			Application.LoadLevel( "DBViewerScene" );
			return;
		}

		if( GUILayout.Button( "View Log" , HEIGHT) )
		{
			Application.LoadLevel( "LogViewer" );
			return;
		}




		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
}
