/*
 * Runs the one-time client boot when this component wakes. Global state is built first. The
 * network layer is then configured from the debug host settings and the serialization choice.
 * After that, singletons for networking, tasks, UI, sound, effects, assets and loading screens are
 * created in a fixed sequence. The static mst_bInitialize flag is set only after the last step, so
 * later Awake calls on any Boot instance return at once.
 */
using UnityEngine;
using System;

public class Boot : MonoBehaviour {

	/// <summary>
	/// This flag is shared by all Boot instances. It stays false if any step in Awake throws, so a
	/// later Awake runs the whole sequence again.
	/// </summary>
	private static bool		mst_bInitialize;
	public	static bool		mst_bParamInitialize;

	// Use this for initialization
	void Awake () {
		if(mst_bInitialize)	return;
		
		_InitStaticObject();
		// This must come before the steps below, because it fills Global.dc, Global.param and
		// Global.commParam, and the title-login check further down reads them.
		Global.Initialize();

		string metal_server = MLDebugHost.APP_HOST;
		string metal_resource = MLDebugHost.RESOURCE_HOST;
		
		// ローカルモードの場合、AssetsホストとApiホストの定義が必須
		if( SysDef.IsLocalMode() && metal_server == null)
		{
			AppUtility.Assert(false, "ローカル環境実行モードなのにAssets/Resources以下にdeveloper.txt自体がないか、\ndeveloper.txtにAPP_HOSTかRESOURCE_HOSTが定義されていない。\nそれとローカル環境実行モードの場合、Development BuildをONにすること。", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION);
		}

		// With the MsgPack debug flag on, binary serialization is chosen, otherwise JSON. The same
		// choice is passed for both serialization arguments.
		NRequestBase.SERIALIZE_TYPE serializeType = MLDebugPrimary.USE_MSGPK.m_use ? NRequestBase.SERIALIZE_TYPE.BINARY : NRequestBase.SERIALIZE_TYPE.JSON;

		// パス系で使用するものは BundleVersion にて初期化されていることが前提
		// LocalFileManager, AssetBundleController, AdvAssetBundleController など
		NRequestBase.initializeStaticMember( false, serializeType, serializeType, metal_server, metal_resource, SysDef.GetVersion() );

		HTTPNetworkManager.Create(null);
		MLTaskScheduler.Create(null);
		ExceptionHandler.Create();
		MLFrame.Create();
		FadeObject.Create(null);

		TextGet.Load();

		GameCenterUtil.Init();

		//自動ログインの有効・無効を適用する
		int isAutoLogin;
		// On first launch the key is missing, so 0 is stored and saved and no login runs. Later
		// launches log in only when the stored value is exactly 1.
		if(PlayerPrefs.HasKey("android_play_autologin")){
			isAutoLogin = PlayerPrefs.GetInt("android_play_autologin");
			if(isAutoLogin == 1){
				GameCenterUtil.ExecLogin();
			}
		} else {
			PlayerPrefs.SetInt("android_play_autologin", 0);
			PlayerPrefs.Save ();
		}

		NotificationManager.InitRemoteNotification();

		// Adjustの初期化
		var adjustConfig = new com.adjust.sdk.AdjustConfig("YOUR_ADJUST_APP_TOKEN", com.adjust.sdk.AdjustEnvironment.Production);
		adjustConfig.setLogLevel( com.adjust.sdk.AdjustLogLevel.Verbose );
		com.adjust.sdk.Adjust.start(adjustConfig);

		InitSoundManager();

		Effect3DAPI.EeffectInit();
		Battle2Save.Init();

		MLLoading.Create();
		MovieClipFactory.Create();
		LocalFileManager.Initialize();

		// The static UI root must exist before the loading and touch-effect objects are attached
		// to it below.
		UIStaticRoot.Create();
		MLExLoading.Create();
		UIStaticRoot.AddChildStaticUIRoot( MLExLoading.GetGameObject() );
		
		MLTouchEffect.Create();
		UIStaticRoot.AddChildStaticUIRoot( MLTouchEffect.GetGameObject() );

		MLConnecting.Initialize();

		//--------------
		// モンスターモデル周り
		MonsterModelAPI.Init();
		//--------------

		// エフェクトの受け皿初期化
		Effect3DAPI.m_manager.Init();

		
		if( !Global.dc.IsON_TITLE_LOGIN() && Global.isMetalDebug )
		{
			ServerParam sp = Global.param;
			HTTPNetworkManager	hnm = HTTPNetworkManager.instance;
			System.Action	cb1 = ()=>{
			
				if( !Global.dc.IsON_TITLE_LOGIN() && MLDebugPrimary.USE_AUDIO.m_use )
				{
					AudioManager.LoadDatas( ()=>{
						MoviePlayerController.LoadDatas( ()=>{
							mst_bParamInitialize = true;
						} );
					} );
				}else{
					mst_bParamInitialize = true;
				}
				
				return;
			};
			sp.InitializeBootDummy( hnm, cb1 );
		}
		
		
		MLParamManager.Create();		// パラメータマネージャ初期化

		MLDebugDisplayLog.Create();

		AssetBundleController.GetInstance();
		AdvAssetBundleController.GetInstance();
		Battle2ABLoadStage.Create();

		// バトルPLPFC事前読み
		Battle2PreLoad.Create();

		mst_bInitialize = true;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Creates a GameObject named StaticObject, adds a StaticGameObject component to it, and stores
	/// both in Global for shared use.
	/// </summary>
	private void _InitStaticObject()
	{
		GameObject go = new GameObject("StaticObject");
		Global.staticObject = go.AddComponent<StaticGameObject>();
		Global.staticObjectRoot = go;
	}

	public static void InitSoundManager()
	{
	    AudioManager.Init();
	}
}
