/*
 * Shows the bar's sell panel. When it starts, it fills the warehouse count and gold labels,
 * initializes the item list and reports itself ready within the same state. Its back button
 * returns to the bar top, and StartPanel and ShutPanel set the next state before calling the base
 * class.
 */
using UnityEngine;

public class Panel_NetaSell : ML_UIPanelBase
{
    #region MEMBER
    SimpleStateMachine m_StateMachine;
    #endregion  // MEMBER

    #region SERIALIZE
    public MLPanelManagerWithHF m_PanelManager;
    public UIModalManager m_ModalManager;
    public UILabel m_TxItemInfo;
    public UILabel m_TxGoldPoint;
    public NetaSellList         itemList;
    #endregion  // SERIALIZE

    bool m_bInitList;

    #region UNITY_CALLBACK
    void Awake()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    void Start()
    {
    }

    void Update()
    {
        m_StateMachine.Update();
    }

    void OnDestroy()
    {
    }
    #endregion  // UNITY_CALLBACK

    #region STATE
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // 倉庫の所持数を初期化
        if (m_TxItemInfo != null) {
            // With master data the label reads stored count over warehouse capacity, so 12 items
            // with store_max 100 gives 12/100; without master data fixed placeholder text is
            // shown.
            if (Global.param.master != null) {
                var capacity = Global.param.user.user_detail.store_max;
                var num =  Global.param.user.GetWarehouseContentsNum();
                m_TxItemInfo.text = Global.param.user.GetWarehouseContentsNum().ToString() + "/" + capacity;
            } else {
                m_TxItemInfo.text = "888/888";
            }
        }

        if (m_TxGoldPoint != null) {
            if (Global.param.master != null) {
                AppUtility.SetGoldToLabel(m_TxGoldPoint);
            } else {
                m_TxGoldPoint.text = "88888888";
            }
        }

        // Each optional reference is null-checked, so the panel still reaches _endRady with any of
        // them unset.
        if (null != itemList)
        {
            itemList.Initialize();
        }

        _endRady();
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }
    #endregion  //STATE

    #region FUNCTION
    public override void StartPanel()
    {
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }

    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    #endregion  // FUNCTION

    public void OnBackClick()
    {
        // Shows the header and footer again, which the bar top hides when it opens this panel.
        m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.BarTop);
        m_PanelManager.ShowHeader();
        m_PanelManager.ShowFooter();
    }
}
