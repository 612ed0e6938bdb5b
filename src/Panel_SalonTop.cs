/*
 * Runs the salon top screen: a talking character and a menu of toggles that lead to the salon's
 * other panels or out of the scene. Showing the panel initialises the character manager and
 * creates the character with the entrance line. One frame after that completes, the state machine
 * reaches _charaLoadComp, which reports ready. Each menu toggle, when switched on, plays its own
 * line and then, in the line's completion callback, changes panel and hides the header and footer.
 * The back button plays a line and then loads the previous scene or the bar.
 */
using UnityEngine;

/// <summary>
/// サロントップ画面.
/// </summary>
public class Panel_SalonTop : ML_UIPanelBase
{
    /// <summary>ステートマシン.</summary>
    private SimpleStateMachine m_StateMachine;

    /// <summary>サロンマネージャー.</summary>
    public MLAdvManager m_AdvManager;

    /// <summary>パネルマネージャー.</summary>
    public MLPanelManagerWithHF m_PanelManager;

    /// <summary>モーダルマネージャー.</summary>
    public UIModalManager m_ModalManager;

    /// <summary>講演順変更ボタン.</summary>
    public UIButton m_BtnPointChange;

    /// <summary>雇用ボタン.</summary>
    public UIButton m_EmployHelper;

    /// <summary>雇用履歴.</summary>
    public UIButton m_EmployHistory;

    /// <summary>雇用ランキング.</summary>
    public UIButton m_EmployRanking;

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
        if (null != m_AdvManager)
        {
            // Ready is reported from _charaLoadComp, which is reached only through this creation
            // callback. The panel therefore becomes ready only after the character and its first
            // line have been created.
            m_AdvManager.Initialize();

            //発言
            m_AdvManager.CreateChara(MLConstantEnum.SERIF.SALOON_INTO_TOP, "", ()=> 
            {

                // Waits one frame after creation before moving the state on.
                MLDelayFunc.RunAfterFrame(
                    () =>
                    {
                        m_StateMachine.Goto(_charaLoadComp);
                    }, 1
                );
            });
        }

        // In TGS mode all four menu buttons are turned off, along with the UIToggle on each.
        if (TGSManager.IsTGS() && null != m_BtnPointChange)
        {
            m_BtnPointChange.enabled = false;
            m_BtnPointChange.GetComponent<UIToggle>().enabled = false;
            m_EmployHelper.enabled = false;
            m_EmployHelper.GetComponent<UIToggle>().enabled = false;
            m_EmployHistory.enabled = false;
            m_EmployHistory.GetComponent<UIToggle>().enabled = false;
            m_EmployRanking.enabled = false;
            m_EmployRanking.GetComponent<UIToggle>().enabled = false;
        }

        // The machine waits here until the creation callback moves it on.
        m_StateMachine.Goto(_wait);
    }

    //最初のトークと吹き出しが出たら
    protected void _charaLoadComp(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    /// <summary>
    /// Plays the entrance line again with the same flags as the talk button and no completion
    /// callback.
    /// </summary>
    public void AfterStartPanel()
    {
        //発言　ドキドキにならない
        m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_INTO_TOP, "", null, true, false, false, true);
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

    /// <summary>
    /// 募集ボタンが押された.
    /// </summary>
    public void OnHelperClick(UIToggle i_btn)
    {
        // The handler acts only when the toggle turns on.
        if (i_btn.value == true)
        {
            // The panel change runs in the completion callback, so it waits for the line to
            // finish. The header and footer are hidden in the same callback.
            m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_MENU_EMPLOY_BTN, "", () => 
            {
                m_PanelManager.PanelChangeByIndex((int)SalonScene.Panel_Kind.HeplerEmploy, false);
                //画面遷移と同時に消す
                m_PanelManager.HideHeader();
                m_PanelManager.HideFooter();
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// 交換ボタンが押された.
    /// </summary>
    public void OnPiontClick(UIToggle i_btn)
    {
        if (i_btn.value == true)
        {
            m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_MENU_POINT_EXCHANGE_BTN, "", ()=> 
            {
                m_PanelManager.PanelChangeByIndex((int)SalonScene.Panel_Kind.Exchange, false);
                //画面遷移と同時に消す
                m_PanelManager.HideHeader();
                m_PanelManager.HideFooter();
            }, true, false, true, true);
            
        }
    }

    /// <summary>
    /// ランキングボタンが押された.
    /// </summary>
    public void OnRankingClick(UIToggle i_btn)
    {
        if (i_btn.value == true)
        {
            m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_MENU_RANKING_BTN, "", ()=>
            {
                // This goes to Panel_Kind.Ranking, the panel at index 7, not to EmployRanking.
                m_PanelManager.PanelChangeByIndex((int)SalonScene.Panel_Kind.Ranking, false);
                //画面遷移と同時に消す
                m_PanelManager.HideHeader();
                m_PanelManager.HideFooter();
            }, true, false, true, true);
        }
    }

    /// <summary>
    /// 履歴ボタンが押された.
    /// </summary>
    public void OnHistoryClick(UIToggle i_btn)
    {
        if (i_btn.value == true)
        {
            m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_MENU_HISTORY_BTN, "", ()=>
            {
                m_PanelManager.PanelChangeByIndex((int)SalonScene.Panel_Kind.History, false);
                //画面遷移と同時に消す
                m_PanelManager.HideHeader();
                m_PanelManager.HideFooter();
            }, true, false, true, true);
        }
    }

    // 会話ボタンを押した時
    public void OnTalkClick(UIToggle i_btn)
    {
        //押された感がなかったので発言追加
        if (i_btn.value == true)
        {
            // Plays a line with no callback, so the screen stays where it is.
            m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_MENU_TALKING, "", null, true, false, false, true);
        }
    }

    /// <summary>
    /// 戻るボタン押された.
    /// </summary>
    public void OnBackBtnClick()
    {
        string nextScene = string.Empty;

        // Coming from MyPageScene sets bGoFacilities and returns there. From any other scene, the
        // flag is cleared and BarScene is loaded.
        if (MLSceneManager.GetPreviousScene() == "MyPageScene")
        {
            nextScene = "MyPageScene";
            Global.commParam.bGoFacilities = true;
        }
        else
        {
            nextScene = "BarScene";
            Global.commParam.bGoFacilities = false;
        }

        // The scene change waits for the bar line to finish.
        m_AdvManager.SendLines(MLConstantEnum.SERIF.SALOON_GO_BAR_BTN, "", ()=>
        {
            MLSceneManager.ChangeScene(nextScene, null);
        }, true, false, true, true);


    }




    #endregion

}
