using UnityEngine;

/// <summary>
/// 人間ステータスモデル用パネル.
/// </summary>
public class Panel_HumanStatus : ML_UIStatusPanelBase
{
    /// <summary>自身のパネルインデックス.</summary>
    public int m_MyPanelIndex;

    /// <summary>戻るボタンを押したした時に戻るパネルインデックス.</summary>
    public int m_BackPanelIndex { private get; set; }

    /// <summary>パネルマネージャー.</summary>
    public MLPanelManagerWithHF m_PanelManager;

    // ユーザー情報
    /// <summary>ユーザー情報1.</summary>
    public MLUIPlayerBasicParam m_PlayerUI;

    /// <summary>ユーザー情報2.</summary>
    public MLUICharaBasicParam m_CharaUI;

    /// <summary>タブマネージャー.</summary>
    public UIHumanStatusTabManager m_TabManager;

    /// <summary>戦車パネル.</summary>
    public Panel_TankStatus m_PanelTankStatus;

    /// <summary>人間モデルパネル.</summary>
    public Panel_HumanModel m_PanelHumanModel;
    public UIButton m_BtnTankStatus;

    public Panel_HumanStatus() { }

    #region モノビヘイビア関数

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // Falls back to searching the scene when the inspector link is empty; the result can still
        // be null if no such panel exists.
        if (null == m_PanelTankStatus)
        {
            m_PanelTankStatus = FindObjectOfType<Panel_TankStatus>();
        }
        if (null == m_PanelHumanModel)
        {
            m_PanelHumanModel = FindObjectOfType<Panel_HumanModel>();
        }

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
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        m_PanelManager.HideHeader();
        m_PanelManager.HideFooter();

        _baseInitialize();

        bool isFriend = false;

        //戦車ステータス・人間モデルパネルからの場合はリクエストを挟まないようにします
        if (m_PanelTankStatus.m_MyPanelIndex == m_PanelManager.m_CurrentIndex ||
            m_PanelHumanModel.m_MyPanelIndex == m_PanelManager.m_CurrentIndex )
        {

            // Data is reused only when a summary param has already been passed in; otherwise the
            // branch below fetches it again.
            if (m_SummaryStatusParam != null)
            {
                isFriend = true;
            }
        }
        
        if (isFriend)
        {
            _requestEndInit();
            _endRady();
            m_StateMachine.Goto(_wait);
        }
        else
        {
            // Only a fresh entry records the back target and resets the button state; the
            // panel-to-panel switches keep the values handed over.
            m_BackPanelIndex = m_PanelManager.m_CurrentIndex;
            m_BtnStateData = new BtnStateData();

            _requestGetUser();
            m_StateMachine.Goto(_wait);
        }
    }

    /// <summary>
    /// 終了時に行う処理.
    /// </summary>
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected override void _endRequest(bool i_bFirst)
    {
        // Runs only on the first frame of the state, so the UI is set up once for each completed
        // request.
        if (i_bFirst)
        {
            _requestEndInit();
            _endRady();
            m_StateMachine.Goto(_wait);
        }

    }

    private void _requestEndInit()
    {
        // タブ
        m_TabManager.Initialize();

        // ボタン
        _settingButtons();
        _settingBtnStateData();
        _setBtnStateByStateData();

        // ユーザー基本情報
        m_PlayerUI.Setting(m_UserSummary);
        m_CharaUI.Setting(m_SummaryStatusParam);

        //AIに戦車を持っていたらボタンを有効化
        if (m_SummaryStatusParam.TankAI != null)
        {
            m_BtnTankStatus.isEnabled = true;
        }
        else
        {
            m_BtnTankStatus.isEnabled = false;
        }

        if (m_ExData == null)
        {
            return;
        }

        // 友達申請関連のステート
        Panel_Search.SearchTakeOverData searchTakeParam = m_ExData as Panel_Search.SearchTakeOverData;
        // m_ExData can hold other kinds of data; the friend button state is touched only when it
        // is search hand-over data.
        if (searchTakeParam != null)
        {
            // 友達申請から来た場合はボタンを無効化
            if (searchTakeParam.m_bApply)
            {
                m_BtnGotoFriendComrade.isEnabled = false;
            }
            else
            {
                m_BtnGotoFriendComrade.isEnabled = true;
            }
        }

    }

    /// <summary>
    /// 終了時に行う処理.
    /// </summary>
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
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
    
    /// <summary>
    /// 戻るボタンを押した時.
    /// </summary>
    public void OnBackClick()
    {
        // 戻る先に渡す
        ML_UIPanelBase backPanel = m_PanelManager.GetPanel(m_BackPanelIndex);

        if (m_ExData != null)
        {
            backPanel.m_ExData = m_ExData;
        }

        // Clears the summary so that the next entry is not treated as a return from the tank or
        // model panel and fetches again.
        m_SummaryStatusParam = null;
        m_PanelManager.PanelChangeByIndex(m_BackPanelIndex, false);
    }

    /// <summary>
    /// キャラクターボタンを押した時.
    /// </summary>
    public void OnModelClick()
    {
        // The model panel records this screen as its back target when it shows, replacing the
        // index handed on here, so its back button returns to this screen.
        m_PanelHumanModel.m_UserSummary = m_UserSummary;
        m_PanelHumanModel.m_UserFriend = m_UserFriend;
        m_PanelHumanModel.m_SummaryStatusParam = m_SummaryStatusParam;
        m_PanelHumanModel.m_ExData = m_ExData;
        m_PanelHumanModel.m_BackPanelIndex = m_BackPanelIndex;
        m_PanelManager.PanelChangeByIndex(m_PanelHumanModel.m_MyPanelIndex, false);
    }

    /// <summary>
    /// 「人間/戦車」ボタンを押した時.
    /// </summary>
    public void OnChangeClick()
    {
        // Hand-over data is copied only when present, so the tank panel keeps its earlier value
        // when this one has none.
        if (m_ExData != null)
        {
            m_PanelTankStatus.m_ExData = m_ExData;
        }

        m_PanelTankStatus.m_UserSummary = m_UserSummary;
        m_PanelTankStatus.m_UserFriend = m_UserFriend;
        m_PanelTankStatus.m_State = m_State;
        m_PanelTankStatus.m_BackPanelIndex = m_BackPanelIndex;
        m_PanelTankStatus.m_BtnStateData = m_BtnStateData;
        m_PanelTankStatus.m_SummaryStatusParam = m_SummaryStatusParam;

        m_PanelManager.PanelChangeByIndex(m_PanelTankStatus.m_MyPanelIndex, false);
    }
    #endregion
}
