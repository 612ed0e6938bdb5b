using System;
using UnityEngine;

/// <summary>
/// 戦車ステータス用モデルパネル.
/// </summary>
public class Panel_TankModel : ML_UIModelPanelBase
{
    /// <summary>自身のパネルインデックス.</summary>
    public int m_MyPanelIndex;

    /// <summary>戦車名.</summary>
    public UILabel m_TxTankName;
    /// <summary>戦車の機種名.</summary>
    public UILabel m_TxTankBodyName;

    public VisitorTankSetUp setUp;

    public ModelViewUi m_ModelViewUI;

    public Panel_TankModel() { }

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
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        m_PanelManager.HideHeader();
        m_PanelManager.HideFooter();

        // Records the panel shown before this one as the back target.
        m_BackPanelIndex = m_PanelManager.m_CurrentIndex;

        _baseInitialize();
        _setTankData();

        if (null != m_ModelViewUI)
        {
            m_ModelViewUI.BgView(UIBgManager.BgKind.bg00_statusTank01);
        }

        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// 終了時に行う処理.
    /// </summary>
    /// <param name="i_bFirst">If set to <c>true</c> i b first.</param>
    protected void _beforeShutPanel(bool i_bFirst)
    {
        // Stops the tank model view before the panel closes.
        setUp.ViewFinish();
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

    #region プライベート

    /// <summary>
    /// 戦車データのセット.
    /// </summary>
    private void _setTankData()
    {
        // Both TankAI and UserTank must be non-null here; the status panel enables the model
        // button only when TankAI exists.
        m_TxTankName.text = m_SummaryStatusParam.UserTank.name;
        m_TxTankBodyName.text = m_SummaryStatusParam.TankAI.name;

        //ロード中を表示.
        MLLoading.ShowForNested(MLLoading.Type.Default, false);
        InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);

        // The loading overlay opened above stays until this callback runs.
        setUp.Init(m_SummaryStatusParam, delegate (GameObject e)
        {
            MLLoading.HideForNested(MLLoading.Type.Default, false);
            InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
        }
        );
    }
    #endregion

}
