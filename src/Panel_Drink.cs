/*
 * Shows the bar drink menu and handles ordering. When the panel starts, the show state either
 * fills the drink buttons from built-in names and prices (when no master data is loaded) or
 * requests the menu from the server and fills them with _updateMenu. Buying asks for confirmation
 * and sends an order for the button selected in m_LimitBtn. On success it shows one of the drink's
 * three messages plus the raised stat, stores the returned user parameters and doping, and
 * refreshes the gold label.
 */
using System;
using System.Collections.Generic;
using UniLinq;

using UnityEngine;

public class Panel_Drink : ML_UIPanelBase
{
    /// <summary>
    /// Menu entries from the last server response; button index i shows entry i, so
    /// m_LimitBtn.m_Select indexes this array.
    /// </summary>
    NR_parts_mst_bar_menu[]             m_MstBarMenu;
    NReq_bar_get_bar_menu               m_ReqGetBarMenu;
    NReq_bar_order_bar_menu             m_ReqOderBarMenu;

    #region MEMBER
    SimpleStateMachine m_StateMachine;
    #endregion  // MEMBER

    #region SERIALIZE
    public UIModalManager m_ModalManager;
    public List<MLUIDrinkBtnDisplay> m_Drinks = new List<MLUIDrinkBtnDisplay>();
    public MLUIBtnLimitAction m_LimitBtn;
    public MLPanelManagerWithHF m_PanelManager;
    public UILabel m_TxPlayerGold;
    #endregion  // SERIALIZE

    #region MEMBER

    #region
    /// <summary>
    /// Fallback prices and names, used only when Global.param.master is null and indexed by drink
    /// button position. Each array needs at least as many entries as m_Drinks has buttons, or the
    /// lookup throws IndexOutOfRangeException.
    /// </summary>
    int[] m_PriceArray =
    {
        100,
        300,
        500,
        1000,
        1500,
    };
    #endregion
    string[] m_NameArray =
    {
        "青汁",
        "ウィスキー",
        "卵",
        "ビール",
        "スコッチ",
    };
    #endregion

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
        if (Global.param.master == null)
        {
            // Fallback path: every button gets the fixed name and price at its position, and the
            // panel reports ready without any request.
            m_Drinks.Do((disp, index) =>
            {
                disp.m_Toggle.value = false;
                disp.m_DrinkName.text = m_NameArray[index];
                disp.m_Price.text = m_PriceArray[index].ToString() + "G";
            });

            m_TxPlayerGold.text = Global.param.user.user_param.gold.ToString() + "G";

            _endRady();
            m_StateMachine.Goto(_wait);
            return;
        }
        
        m_ReqGetBarMenu = new NReq_bar_get_bar_menu();
        // The panel reports ready from inside the success branch, after the menu and gold label
        // are filled.
        m_ReqGetBarMenu.start((res) =>
            {
                if (false == ErrorCheck.ResponceErrorCheck(res.header))
                {
                    var MstBarMenu = res.bar_menu
                        .ToList();
                    MstBarMenu.RemoveAt(0);
                    _updateMenu(res.bar_menu);

                    if (Global.param.user != null)
                    {
                        AppUtility.SetGoldToLabel(m_TxPlayerGold);
                    }

                    _endRady();
                }
            });

        // The machine returns to _wait at once; the response callback finishes the work later.
        m_StateMachine.Goto(_wait);
    }
        protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void AfterHide() {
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

    /// <summary>
    /// Returns the label for the first nonzero rate in a fixed order: ability rates, then damage
    /// modifiers by attribute, then status resistances. For example, hit_per 0 and offense_per 5
    /// give the attack label even if later rates are also nonzero; all zero gives an empty string.
    /// </summary>
    string _getStatusMessage(NR_parts_user_doping i_UserDoping)
    {
        if (i_UserDoping.hit_per != 0)
        {
            return "能力:命中";
        }

        if (i_UserDoping.offense_per  != 0)
        {
            return "能力:攻撃";
        }

        if (i_UserDoping.avoidance_per != 0)
        {
            return "能力:回避";
        }

        if (i_UserDoping.defense_per != 0)
        {
            return "能力:防御";
        }

        if( i_UserDoping.speed_per != 0 )
        {
            return "能力:行動値";
        }

        if (i_UserDoping.attr_normal_per != 0)
        {
            return "被ダメージ補正:通常";
        }

        if (i_UserDoping.attr_fire_per != 0)
        {
            return "被ダメージ補正:火炎";
        }

        if (i_UserDoping.attr_cold_per != 0)
        {
            return "被ダメージ補正:氷結";
        }

        if (i_UserDoping.attr_electric_per != 0)
        {
            return "被ダメージ補正:電撃";
        }

        if (i_UserDoping.attr_lazer_per != 0)
        {
            return "被ダメージ補正:レーザー";
        }

        if (i_UserDoping.attr_sonic_per != 0)
        {
            return "被ダメージ補正:音波";
        }

        if (i_UserDoping.attr_air_per != 0)
        {
            return "被ダメージ補正:対空";
        }

        if (i_UserDoping.attr_water_per != 0)
        {
            return "被ダメージ補正:水生";
        }

        if (i_UserDoping.abnr_poison_per != 0)
        {
            return "状態異常耐性：毒";
        }

        if (i_UserDoping.abnr_acid_per != 0)
        {
            return "状態異常耐性：酸";
        }

        if (i_UserDoping.abnr_paralysis_per != 0)
        {
            return "状態異常耐性：マヒ";
        }

        if (i_UserDoping.abnr_sleep_per != 0)
        {
            return "状態異常耐性：睡眠";
        }

        if (i_UserDoping.abnr_chaos_per != 0)
        {
            return "状態異常耐性：混乱";
        }

        if (i_UserDoping.abnr_flame_per != 0)
        {
            return "状態異常耐性：炎上";
        }

        if (i_UserDoping.abnr_freeze_per != 0)
        {
            return "状態異常耐性：凍結";
        }

        if (i_UserDoping.abnr_exclude_per != 0)
        {
            return "状態異常耐性：混乱";
        }
       
        if (i_UserDoping.abnr_gas_per != 0)
        {
            return "状態異常耐性：ガス";
        }

        return string.Empty;
    }

    void _requestOderBarMenu() {

        m_ReqOderBarMenu = new NReq_bar_order_bar_menu();

        // The selected entry is read when the request is built, so m_Select must be 0 or more,
        // which OnBuyClick checks.
        NR_parts_mst_bar_menu BarMenuData = m_MstBarMenu[ m_LimitBtn.m_Select ];

        m_ReqOderBarMenu.start(BarMenuData.bar_menu_id, BarMenuData.price ,( res ) =>
            {
                // Error code 21 is answered with a not-enough-gold alert before the general error
                // check runs.
                if( res.header.error_code == 21 ){
                        m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(
                            "ゴールドが足りません。",
                            () =>
                            {
                            },
                            UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default, null);
                    } else if ( false == ErrorCheck.ResponceErrorCheck( res.header ) ){

                        if (null != res.bar_menu) {
                            // The menu is replaced before the message is chosen, so message_1 to
                            // message_3 below come from the entry at the same index in the new
                            // menu.
                            _updateMenu(res.bar_menu);
                        }

                        // Without doping or user data the order ends here, with no message, sound
                        // or gold refresh.
                        if (null == res.user_doping || null == res.user_param) {
                            return;
                        }

                        // Random.Range with int bounds excludes the upper bound, so RandomVal is
                        // 0, 1 or 2 and one of the three messages is always picked.
                        int RandomVal = UnityEngine.Random.Range(0, 3);

                        string strMsg = string.Empty;
                        switch (RandomVal)
                        {
                            case 0: strMsg = m_MstBarMenu[m_LimitBtn.m_Select].message_1; break;
                            case 1: strMsg = m_MstBarMenu[m_LimitBtn.m_Select].message_2; break;
                            case 2: strMsg = m_MstBarMenu[m_LimitBtn.m_Select].message_3; break;
                        }
                    
                        string strStatus = string.Empty;

                        // The status line is added only when the doping is marked valid and some
                        // rate is nonzero; for example, a nonzero defense_per appends the defense
                        // label followed by the raised-stat text.
                        if( 0 < res.user_doping.is_valid ){
                            strStatus = _getStatusMessage(res.user_doping);
                            if (string.Empty != strStatus)
                            {
                                strMsg += "\n\n" + strStatus + "が上がった。";
                            }
                        }

                        AudioManager.PlaySE("se_036");
                        VoiceUtility.PlayBarOderVoice();

                        m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(
                            strMsg,
                            () =>
                            {
                            },
                            UIModalGeneralPurposeFlags.Big, null);

                        // The stored user data is updated after the alert is opened, and the gold
                        // label is refreshed last.
                        Global.param.user.SetUserParam(res.user_param);
                        Global.param.user.SetUserDoping(res.user_doping);

                        AppUtility.SetGoldToLabel(m_TxPlayerGold);
                    }
            });
    }

    /// <summary>
    /// Binds menu entries to drink buttons by position: with 3 entries and 5 buttons, buttons 0 to
    /// 2 are shown, unchecked and given their name, entry and price, while buttons 3 and 4 are
    /// hidden.
    /// </summary>
    void _updateMenu(NR_parts_mst_bar_menu[] i_MstBarManu)
    {
        m_MstBarMenu = i_MstBarManu;

        m_Drinks.Do((disp, index) =>
        {
            if (index < m_MstBarMenu.Length)
            {
                disp.gameObject.SetActive(true);
                disp.m_Toggle.value = false;
                disp.m_DrinkName.text = m_MstBarMenu[index].name;
                disp.m_BarMenu = m_MstBarMenu[index];
                disp.m_Price.text = m_MstBarMenu[index].price.ToString() + "G";
            }
            else
            {
                disp.gameObject.SetActive(false);
            }
        });
    }

    #endregion  // FUNCTION


    public void OnBackClick()
    {
        m_PanelManager.PanelChangeByIndex((int)BarScene.Panel_Kind.BarTop);
        m_PanelManager.ShowHeader();
        m_PanelManager.ShowFooter();
    }


    public void OnBuyClick()
    {
        // An m_Select of -1 or below means no drink is selected, so nothing happens.
        if (-1 >= m_LimitBtn.m_Select)
        {
            return;
        }

        string msg = m_MstBarMenu[ m_LimitBtn.m_Select ].name + "か？";
        m_ModalManager.GetComponent<UIModalGeneralPurpose>().Confirm(
            msg,
            ( bool flag ) =>
            {
                // The order is sent only when the confirm dialog returns true.
                if( flag )
                {// はい
                    _requestOderBarMenu();
                }
            },
            UIModalCallbackTiming.Default,
            UIModalGeneralPurposeFlags.Default );
        return;
    }
}
