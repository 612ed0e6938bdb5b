/*
 * Footer panel with five scene buttons, a scrolling info ticker and an info button that opens a
 * web view. A state machine moves to _beforeShowPanel or _beforeShutPanel when the panel is shown
 * or shut. Both refresh the panel, call _endRady and return to _wait. Per-scene replacement
 * actions in m_BtnReplaceActionList can take over a button's scene change. _btnStateUpdate sets
 * each button's toggle and enabled state from the loaded scene, m_SceneState, the replacements and
 * the trader situation. The ticker moves through timed server messages through a loop callback on
 * the scroll text.
 */
using UniLinq;
using System.Collections.Generic;
using UnityEngine;

public class Panel_Footer : ML_UIPanelBase
{
    #region Valiable
    /// <summary>
    /// Values 0 to 4 also serve as indices into FooterScene, m_BtnReplaceActionList and, in
    /// _TGS_ButtonSetting, m_BtnIDList. None (-1) matches no button.
    /// </summary>
    public enum SCENE
    {
        None       = -1,
        ControlRoom,
        Organization,
        Warehouse,
        MetalShop,
        Menu,
    }

    /// <summary>
    /// ToraderCamp overrides normal button handling until SetSceneState sets the situation back to
    /// Normal.
    /// </summary>
    private enum SITUATION
    {
        Normal,
        ToraderCamp,
    }

    /// <summary>
    /// When m_bEditMode is on, OnValidate applies m_bUseInfo in the editor as soon as the inspector
    /// changes.
    /// </summary>
    public bool     m_bEditMode = true;
    public bool     m_bUseInfo  = true;
    public Transform m_WebViewPoint;

    // お知らせテキスト
    public UIScrollText m_UIScrollText;

    // スクロール
    public float    m_SpeedX = 2f;

    // お知らせテキスト
    public UILabel m_InfoMes;

    // スクロールビュー
    public UIScrollView m_ScrollView;

    // お知らせ
    public List<GameObject> m_InfoObject = new List<GameObject>();

    // ボタンリスト
    public List<ML_UIButtonID> m_BtnIDList = new List<ML_UIButtonID>();

    public SCENE m_SceneState;

    private SITUATION m_SituationState;

    /// <summary>
    /// Scene names in SCENE order. They are used both as click destinations and to test whether the
    /// loaded scene is a footer scene.
    /// </summary>
    private string[] FooterScene = new string[]
    {
        "MyPageScene",
        "Atavar_Tank_Make",
        "WarehouseScene",
        "MetalShopScene",
        "MenuScene",
    };

    /// <summary>
    /// One slot per SCENE value. A non-null slot runs in place of that button's scene change.
    /// </summary>
    private List<System.Action> m_BtnReplaceActionList;

    // スクロールユーティリティ
    private string  m_ScrollText = string.Empty;
    private float   m_StartPosX;
    private float   m_EndPosX;
    /// <summary>
    /// Index of the next info message to show. It wraps to 0 when it reaches the message count.
    /// </summary>
    private int     m_InfoTextCounter;
    /// <summary>
    /// Non-null while a web view is open, which stops a second one from opening.
    /// </summary>
    private WebViewManager m_WebViewManager = null;

    private SimpleStateMachine  m_StateMachine  = new SimpleStateMachine();
    #endregion

    #region UnityFunction
    private void OnValidate()
    {
        if ( m_bEditMode ){
            _showInfo( m_bUseInfo );
        }
    }

    void Awake()
    {
        // The replacement list must exist before any click or _btnStateUpdate indexes it.
        _initReplaceActionList();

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
    #endregion

    #region Override for IUIObject
    /// <summary>
    /// Runs through the state machine after StartPanel. It refreshes info visibility, button states
    /// and the ticker text, then finishes readiness.
    /// </summary>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        _showInfo( m_bUseInfo );
        _btnStateUpdate();

        if ( null != m_UIScrollText )
        {
            // Each time the ticker finishes a loop, the label gets the next message.
            m_UIScrollText.LoopCallBack = _infoTextloop;
        }

        // Choosing the text advances m_InfoTextCounter, so each show uses up one message.
        m_InfoMes.text = _selectInfoText();
        InitScrollText( m_InfoMes.text );
        
        _endRady();
        m_StateMachine.Goto(_wait);
    }
    protected void _beforeShutPanel(bool i_bFirst)
    {
        _endRady();
        m_StateMachine.Goto(_wait);
    }
    
    //表示開始通知.
    public override void StartPanel()
    {
        // The state is set before the base call, so the next Update runs _beforeShowPanel.
        m_StateMachine.Goto(_beforeShowPanel);
        base.StartPanel();
    }
    
    //非表示開始通知.
    public override void ShutPanel()
    {
        m_StateMachine.Goto(_beforeShutPanel);
        base.ShutPanel();
    }
    #endregion

    #region UserFunction
    // シーンの状態
    public void SetSceneState( SCENE i_SceneState )
    {
        // Choosing a scene cancels the trader layout.
        m_SituationState = SITUATION.Normal;

        m_SceneState = i_SceneState;
        _btnStateUpdate();
    }

    // スクロール初期化
    public void InitScrollText( string i_Text )
    {
        m_ScrollText = i_Text;
        m_InfoMes.text = m_ScrollText;

        //スクロールビューのパネルから横幅取得
        var _viewSize = m_ScrollView.GetComponent<UIPanel>().GetViewSize();
        // Example: view 800 wide centred at x 0 with a label 300 wide gives start x 400 (the right
        // edge) and end x -700.
        m_EndPosX   = m_ScrollView.transform.localPosition.x - ( _viewSize.x / 2 ) - m_InfoMes.width;
        m_StartPosX = m_ScrollView.transform.localPosition.x + ( _viewSize.x / 2 );

        //ラベルを始点の座標へ移動
        m_InfoMes.transform.localPosition = new Vector3(m_StartPosX, m_InfoMes.transform.localPosition.y, m_InfoMes.transform.localPosition.z);
    }

    // ボタンの置き換え処理
    public void BtnReplaceOperation(SCENE i_ReplaceScene, System.Action i_BtnFunc)
    {
        // None and any other value change no slot, but the button states are still refreshed.
        switch ( i_ReplaceScene )
        {
            case SCENE.ControlRoom:
                m_BtnReplaceActionList[(int)SCENE.ControlRoom] = i_BtnFunc;
                break;
            case SCENE.Organization:
                m_BtnReplaceActionList[(int)SCENE.Organization] = i_BtnFunc;
                break;
            case SCENE.Warehouse:
                m_BtnReplaceActionList[(int)SCENE.Warehouse] = i_BtnFunc;
                break;
            case SCENE.MetalShop:
                m_BtnReplaceActionList[(int)SCENE.MetalShop] = i_BtnFunc;
                break;
            case SCENE.Menu:
                m_BtnReplaceActionList[(int)SCENE.Menu] = i_BtnFunc;
                break;
        }

        _btnStateUpdate();
    }

    //ボタンの置き換えのキャンセル
    public void BtnReplaceCancel()
    {
        // Rebuilds all slots as null without refreshing button states.
        _initReplaceActionList();
    }

    // トレーダーから行ったときのレイアウト処理
    public void TraderShopLayout()
    {
        m_SituationState = SITUATION.ToraderCamp;

        // Clearing m_bUseInfo keeps the info hidden on later shows too, because _beforeShowPanel
        // reads it.
        m_bUseInfo = false;

        _btnStateUpdate();
        _showInfo( m_bUseInfo );
    }
    #endregion

    #region PrivateFunction
    private void _btnStateUpdate()
    {
        if ( m_SituationState == SITUATION.ToraderCamp )
        {
            _traderBtnSetting();
            return;
        }

        bool btnStateSet = false;

        // 置き換え対象のシーンがあるかチェック
        FooterScene.Do((str) => {
            // btnStateSet becomes true when the loaded scene's name matches any FooterScene entry.
            if ( str == MLSceneManager.GetNowLoadedScene().name ){
                btnStateSet = true;
            }
        });
        
        // 置き換え対象のシーンがないならButtonの状態を通常に戻して終了
        if ( false == btnStateSet )
        {
            // Outside footer scenes, every button is off and clickable.
            m_BtnIDList.Do((btn) => {
                btn.m_Toggle.value = false;
                btn.GetComponent<UIButton>().isEnabled = true;
            });

            _TGS_ButtonSetting();
            return;
        }

        // Buttonの挙動を置き換え
        foreach( var btn in m_BtnIDList )
        {
            // m_ID indexes the replacement list. A replaced button shows as off and clickable even
            // when it is the current scene.
            if ( null != m_BtnReplaceActionList[btn.m_ID] )
            {
                // 置き換えしてあるなら状態戻して終了
                btn.m_Toggle.value = false;
                btn.GetComponent<UIButton>().isEnabled = true;
                continue;
            }
            
            // Example: m_SceneState Warehouse (2) turns the button with m_ID 2 on and disabled, so
            // the current scene cannot be chosen again.
            if ( (int)m_SceneState == btn.m_ID ){
                // 置き換えしてなく、それが指定したシーンならOnにしてEventをFaledに
                btn.m_Toggle.value = true;
                btn.GetComponent<UIButton>().isEnabled = false;
                continue;
            }

            // 置き換えしてなく、それが指定したシーンじゃないならOffにした状態に戻して終了
            btn.m_Toggle.value = false;
            btn.GetComponent<UIButton>().isEnabled = true;
        }

        // Runs last so its MetalShop setting overrides the state set above.
        _TGS_ButtonSetting();
    }

    private void _showInfo( bool i_bool )
    {
        m_InfoObject.Do((go) => {
            go.SetActive(i_bool);
        });
    }

    private void _initReplaceActionList()
    {
        m_BtnReplaceActionList = new List<System.Action>();
        // Five slots, one for each SCENE value from 0 to 4.
        for ( int i = 0, length = 5; i < length; i++ ){
            m_BtnReplaceActionList.Add( null );
        }
    }

    private void _traderBtnSetting()
    {
        m_BtnIDList.Do((btn) => {
            btn.m_Toggle.value = false;
            // In the trader layout every button is off and disabled.
            btn.GetComponent<UIButton>().isEnabled = false;
        });
    }

    // お知らせループの処理
    private void _infoTextloop()
    {
        if ( null != m_InfoMes )
        {
            m_InfoMes.text = _selectInfoText();
        }
    }

    /// <summary>
    /// Returns the fallback string-table text when there is no message list or no message inside
    /// its time window. Otherwise it rotates through the active messages.
    /// </summary>
    private string _selectInfoText()
    {
        // 渡された情報がないなら適当なことを言う
        if ( null == Global.commParam.systemInformations )
        {
            return TextGet.GetText(StringTableKeys.KEY.alpha_info_text);
        }

        var infoDataArray = Global.commParam.systemInformations;

        var infoList = infoDataArray.Where( (infoData) => {
            // DateTime.Parse throws on text it cannot parse. Both ends of the window are excluded.
            var dateTimeStart = System.DateTime.Parse( infoData.start_date );
            var dateTimeEnd   = System.DateTime.Parse( infoData.end_date );
        
            System.DateTime dateTimeNow = System.DateTime.Now;
            
            if ( dateTimeNow > dateTimeStart && dateTimeNow < dateTimeEnd ){
                return true;
            }
            
            return false;
        }).ToList();

        if ( 0 >= infoList.Count )
        {
            return TextGet.GetText(StringTableKeys.KEY.alpha_info_text);
        }
        
        // スクロール終了回数が渡された配列数を超えたら始めから。
        if ( m_InfoTextCounter >= infoList.Count ){
            m_InfoTextCounter = 0;
        }

        // 渡されたメッセージを返す
        var returnText = infoList[m_InfoTextCounter].message;
        
        // 返した後にスクロール終了回数をカウントする
        m_InfoTextCounter++;

        return returnText;
    }

    // TGS特別対応
    private void _TGS_ButtonSetting()
    {
        if ( TGSManager.IsTGS() )
        {
            // m_BtnIDList is indexed by SCENE value here, so its order must match SCENE order.
            m_BtnIDList[(int)SCENE.MetalShop].GetComponent<UIToggle>().value = false;
            m_BtnIDList[(int)SCENE.MetalShop].GetComponent<UIToggle>().enabled = false;
            m_BtnIDList[(int)SCENE.MetalShop].GetComponent<UIButton>().enabled = false;
            m_BtnIDList[(int)SCENE.MetalShop].GetComponent<UIButton>().isEnabled = false;
        }
    }
    #endregion

    #region BtnFunc
    public void OnInfomationClick()
    {
        // TGSビルドなら終了
        if ( TGSManager.IsTGS() )
        {
            return;
        }        

        // Ignores clicks while a web view is already open.
        if ( m_WebViewManager != null ) {
            return;
        }
        VoiceUtility.PlayInfoVoice();

        m_WebViewManager = WebViewManager.Instance;
        var webUrlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
        // The URL is written into the loaded WebUrlData asset itself before it is passed to the
        // modal.
        webUrlData.url = MLDebugHost.APP_HOST + "news/";

        // Closing ends the manager and clears the reference, so the info button works again.
        m_WebViewManager.CloseCallBack = () => {
            m_WebViewManager.end();
            m_WebViewManager = null;
        };

        FindObjectOfType<UIModalManager>()
            .Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView)
            .Args(m_WebViewManager, webUrlData)
            .Callback(() => {
                // Closing the modal also clears the reference.
                if ( m_WebViewManager != null ) { 
                    m_WebViewManager = null;
                }
            });
    }

    // ボタンのEvent制御
    public void OnControlRoomClick()
    {
        // Each click handler works the same way: run the replacement action if one is set,
        // otherwise change to that scene's FooterScene entry.
        if ( null != m_BtnReplaceActionList[(int)SCENE.ControlRoom] )
        {
            // Eventの書き換えがされているなら呼ぶだけ呼んで終了
            m_BtnReplaceActionList[(int)SCENE.ControlRoom]();
        }
        else {
            MLSceneManager.ChangeScene( FooterScene[(int)SCENE.ControlRoom], null);
        }
    }

    public void OnOrganizationClick()
    {
        if ( null != m_BtnReplaceActionList[(int)SCENE.Organization] )
        {
            m_BtnReplaceActionList[(int)SCENE.Organization]();
        }
        else {
            MLSceneManager.ChangeScene( FooterScene[(int)SCENE.Organization], null);
        }
    }

    public void OnWarehouseClick()
    {
        if ( null != m_BtnReplaceActionList[(int)SCENE.Warehouse] )
        {
            m_BtnReplaceActionList[(int)SCENE.Warehouse]();
        }
        else {
            MLSceneManager.ChangeScene( FooterScene[(int)SCENE.Warehouse], null);
        }
    }

    public void OnMetalShopClick()
    {
        // TGSビルドなら終了
        if ( TGSManager.IsTGS() )
        {
            return;
        }

        if ( null != m_BtnReplaceActionList[(int)SCENE.MetalShop] )
        {
            m_BtnReplaceActionList[(int)SCENE.MetalShop]();
        }
        else {
            MLSceneManager.ChangeScene( FooterScene[(int)SCENE.MetalShop], null);
        }
    }

    public void OnMenuClick()
    {
        if ( null != m_BtnReplaceActionList[(int)SCENE.Menu] )
        {
            m_BtnReplaceActionList[(int)SCENE.Menu]();
        }
        else {
            MLSceneManager.ChangeScene( FooterScene[(int)SCENE.Menu], null);
        }
    }
    #endregion
}
