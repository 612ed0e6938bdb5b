/*
 * Runs the bar's Odaijin panel, which offers three courses paid in gold. When the panel starts, it
 * requests the course list, stores it in m_MstOdaijin and writes each course price to its label.
 * Ordering maps the selected button to a course, looks up its price and sends the execute request.
 * On success it updates the user parameters and gold label and starts the course through
 * m_OdaijinMnager. OnOdaijinClick does nothing until the course list has arrived.
 */
using UniLinq;
using UnityEngine;

public class Panel_Odaijin : ML_UIPanelBase
{
    NReq_bar_get_odaijin            m_ReqGetOdaijin;
    NReq_bar_exec_odaijin           m_ReqExecOdaijin;
    NR_parts_mst_odaijin[]          m_MstOdaijin;

    #region MEMBER
    SimpleStateMachine              m_StateMachine;
    #endregion  // MEMBER

    #region SERIALIZE
    public MLPanelManagerWithHF     m_PanelManager;
    public UIModalManager           m_ModalManager;
    public MLUIOdaijinManager       m_OdaijinMnager;
    public MLUIBtnLimitAction       m_LimitBtn;

    public UILabel                  m_TxPine;
    public UILabel                  m_TxBamboo;
    public UILabel                  m_TxPlum;

    public UILabel                  m_TxPlayerGold;

    #endregion  // SERIALIZE

    #region UNITY_CALLBACK
    void Awake()
    {
        m_StateMachine = new SimpleStateMachine();
        m_StateMachine.Goto(_wait);
    }

    void Start()
    {
        // Placeholder texts, shown until the course list response and the gold refresh overwrite
        // them.
        m_TxPlayerGold.text = "88888888";
        m_TxPine.text = "500000G";
        m_TxBamboo.text = "3000G";
        m_TxPlum.text = "100G";
    }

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
        m_ReqGetOdaijin = new NReq_bar_get_odaijin();
        m_ReqGetOdaijin.start((res) =>
            {
                if (false == ErrorCheck.ResponceErrorCheck(res.header))
                {
                    m_MstOdaijin = res.odaijin;

                    m_MstOdaijin.Do((odaijin) =>
                        {
                            // Courses 1, 2 and 3 go to the pine, bamboo and plum labels; any other
                            // course value is ignored.
                            if (odaijin.course == 1)
                            {// 松
                                m_TxPine.text = odaijin.price.ToString() + "G";
                            }
                            else if (odaijin.course == 2)
                            {// 竹
                                m_TxBamboo.text = odaijin.price.ToString() + "G";
                            }
                            else if (odaijin.course == 3)
                            {// 梅
                                m_TxPlum.text = odaijin.price.ToString() + "G";
                            }
                        });
                }

                // The voice and _endRady run after the response whether or not the error check
                // passed.
                VoiceUtility.PlayBarOdaijinVoice();
                _endRady();
            });
        // The gold label is refreshed right away, before the response arrives.
        AppUtility.SetGoldToLabel(m_TxPlayerGold);

        m_StateMachine.Goto(_wait);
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

    /// <summary>
    /// Linear scan over m_MstOdaijin, which must be non-null. If several entries share the course
    /// the last one wins, and with no match the price is 0.
    /// </summary>
    public int _getOdaijinPrice(int i_Course)
    {
        int Result = 0;
        m_MstOdaijin.Do((odaijin) =>
            {
                if (i_Course == odaijin.course)
                {
                    Result = odaijin.price;
                }
            });

        return Result;
    }
    #endregion  // FUNCTION


    public void OnPineClick(UIToggle i_btn)
    {            
    }
    public void OnBambooClick(UIToggle i_btn)
    {            
    }
    public void OnPlumClick(UIToggle i_btn)
    {            
    }

    public void OnBackClick()
    {
        m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.BarTop);
        m_PanelManager.ShowHeader();
        m_PanelManager.ShowFooter();
    }

    public void OnOdaijinClick()
    {
        if (m_MstOdaijin == null)
        {
            return;
        }
        // Input stays blocked from here until the response callback ends the block.
        InteractionBlocker.Start();
        int Gold = 0;
        int Rank = 0;

        // Button index 0, 1 or 2 becomes course 1, 2 or 3; for example, the third button gives
        // Rank 3 and the plum price. Any other selection leaves Rank and Gold at 0, and the
        // request is still sent with them.
        int Select = m_LimitBtn.m_Select + 1;

        switch (Select)
        {
            // 梅
            case 3:
                {
                    Rank = 3;
                    Gold = _getOdaijinPrice(3);
                    break;
                }

            // 竹
            case 2:
                {
                    Rank = 2;
                    Gold = _getOdaijinPrice(2);
                    break;
                }

            // 松
            case 1:
                {
                    Rank = 1;
                    Gold = _getOdaijinPrice(1);
                    break;
                }
        }

        m_ReqExecOdaijin = new NReq_bar_exec_odaijin();
        m_ReqExecOdaijin.start(Rank, Gold, (res) =>
            {
                // Input is unblocked first, so every outcome, errors included, releases it.
                InteractionBlocker.End();
                if (res.header.error_code == 21)
                {
                    m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(
                        CTX_NOT_ENOUGH_GOLD,
                        null, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default, null);
                }
                else if (false == ErrorCheck.ResponceErrorCheck(res.header))
                {
                    Global.param.user.SetUserParam(res.user_param);
                    AppUtility.SetGoldToLabel(m_TxPlayerGold);

                    // The chosen rank is kept in Global.commParam.odaijin before m_OdaijinMnager
                    // starts the course with the same rank and price.
                    Global.commParam.odaijin = Rank;
                    m_OdaijinMnager.OdaijinStart(Rank, Gold);
                }
            });
    }

    /// <summary>
    /// Alert text shown for error code 21.
    /// </summary>
    string CTX_NOT_ENOUGH_GOLD = "ゴールドが足りません。";
}
