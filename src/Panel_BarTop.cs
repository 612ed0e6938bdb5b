/*
 * Runs the bar's top menu panel: a state machine prepares the bar character when the panel starts,
 * and each menu toggle plays a character line whose completion callback opens a sub panel or
 * changes scene. StartPanel and ShutPanel set the next state before calling the base class, and
 * each state calls _endRady once its work is done; otherwise the machine rests in _wait. Sub
 * panels opened here hide the header and footer, and their back buttons show them again.
 */
using UnityEngine;
using System;

public class Panel_BarTop : ML_UIPanelBase
{
    #region MEMBER
    SimpleStateMachine      m_StateMachine;
    #endregion  // MEMBER

    #region SERIALIZE
    public MLAdvManager m_AdvManager;
    public MLPanelManagerWithHF m_PanelManager;
    public UIModalManager m_ModalManager;
    #endregion  // SERIALIZE

    #region UNITY_CALLBACK
    void Awake()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    void Start()
    {}

    void Update()
    {
        m_StateMachine.Update();
    }

    void OnDestroy()
    {}
    #endregion  // UNITY_CALLBACK

    #region STATE

    protected void _beforeShowPanel(bool i_bFirst)
    {
        // バーのイベントパネルはボブが必ずいるはず
        if (null != m_AdvManager)
        {
            m_AdvManager.Initialize();
            // The creation callback can arrive after this state has ended; it waits one more frame
            // and then moves to _charaLoadComp, which reports the panel ready.
            m_AdvManager.CreateChara(MLConstantEnum.SERIF.BAR_INTO_TOP, string.Empty, () =>
            {
                MLDelayFunc.RunAfterFrame(() =>
                {
                    m_StateMachine.Goto(_charaLoadComp);
                },
                1);
            });
        }

        // Parks the machine in _wait right away so this state runs once; the callback above
        // re-enters the machine later.
        m_StateMachine.Goto(_wait);
    }

    protected void _charaLoadComp(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void AfterStartPanel()
    {
        // Sends the same entry line the character was created with in _beforeShowPanel, with no
        // completion callback.
        m_AdvManager.SendLines(
            MLConstantEnum.SERIF.BAR_INTO_TOP, 
            string.Empty,(Action) null, 
            true, false, false,true);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void AfterHide() {
    }

    #endregion  // STATE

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

    public void OnSalonClick(UIToggle i_btn)
    {
        // Acts only when the toggle has turned on; a call with value false does nothing.
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_GO_SALOON_BTN,
                string.Empty, () =>
                {
                    MLSceneManager.ChangeScene("SalonScene", null);
                }
                ,true, false, true, true);
        }
    }

    public void OnOderClick(UIToggle i_btn)
    {
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_MENU_ORDER_BTN,
                string.Empty, () =>
                {
                    // Runs after the order line completes: switches to the drink panel by its
                    // Panel_Kind index and hides the header and footer, which the drink panel's
                    // back button restores.
                    m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.Drink);
                    m_PanelManager.HideHeader();
                    m_PanelManager.HideFooter();
                }
                , true, false, true, true);
        }
    }

    public void OnOdaijinClick(UIToggle i_btn)
    {
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_MENU_TREAT_ALL,
                string.Empty, () =>
                {
                    m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.Odaijin);
                    m_PanelManager.HideHeader();
                    m_PanelManager.HideFooter();
                }
                , true, false, true, true);
        }
    }

    public void OnNetaClick(UIToggle i_btn)
    {
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_MENU_SELL_BTN,
                string.Empty, () =>
                {
                    m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.SellNeta);
                    m_PanelManager.HideHeader();
                    m_PanelManager.HideFooter();
                }
                , true, false, true, true);
        }
    }

    public void OnTalkClick(UIToggle i_btn)
    {
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_MENU_TALKING_BTN,
                string.Empty, () =>
                {
                    m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.Talk);
                    m_PanelManager.HideHeader();
                    m_PanelManager.HideFooter();
                }
                , true, false, true, true);
        }
    }

    public void OnTalkMasterClick(UIToggle i_btn)
    {
        // Plays the master's line only; no panel or scene change follows.
        if (i_btn.value)
        {
            m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_MENU_MASTER_TALKING,
                string.Empty,
                (Action)null,
                true, false, false, true);
        }
    }

    public void OnBackBtnClick()
    {
        // Unlike the toggle handlers, this back button has no on/off check, so every press plays
        // the line and then leaves for MyPageScene with Global.commParam.bGoFacilities set.
        m_AdvManager.SendLines(
                MLConstantEnum.SERIF.BAR_GO_MYPAGE_BTN,
                string.Empty, () =>
                {
                    Global.commParam.bGoFacilities = true;
                    MLSceneManager.ChangeScene("MyPageScene", null);
                }
                , true, false, true, true);
    }
}
