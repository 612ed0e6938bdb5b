/*
 * Shows the employment ranking: the player's own count, rank and crown, the ranking period, and
 * the first page of the list. Showing the panel moves its state machine into _beforeShowPanel.
 * That step sends one ranking request from offset 0 for RANKING_LIST_LIMIT entries, and the
 * response callback fills the labels and list and reports ready. Without master data, the labels
 * get fixed values and no request is sent. The prize button opens a web view in a modal;
 * m_WebViewManager blocks a second open until the view is closed.
 */
using System;
using UnityEngine;

public class Panel_Ranking : ML_UIPanelBase
{
    /// <summary>ランキングリスト１ページの表示数.</summary>
    public const int RANKING_LIST_LIMIT = 100;

    /// <summary>ステートマシン.</summary>
    private SimpleStateMachine m_StateMachine;

    /// <summary>パネルマネージャー.</summary>
    public MLPanelManagerWithHF m_PanelManager;

    /// <summary>モーダルマネージャー.</summary>
    public UIModalManager m_ModalManager;

    /// <summary>ランキングリスト.</summary>
    public RankingList m_RankingList;

    /// <summary>ランキング期間の文言.</summary>
    public UILabel m_TxPeriod;

    /// <summary>自分の順位.</summary>
    public UILabel m_MyRanking;

    /// <summary>雇用数.</summary>
    public UILabel m_MyEmployNum;

    /// <summary>自分の王冠.</summary>
    public UISprite m_MyCrown;

    /// <summary>リクエスト関連.</summary>
    private NReq_salon_get_employ_ranking m_ReqRanking;

    /// <summary>レスポンス関連.</summary>
    private NReq_salon_get_employ_ranking.ResponseData m_ResRanking;

    /// <summary>"{0}回".</summary>
    private readonly string CTX_RANKING_COUNT = "{0}回";

    /// <summary>"{0}位".</summary>
    private readonly string CTX_RANKING_UNIT = "{0}位";

    /// <summary>期間表示文言.</summary>
    private readonly string CTX_RANKING_TERM = "{0}/{1} {2}:{3} ～ {4}/{5}" +
        " {6}:{7}";

    /// <summary>王冠のアレイ.</summary>
    private string[] m_crownArray = new string[3] { "crownGoid01"
                                                    ,"crownSilver01"
                                                    ,"crownCopper01"
                                                    };

    /// <summary>WebView関連.</summary>
    private WebViewManager m_WebViewManager;
    #region モノビヘイビア関数

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// Use this for initialization.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// Update is called once per frame.
    /// </summary>
    void Update()
    {
        m_StateMachine.Update();
    }

    /// <summary>
    /// On destroy.
    /// </summary>
    private void OnDestroy()
    {

    }
    #endregion

    #region ステートマシン関数

    /// <summary>
    /// 初期化後に行う処理.
    /// </summary>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // With no master data loaded, no request is sent; the labels are filled directly and the
        // panel reports ready at once.
        if (Global.param.master == null)
        {
            _setPlayerEmployCount(8888888);
            _setPlayerRanking(2);
            _setTerm();
            _endRady();
            m_StateMachine.Goto(_wait);
            return;
        }

        m_ReqRanking = new NReq_salon_get_employ_ranking();
        // The machine moves to _wait right away. Only a response that passes the error check fills
        // the screen and calls _endRady.
        m_ReqRanking.start(0, RANKING_LIST_LIMIT, (NReq_salon_get_employ_ranking.ResponseData res) =>
        {

            if (ErrorCheck.ResponceErrorCheck(res.header, true) == false)
            {
                // A null rank shows a count of 0 and a rank of "--" with the crown hidden.
                if (res.rank == null)
                {
                    _setPlayerEmployCountEmpty();
                    _setPlayerRankingEmpty();
                }
                else
                {
                    _setPlayerEmployCount(res.rank.employ_count);
                    _setPlayerRanking(res.rank.rank);
                }

                _setTerm(res.employ_ranking_term);

                //リストの初期化処理
                if (null != m_RankingList)
                {
                    // RANKING_LIST_LIMIT is passed again, so the list is set up for the same
                    // number of entries the request asked for.
                    m_RankingList.Initialize(RANKING_LIST_LIMIT, res);
                }

                _endRady();
            }
        });

        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 終了時に行う処理.
    /// </summary>
    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 非表示直後処理.
    /// </summary>
    public void AfterHide()
    {

    }

    #endregion

    #region イベント関数
    /// <summary>
    /// Panels the start.
    /// </summary>
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);

        base.StartPanel();
    }

    /// <summary>
    /// Panels the shut.
    /// </summary>
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }

    #endregion


    #region privatse関数

    /// <summary>
    /// 雇用数のセット.
    /// </summary>
    /// <param name="i_Ranknum">I_ranknum.</param>
    private void _setPlayerEmployCount(int i_Ranknum)
    {
        m_MyEmployNum.text = string.Format(CTX_RANKING_COUNT, i_Ranknum.ToString());
    }

    /// <summary>
    /// 雇用数のセットEmpty.
    /// </summary>
    private void _setPlayerEmployCountEmpty()
    {
        m_MyEmployNum.text = string.Format(CTX_RANKING_COUNT, "0");
    }

    /// <summary>
    /// プレイヤーランキングのセット.
    /// </summary>
    /// <param name="i_RankingNum">I_ranking num.</param>
    private void _setPlayerRanking(int i_RankingNum)
    {
        // Ranks 1 to 3 pick a crown sprite at index rank-1; rank 2 uses index 1, the second entry
        // of m_crownArray. Rank 5 hides the crown and shows "5位".
        if (i_RankingNum <= 3)
        {
            m_MyCrown.enabled = true;
            m_MyCrown.spriteName = m_crownArray[i_RankingNum - 1];
        }
        else
        {
            m_MyCrown.enabled = false;
        }

        m_MyRanking.text = string.Format(CTX_RANKING_UNIT, i_RankingNum.ToString());
    }

    /// <summary>
    /// プレイヤーランキングのセットEmpty.
    /// </summary>
    private void _setPlayerRankingEmpty()
    {
        m_MyCrown.enabled = false;

        m_MyRanking.text = string.Format(CTX_RANKING_UNIT, "--");
    }

    /// <summary>
    /// ランキング期間のセット.
    /// </summary>
    /// <param name="i_MstTerm">I_mst term.</param>
    private void _setTerm(NR_parts_mst_employ_ranking_term i_MstTerm = null)
    {
        if (i_MstTerm == null)
        {
            // Without a term, a fixed period text is shown instead of parsed dates.
            m_TxPeriod.text = "2/15 12:00 ～ 3/15 13:00";
            return;
        }

        // Both dates are read with DateTime.Parse under the current culture; a string it cannot
        // read throws here.
        DateTime dtStart = DateTime.Parse(i_MstTerm.start_date);
        DateTime dtEnd = DateTime.Parse(i_MstTerm.end_date);

        // Each part is padded to two digits, so a month of 9 and a minute of 5 print as "09" and
        // "05".
        string text = string.Format(CTX_RANKING_TERM, dtStart.Month.ToString("00"), 
                                                      dtStart.Day.ToString("00"), 
                                                      dtStart.Hour.ToString("00"), 
                                                      dtStart.Minute.ToString("00"), 
                                                      dtEnd.Month.ToString("00"), 
                                                      dtEnd.Day.ToString("00"), 
                                                      dtEnd.Hour.ToString("00"), 
                                                      dtEnd.Minute.ToString("00"));
        m_TxPeriod.text = text;
    }
    #endregion

    #region イベント関数
    /// <summary>
    /// バックボタンをクリック
    /// </summary>
    public void OnBackClick()
    {
        // Returns to the salon top and restores the header and footer, which the salon top hides
        // whenever it moves to another panel.
        m_PanelManager.PanelChangeByIndex((int)SalonScene.Panel_Kind.SalonTop, false);
        m_PanelManager.ShowHeader();
        m_PanelManager.ShowFooter();
    }

    /// <summary>
    /// 「景品一覧を見る」
    /// </summary>
    public void OnPrizeClick()
    {
        // A non-null manager means a web view is already open, so a second tap does nothing until
        // that view closes.
        if(m_WebViewManager != null)
        {
            return;
        }
        VoiceUtility.PlayRankingRewardVoice();

        m_WebViewManager = WebViewManager.Instance;

        WebUrlData webUrlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
        // The url is written onto the asset loaded from Resources before the asset is handed to
        // the modal.
        webUrlData.url = MLDebugHost.APP_HOST + "rankingreward/";

        // Both this close callback and the modal callback end the view and clear the field. The
        // null check makes whichever runs second do nothing, and clearing the field lets the
        // button open the view again.
        m_WebViewManager.CloseCallBack = () =>
        {
            if (m_WebViewManager != null)
            {
                m_WebViewManager.end();
                m_WebViewManager = null;
            }
        };

        FindObjectOfType<UIModalManager>()
            .Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView)
            .Args(m_WebViewManager, webUrlData)
            .Callback(()=>
            {
                if (m_WebViewManager != null)
                {
                    m_WebViewManager.end();
                    m_WebViewManager = null;
                }
            });
    }
    #endregion

}
