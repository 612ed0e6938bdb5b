/*
 * A debug settings screen. On start, a state machine is created and sent to S_MENU, which
 * registers Menu as the GUI callback; OnGUI then runs that callback on every GUI event. Menu draws
 * a scrolling column of buttons. Each button flips a static debug flag held on the MLDebug*
 * classes, clears saved data or caches, or quits the app. Toggles that only take effect after a
 * restart also set m_bNeedReboot, which swaps the top button from returning to the boot scene to
 * quitting. Button captions are rebuilt from the flags on each call, so they always show current
 * values.
 */
using UnityEngine;
using System;

public class DebubEnvScene : MonoBehaviour {

	//	GUI Skin And Control Param.
	public GUISkin m_skin;

	//	設定変更を適用させるために再起動が必要か.
	private bool m_bNeedReboot;

	//	OnGUIスクロール位置.
	private Vector2 m_scpos;

	//	ステートマシンのOnGUI:GUI表示処理登録変数.
	private Action m_guiFunc;

	//	ステートマシン本体.
	private SimpleStateMachine m_sm;

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () {
		// Starts false so the top button offers "Back To Menu" until some restart-needing toggle
		// is pressed; nothing shown resets it afterwards.
		m_bNeedReboot = false;

		//	ステートマシンセットアップ＆メニュー表示を開始する処理に移行する
		m_sm = new SimpleStateMachine();

		// S_MENU only assigns m_guiFunc when called with bFirst true, so this is what makes Menu
		// visible.
		m_sm.Goto( S_MENU );
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update () {
		// States here do their work only through m_guiFunc, so the state machine's update mainly
		// decides which GUI callback is active.
		m_sm.Update();
	}

	/// <summary>
	/// Raises the GUI event.
	/// </summary>
	private void OnGUI() {
		//  スキンファイルを適用.
		if( m_skin != null ) {
			// Without an assigned skin, the current GUI.skin is left as it is.
			GUI.skin = m_skin;
		}

		//	State SetUp 登録した処理だけ行う
		if( m_guiFunc != null ) {
			// m_guiFunc stays null until a state sets it, so GUI events before that draw nothing.
			m_guiFunc();
		}
	}

	/// <summary>
	/// S_MENU.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	void S_MENU( bool bFirst ) {
		if( bFirst ) {
			// Set once on entry; later calls with bFirst false keep the same callback.
			m_guiFunc = Menu;
		}
	}



	/// <summary>
	/// S_WAITFORDONE.
	/// </summary>
	/// <param name="bFirst">If set to <c>true</c> b first.</param>
	void S_WAITFORDONE( bool bFirst ) {
		if( bFirst ) {
			m_guiFunc = delegate() {
				// A button is used as a centred notice here; its click result is ignored, so it
				// never changes state.
				GUI.Button( RectUtil.GetCenterRectOnScreen( 200, 100 ), "Please Wait a while." );
			};
		}
	}

	/// <summary>
	/// Menu.
	/// </summary>
	void Menu() {	
		//	今回決めた幅はとりあえずこれだけ固定で WIDTHを渋るとスクロールも難しいので
		GUILayoutOption WIDTH  = GUILayout.Width( Screen.width );
		GUILayoutOption HEIGHT = GUILayout.Height( Screen.height );
		// The scroll view fills the screen. m_scpos is kept in a field so the scroll offset
		// survives between GUI events. The matching EndScrollView is at the end of Menu, so an
		// early return before it would leave the layout unbalanced.
		m_scpos = GUILayout.BeginScrollView( m_scpos, WIDTH, HEIGHT);


		GUILayout.Label("※ カテゴリー別に分けました 2015.11.4 T.Yamada");

		if( m_bNeedReboot == true ) {
			if( GUILayout.Button( "Reboot. Affect all after", GUILayout.Height(100)) ) {
				// Once any restart-needing setting has changed, the only way out offered is
				// quitting the app rather than loading BootScene.
				ApplicatonUtil.Quit();
			}
		} else {
			if( GUILayout.Button( "Back To Menu", GUILayout.Height(100)) ) {
				Application.LoadLevel("BootScene");
			}
		}

		//	---------- Host Setting ----------
		GUILayout.Space( 30 );
		GUILayout.Label("-- NETWORK --");
		GUILayout.Space( 30 );

		// 	APP_HOST/RESOURCE_HOST

		GUILayout.Label("APP_HOST:" + MLDebugHost.APP_HOST);
		// The caption is the current host name. Pressing stores the literal "change" in
		// CUR_APP_HOST_NAME; what that assignment does is up to MLDebugHost.
		if( GUILayout.Button(MLDebugHost.CUR_APP_HOST_NAME, GUILayout.Height(100)) ) {
			m_bNeedReboot = true;
			MLDebugHost.CUR_APP_HOST_NAME = "change";
		}

		GUILayout.Space( 20 );

		GUILayout.Label("RESOURCE_HOST:" + MLDebugHost.RESOURCE_HOST);
		if( GUILayout.Button(MLDebugHost.CUR_RESOURCE_HOST_NAME, GUILayout.Height(100)) ) {
			MLDebugHost.CUR_RESOURCE_HOST_NAME = "change";
			m_bNeedReboot = true;
		}

		GUILayout.Space( 20 );

		//	マルチバイナリフォーマットの切り替え

		if( GUILayout.Button(MLDebugPrimary.USE_MSGPK.m_use == false? "[JSON] Text Net Data":"[MSGPACK] Binary Net Data", GUILayout.Height(100)) ) {
			m_bNeedReboot = true;
			MLDebugPrimary.USE_MSGPK.m_use = !MLDebugPrimary.USE_MSGPK.m_use;
		}


		//圧縮されているかいないか
		if( GUILayout.Button(MLDebugPrimary.USE_UNCOMP.m_use == false? "[COMPRESSED] For Asset Bandle":"[NON COMPRESSED] For Asset Bande", GUILayout.Height(100)) ) {
			m_bNeedReboot = true;
			MLDebugPrimary.USE_UNCOMP.m_use = !MLDebugPrimary.USE_UNCOMP.m_use;
		}

		//CRCチェックを行うかどうか.

		if( GUILayout.Button(MLDebugPrimary.USECRC.m_use == false? "[NOT USE CRC] For Asset Bandle":"[USE CRC] For Asset Bandle", GUILayout.Height(100)) ) {
			m_bNeedReboot = true;
			MLDebugPrimary.USECRC.m_use = !MLDebugPrimary.USECRC.m_use;
		}

		// AssetBundleのバージョンの利用するか
		if( GUILayout.Button(MLDebugPrimary.USE_AB_VER.m_use == false? "[NOT USE VERSION] FOR Asset Bandle":"[USE VERSION] For Asset Bandle", GUILayout.Height(100)) ) {
			m_bNeedReboot = true;
			MLDebugPrimary.USE_AB_VER.m_use = !MLDebugPrimary.USE_AB_VER.m_use;
		}

		// アドバンスドアセットバンドルの使用
		if(GUILayout.Button(string.Format("Use Advanced AssetBundle:{0}\nアドバンスドアセットバンドル", MLDebugPrimary.USE_ADV_ASSETBUNDLE.m_use? "ON":"Off"), GUILayout.Height(100))){
			// Unlike the other network toggles, this one does not set m_bNeedReboot.
			MLDebugPrimary.USE_ADV_ASSETBUNDLE.m_use = !MLDebugPrimary.USE_ADV_ASSETBUNDLE.m_use;
		}


		//	通信エラー用のボタンを利用するかどうか.
		if( GUILayout.Button("Use Net Error Button/テスト用ネットエラーボタン\n" + ( MLDebugPrimary.USE_NET_ERR_BTN.m_use == false? "NO":"YES" ), GUILayout.Height(100)) ) {
			// The net-error button and the force-title button exclude each other: enabling either
			// one first clears the other. Enabling this one also turns off the memory window.
			MLDebugPrimary.USE_FORCE_TITLE_BTN.m_use = false;
			MLDebugPrimary.USE_NET_ERR_BTN.m_use = !MLDebugPrimary.USE_NET_ERR_BTN.m_use;
			if( MLDebugPrimary.USE_NET_ERR_BTN.m_use == true ) {
				MLDebugDispMalloc.DisplayMalloc.m_use = false;//MLDebugDispMalloc.DisplayMallocは使用すると処理落ちの原因になるのでNET_ERR_BTの使用と同時に使用しないようにする
			}
			m_bNeedReboot = true;
		}

		//	強制タイトルに戻るボタンを利用するかどうか
		if( GUILayout.Button("Use Force Title Return Button/テスト用強制タイトルリターンボタン\n" + ( MLDebugPrimary.USE_FORCE_TITLE_BTN.m_use == false? "NO":"YES" ), GUILayout.Height(100)) ) {
			// Mirror of the net-error toggle above: it clears USE_NET_ERR_BTN, and turns off the
			// memory window when this flag becomes true.
			MLDebugPrimary.USE_NET_ERR_BTN.m_use = false;
			MLDebugPrimary.USE_FORCE_TITLE_BTN.m_use = !MLDebugPrimary.USE_FORCE_TITLE_BTN.m_use;
			if( MLDebugPrimary.USE_FORCE_TITLE_BTN.m_use == true ) {
				MLDebugDispMalloc.DisplayMalloc.m_use = false;  //	MLDebugDispMallocは使用すると処理落ちの原因になるので
														//	USE_FORCE_TITLE_BTNの使用と同時に使用しないようにする
			}
			m_bNeedReboot = true;
		}

		//	マスターデータVerによるタイトルバックを外すかどうか
		if( GUILayout.Button("Remove Mst Version Title Back \n/マスターデータVerによるタイトルバック\n" + ( MLDebugPrimary.REMOVE_MST_VERSION_TITLE_BACK.m_use == false? "有効":"無効" ), GUILayout.Height(100)) ) {
			MLDebugPrimary.REMOVE_MST_VERSION_TITLE_BACK.m_use = !MLDebugPrimary.REMOVE_MST_VERSION_TITLE_BACK.m_use;
			m_bNeedReboot = true;
		}

		//	デバックリクエスト返却のオンオフ
		if( GUILayout.Button("API: Debug Request\n" + ( MLDebugPrimary.USE_DEBUG_REQUEST.m_use == false? "OFF":"ON" ), GUILayout.Height(100)) ) {
			// This one takes effect without setting m_bNeedReboot.
			MLDebugPrimary.USE_DEBUG_REQUEST.m_use = !MLDebugPrimary.USE_DEBUG_REQUEST.m_use;
		}


		//	---------- System Setting ----------
		GUILayout.Space( 30 );
		GUILayout.Label("-- SYSTEM --");

		//	Clear Cache and Delete DeviceId.
		if( GUILayout.Button("CLEAR CHACHE (Reboot)/キャッシュクリア(後強制終了)", GUILayout.Height(100)) ) {
			// Clears Unity's asset bundle cache, then quits at once instead of waiting for the
			// reboot button.
			Caching.CleanCache();
			ApplicatonUtil.Quit();
		}

		// With a null default, devId is null only when no "device_id" key is stored, so the delete
		// button appears only when an id exists. Its caption, however, comes from
		// Global.param.GetDeviceId(), not from devId.
		string devId = PlayerPrefs.GetString( "device_id", null );
		if( devId == null  ) {
			GUILayout.Label("No device id");
		} else { 
			if( GUILayout.Button("Delete Device id (Reboot)/ デバイスＩＤ削除(後強制終了)\n" + Global.param.GetDeviceId(), GUILayout.Height(100)) ) {

				// Deletes the id and quits in the same click, so a new id is only obtained on the
				// next launch.
				Global.param.DeleteDevideId();
				ApplicatonUtil.Quit();
			}
		}
		if( GUILayout.Button("Audio " + (MLDebugPrimary.USE_AUDIO.m_use==false? "OFF":"ON"), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_AUDIO.m_use = !MLDebugPrimary.USE_AUDIO.m_use;
			m_bNeedReboot = true;
		}

		if(GUILayout.Button("TaskSave " + (MLDebugPrimary.USE_TASK_SAVE.m_use==false? "OFF":"ON"), GUILayout.Height(100))) {
			MLDebugPrimary.USE_TASK_SAVE.m_use = !MLDebugPrimary.USE_TASK_SAVE.m_use;
		}

		if(GUILayout.Button("Transparent Log Angle :" + (MLDebugPrimary.USE_WATERMARK180.m_use == false? "90":"180"), GUILayout.Height(100))) {
			MLDebugPrimary.USE_WATERMARK180.m_use = !MLDebugPrimary.USE_WATERMARK180.m_use;
		}

		//　クラッシュ復旧機能の有効化
		if(GUILayout.Button(MLDebugBattle.Resume.m_use == false? "Restoration(復旧) OFF":"Restoration(復旧) ON", GUILayout.Height(100))) {
			MLDebugBattle.Resume.m_use = !MLDebugBattle.Resume.m_use;
		}

		//　復旧ファイルの初期化
		if(GUILayout.Button("Delete Restore Files/復旧ファイル削除", GUILayout.Height(100))) {
			// Deletes the restore files immediately and does not mark a reboot.
			MLResumeControl.DeleteAllRestoreFiles();
		}


		//	---------- Initiale Data ----------
		GUILayout.Space( 30 );
		if( GUILayout.Button("Reset environment", GUILayout.Height(100)) ) {
			// Clears saved data only for the host settings, USECRC and Encount. Every other flag
			// keeps its current value.
			MLDebugHost.ClearSaveData();
			MLDebugPrimary.USECRC.ClearSaveData();
			MLDebugDungeon.Encount.ClearSaveData();
			m_bNeedReboot = true;
		}

		//	---------- Tutorial -------------
		GUILayout.Space( 30 );

		GUILayout.Space( 30 );
		GUILayout.Label("-- TUTORIAL --");

		// Both tutorial buttons flip the same flag. This one also deletes the device id when the
		// flag becomes true; turning it off leaves the id alone.
		if( GUILayout.Button("Tutorial "+ (MLDebugPrimary.USE_TUTORIAL.m_use == false? "OFF":"ON") + "\nONにするとデバイスＩＤも削除します。", GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_TUTORIAL.m_use = !MLDebugPrimary.USE_TUTORIAL.m_use;
			
			if( MLDebugPrimary.USE_TUTORIAL.m_use == true  ) {
				Global.param.DeleteDevideId();
			}
			
			m_bNeedReboot = true;
		}

		// Same flag as the button above, but the device id is never touched.
		if( GUILayout.Button( "Tutorial "+ (MLDebugPrimary.USE_TUTORIAL.m_use == false? "OFF":"ON") + "\n not clear DeviceID(デバイスIDは変更しません)", GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_TUTORIAL.m_use = !MLDebugPrimary.USE_TUTORIAL.m_use;
			// TutorialのみデバイスIDを変更せずチュートリアルを行えるボタンを追加
			m_bNeedReboot = true;
		}

		// The delay is applied immediately as well as marking a reboot. For example, when the flag
		// becomes true the delay is 0.1f; when it becomes false the delay is 1.0f.
		if( GUILayout.Button( "Tutorialメッセージ速度:"+ (MLDebugPrimary.USE_TU_ME_FAST.m_use == false? "通常":"最速"), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_TU_ME_FAST.m_use = !MLDebugPrimary.USE_TU_ME_FAST.m_use;
			if(MLDebugPrimary.USE_TU_ME_FAST.m_use == true){
				MLTutorialManager.TUTORIAL_MESSAGE_DELAY = 0.1f;
			}else{
				MLTutorialManager.TUTORIAL_MESSAGE_DELAY = 1.0f;
			}
			// Tutorialのメッセージ表示を最速で行う
			m_bNeedReboot = true;
		}

		//	---------- Debug -------------
		GUILayout.Space( 30 );
		GUILayout.Label("-- DEBUG --");

		//	メモリモニタ利用.
		if( GUILayout.Button(MLDebugDispMalloc.DisplayMalloc.m_use == false? "Memory Allocation Window OFF":"Memory Allocation Window ON", GUILayout.Height(100)) ) {
			MLDebugDispMalloc.DisplayMalloc.m_use =!MLDebugDispMalloc.DisplayMalloc.m_use;
		}

		//	エラー表示のハンドリング用.
		if( GUILayout.Button(MLDebugPrimary.USE_ERROR_SCENE.m_use == false?"Disp Error Log\n(エラーログ見る)" : "Display Error Dialog \n(本番と同じエラーシーン)", GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_ERROR_SCENE.m_use = !MLDebugPrimary.USE_ERROR_SCENE.m_use;
		}

		if( GUILayout.Button("Output Debug Log\n" + ( MLDebugPrimary.USE_DEBUG_LOG.m_use == false? "OFF":"ON" ), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_DEBUG_LOG.m_use = !MLDebugPrimary.USE_DEBUG_LOG.m_use;
			// File logging is switched at once to match the new flag value.
			RaLogUtil.isEnableFileLog = MLDebugPrimary.USE_DEBUG_LOG.m_use;
		}

		//	デバックアクションの利用
		if( GUILayout.Button("Debug Action/デバッグアクション指定コードの実行\n" + ( MLDebugPrimary.USE_DEBUG_ACTION.m_use == false? "NO":"YES" ), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_DEBUG_ACTION.m_use = !MLDebugPrimary.USE_DEBUG_ACTION.m_use;
		}

		//	デバックGUIのOn/Off
		if( GUILayout.Button(string.Format("Debug GUI:{0}\nゲーム中のデバッグＧＵＩの表示切替",MLDebugPrimary.USE_DEBUG_GUI.m_use == false? "Off":"ON"), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_DEBUG_GUI.m_use = !MLDebugPrimary.USE_DEBUG_GUI.m_use;
		}

		//	Stateのデバック表示利用.
		if( GUILayout.Button("Check State Time/ステート時間確認\n" + ( MLDebugPrimary.USE_CHECK_STATETIME.m_use == false? "NO":"YES" ), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_CHECK_STATETIME.m_use = !MLDebugPrimary.USE_CHECK_STATETIME.m_use;
		}

		//	デバッガ表示切り替え奴
		if( GUILayout.Button("All Debug Option Off / デバッグ関連の全オプションをOFF\nパフォーマンス確認用", GUILayout.Height(100)) ) {
			// A performance preset that sets flags to fixed values rather than toggling them.
			// USE_ERROR_SCENE is set to true so the normal error dialog is used. No reboot is
			// marked.
			MLDebugDispMalloc.DisplayMalloc.m_use = false;
			MLDebugPrimary.USE_ERROR_SCENE.m_use = true;
			MLDebugPrimary.USE_DEBUG_ACTION.m_use = false;
			MLDebugPrimary.USE_DEBUG_GUI.m_use = false;
			MLDebugPrimary.USE_DEBUG_LOG.m_use = false;
			MLDebugPrimary.USE_CHECK_STATETIME.m_use = false;
			MLDebugPrimary.USE_DSPENCOUNTINFO.m_use = false;
			MLDebugPrimary.USE_SHOW_MONSTER.m_use = false;
		}



		//	---------- BATTLE -------------
		GUILayout.Space( 30 );
		GUILayout.Label("-- BATTLE --");


		//	エンカウントするかどうか、基本止める
		if( GUILayout.Button( MLDebugDungeon.Encount.m_use == false? "Encount OFF" :"Encount ON", GUILayout.Height(100)) ) {
			// Flips whether encounters happen. Reset environment also clears this flag's saved
			// data.
			MLDebugDungeon.Encount.m_use = !MLDebugDungeon.Encount.m_use;
		}

		if( GUILayout.Button(string.Format("Encount Info:{0}\n戦闘中左上表示切替", MLDebugPrimary.USE_DSPENCOUNTINFO.m_use== false? "Off":"ON"), GUILayout.Height(100)) ) {
			MLDebugPrimary.USE_DSPENCOUNTINFO.m_use = !MLDebugPrimary.USE_DSPENCOUNTINFO.m_use;
		}

		if( GUILayout.Button(string.Format("Add monster Skill:{0}\nモンスター増殖スキル", 
			MLDebugPrimary.USE_ADD_MONSTER.m_use== false? "Off":"ON"), 
			GUILayout.Height(100)) 
			) {
				MLDebugPrimary.USE_ADD_MONSTER.m_use = !MLDebugPrimary.USE_ADD_MONSTER.m_use;
		}

		if( GUILayout.Button(string.Format("Custom monster Level:{0}\nモンスターレベル変更" ,
			MLDebugPrimary.USE_MONSTER_LVL.m_use == false? "Off":"ON"), 
			GUILayout.Height(100)) 
			) {
				MLDebugPrimary.USE_MONSTER_LVL.m_use = !MLDebugPrimary.USE_MONSTER_LVL.m_use;
		}

		if( GUILayout.Button(string.Format("Show monster List:{0}\nモンスター一覧全表示", 
			MLDebugPrimary.USE_SHOW_MONSTER.m_use== false? "Off":"ON"), 
			GUILayout.Height(100)) 
			) {
				MLDebugPrimary.USE_SHOW_MONSTER.m_use = !MLDebugPrimary.USE_SHOW_MONSTER.m_use;
		}

		if( GUILayout.Button(string.Format("TANK MULTI ATTACK PLAY:{0}\nタンク連続攻撃演出", 
			MLDebugPrimary.USE_TANK_MULTIATTACK.m_use == false? "Off":"ON"), 
			GUILayout.Height(100)) 
			) {
				MLDebugPrimary.USE_TANK_MULTIATTACK.m_use = !MLDebugPrimary.USE_TANK_MULTIATTACK.m_use;
		}




		// Checked on every GUI event, so the HP button replaces the "Waiting DB..." label as soon
		// as Boot.mst_bParamInitialize becomes true.
		if( Boot.mst_bParamInitialize == true ) {
			if( GUILayout.Button("ALL Player Chara MAX ="+ (MLDebugPrimary.USE_HPMAX1000.m_use==false?"default":"1000"), GUILayout.Height(100)) ) {
				MLDebugPrimary.USE_HPMAX1000.m_use = !MLDebugPrimary.USE_HPMAX1000.m_use;
			}
		} else {
			GUILayout.Label("Waiting DB...");
		}

		GUILayout.Space( 30 );
		GUILayout.Space( 30 );
		// Closes the scroll view opened at the top of Menu; every control above is inside it.
		GUILayout.EndScrollView();
	}
}
