/*
 * Runs the title scene as a chain of per-frame states driven by a SimpleStateMachineWaitCnt, from
 * first setup through login and data loading to the choice of the next scene. Each state method
 * takes a first-call flag: it sets things up on the first call and does its work on later calls.
 * Phases with several steps keep an enum step field and call an _exec method every frame.
 * Asynchronous requests move that field forward from their callbacks, while the WAIT cases do
 * nothing until then. A phase reports that it is finished by setting m_WorkCount to 1000, and the
 * calling state then resets the count to 0 and switches to the next state.
 */
using UnityEngine;


using System;

public class TitleScene : MLSceneBase
{
	/** プレイヤー情報. */
	[Serializable]
	public class PlayerIdData
	{
		/// <summary>
		/// -1 is also what GetPlayerId returns when no file exists; the login callback fills in the
		/// server player id before saving.
		/// </summary>
		public long m_UserId = -1;
	}

	/// <summary>
	/// The values are cast to int and passed to PanelChangeByIndex, so their order must match the
	/// panel indices in m_PanelManger.
	/// </summary>
	public enum TitlePanekKind : int
	{
		TOP = 0,
		OPENING,
		INTRO,
	}

	public enum RS_BeforeTitleOpen : int{
		NONE, 
		INIT_STATIC_MENBER,
		BEFORE_OPENTITLE,
		END_INIT_BT
	}

	public enum RS_AfterTitleOpen : int{
		NONE, 
		OPEN_AGREE_MODAL,
		WAIT_AGREE,
		OPEN_INFO,
		OPEN_INFO_WAIT,
		END_INIT_AT
	}

	/// <summary>
	/// The order matters: the audio rate callback compares steps with &lt;, so the WAIT_LOAD_AUDIO
	/// entries must stay ascending and before END_INIT_SP.
	/// </summary>
	public enum RS_AfterStartPush : int{
		GET_RESOURCE_LIST, 	
		LOAD_RESORCE_MST_DATA,	
		LOAD_RESORCE_MST_DATA_WAIT,	
		LOAD_RESORCE_NGUI,	
		WAIT_LOAD_RESORCE,	
		LOGIN,
		LOGIN_WAIT,
		SEND_PUSH,
		SEND_PUSH_WAIT,
		LOAD_RESORCE_AUDIO,
		WAIT_LOAD_AUDIO_1,
		WAIT_LOAD_AUDIO_2,
		WAIT_LOAD_AUDIO_3,
		END_INIT_SP,
		END_WAIT
	}

	private WebViewManager m_WebViewManager = null;

	/// <summary>
	/// _initBeforeTitleOpen sets this to INIT_STATIC_MENBER before the first exec call, so this
	/// starting value is never run.
	/// </summary>
	private RS_BeforeTitleOpen m_RunStepBeforeTitle = RS_BeforeTitleOpen.END_INIT_BT;
	private RS_AfterTitleOpen	m_RunStepAfterTitle = RS_AfterTitleOpen.OPEN_AGREE_MODAL;	//!< 実行処理
	private RS_AfterStartPush m_RunStepStartPush;

	private int m_TotalStep    = 0;	//!< 総ステップ数
	private float m_TotalProgress = 0.0f;	//!< 総ロード進捗
	private float m_ProgressStep  = 0.0f;	//!< 1ステップあたりの進捗量
	/// <summary>
	/// Set by the callback given to StartProgress; the END_WAIT step polls it before finishing.
	/// </summary>
	private bool m_bProgressFinish = false;	//!< 進捗が完了したか

	bool bEnable;
	LoadTextureToMaterial m_LoadTextureAtlas;
	LoadTextureToMaterial m_LoadTextureBG;
	PlayerIdData m_PlayerIdData = null;

	NReq_base_start m_ReqStart = null;
	NReq_base_start.ResponseData m_ResStart = null;
	/// <summary>
	/// True only when no device id was stored at title time; after login it decides whether
	/// SEND_PUSH runs.
	/// </summary>
	bool m_bFirstBoot = false;

	private readonly string CTX_VER_PREFIX		 = "Ver.";
	private readonly string CTX_USER_ID_PREFIX	 = "ID:";

	bool m_bDispProgress = true;
	/// <summary>
	/// The target scene for the "next_status" case, read later inside the CompleteStatus callback.
	/// </summary>
	string m_NextTutorialScene = string.Empty;

	public UIModal m_ModalUpdate;
	public UIModalPassingDataForMaintenance	m_ModalMaintenance;
	public UIModal m_ModalAgree;
	public UIModalManager		m_ModalManager;
	public ML_PanelManager m_PanelManger;

	public UILabel m_TxUserId;
	public UILabel m_TxVer;

	public SimpleFadeObject m_FadeObject;

	public ModalAppClose m_ModalAppClose;

	SimpleStateMachineWaitCnt	m_StateMachine;
	/// <summary>
	/// The value 1000 marks a finished step sequence; _start sets it to 0, and each state that sees
	/// 1000 resets it to 0 as it moves on.
	/// </summary>
	int m_WorkCount;

	/// <summary>
	/// m_bOpenAppClose stays true while the close modal is open; m_bPush remembers that Escape was
	/// held down.
	/// </summary>
	bool m_bOpenAppClose;
	bool m_bPush;


	/// <summary>
	/// The same file name is used when saving in the login callback, when loading at title setup
	/// and in GetPlayerId.
	/// </summary>
	static readonly string USER_ID_SAVE_FILE_NAME = "SaveUserId";

	private void _initAfterTitleOpen()
	{
		m_RunStepAfterTitle	= RS_AfterTitleOpen.OPEN_AGREE_MODAL;
	}

	private void _execAfterTitleOpen()
	{
		UIModal o;

		switch( m_RunStepAfterTitle )
		{
		// A missing PlayerPrefs key counts as 0, which means the terms have not been agreed.
		case RS_AfterTitleOpen.OPEN_AGREE_MODAL:
			MLLoading.Hide();
			string key = "termsOfServiceAgree";
			// モーダルが起動したか
			int ff = PlayerPrefs.HasKey(key)?PlayerPrefs.GetInt(key):0;
			Global.commParam.is_agree_modal = (ff != 0);
			if (!Global.commParam.is_agree_modal) {
				o = m_ModalManager.Open(m_ModalAgree);
				// Runs when the agreement modal closes: it stores 1 so later launches skip the
				// modal, and it moves the step on from WAIT_AGREE.
				o.onCloseFinished.Add(new NGUIEventDelegate(delegate() {
					Global.commParam.is_agree_modal = true;
					PlayerPrefs.SetInt(key,1);
					m_RunStepAfterTitle = RS_AfterTitleOpen.OPEN_INFO;
				}));
				m_RunStepAfterTitle = RS_AfterTitleOpen.WAIT_AGREE;
			} else {
				m_RunStepAfterTitle = RS_AfterTitleOpen.OPEN_INFO;
			}
			break;
		case RS_AfterTitleOpen.WAIT_AGREE:
			// 処理待ち
			break;
		// Global.commParam.bInfoPanelOpen is set to true here and is not cleared in this method,
		// so later runs of this step go straight to END_INIT_AT.
		case RS_AfterTitleOpen.OPEN_INFO:
			// すでにモーダルが起動したか
			if(Global.commParam.bInfoPanelOpen)
			{
				m_RunStepAfterTitle	= RS_AfterTitleOpen.END_INIT_AT;
				return;
			}
			// モーダル起動済みにする
			Global.commParam.bInfoPanelOpen = true;

			// Returns without changing the step; the flag was already set above, so the next
			// frame's call takes the early branch to END_INIT_AT.
			if (m_WebViewManager != null) {
				// WebViewを使用しているならば
				return;
			}
			
			m_WebViewManager = WebViewManager.Instance;
			// 接続先アドレスを取得
			WebUrlData urlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
			// Writes the URL onto the loaded WebUrlData asset, built from the host value plus
			// "news/".
			urlData.url = MLDebugHost.APP_HOST + "news/";

			
			// webViewを閉じたときの処理
			m_WebViewManager.CloseCallBack = () => {
				m_WebViewManager.end();
				m_WebViewManager = null;
			};
			
			
			// モーダル起動とwebViewを開くための情報をわたす
			FindObjectOfType<UIModalManager>().
				Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView).Args(m_WebViewManager, urlData).Callback(() => {
				if (m_WebViewManager != null) {
					m_WebViewManager = null;
				}
			});
			
			m_RunStepAfterTitle = RS_AfterTitleOpen.OPEN_INFO_WAIT;
			break;
		case RS_AfterTitleOpen.OPEN_INFO_WAIT:
			// 処理待ち
			break;
		case RS_AfterTitleOpen.END_INIT_AT:
			// The value 1000 tells _afterOpenTitle to reset the count and move to _titleNeutral.
			m_WorkCount = 1000;
			break;
		}
	}
	private void _addOneStepProgress()
	{
		if (!m_bDispProgress) return;
	}

	private void _displayTextProgress(string i_Message)
	{
		// The label is written only when both bEnable and m_bDispProgress are true; otherwise the
		// call does nothing.
		if (!bEnable) return;
		if (!m_bDispProgress) return;
		MLExLoading.ProgressBar.m_TxTask.text = i_Message;
	}

	private void _initAfterStartPush()
	{
		m_RunStepStartPush = RS_AfterStartPush.GET_RESOURCE_LIST;

		// The frame rate is raised to 60 while loading; END_INIT_SP sets it back to 30.
		Application.targetFrameRate = 60;
	}

	private void _execAfterStartPush()
	{
		switch(m_RunStepStartPush)
		{
		case RS_AfterStartPush.GET_RESOURCE_LIST:
			// The bar ratio moves through 0, 0.1, 0.2, 0.3, 0.4, then 0.5 and 0.6 from audio
			// progress, then 0.75 and 1 across the steps below.
			MLExLoading.ProgressBar.StartProgress(() => { m_bProgressFinish = true; });
			MLExLoading.ProgressBar.SetRatio(0);

			_addOneStepProgress();

			Global.param.Init();

			m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_MST_DATA;
			
			break;
		case RS_AfterStartPush.LOAD_RESORCE_MST_DATA:
			_addOneStepProgress();
			MLExLoading.ProgressBar.SetRatio(0.1f);
			_displayTextProgress( "MasterDataDL");
			// The callback moves the step to LOAD_RESORCE_NGUI; until then the switch sits in
			// LOAD_RESORCE_MST_DATA_WAIT.
			RequestMasterData.StartRequest( delegate() {
				m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_NGUI;
			} );
			m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_MST_DATA_WAIT;
			break;
		case RS_AfterStartPush.LOAD_RESORCE_MST_DATA_WAIT:
			// 処理待ち
			break;
		case RS_AfterStartPush.LOAD_RESORCE_NGUI:
			_addOneStepProgress();
			MLExLoading.ProgressBar.SetRatio(0.2f);
			_displayTextProgress( "Load:Atlas&BG");

			_LoadNGUITextureAtlas();
			_LoadNGUITextureBg();

			m_RunStepStartPush = RS_AfterStartPush.WAIT_LOAD_RESORCE;
			break;
		case RS_AfterStartPush.WAIT_LOAD_RESORCE:
			// Both loaders were created in the previous step; login starts only after both report
			// IsEnd.
			if(m_LoadTextureAtlas.IsEnd && m_LoadTextureBG.IsEnd){
				m_RunStepStartPush = RS_AfterStartPush.LOGIN;
			}
			break;
		case RS_AfterStartPush.LOGIN:
			_addOneStepProgress();
			MLExLoading.ProgressBar.SetRatio(0.3f);
			_displayTextProgress( "LOGIN");
			

			// With no stored player id (-1), the value 1 asks the login to create a user, and the
			// callback then saves the returned id.
			int bCreateUser = 0;
			if (Global.param.GetPlayerId() == -1) {
				bCreateUser = 1;
			}
			Global.param.CreateDeviceToken();
			Global.param.RequestLogin(bCreateUser, delegate(NReq_base_login.ResponseData res) {
				//	ユーザーIdの保存
				PlayerIdData loadData = LocalFileManager.LoadBF<TitleScene.PlayerIdData>(USER_ID_SAVE_FILE_NAME);
				if( null == loadData )
				{
					PlayerIdData saveData = new PlayerIdData();
					// ユーザーIDをstringから変化
					saveData.m_UserId = res.user.player_id;

					LocalFileManager.SaveBF<TitleScene.PlayerIdData>(USER_ID_SAVE_FILE_NAME, saveData);
				}

				//記憶する
				if (bCreateUser == 1) {
					Global.param.SavePlayerId(res.user.player_id);
				}

				// Only a first boot sends the push setting; other boots go straight to audio
				// loading.
				if (m_bFirstBoot == false) {
					m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_AUDIO;
				} else {
					// プッシュ送信
					m_RunStepStartPush = RS_AfterStartPush.SEND_PUSH;
				}
			} );
			m_RunStepStartPush = RS_AfterStartPush.LOGIN_WAIT;
			break;
		case RS_AfterStartPush.LOGIN_WAIT:
			// 処理待ち
			break;
		case RS_AfterStartPush.SEND_PUSH:
			_addOneStepProgress();
			MLExLoading.ProgressBar.SetRatio(0.4f);
			_displayTextProgress( "SEND_PUSH");

			NReq_user_set_push req = new NReq_user_set_push();

			int os_type = 0;//0:全OS 1:iOS端末 2:Android端末
			int onoff = 0;//0:無効 1:有効
			// Both defaults are overwritten, so the request sends os_type 1 and onoff 1.
			os_type = 1;
			onoff = 1;

			req.start(os_type, onoff, Global.param.device_token, delegate(NReq_user_set_push.ResponseData res) {
				// Both results lead to audio loading, so a failed push request does not stop
				// startup; the header check still runs.
				if( ErrorCheck.ResponceErrorCheck(res.header, true) ){
					m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_AUDIO;
				}else{
					m_RunStepStartPush = RS_AfterStartPush.LOAD_RESORCE_AUDIO;
				}
			} );
			m_RunStepStartPush = RS_AfterStartPush.SEND_PUSH_WAIT;

			break;
		case RS_AfterStartPush.SEND_PUSH_WAIT:
			break;
		case RS_AfterStartPush.LOAD_RESORCE_AUDIO:
			_addOneStepProgress();

			_displayTextProgress( "DL_AUDIO");

			Effect3DAPI.EeffectInit();
			Battle2Save.Init();
			AudioManager.Init();
			
			// The step is set to WAIT_LOAD_AUDIO_1 before loading starts. Audio data loads first,
			// then movie data, and the inner callback ends the sequence with END_INIT_SP and a
			// ratio of 0.75.
			m_RunStepStartPush = RS_AfterStartPush.WAIT_LOAD_AUDIO_1;
			AudioManager.LoadDatas(()=>{
				MoviePlayerController.LoadDatas(()=>{
					m_RunStepStartPush = RS_AfterStartPush.END_INIT_SP;
					MLExLoading.ProgressBar.SetRatio(0.75f);
					Global.commParam.bStartPush = true;
				});
			});
			{	// 割合を取得する処理。同じタイミングで呼ばれる => X割合経過の2回処理 だが共通部分がここまでの１回だけなのでここに書いた。
				AudioDownLoader downloader = AudioDownLoader.Instance;
				// The guard only lets the step move forward. For example, with the step at
				// WAIT_LOAD_AUDIO_1, a rate of 0.5 sets WAIT_LOAD_AUDIO_2 with a ratio of 0.5, and
				// a later 0.7 sets WAIT_LOAD_AUDIO_3 with 0.6. A later 0.4 changes nothing, and
				// once the step is END_INIT_SP no rate moves it back.
				downloader.GetRate((float e)=>{
					if( e > 0.66f ){
						if( m_RunStepStartPush < RS_AfterStartPush.WAIT_LOAD_AUDIO_3 ){
							_addOneStepProgress();
							MLExLoading.ProgressBar.SetRatio(0.6f);
							m_RunStepStartPush = RS_AfterStartPush.WAIT_LOAD_AUDIO_3;
						}
					}else if( e > 0.33f ){
						if( m_RunStepStartPush < RS_AfterStartPush.WAIT_LOAD_AUDIO_2 ){
							_addOneStepProgress();
							MLExLoading.ProgressBar.SetRatio(0.5f);
							m_RunStepStartPush = RS_AfterStartPush.WAIT_LOAD_AUDIO_2;
						}
					}
				});
			}
			break;
		case RS_AfterStartPush.WAIT_LOAD_AUDIO_1:
			break;

		case RS_AfterStartPush.WAIT_LOAD_AUDIO_2:
			break;
		case RS_AfterStartPush.WAIT_LOAD_AUDIO_3:
			break;
		case RS_AfterStartPush.END_INIT_SP:
			_addOneStepProgress();
			_displayTextProgress( "INIT_END");
			// This puts the frame rate back from the 60 set in _initAfterStartPush.
			Application.targetFrameRate = 30;
			MLExLoading.ProgressBar.SetRatio(1);
			MLExLoading.ProgressBar.FinishProgress();

			Boot.mst_bParamInitialize = true;

			// 各種serverデータの初期化
			PartyLoadAPI.Load();

			m_RunStepStartPush = RS_AfterStartPush.END_WAIT;
			break;
		case RS_AfterStartPush.END_WAIT:
			// The sequence waits for the progress bar's finish callback, hides the bar two frames
			// later, and reports completion with 1000.
			if(m_bProgressFinish)
			{
				MLDelayFunc.RunAfterFrame(() => {
					MLExLoading.ProgressBar.EndDisplay();
				}, 2);
				m_WorkCount = 1000;
			}
			break;
		}
	}
	/// <summary>
	/// The prefab is loaded from Resources, instantiated under the global static object, and its
	/// LoadTextureToMaterial is kept so WAIT_LOAD_RESORCE can poll IsEnd.
	/// </summary>
	void _LoadNGUITextureAtlas()
	{
		UnityEngine.Object obj = Resources.Load ("Prefabs/common/NGUI/LoadTextureAtlas", typeof(GameObject));
		GameObject o = ModelUtility.InstantiateObject(obj) as GameObject;
		o.transform.parent = Global.staticObject.gameObject.transform;
		m_LoadTextureAtlas = o.GetComponent<LoadTextureToMaterial>();
	}
	void _LoadNGUITextureBg()
	{
		UnityEngine.Object obj = Resources.Load ("Prefabs/common/NGUI/LoadTextureBG", typeof(GameObject));
		GameObject o = ModelUtility.InstantiateObject(obj) as GameObject;
		o.transform.parent = Global.staticObject.gameObject.transform;
		m_LoadTextureBG = o.GetComponent<LoadTextureToMaterial>();
	}

	private void _initBeforeTitleOpen()
	{
		m_RunStepBeforeTitle = RS_BeforeTitleOpen.INIT_STATIC_MENBER;
	}

	private void _execBeforeTitleOpen()
	{
		switch( m_RunStepBeforeTitle )
		{
		// These two global values are reset each time the title sequence starts.
		case RS_BeforeTitleOpen.INIT_STATIC_MENBER:

			// 御田
			Global.commParam.odaijin = 0;
			//ショートカットキー指定を初期化
			Global.commParam.ShotCutOrder = ShotCutKind.None;

			m_RunStepBeforeTitle = RS_BeforeTitleOpen.BEFORE_OPENTITLE;
			break;

		case RS_BeforeTitleOpen.BEFORE_OPENTITLE:		// タイトル前準備

			string strDeviceId = Global.param.GetDeviceId();

			// An empty device id means a first boot: a new id is created and the user-id label is
			// hidden, because no user id exists yet.
			if (string.IsNullOrEmpty(strDeviceId)) {
				m_bFirstBoot = true;
				strDeviceId = Global.param.CreateDeviceId();

				m_TxUserId.alpha = 0;
			}
			else
			{
				// On later boots the saved user id is shown as "ID:" plus the number, or the label
				// is hidden if the file is missing.
				m_PlayerIdData = LocalFileManager.LoadBF<PlayerIdData>(USER_ID_SAVE_FILE_NAME);
				if (null != m_PlayerIdData) {
					_setIdLabel(m_PlayerIdData.m_UserId);
				} else {
					m_TxUserId.alpha = 0;
				}
			}

			_setVerLabel(SysDef.GetVersion());

			m_RunStepBeforeTitle = RS_BeforeTitleOpen.END_INIT_BT;
			break;
			
		case RS_BeforeTitleOpen.END_INIT_BT:
			// After signalling 1000, the step becomes NONE, so any further calls match no case and
			// do nothing.
			m_WorkCount = 1000;
			m_RunStepBeforeTitle = RS_BeforeTitleOpen.NONE;

			break;
		}
	}


	private void _setIdLabel(long i_StrId)
	{
		// For example, 12345 becomes "ID:12345"; if no label is assigned, nothing is written.
		string strText = CTX_USER_ID_PREFIX + i_StrId.ToString();
		if(null != m_TxUserId) m_TxUserId.text = strText;
	}

	private void _setVerLabel(string i_StrVer)
	{
		string strText = CTX_VER_PREFIX + i_StrVer;
		if(null != m_TxVer) m_TxVer.text = strText;
	}

	/**
	 * プレイヤーIDを取得する
	 * √暫定 情報を取得できなかったときは、-1を返却するようにする
	 */
	public static long GetPlayerId()
	{
		// プレイヤー情報の取得
		PlayerIdData	cPlayerIdData = LocalFileManager.LoadBF<PlayerIdData>(USER_ID_SAVE_FILE_NAME);
		// The file is read on every call, and -1 is returned when it is missing.
		if( null != cPlayerIdData )
		{
			return cPlayerIdData.m_UserId;
		}
		return -1;
	}

	protected override void _awake()
	{
	}

	protected override void _start()
	{
		// The first state is _beforeOpenTitle, and the work count starts at 0 so no phase looks
		// finished.
		m_FadeObject.QuickIn();

		m_WorkCount = 0;

		m_StateMachine = new SimpleStateMachineWaitCnt();
		m_StateMachine.Goto(_beforeOpenTitle);

		MLLoading.Reset();
		InteractionBlocker.Reset();
	}

	protected override void _update(float i_DeltaTime)
	{
		// Each frame runs whichever state was last chosen with Goto.
		m_StateMachine.Update();
	}

	protected override void _destroy()
	{
	}
	protected override void _post_render()
	{
	}

	/// <summary>
	/// Does the same as OnStartClick but without the title voice: it blocks input and fades to
	/// black before the start request.
	/// </summary>
	public void ForceStartPush()
	{
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		m_StateMachine.Goto(_onFadeBlack);
	}

	void _wait(bool i_IsFirst)
	{
	}

	void _beforeOpenTitle(bool i_IsFirst)
	{
		if(i_IsFirst)
		{
			// The loading indicator is not shown when a forced start is pending.
			if(!Global.commParam.bForceStartPush) MLLoading.Show();
			_initBeforeTitleOpen();
			// Titleシーンはここで音を止めて、鳴らし直している。
			// Titleシーン内の音は呼ばれているが、タイトル以外の音が鳴らされる要素はあり得るので止めている。
			AudioManager.BuildInPlay_Music("bgm_001A");
		}
		else
		{
			_execBeforeTitleOpen();

			// 終わっているか
			if(m_WorkCount == 1000)
			{
				m_WorkCount = 0;

				m_StateMachine.Goto(_openTitle);
			}
		}
	}

	void _openTitle(bool i_IsFirst)
	{
		if(i_IsFirst)
		{
			// On a forced start, the boot panel gets m_ExData = true before it is shown.
			if(Global.commParam.bForceStartPush)
			{ 
				m_PanelManger.GetPanel(m_PanelManger.m_BootNumber).m_ExData = true;
			}
			m_PanelManger.ShowQuickPanel(m_PanelManger.m_BootNumber, false);
		}
		else if(m_PanelManger.IsOderCompByIndex(m_PanelManger.m_BootNumber))
		{
			// Once the boot panel has finished showing, a forced start skips the agreement and
			// info steps and goes straight to _startGame with input blocked.
			if(Global.commParam.bForceStartPush)
			{
				InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
				m_StateMachine.Goto(_startGame);
			}
			else
			{
				MLLoading.Hide();
				m_StateMachine.Goto(_afterOpenTitle);
			}
		}
	}

	void _afterOpenTitle(bool i_IsFirst)
	{
		if(i_IsFirst)
		{
			_initAfterTitleOpen();
		}
		else
		{
			_execAfterTitleOpen();
			if(m_WorkCount == 1000)
			{
				m_WorkCount = 0;

				m_StateMachine.Goto(_titleNeutral);
			}
		}
	}

	void _titleNeutral(bool i_IsFirst)
	{
		// Escape is acted on when it is released: holding it sets m_bPush, but only while the
		// close modal is not open.
		if(Input.GetKey(KeyCode.Escape) && !m_bOpenAppClose) m_bPush = true;
		if(m_bPush && !Input.GetKey(KeyCode.Escape))
		{
			m_bPush = false;

			// m_bOpenAppClose stops the modal from opening again until its callback clears the
			// flag.
			m_bOpenAppClose = true;
			m_ModalManager.
				Open<ModalAppClose>(m_ModalAppClose).
				Args().
				Callback(()=>
				{
					m_bOpenAppClose = false;
				});
		}
	}

	public void OnStartClick()
	{
		VoiceUtility.PlayTitleCall();

		// The nested input block started here is ended on each path that later changes scene or
		// panel.
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		m_StateMachine.Goto(_onFadeBlack);
	}


	void _onFadeBlack(bool i_IsFirst)
	{
		// Only the first call starts the fade; when the fade finishes, its callback moves to
		// _startGame.
		if(!i_IsFirst)
		{
			return;
		}

		m_FadeObject.FadeOutStart(() => {
			m_StateMachine.Goto(_startGame);
		});
	}

	void _startGame(bool i_IsFirst)
	{
		if(!i_IsFirst)
		{
			return;
		}


		NReq_base_start req = new NReq_base_start();
		// The response callback clears the forced-start flag, shows loading with tips and starts
		// the loading sequence; the response itself is not read here.
		req.start(delegate(NReq_base_start.ResponseData res) {
			Global.commParam.bForceStartPush = false;

			MLExLoading.ShowWithTips();
			m_StateMachine.Goto(_afterStartPush);
		} );
	}

	void _afterStartPush(bool i_IsFirst)
	{
		if(i_IsFirst)
		{
			_initAfterStartPush();
		}
		else
		{
			_execAfterStartPush();
			if(m_WorkCount == 1000)
			{
				m_WorkCount = 0;

				m_StateMachine.Goto(_sceneChange);
			}
		}
	}


	public enum JUMPTO
	{
		NONE,
		MYPAGE,
		MAP,
		DUNGEON,
		BATTLE,
		TUTORIAL
	}

	JUMPTO m_jumpto = JUMPTO.MYPAGE;

	void _sceneChange(bool i_IsFirst)
	{
		m_jumpto = JUMPTO.MYPAGE;
		// If the tutorial is active, all three restore files are deleted and the tutorial path is
		// taken; otherwise restore files are used only when Resume.m_use is set.
		MLTutorialManager.Initialize(false, MLConstantEnum.Tutorial.TP_END);
		if (MLTutorialManager.IsTutorial())
		{
			Battle2Restore.DeleteRestoreFile();
			DungeonRestore.DeleteRestoreFile();
			MapRestore.DeleteRestoreFile();
			m_jumpto = JUMPTO.TUTORIAL;
		}
		else
		{
			Battle2Restore.DeleteRestoreFile_ifTutorialOn();
			DungeonRestore.DeleteRestoreFile_ifTutorialOn();
			MapRestore.DeleteRestoreFile_ifTutorialOn();
			if (MLDebugBattle.Resume.m_use)
			{
				// A battle file together with a map file selects BATTLE, with or without a dungeon
				// file. Dungeon and map files without a battle file select DUNGEON, and a map file
				// alone selects MAP. For example, only map and dungeon files present gives
				// DUNGEON.
				if ((Battle2Restore.ExistsFile() && DungeonRestore.ExistsFile() && MapRestore.ExistsFile()) ||
					(Battle2Restore.ExistsFile() && MapRestore.ExistsFile())
					)
				{
					m_jumpto = JUMPTO.BATTLE;
				}
				else
					if ((DungeonRestore.ExistsFile() && MapRestore.ExistsFile()))
				{
					m_jumpto = JUMPTO.DUNGEON;
				}
				else
					if (MapRestore.ExistsFile())
				{
					m_jumpto = JUMPTO.MAP;
				}
			}
		}

		if(m_jumpto == JUMPTO.TUTORIAL)
		{
			MLLocalCharaData.Reset();
			// m_charaOrTank is set to the inverse of the front character's ride check.
			DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
			m_StateMachine.Goto(_tutorialSceneChange);
		}
		else
		if(m_jumpto == JUMPTO.BATTLE)
		{
			// Dungeon and map restores are loaded only if their files exist; the battle itself
			// always starts in RESUME mode.
			if (DungeonRestore.ExistsFile())
			{
				DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
				DungeonRestore.Load();
			}
			if( MapRestore.ExistsFile() ){
				DungeonInfo.m_MapStartMode = Battle2.STARTMODE.RESUME;
				MapRestore.Load();
			}
			//復帰時初期化
			DungeonInfo.m_mainFrow_callFromMap = true;

			Battle2Info.m_startMode = Battle2.STARTMODE.RESUME;
			m_StateMachine.Goto(_restorescene);
		}
		else
		if (m_jumpto == JUMPTO.DUNGEON)
		{
			DungeonInfo.m_mainFrow_callFromMap = true;
		
				DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.RESUME;
				DungeonInfo.m_MapStartMode = Battle2.STARTMODE.RESUME;
				MapRestore.Load();
				DungeonRestore.Load();
				m_StateMachine.Goto(_restorescene);
		}
		else
		if (m_jumpto == JUMPTO.MAP)
		{
			DungeonInfo.m_MapStartMode = Battle2.STARTMODE.RESUME;
			MapRestore.Load();
			m_StateMachine.Goto(_restorescene);
		}
		else
		{
			MLLocalCharaData.Reset();
			DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
			MLSceneManager.ChangeScene("MyPageScene");
			MLExLoading.HideWithTips();
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			// _wait is an empty state that keeps the machine idle while the scene changes.
			m_StateMachine.Goto(_wait);
		}
	}

	bool m_waitForPartyCreation = false;
	void _restorescene( bool bFirst )
	{
		// The first call starts the party load and clears the flag; later calls wait until its
		// callback sets the flag.
		if( bFirst ){
			m_waitForPartyCreation = false;
			PartyLoadAPI.Procession(()=>{
				m_waitForPartyCreation = true;

			});
		}else{
			if( m_waitForPartyCreation )
			{
				switch( m_jumpto )
				{
				case JUMPTO.MAP:
					MLSceneManager.ChangeScene("MapScene");
					break;
				case JUMPTO.DUNGEON:
					MLSceneManager.ChangeScene("DungeonPreScene");
					break;
				case JUMPTO.BATTLE:
					// A battle resume goes through _closeShutter, which itself changes scene and
					// ends the input block.
					m_StateMachine.Goto(_closeShutter);
					return;
				default:
					// Only MAP, DUNGEON and BATTLE lead to this state, so any other value throws.
					throw new System.SystemException();
				}
				MLExLoading.HideWithTips();
				InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
				m_StateMachine.Goto(_wait);
			}
		}
	}

	void _closeShutter(bool bFirst)
	{
		if (bFirst)
		{
			Battle2Shutter.CLOSE(Battle2Shutter.TYPE.BATTLE_FIN);
			// The shutter is closed and the state machine's wait count is set to 10; the scene
			// change happens on a later, non-first call.
			m_StateMachine.SetWantCnt(10);
		}
		else
		{
			MLSceneManager.ChangeScene("Battle2Scene");
			MLExLoading.HideWithTips();
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			m_StateMachine.Goto(_wait);
		}
	}

	void _tutorialSceneChange(bool i_IsFirst)
	{
		if(!i_IsFirst)
		{
			return;
		}

		// "Start", "GoOpening", "GoIntro" and "next_status" are markers handled below, not scene
		// names. Statuses not listed keep the default "MyPageScene".
		MLConstantEnum.Tutorial now = MLTutorialManager.GetTutorialStatus();
		string nextSceneName = "MyPageScene";

		switch(now)
		{
		case MLConstantEnum.Tutorial.TP_START:
			nextSceneName = "Start";
			break;
		case MLConstantEnum.Tutorial.TP_OPENING_STORY:
			nextSceneName = "GoOpening";
			break;
		case MLConstantEnum.Tutorial.TP_INTRODUCTION:
			nextSceneName = "GoIntro";
			break;
		case MLConstantEnum.Tutorial.TP_INPUT_PLAYER_NAME:
			// For example, with a name already set, the current status is completed and the game
			// moves to "Atavar_Tank_Make"; with an empty name, the intro panel is shown.
			if(string.Empty != Global.param.user.user.name){
				nextSceneName = "next_status";
				m_NextTutorialScene = "Atavar_Tank_Make";
			}else{
				nextSceneName = "GoIntro";
			}
			break;
		case MLConstantEnum.Tutorial.TP_CHARA_CREATE:
			// If at least one character exists, this status is completed and the next scene is
			// "Atavar_Tank_Make"; otherwise the game goes to "Atavar_Tank_Make" without completing
			// the status.
			if(1 <= Global.param.user.user_character_list.Count){
				nextSceneName = "next_status";
				m_NextTutorialScene = "Atavar_Tank_Make";
			}else{
				nextSceneName = "Atavar_Tank_Make";
			}
			break;
		case MLConstantEnum.Tutorial.TP_TF_TEACH:
			nextSceneName = "Atavar_Tank_Make";
			break;
		case MLConstantEnum.Tutorial.TP_TF_EQUIP:
			nextSceneName = "Atavar_Tank_Make";
			break;
		case MLConstantEnum.Tutorial.TP_TF_CHANGE_WEAPON:
			nextSceneName = "Atavar_Tank_Make";
			break;
		case MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TALK_OFFICER:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TAKE_ON_QUEST:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_GO_MYPAGE:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_START:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MAP:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_MAP:
			nextSceneName = "MapScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_DUNGEON:
			nextSceneName = "DungeonScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_GO_MYPAGE:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ1_END:
			nextSceneName = "next_status";
			m_NextTutorialScene = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TAKE_ON_TQ2:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_START:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_MYPAGE:	nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_MAP:
			nextSceneName = "MapScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_DUNGEON:
			nextSceneName = "DungeonScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_GET_REWARD:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_GO_MYPAGE:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ2_END:
			nextSceneName = "next_status";
			m_NextTutorialScene = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ3:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TAKE_ON_TQ_3:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_START:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_MAP:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_DEUNGEON:
			nextSceneName = "MapScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_DUNGEON:
			nextSceneName = "DungeonPreScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GET_REWARD:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_GO_MYPAGE:
			nextSceneName = "HunterOfficeScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ3_END:
			nextSceneName = "next_status";
			m_NextTutorialScene = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TQ_COMP:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_SELECT_OPERATOR:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_TURORIAL_COMP:
			nextSceneName = "MyPageScene";
			break;
		case MLConstantEnum.Tutorial.TP_END:
			nextSceneName = "MyPageScene";
			break;
		}


			MLLocalCharaData.Reset();
			DungeonInfo.m_charaOrTank = !MLLocalCharaData.front_user_character.GetRideTank_and_check_sp();
		// For "Start", the input block ends before the status is completed, and the opening panel
		// is shown in the completion callback.
		if("Start" == nextSceneName)
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			MLTutorialManager.CompleteStatus(
				()=>{MLExLoading.HideWithTips(); m_PanelManger.PanelChangeByIndex((int)TitlePanekKind.OPENING);}
			);
		}
		else
		if("GoOpening" == nextSceneName)
		{
			MLExLoading.HideWithTips();
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			m_PanelManger.PanelChangeByIndex((int)TitlePanekKind.OPENING);
		}
		else
		if("GoIntro" == nextSceneName)
		{
			MLExLoading.HideWithTips();
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			m_PanelManger.PanelChangeByIndex((int)TitlePanekKind.INTRO);
		}
		else
		if("next_status" == nextSceneName)
		{
			// For "next_status", the input block is ended and the scene changed only after the
			// status is completed.
			MLTutorialManager.CompleteStatus(
				()=>{MLExLoading.HideWithTips(); InteractionBlocker.EndForNested(InteractionBlocker.Type.Default); MLSceneManager.ChangeScene(m_NextTutorialScene);}
			);
		}
		else
		{
			// Music stops only on this direct scene-change path.
			AudioManager.StopMusic();
			MLExLoading.HideWithTips();
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			MLSceneManager.ChangeScene(nextSceneName);
		}
		// Every path parks the machine in _wait, so this state runs its work only once.
		m_StateMachine.Goto(_wait);
	}

}
