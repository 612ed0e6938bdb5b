/*
 * Shows another user's tank status: player info, tank info, buttons and tabs. It fills these from
 * data that another panel writes into its fields before switching to it, and sends no request of
 * its own. It passes that data on to the tank model panel or the human status panel, and its back
 * button returns to m_BackPanelIndex. m_ExDataBuffer keeps the last non-null extra data so it can
 * be handed back to the human status panel.
 */
using UnityEngine;

/// <summary>
/// 戦車ステータス表示用パネル.
/// </summary>
public class Panel_TankStatus : ML_UIStatusPanelBase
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
    public MLUITankBasicParam m_TankUI;

    /// <summary>タブマネージャー.</summary>
    public UITankStatusTabManager m_TabManager;

    /// <summary>人間パネル.</summary>
    public Panel_HumanStatus m_PanelHumanStatus;

    /// <summary>戦車モデルパネル.</summary>
    public Panel_TankModel m_PanelTankModel;

    /// <summary>遷移先で挙動が変わるデータが入ってるかもしれないので生存確認用のバッファ.パネルが変わると削除する.</summary>
    private object m_ExDataBuffer;

    #region モノビヘイビア関数

    /// <summary>
    /// Awake.
    /// </summary>
    private void Awake()
    {
        // Falls back to a scene search when the inspector leaves these links empty.
        if (null == m_PanelHumanStatus)
        {
            m_PanelHumanStatus = FindObjectOfType<Panel_HumanStatus>();
        }
        if (null == m_PanelTankModel)
        {
            m_PanelTankModel = FindObjectOfType<Panel_TankModel>();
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

        if (m_ExData != null)
        {
            // Only a non-null value replaces the buffer, so a show with null m_ExData keeps the
            // value from an earlier show.
            m_ExDataBuffer = m_ExData;
        }

        // ボタン
        _settingButtons();
        // Button state comes from m_BtnStateData as handed in. Unlike the human status panel, this
        // panel does not rebuild it here.
        _setBtnStateByStateData();

        // ユーザー基本情報
        m_PlayerUI.Setting(m_UserSummary);
        m_TankUI.Setting(m_SummaryStatusParam);

        // タブ
        m_TabManager.Initialize();

        _endRady();
        m_StateMachine.Goto(_wait);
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

        // The summary is dropped from this panel before it leaves.
        m_SummaryStatusParam = null;
        m_PanelManager.PanelChangeByIndex(m_BackPanelIndex, false);
    }

    /// <summary>
    /// モデルボタンを押した時.
    /// </summary>
    public void OnModelClick()
    {
        m_PanelTankModel.m_UserSummary = m_UserSummary;
        m_PanelTankModel.m_UserFriend = m_UserFriend;
        m_PanelTankModel.m_ExData = m_ExData;
        // The tank model panel replaces this index with the manager's current index when it shows.
        m_PanelTankModel.m_BackPanelIndex = m_BackPanelIndex;

        m_PanelTankModel.m_SummaryStatusParam = m_SummaryStatusParam;
        m_PanelManager.PanelChangeByIndex(m_PanelTankModel.m_MyPanelIndex, false);
    }

    /// <summary>
    /// 「戦車/人間」ボタンを押した時.
    /// </summary>
    public void OnChangeClick()
    {
        m_PanelHumanStatus.m_UserSummary = m_UserSummary;
        m_PanelHumanStatus.m_UserFriend = m_UserFriend;
        m_PanelHumanStatus.m_State = m_State;
        // The back index passes through unchanged, so switching between the two status panels
        // keeps the same back target.
        m_PanelHumanStatus.m_BackPanelIndex = m_BackPanelIndex;
        // The buffer is passed instead of m_ExData, so the human panel gets the last non-null
        // extra data.
        m_PanelHumanStatus.m_ExData = m_ExDataBuffer;
        m_PanelHumanStatus.m_BtnStateData = m_BtnStateData;

        // With this summary set, the human status panel sees that it came from this panel and
        // skips its user request.
        m_PanelHumanStatus.m_SummaryStatusParam = m_SummaryStatusParam;

        m_PanelManager.PanelChangeByIndex(m_PanelHumanStatus.m_MyPanelIndex, false);
    }
    #endregion
}
