/*
 * Error screen that gathers the failure data left in Global and MLERROR into one text and sends
 * that text in crash reports. It then opens a modal that either returns to TitleScene or quits the
 * application. _start first resets audio, fade, loading tips and any running tutorial. It then
 * appends exception, server-condition, response-header, error-code and log sections to m_text and
 * decides whether to delete restore files. Finally it branches to _clientErrorCheck when no
 * response header exists and to _serverErrorCheck otherwise. In metal debug mode with the
 * error-scene option off, no modal opens; OnGUI shows the raw text with debug buttons instead.
 * Modal callbacks and the scene-changing debug buttons clear the global error data before leaving.
 */
using System ;
using UnityEngine;

/// <summary>
/// エラーに遷移したときの処理
/// </summary>
public class ErrorScene : MLSceneBase
{
	/// <summary>
	/// CTX_CLIENT_ERROR and CTX_SERVER_ERROR lead back to the title, and the _APP_QUIT variants
	/// lead to quitting. Each formats MLERROR.ERRORCODE into {0}.
	/// </summary>
	private string CTX_IOS_ERROR 			= "予期せぬエラーが発生しました。\nホームボタンを押してアプリを\n終了させて下さい。\n【エラー番号:{0}】";
	private string CTX_CLIENT_ERROR 		= "予期せぬエラーが発生したため、\nタイトルに戻ります。\n【エラー番号:{0}】";
	private string CTX_SERVER_ERROR 		= "通信に失敗しました。タイトルに戻ります。\n【エラー番号:{0}】";
	private string CTX_CLIENT_ERROR_APP_QUIT= "予期せぬエラーが発生したため、\nゲームを終了します。\n【エラー番号:{0}】";
	private string CTX_SERVER_ERROR_APP_QUIT= "通信に失敗しました。ゲームを終了します。\n【エラー番号:{0}】";


	// サーバーエラーの処理を行うか？
	private ErrorConduct m_ErrorConduct ;

	// アプリ終了処理を行うモーダルのプレファブ
	public UIModalPassingDataForAppQuit m_ModalAppQuit ;
	// モーダルのマネージャー
	public UIModalManager m_ModalManager ;
	// メンテナンスのモーダルのプレファブ
	public UIModalPassingDataForMaintenance m_ModalMaintenance ;
	// アップデートのモーダルのプレファブ
	public UIModal m_ModalUpdate ;
	
	// 表示するエラーテキスト
	string m_text ;
	
	// GUIの見た目を編集するSkin
	public GUISkin m_skin ;
	
	// スクロールの位置を保持する変数
	Vector2 m_vpos ;


	/// <summary>
	/// 改行コードを取得する
	/// </summary>
	/// <value>The NL.</value>
	private string NL
	{
		// The platform newline, used in the exception, condition and log sections. The
		// response-header section uses '\n' instead.
		get
		{
			return Environment.NewLine ;
		}
	}
	
	//=============================================================
	// Functions
	//=============================================================
	protected override void _awake()
	{
		// 自ら持っているゲームマネージャの破棄
		MLTaskScheduler.Dispose();

		// モーダルの参照が取れなかったら探す
		// リアルタイム対戦用
		if(null == m_ModalManager)
		{
			// Falls back to a scene search when the inspector field is empty. Every modal helper
			// below dereferences m_ModalManager.
			m_ModalManager = FindObjectOfType<UIModalManager>();
		}
	}

	protected override void _start()
	{
		AudioManager.StopAll();
		Battle2Shutter.OPEN() ;

		// Tipsアニメの非表示
		MLExLoading.HideTips() ;

		// チュートリアル中なら中断する
		if( MLTutorialManager.bTutorial == true )
		{
			MLTutorialManager.AbortTutorial() ;
		}

		FadeObject.FadeReset( true ) ;

		// 強制タイトル遷移
		if(Global.commParam.m_bForceChangeTitle)
		{
			MLDebug.Action(() => {
			});

			// The flag is cleared before the modal opens. The return then skips building the error
			// text, the restore-file decision and crash reporting.
			Global.commParam.m_bForceChangeTitle = false;

			// タイトル遷移のモーダルを開く
			_openTitleBack();
			return;
		}//強制タイトル遷移

		// エラー情報の格納
		Exception e = null ;
		
		// 例外情報がある場合
		if( Global.exception != null )
		{
			e = Global.exception;
			
			// 改行情報をつける
			string log	= string.Empty;
			
			// 例外が発生した関数をメッセージに追加する
			if(e.TargetSite != null)
			{
				// TargetSite is the method that threw. Its ReflectedType and Name form a
				// "Type/Method" header line. Each null check leaves out only the missing part.
				log += e.TargetSite.ReflectedType + "/" + e.TargetSite.Name + this.NL;   // エラーメッセージを表示する
			}
			
			// エラーメッセージを作る（改行）
			if(e.Message != null)
			{
				log += e.Message + this.NL;   // エラーメッセージを表示する
			}
			if(e.StackTrace != null)
			{
				log += e.StackTrace + this.NL;       // スタックトレースを表示する
			}
			
			m_text = log;
		}
		
		// サーバの指示により落ちた時
		if( Global.exception_conditon != null )
		{
			string log = string.Empty;
			
			if( Global.exception_usermsg != null )
			{
				log = Global.exception_usermsg + this.NL;
			}
			
			log += Global.exception_conditon + this.NL;
			
			if( Global.exception_stacktrace != null )
			{
				log += Global.exception_stacktrace;
			}

			if( Global.exception_stacktrace != null )
			{
				log += Global.exception_stacktrace;
			}

			// Appended with +=, so this section follows any exception section. If it is the first
			// section, m_text is still null, and string concatenation treats that as empty.
			m_text += log;
		}
		
		// APIからのError情報が取れた時
		if( Global.response_header != null )
		{
			// 改行情報をつける
			string log = string.Empty;

			// エラーコードを表示する
			log += "error_code:" + Global.response_header.error_code + '\n';

			// エラーメッセージを表示する
			log += "error_message:" + Global.response_header.error_message + '\n';

			// 処理ステータスを表示する
			log += "status:" + Global.response_header.status + '\n';

			// タイムスタンプを表示する
			log += "time:" + Global.response_header.time + '\n';

			// デバッグ用Postを取る
			log += "debug_post:" + Global.response_header.debug_post + '\n';

			// メンテナンスPOSTがある
			if( Global.response_header.maintenance != null )
			{
				log += "maintenanceデータがあります";
			}
			
			m_text += log;
		}

		// エラーコードの追記
		m_text += "\n" + "ErrorCode:" + MLERROR.ERRORCODE + "\n";
		
		// ログを書き込む
		m_text += this.NL + "----- LOG -----" + this.NL;
		// ExceptionHandler's buffered log goes last, after the error code line, so it forms the
		// tail of the text sent in crash reports.
		m_text += ExceptionHandler.GetBuffer();

		// グローバルオブジェクトのお片付け
		_TermGlobalObject();

		// リストア削除フラグ
		// true:リストアデータを削除する
		// false:リストアデータを削除しない
		bool abandonRestoreData		= false;

		// メンテナンスの場合はリストアデータを削除しない
		bool get_MSEG_UPD_MAINTENANCE 	= false;
		
		// バージョンアップの場合はリストアデータを削除する
		bool get_MSEG_UPD_NEW_VERSION 	= false;

		// サーバ応答が取れたた時
		if( Global.response_header != null )
		{
			// メンテナンス情報が取れた場合
			if( Global.response_header.maintenance != null)
			{
				get_MSEG_UPD_MAINTENANCE = true;
			}
			// バージョンアップの場合はリストアデータを削除する
			if( Global.response_header.error_code == MLErrorCode.ERROR_CODE_CLIENT_VERSION_UP )
			{
				get_MSEG_UPD_NEW_VERSION = true;
			}
		}
		
		// デフォルトはアバンダン可
		abandonRestoreData = true;

		// メンテナンスならセーブしておく
		if (get_MSEG_UPD_MAINTENANCE)
		{
			abandonRestoreData = false;
		}

		// バージョンアップならアバンダン可
		if (get_MSEG_UPD_NEW_VERSION)
		{
			abandonRestoreData = true;
		}

		// The net rule is that restore files are kept only when a maintenance block is present and
		// the error code is not ERROR_CODE_CLIENT_VERSION_UP. A missing header or any other
		// response deletes them.
		if( abandonRestoreData )
		{
			MLResumeControl.DeleteAllRestoreFiles() ;
		}

		// With metal debug on and the error-scene option off, _start stops here with no modal and
		// no crash report. OnGUI's opposite condition then shows the raw text.
		if( Global.isMetalDebug && (!MLDebugPrimary.USE_ERROR_SCENE.m_use) )
		{
			return ;
		}

		// ResponseErrorの場合分け
		if( Global.response_header == null )
		{
			// APIからのレスポンス全般が潰れて、data部のエラー情報がとれなかった時、
			// もしくはHttpコネクションのエラーの場合

			_clientErrorCheck() ;
		}
		else
		{
			_serverErrorCheck() ;
		}
	}

	// グローバルオブジェクトのお片付け
	private void _TermGlobalObject()
	{
		// Deactivates the fade object's GameObject only when an instance exists.
		if( ( FadeObject.instance != null ) )
		{
			FadeObject.instance.gameObject.SetActive( false ) ;
		}
	}

	private void OnGUI()
	{
		// Draws only in the case where _start returned before opening a modal.
		if( !Global.isMetalDebug || MLDebugPrimary.USE_ERROR_SCENE.m_use )
		{
			return ;
		}

		GUI.skin = m_skin;

		// The three buttons are 100 pixels tall and split the width 40/30/30. The scrolling text
		// area starts at y = 100 and fills the rest of the screen.
		if (GUI.Button(new Rect(0, 0, Screen.width * 0.4f, 100), "QUIT" + "\nrev." + Global.revision))
		{
			Application.Quit();
		}

		if (GUI.Button(new Rect(Screen.width * 0.4f, 0, Screen.width * 0.3f, 100), "debug"))
		{
			// Clears the global error data and resets loading and input blocking before leaving
			// for the debug menu. The settings button below does the same.
			_initGlobalErrorData();

			MLLoading.Reset();
			InteractionBlocker.Reset();
			MLSceneManager.ChangeScene( "DebugMenuScene" );
			return;
		}

		if (GUI.Button(new Rect(Screen.width * 0.7f, 0, Screen.width * 0.3f, 100), "環境設定"))
		{
			_initGlobalErrorData();

			MLLoading.Reset();
			InteractionBlocker.Reset();
			Application.LoadLevel("DebugEnv");
			return;
		}
			
		GUILayout.BeginArea(new Rect(0, 100, Screen.width, (Screen.height - 100)));
		m_vpos = GUILayout.BeginScrollView(m_vpos);
		GUILayout.Label(m_text);
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	// クライアントエラー時の書き分け
	void _clientErrorCheck()
	{
		// Errorコードの正負を逆に変更 ( -XXXXXすると100以下の数値になる -> 0未満になる )
		int errorCode 		= MLERROR.ERRORCODE * -1;
	
		// Errorコード下４桁を取得
		int errorCodeLeft	= errorCode % 10000;

		// Negating the code and taking the remainder keeps its low four digits. For example,
		// -17000 gives 17000 % 10000 = 7000, which opens the client modal and sends a crash
		// report, while -1002 gives 1002 and opens only the title-back modal. A zero or positive
		// code gives zero or a negative remainder (5 gives -5), falls to default and opens
		// nothing.
		int theCase = errorCodeLeft ;

		// errorCodeLeft の下４桁が1時 -> コマンドライン引数をセットしてない or 不正な値をセットしている
		// errorCodeLeft の下４桁が2時 -> settingsにサーバパスがセットされていない
		// errorCodeLeft の下４桁が3時 -> settingsに暗号化のキーがセットされていない
		// errorCodeLeft の下４桁が4時 -> 暗号化のキーがを解析できなかった
		// errorCodeLeft の下４桁が1000時 -> Isolate変数(MasterRead中に使用)の初期化に失敗
		// errorCodeLeft の下４桁が7000時 -> Bootの処理で失敗

		switch( theCase )
		{
		case 1:
		case 2:
		case 3:
		case 4:
		case 1000:
		case 7000:
			_openClientErrorModal();
			CrashReport.send( m_text , GetPreviousScene() ) ;
			break ;
		case 1002:
			_openTitleBack();
			break;
		default:
			break;
		}
	}

	void _serverErrorCheck()
	{
		// メンテナンスの時
		if( Global.response_header.maintenance != null)
		{
			// Checks run in priority order, so a maintenance block wins even when the error code
			// is the version-up code. The version-up modal opens without a callback.
			_openMaintenanceModal();
		}
		// VERSION UP
		else if ( Global.response_header.error_code == MLErrorCode.ERROR_CODE_CLIENT_VERSION_UP )
		{
			m_ModalManager.Open( m_ModalUpdate ) ;
		}
		// トランスファー
		else if( Global.response_header.error_code == MLErrorCode.ERROR_CODE_DEVICE_ID_OLD )
		{
			// An outdated device ID uses the quit modal with the larger caution style and text
			// from the string table.
			_openAppQuitModal( TextGet.GetText(StringTableKeys.KEY.transfer_acount_modal_moved) , UIModalGeneralPurposeFlags.CautionBig ) ;
		}
		// それ以外
		else
		{
			_openServerErrorModal();
			CrashReport.send( m_text , GetPreviousScene() ) ;
		}
	}

	/// <summary>
	/// メンテナンスモーダルを開く
	/// </summary>
	void _openMaintenanceModal()
	{
		if( Global.response_header.maintenance != null )
		{
			// 表示する文字列
			string str	= string.Empty;

			// Type 1 shows the server's message as is, or an empty string if it is null. Types 2
			// and 3 format the end date, and any other type leaves the modal text empty.
			if( Global.response_header.maintenance.maintenance_type == 1 )
			{
				// 即時メンテナンスポストなら直接表示
				if( Global.response_header.maintenance.message != null )
				{
					str	= Global.response_header.maintenance.message;
				}
			}
			else if( Global.response_header.maintenance.maintenance_type == 2 ||
			         Global.response_header.maintenance.maintenance_type == 3 )
			{
				// メンテナンス予告
				DateTime dt = DateTime.Parse(Global.response_header.maintenance.end_date);

				// DateTime.Parse throws on an unparseable end_date. The body template receives
				// month, day, hour and minute as four separate string arguments.
				str = string.Format(TextGet.GetText(StringTableKeys.KEY.maintenance_modal_body),
				                    dt.Month.ToString(), dt.Day.ToString(), dt.Hour.ToString(), dt.Minute.ToString());
			}

			// メンテナンスを開始する
			m_ModalManager.Open<UIModalPassingDataForMaintenance>( m_ModalMaintenance ).Args( str ).Callback( () => { _gotoTitle() ; } ) ;
		}
	}
	
	// タイトルに戻るモーダルを開く
	void _openTitleBack()
	{
		// A general-purpose caution alert whose callback clears the error data and loads
		// TitleScene.
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(TextGet.GetText(StringTableKeys.KEY.need_new_data_dl_modal),
			() => 
			{
				_initGlobalErrorData();
				MLSceneManager.ChangeScene("TitleScene");
			},UIModalGeneralPurposeFlags.Caution);
	}
	
	// クライアントエラー用のモーダルを開く
	void _openClientErrorModal()
	{
		string message = string.Empty;

		// アプリ終了（プレステなど ODR_SERVER3600_CHECK が高い場合）
		if( m_ErrorConduct == ErrorConduct.APP_QUIT )
		{
			// 再起動してくださいモーダル
			message = string.Format(CTX_CLIENT_ERROR_APP_QUIT, MLERROR.ERRORCODE);
			// m_ErrorConduct chooses between quitting and returning to the title. Any value other
			// than APP_QUIT takes the title path.
			_openAppQuitModal( message ) ;
		}
		// Android,iOS
		else
		{
			// タイトル戻るモーダル
			message = string.Format(CTX_CLIENT_ERROR, MLERROR.ERRORCODE);
			_openGoTitleModal( message ) ;
		}
	}
	
	// サーバーエラー用のモーダルを開く
	void _openServerErrorModal()
	{
		string message = string.Empty;

		// アプリ終了（プレステなど ODR_SERVER3600_CHECK が高い場合）
		if( m_ErrorConduct == ErrorConduct.APP_QUIT )
		{
			// 再起動してくださいモーダル
			message = string.Format(CTX_SERVER_ERROR_APP_QUIT, MLERROR.ERRORCODE);
			_openAppQuitModal( message ) ;
		}
		// Android,iOS
		else
		{
			// タイトル戻るモーダル
			message = string.Format(CTX_SERVER_ERROR, MLERROR.ERRORCODE);
			_openGoTitleModal( message ) ;
		}
	}
	
	// タイトル画面に戻す
	void _gotoTitle()
	{
		_initGlobalErrorData();
		MLSceneManager.ChangeScene( "TitleScene" );
	}
	
	// アプリケーション終了モーダル
	void _openAppQuitModal(string i_Message , UIModalGeneralPurposeFlags i_Kind = UIModalGeneralPurposeFlags.Caution )
	{
		//下のAlertモーダル用の変数
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(i_Message,
 			() => 
 			{
				_initGlobalErrorData();
				// The callback fires when the modal starts closing. The crash report below,
				// however, is sent as soon as the modal is opened.
				Application.Quit();
			}, UIModalCallbackTiming.OnCloseStarted , i_Kind );

		CrashReport.send( m_text , GetPreviousScene() ) ;
	}

	// タイトル戻りモーダル
	void _openGoTitleModal(string i_Message)
	{
		//下のAlertモーダル用の変数
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(i_Message,
 			() => 
 			{
	 			_gotoTitle();
			}, UIModalCallbackTiming.OnCloseStarted , UIModalGeneralPurposeFlags.Caution );

		// crash レポートはこのモーダルになることがない

	}
	
	private void _initGlobalErrorData()
	{
		// Resets every global that _start reads, plus bCreateError and the error code, so the next
		// error starts from empty data.
		Global.exception = null;
		Global.exception_conditon = null;
		Global.exception_stacktrace = null;
		Global.exception_usermsg = null;
		Global.response_header = null;
		Global.bCreateError = false;
		MLERROR.ERRORCODE = 0;
	}
}
