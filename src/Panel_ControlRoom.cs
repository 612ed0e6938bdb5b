/*
 * Drives the control-room top panel through a state machine that runs one state method per Update.
 * StartPanel queues _beforeShowPanel, which loads the operator character; its deferred callback
 * moves to _exDataInit (skipped in the tutorial), then _initBanner and _openPanel, after which the
 * machine idles in _wait. _exDataInit copies unread friend, mail and present counts from the
 * mypage response in m_ExData. AfterStartPanel plays the operator's lines and may go through a
 * helper-log modal and _waitReceiptCheck, which runs a billing receipt check once no modal is
 * open. Most buttons play a line and switch panel or scene in its completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class Panel_ControlRoom : ML_UIPanelBase
{
	// ステートマシン
    private SimpleStateMachine m_StateMachine = null;

    /// <summary>
    /// Opened through m_ModalManager to show the helper-point log, with the response's
    /// helper_notice and user_param as arguments.
    /// </summary>
    public UIModalPassingDataForHelperLog m_HelperModal = null;
	/// <summary>
	/// Caution modal shared by the world-map warnings: the zero-LP and all-defeated texts from the
	/// string table and the three CTX_*_COUTION texts.
	/// </summary>
	public UIModalPassingDataForLpCoution m_ModalLpCoution = null;		// モーダル用
	/// <summary>
	/// Opened with the number of items over the warehouse limit; the result it reports picks the
	/// scene to change to.
	/// </summary>
	public UIModalPassingDataForlItemOver m_ModalItemOver = null;		// アイテムオーバー用

    public MLAdvManager m_AdvManager = null;							// セリフ＆セリフ吹き出しのマネージャー

	/// <summary>
	/// Unread-count labels filled in _exDataInit; each one is optional and skipped when unassigned.
	/// </summary>
	public UILabel m_FriendNumber = null;
	public UILabel m_MailNumber   = null;
	public UILabel m_PresentNumber = null;

    /// <summary>
    /// _waitReceiptCheck polls its modals.Count, and its UIModalGeneralPurpose component supplies
    /// the alerts used by this panel.
    /// </summary>
    public UIModalManager m_ModalManager	= null;						// モーダル用
	public MLPanelManagerWithHF m_PanelManager 	= null;					// パネル管理
    public UIModal m_ModalFullService = null;                           // 会社提携サービス全部明細書

    // チュートリアル
    public Tutorial_ControlRoom m_TutorialPanel = null;

    /// <summary>
    /// Unread badges, hidden during the tutorial and shown otherwise, set in _beforeShowPanel.
    /// </summary>
    public GameObject m_FriendBatch     = null;
    public GameObject m_MailBatch = null;
    public GameObject m_PresentBatch = null;
    public MLShortCutTrayManager m_ShortCutManager = null;

    public MLInfoBannerManager m_BannerManager = null;

    /// <summary>
    /// Billing component assigned in ReceiptCheck; FinishAndUpdateTicket disables it when a check
    /// ends.
    /// </summary>
    BillingManageUtil Mng;

    /// <summary>
    /// Refreshed from user_param.int_mt_all only when FinishAndUpdateTicket shows its alert.
    /// </summary>
    [Header("Ref")]
    public UILabel totalTickets;

    // テーブルからの情報
	public class CRExData
	{
		// 実装まで分かりやすいようにint型にしている
		public int uncheck_friend_num 	= 0;
		public int uncheck_mail_num 	= 0;
		public int uncheck_present_num 	= 0;
        /// <summary>
        /// Set to null once the helper modal has been opened, so AfterStartPanel does not open it
        /// again for the same response.
        /// </summary>
        public NR_parts_helper_notice helper_notice = null;
	};
	/// <summary>
	/// Null until _setCRExData runs on a mypage response; readers check m_ResMyPageTop first, which
	/// is set in the same step.
	/// </summary>
	private CRExData m_CRExData = null;

    // ゲーム情報
    private NReq_mypage_top.ResponseData m_ResMyPageTop = null;

	// 多重押下防止フラグ
	private bool m_bBusy = false;

	// あまり出ないキャラ用　会話パターン
	private readonly string CTX_HUMAN_COUTION =
			"死亡しているキャラクターが\n" +
			"編成されています。\n" +
			"\n"+
			"該当するキャラクターの\n" +
			"蘇生をする事をオススメします。";
	

	// あまり出ない戦車用　会話パターン
	private readonly string CTX_TANK_COUTION =
			"大破している戦車が編成されています。\n" +
			"このまま出撃してもよろしいですか？\n" +
			"\n"+
			"該当する戦車の\n" +
			"修理をする事をオススメします。";

	// あまり出ない戦車&キャラ用　会話パターン
	private readonly string CTX_BOTH_COUTION =
			"死亡しているキャラクターと、\n" +
			"大破している戦車が編成されています。\n" +
			"\n"+
			"該当するキャラクターの蘇生、\n"+
			"戦車の修理をする事をオススメします。";
    
    // === 毎回呼ばれる処理ここから ===

    private void Awake()
	{
		// Created in Awake and parked in _wait, the idle state that every other state returns to.
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// ステート実行
		m_StateMachine.Update();
	}

	void OnDestroy()
	{
	}

	#region << ステート >>
	/// <summary>
	/// Resets the line manager and shortcut tray, points the footer at this scene and hooks its
	/// chat callback, then loads the operator character, using a fixed id literal during the
	/// tutorial. The move to the next state happens only in CreateChara's callback, which goes
	/// through MLDelayFunc.RunAfterFrame. So the Goto(_wait) at the end of this method leaves the
	/// machine idle until that callback moves it on.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// ステータスの初期化
		m_AdvManager.Initialize();
        m_ShortCutManager.Initilaize(true);
		
		// フッターをシーンに合わせる
		m_PanelManager.m_Footer.SetSceneState(Panel_Footer.SCENE.ControlRoom);
		
		// チャットのコールバック設置
		MypageTopUtility.SettingFotterOnClickForCharaVoice(m_PanelManager.m_Footer,m_AdvManager,MypageTopUtility.PanelKind.Top, m_PanelManager );

        // オペレーターのキャラをセリフレベルで生成する
        string oprid = Global.param.user.user_detail.operator_id;
        if (MLTutorialManager.bTutorial)
        {
            oprid = "oprid_00001";
        }
        m_AdvManager.CreateChara(
			MLConstantEnum.SERIF.MYPAGE_TOP,
            oprid,
            delegate() { MLDelayFunc.RunAfterFrame(() =>
            {
                // チュートリアル中なら特殊チュートリアル開始
                if (MLTutorialManager.bTutorial)
                {
                    // The tutorial skips _exDataInit, so no counts are written and _initBanner
                    // sees whatever m_ResMyPageTop already holds.
                    m_TutorialPanel.Initialzie(m_AdvManager);
                    m_StateMachine.Goto(_initBanner);
                }
                else
                {
                    // Outside the tutorial the operator's extra action starts and the response
                    // data step runs before the banner step.
                    m_AdvManager.StartOparatorExAction();
                    m_StateMachine.Goto(_exDataInit);
                }
            }, 1);
        }
        );

        // Badge visibility follows the same tutorial flag, so tutorial screens show no unread
        // badges.
        if (MLTutorialManager.bTutorial)
        {
            m_FriendBatch.SetActive(false);
            m_MailBatch.SetActive(false);
            m_PresentBatch.SetActive(false);
        }
        else
        {
            m_FriendBatch.SetActive(true);
            m_MailBatch.SetActive(true);
            m_PresentBatch.SetActive(true);
        }

		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Copies the response only when m_ExData is a mypage-top response; null or any other type
	/// leaves m_ResMyPageTop as it was. Each label then shows its count, e.g. uncheck_mail_num 3 is
	/// written as "3".
	/// </summary>
	protected void _exDataInit(bool i_bFirst)
	{
		// データ保存
		if (m_ExData != null)
		{
            NReq_mypage_top.ResponseData resMpTop = m_ExData as NReq_mypage_top.ResponseData;
            if(resMpTop != null)
            {
                m_ResMyPageTop = resMpTop;
                _setCRExData(m_ResMyPageTop);
            }
		}

        if ((null != m_FriendNumber))
		{
			if (m_ResMyPageTop != null)
            {
                m_FriendNumber.text = m_CRExData.uncheck_friend_num.ToString();
            }
            else
            {
                // With no response the label gets a random integer from 1 to 999, because
                // Random.Range excludes its upper bound for ints.
                m_FriendNumber.text = UnityEngine.Random.Range(1, 1000).ToString();
            }
		}

		// Mail Box Count.
        if ((null != m_MailNumber))
        {
            if(m_ResMyPageTop != null)
            {
                m_MailNumber.text = m_CRExData.uncheck_mail_num.ToString();
            }
            else
            {
                m_MailNumber.text = UnityEngine.Random.Range(1, 1000).ToString();
            }
        }

		// Present Count.
		if ((null != m_PresentNumber))
        {
            if(m_ResMyPageTop != null)
            {
                m_PresentNumber.text = m_CRExData.uncheck_present_num.ToString();
            }
            else
            {
                m_PresentNumber.text = UnityEngine.Random.Range(1, 1000).ToString();
            }
        }

		m_StateMachine.Goto(_initBanner);
	}

    /// <summary>
    /// Does nothing unless i_bFirst is set, so repeated Updates while waiting here for the banner
    /// callback do not initialize the banner again.
    /// </summary>
    protected void _initBanner(bool i_bFirst)
    {
        if(false == i_bFirst)
        {
            return;
        }

        if((null != m_BannerManager) &&
           (m_ResMyPageTop != null))
        {
            // The move to _openPanel waits for the banner manager's completion callback, which
            // also starts the display.
            m_BannerManager.Initialize(m_ResMyPageTop.sys_banner, delegate ()
            {
                m_BannerManager.StartDisplay();
                m_StateMachine.Goto(_openPanel);
            });
        }
        else
        {
            // In this branch the banner manager is initialized with nulls and the panel opens in
            // the same call, without waiting for a callback.
            m_BannerManager.Initialize(null,null);
            m_StateMachine.Goto(_openPanel);
        }
    }

	protected void _openPanel(bool i_bFirst)
	{
		// パネル表示に伴うフラグの設置
		_endRady();
		
		// 待機モード
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Stops the banner before flagging shutdown, then forces a full collection with GC.Collect
	/// before going idle.
	/// </summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
        if((null != m_BannerManager))
        {
            m_BannerManager.StopDisplay();
        }

		// パネル終了処理のフラグ設置
		_endRady();

        // ガベージコレクト
        GC.Collect();

		// 待機モード
		m_StateMachine.Goto(_wait);
	}

    /// <summary>
    /// Opens the helper log, clears the cached notice so it is shown once, and hands over to
    /// _waitReceiptCheck.
    /// </summary>
    protected void _showHelperPanel(bool i_bFirst)
    {
        // モーダル表示
        m_ModalManager.Open<UIModalPassingDataForHelperLog>(m_HelperModal).Args(m_ResMyPageTop.helper_notice, m_ResMyPageTop.user_param);
        m_CRExData.helper_notice = null;
        m_StateMachine.Goto(_waitReceiptCheck);
    }

    /// <summary>
    /// Polls every frame until the modal manager has no open modals. It moves to _wait before
    /// calling ReceiptCheck, so the next Update does not start the check a second time. The billing
    /// callbacks return the machine to _wait when they finish.
    /// </summary>
    protected void _waitReceiptCheck(bool i_bFirst)
    {
        if (1 > m_ModalManager.modals.Count )
        {
            m_StateMachine.Goto(_wait);

            ReceiptCheck();
        }
    }
    #endregion
    // === 毎回呼ばれる処理ここまで ===

    // === ボタン処理ここから ===
	// Cブロック終了後
	public void AfterStartPanel()
	{
        // In the tutorial, only the tutorial panel is told that the panel has opened; lines,
        // helper log and receipt check are all skipped.
        if (MLTutorialManager.bTutorial)
        {
            m_TutorialPanel.bAfterOpenPanel = true;

            return;
        }

        // マイページトップオート会話
        m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_TOP, Global.param.user.user_detail.operator_id
                                , null                              // 会話終了時のコールバック
                                , true                                     // 会話バーをゲージ連動
                                , false                                    // 戦車からのアドバイスを使うか
                                , false                                    // ランダムか
                                , true                                     // オートか
                                );

        // Without a mypage response there is no helper data or receipt step, and the machine stays
        // in its current state.
        if (m_ResMyPageTop ==null) return;

        // A notice whose get_helper_point is above zero opens the log first; a null or zero count
        // falls through to the startup check. After the log closes, _waitReceiptCheck runs the
        // receipt check.
        if (m_CRExData.helper_notice != null)
        {
            int? getCount = m_CRExData.helper_notice.get_helper_point;
            if ((getCount != null) && (0 < getCount.Value))
            {
                // モーダル表示
                m_ModalManager.Open<UIModalPassingDataForHelperLog>(m_HelperModal).
                    Args(m_ResMyPageTop.helper_notice, m_ResMyPageTop.user_param);
                m_CRExData.helper_notice = null;
                m_StateMachine.Goto(_waitReceiptCheck);
                return;
            }
        }

        // Right after startup, the receipt check runs through _waitReceiptCheck, which proceeds at
        // once when no modal is open. FinishAndUpdateTicket clears this flag, so later visits skip
        // the check.
        if (Global.commParam.m_justAfterStartUp)
        {
           m_StateMachine.Goto(_waitReceiptCheck);
           return;
        }
        Global.commParam.m_justAfterStartUp = false;

        m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Queues the show sequence before the base class starts the panel; the queued state runs on a
	/// later Update.
	/// </summary>
	public override void StartPanel()
	{
        m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}

	/// <summary>
	/// Stops the operator's extra action and queues the shutdown state before the base class shuts
	/// the panel.
	/// </summary>
	public override void ShutPanel()
	{
		m_AdvManager.EndOperatorExAction();
        m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}

	/// <summary>
	/// Builds a fresh CRExData for each response, so a notice cleared earlier comes back if a new
	/// response carries one.
	/// </summary>
	private void _setCRExData(NReq_mypage_top.ResponseData i_MypageRes)
	{
		m_CRExData = new CRExData();
		m_CRExData.uncheck_friend_num 	= i_MypageRes.uncheck_friend_num;
		m_CRExData.uncheck_mail_num 	= i_MypageRes.uncheck_mail_num;
		m_CRExData.uncheck_present_num 	= i_MypageRes.uncheck_present_num;
        m_CRExData.helper_notice = i_MypageRes.helper_notice;
	}

    /// <summary>
    /// Makes sure a billing component exists, gives it the metal-ticket master list, blocks input
    /// and shows the loading indicator, then starts the purchase check. Each of its four callbacks
    /// ends in FinishAndUpdateTicket, which undoes the blocking. Only the last one also passes the
    /// general-purpose modal and a notice text, so only that outcome shows an alert.
    /// </summary>
    private void ReceiptCheck()
    {
        // 商品課金チェック用（課金処理に必要なコンポーネント）
        if (GameObject.Find("BillingManageUtil") == null)
        {
            // The component is added to this object only when no object named BillingManageUtil is
            // found in the scene; Mng is assigned only here.
            Mng = gameObject.AddComponent<BillingManageUtil>();                 // 課金処理に必要なコンポーネント
        }

        // 商品課金チェック用（課金処理に必要なコンポーネント）
        IEnumerable<NR_parts_mst_metal_ticket> metalTicketList = Global.param.master.GetMstMLTicketList();
        Mng.setProductIdList(metalTicketList);

        var gmanager = m_ModalManager.GetComponent<UIModalGeneralPurpose>();

        // Input blocking and the loading indicator stay on until FinishAndUpdateTicket ends them.
        InteractionBlocker.Start();
        MLLoading.Show();

        Mng.StartBuyItem(null, ()=>FinishAndUpdateTicket(Mng), ()=>FinishAndUpdateTicket(Mng), ()=>FinishAndUpdateTicket(Mng),
            () => FinishAndUpdateTicket(Mng, gmanager, "前回MT購入の際に不具合が発生しました\nが現在は復旧しております。\nMTが付与されているか、お客様による確認を\nお願い致します。"));
    }

    // ローカルで課金が成功した場合に呼ばれる。
    private void FinishAndUpdateTicket(BillingManageUtil i_util = null, UIModalGeneralPurpose i_modalManager = null, string i_modalMessage = null)
    {
        // Disables the billing component, lifts the input block and hides the loading indicator on
        // every path. With a modal, it refreshes the ticket label, shows a big alert, and clears
        // the startup flag and returns to _wait only when the alert starts closing. Without a
        // modal, it does both at once.
        if (i_util != null)
        {
            i_util.enabled = false;
        }

        InteractionBlocker.End();
        MLLoading.Hide();

        if (i_modalManager != null)
        {
            totalTickets.text = Global.param.user.user_param.int_mt_all.ToString();

            i_modalManager.Alert(
                i_modalMessage,
                null,
                UIModalGeneralPurposeFlags.Big
            ).onCloseStarted.Add(new NGUIEventDelegate.Callback(() => {
                Global.commParam.m_justAfterStartUp = false;

                m_StateMachine.Goto(_wait);
            }));
        }
        else
        {
            Global.commParam.m_justAfterStartUp = false;
            m_StateMachine.Goto(_wait);
        }
    }
    // --- コールバック ---

    // ワールドマップボタン（移動シーン）
    public void OnWorldMapClick()
    {
        // 多重押下防止
        if (m_bBusy) { return; }

        // 戻る時の為に多重操作防止フラグは解除しないでおく

        // チュートリアル中なら、特にモーダル無しで移動
        if (MLTutorialManager.bTutorial)
        {
            // During the tutorial the panel changes directly, with no warnings or line and without
            // setting m_bBusy.
            m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.WORLDMAP, false);
            return;
        }

        //アイテムの総数を取得する
        int iTotalItemNum = Global.param.user.GetWarehouseContentsNum();

        // もし所持アイテムが所持限界数を超えている場合、ここでモーダルを表示(ここではメッセージ表示処理を実装しないで良い)
        if (iTotalItemNum > Global.param.user.user_detail.store_max)
        {
            // Excess count passed to the modal, e.g. 105 items with store_max 100 gives 5. A
            // result other than the three handled below leaves the player on this panel.
            int iItemOverNum = iTotalItemNum - Global.param.user.user_detail.store_max;

            m_ModalManager.Open<UIModalPassingDataForlItemOver>(m_ModalItemOver).Args(iItemOverNum).Callback(
                delegate (ModalItemOver.ItemOverResult res)
                {

                    if (res == ModalItemOver.ItemOverResult.Sell)		// 購入処理
                    {
                        MLSceneManager.ChangeScene("ShopScene");
                    }
                    else if (res == ModalItemOver.ItemOverResult.Extension)       // 倉庫拡張
                    {
                        MLSceneManager.ChangeScene("MetalShopScene");
                    }
                    else if (res == ModalItemOver.ItemOverResult.ThrowAway)		// 倉庫画面へ（アイテム破棄）
                    {
                        MLSceneManager.ChangeScene("WarehouseScene");
                    }

                }
            );
        }
        else if (AppUtility.GetMainTeam() == null)
        {
            // メインチームが編成されていない
            var gmanager = m_ModalManager.GetComponent<UIModalGeneralPurpose>();
            // Alert with an empty callback, so the player stays on this panel.
            gmanager.Alert(
                "メインチームが編成されていません。",
                ()=>
                {
                    // 何もしない
                },
                UIModalCallbackTiming.Default,
                UIModalGeneralPurposeFlags.Caution
            );
        }
            
        else if (AppUtility.IsZeroLpInMainTeam())
        {
            // The zero-LP and all-defeated cautions attach no callback, so neither case leads on
            // to the world map from here.
            m_ModalManager.Open<UIModalPassingDataForLpCoution>(m_ModalLpCoution).Args(TextGet.GetText(StringTableKeys.KEY.modal_lifepoint_warning));
        }

        // メインキャラクター全滅判定（メインチームから持ってきてます）
        else if (AppUtility.IsAllDeathCharacterInMainTeam())
        {
            m_ModalManager.Open<UIModalPassingDataForLpCoution>(m_ModalLpCoution).Args(TextGet.GetText(StringTableKeys.KEY.modal_mainteam_total_defeat));
        }

        // モード関係なくモーダル表示（会話パターンだけ分岐）
        else if (AppUtility.IsDeathCharacterInMainTeam() && AppUtility.IsBadlyDamagedTankInMainTeam())
        {
            //パターン4
            m_ModalManager.Open<UIModalPassingDataForLpCoution>(m_ModalLpCoution).Args(CTX_BOTH_COUTION).Callback(
                delegate{
                    // The combined check comes before the single dead-character and damaged-tank
                    // checks, because a team with both would otherwise match a single-case text
                    // first. Each of these three cautions continues to the world map through its
                    // callback, and none of them sets m_bBusy.
                    _goWorldMap();
                }
            );
        }
        else if (AppUtility.IsDeathCharacterInMainTeam())
        {
            //パターン2
            m_ModalManager.Open<UIModalPassingDataForLpCoution>(m_ModalLpCoution).Args(CTX_HUMAN_COUTION).Callback(
                delegate {
                    // Dead character only: after the caution, the world-map move goes ahead.
                    _goWorldMap();
                }
            );
        }
        else if (AppUtility.IsBadlyDamagedTankInMainTeam())
        {
            //パターン3
            m_ModalManager.Open<UIModalPassingDataForLpCoution>(m_ModalLpCoution).Args(CTX_TANK_COUTION).Callback(
                delegate {
                    // Badly damaged tank only: after the caution, the world-map move goes ahead.
                    _goWorldMap();
                }
            );

        }
        // 警告無し
        else
        {
            // 戻る時の為に多重操作防止フラグは解除しない
            m_bBusy = true;

            // 会話→ワールドマップへ
            _goWorldMap();
        }
    }

    /// <summary>
    /// Plays a random world-map line and changes to the world-map panel only from the line's
    /// completion callback, clearing m_bBusy first so the flag is free when this panel is shown
    /// again.
    /// </summary>
    private void _goWorldMap()
    {
        m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_WORLDMAP_BTN, Global.param.user.user_detail.operator_id
            , () => {
                // 戻った時にフラグを元に戻す
                m_bBusy = false;

                m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.WORLDMAP, false);
            }                             			// 会話終了時のコールバック
            , true                                      // 会話バーをゲージ連動
            , false                                     // 戦車からのアドバイスを使うか
            , true                                     	// ランダムか
            , true                                     	// オートか
        );
    }

    // 仲間達ボタン
    public void OnFriendClick()
	{
		// マイページトップオート会話
		m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_COMRADE_INFO_BTN, Global.param.user.user_detail.operator_id
			, () => {
                // 戻ったときの為に仲間達はいつもと違うボタンから飛ぶことを明示しておく
                Global.commParam.bGoMyPageUseComrade = true;

                // The flag is set before ComradeScene loads, so that a later return can tell that
                // this route was taken.
                MLSceneManager.ChangeScene("ComradeScene");
            }     
			, true          // 会話バーをゲージ連動
			, false         // 戦車からのアドバイスを使うか
			, true         // ランダムか
			, true         // オートか
		);
	}
    
    // 会社提携サービスボタン
    public void OnFullClick()
    {
        // 全部見るサービスモーダル表示
        m_ModalManager.Open(m_ModalFullService);
    }

    // プレゼントボタン
    public void OnPresentClick()
	{
		// マイページトップオート会話
		m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_PRESENTBOX_BTN, Global.param.user.user_detail.operator_id
			, () => {
				// パネル切り替え（プレゼントBOX）
                m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.PRESENT_BOX
                                                  , null
                                                  , m_PanelManager.GetHeaderFooterList()
                                                  , false);
            }     
			, true         	// 会話バーをゲージ連動
			, false        	// 戦車からのアドバイスを使うか
			, true        	// ランダムか
			, true        	// オートか
		);
	}

    // メールボタン
    public void OnMailBoxClick()
	{
		// マイページトップオート会話
		m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_MAILBOX_BTN, Global.param.user.user_detail.operator_id
			, () => {
				// パネル切り替え（メールボックス）
                m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.MAIL_BOX
                                                  , null
                                                  , m_PanelManager.GetHeaderFooterList()
                                                  , false);
            }     
			, true         	// 会話バーをゲージ連動
			, false        	// 戦車からのアドバイスを使うか
			, true        	// ランダムか
			, true        	// オートか
		);
	}

    // 施設ボタン
    public void OnFacilitiesClick()
    {
        // Switches straight to the facilities panel, without an operator line.
        m_PanelManager.PanelChangeByIndex((int)MLRouteManager.SCENE.FACILITIES, false);
    }
	// === ボタン処理ここまで ===
}
