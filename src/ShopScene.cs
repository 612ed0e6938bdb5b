/*
 * Boots the shop scene and carries the shop mode into it. Setting stores a camp id in _campId
 * before the scene loads; _awake moves it into campId and clears _campId, so each value serves one
 * scene load, and a null or empty id means the normal shop. _start begins the fade and the Loading
 * coroutine, which blocks input until data and the boot panel are ready.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopScene : MLSceneBase
{
	#region フィールド

	public PanelManagerOfShop panelManager;

	public UIBgManager bgManager;			// 背景を管理するクラス

	[SerializeField]
	private UITexture backgroundDefault;    // 背画像：検査
	[SerializeField]
	private UITexture backgroundTraderShop; // 背画像：拿捕

	//  このインスタンス
	private static ShopScene _instance;

	/// <summary>
	/// 表示する背景のID
	/// </summary>
	static public UIBgManager.BgKind bgKind;

	private static string _campId = string.Empty;

	/// <summary>
	/// このインスタンス
	/// </summary>
	public static ShopScene instance
	{
		get
		{
			return _instance;
		}
	}
	/// <summary>
	/// キャンプないしはy拿捕ショップのID
	/// </summary>
	public static string campId
	{
		get;
		private set;
	}
	/// <summary>
	/// 通常ショップか拿捕ショップか ( true : 拿捕ショップ , false : 通常ショップ )
	/// </summary>
	public static bool isTraderShop
	{
		get
		{
			return !string.IsNullOrEmpty( campId );
		}
	}

	#endregion

	#region メソッド

	/// <summary>
	/// 拿捕ショップID (null or empty でも、通常ショップと判定されます)
	/// </summary>
	/// <param name="camp_id"></param>
	public static void Setting(string camp_id)
	{
		_campId = camp_id;
		// Nullで飛んできたらstring.Emptyに変更しておく (めんどくさい downcast はすべてここで行なう )
		if (_campId == null)
		{
			// Null is stored as empty so _awake and isTraderShop see a single form of no id.
			_campId = string.Empty;
		}
	}

	/// <summary>
	/// 遷移情報を解除  util的外部呼出用です。
	/// 勝手に呼び出さないでください
	/// </summary>
	public static void RestCompId()
	{
		ShopScene.campId = string.Empty;
		_campId = string.Empty;
	}

	/// <summary>
	/// シーン固有のインスタンスを初期化する
	/// </summary>
	protected override void _awake()
	{
		campId = _campId;
		// Cleared after copying so a later load without a new Setting call opens the normal shop.
		_campId = string.Empty;
		_instance = this;

		AppUtility.Assert( panelManager != null, "パネルマネージャーが無い", MLErrorCode.ERROR_CODE_CLIENT_ASSERTION );

		bgKind = UIBgManager.BgKind.bg14_shop01;
		if( isTraderShop )
		{
			// Checks run in order and the first match wins, so an id containing both 00 and 01
			// gets trader01; an id containing none of the three keeps the default shop background.
			if( campId.Contains( "00" ) ) {
				bgKind = UIBgManager.BgKind.bg14_trader01;
			} else if( campId.Contains( "01" ) ) {
				bgKind = UIBgManager.BgKind.bg14_trader02;
			} else if( campId.Contains( "02" ) ){
				bgKind = UIBgManager.BgKind.bg14_trader03;
			}
		}
		bgManager.DisplayBg( bgKind, null );
	}

	/// <summary>
	/// シーン固有のデリゲートを登録
	/// </summary>
	protected override void _start()
	{
		FadeObject.FadeInStart(null);	// フェードを始める

		StartCoroutine(Loading());
	}

	private IEnumerator<YieldInstruction> Loading()
	{
		MLLoading.Show(false);
		InteractionBlocker.Start();

		// マスタのロードを待つ
		while (Global.param.master.mst_tool_list == null ||
			   Global.param.user.user_param == null
			   )
		{
			yield return null;
		}

		// 初期パネルを検索して表示
		ML_PanelManager manager = panelManager.GetComponent<ML_PanelManager>();
		// The boot panel index comes from the panel manager, and the loop below waits for both the
		// fade and that panel's busy flag to clear.
		int number = manager.m_BootNumber;
		manager.ShowPanel(number, false);

		// パネル内の更新を待つ
		while (FadeObject.IsFading() || manager.GetPanel(number).m_bBusy)
		{
			yield return null;
		}

		// Input and the loading display are released only after both waits have finished.
		InteractionBlocker.End();
		MLLoading.Hide(false);
		AudioManager.PlayMusic("bgm_008", string.Empty);
	}


	/// <summary>
	/// シーン固有のデリゲートを解除
	/// </summary>
	protected override void _destroy()
	{
		// Clears the static reference so instance returns null once the scene is destroyed.
		_instance = null;
	}

	#endregion

}
