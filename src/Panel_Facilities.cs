/*
 * Runs the facilities hub panel. StartPanel queues _beforeShowPanel, which loads the operator
 * character; the character's callback, deferred through MLDelayFunc.RunAfterFrame, moves to
 * _charaLoadComp to flag the panel ready. AfterStartPanel then plays the greeting line unless the
 * tutorial is active. Most facility toggles play a random line and change scene from its
 * completion callback, with m_bSendLine turning away further presses until then. The back button
 * fetches mypage data and hands it to the target panel through m_ExData before switching.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Facilities : ML_UIPanelBase
{
    // ステートマシン
    private SimpleStateMachine m_StateMachine = null;
	
	public MLAdvManager m_AdvManager = null;	// セリフ＆セリフ吹き出しのマネージャー
    public MLPanelManagerWithHF m_PanelManager 	= null;			// パネル管理

    // チュートリアル
    public Tutorial_Facilities m_TutorialFacilities = null;

    /// <summary>
    /// これがfalseの状態でセリフが呼ばれると、ガタガタする
    /// </summary>
    private bool m_bSendLine = false;
	
	// === 毎回呼ばれる処理ここから ===
	
	void Awake()
	{
		m_StateMachine = new SimpleStateMachine();

        m_StateMachine.Goto(_wait);
    }

    // Use this for initialization
    void Start()
    {
        MLTutorialGUI.BTN_Reset();
    }

    // Update is called once per frame
    void Update()
    {
		// ステート実行
        m_StateMachine.Update();
    }

    void OnDestroy()
    {
    }

    #region << ステート >>
    /// <summary>
    /// With no m_AdvManager, the creation callback never runs and the machine stays in _wait, so
    /// _charaLoadComp is not reached. The footer hook is set either way. The Goto(_wait) at the end
    /// does not undo the later transition, because the callback is deferred.
    /// </summary>
    protected void _beforeShowPanel(bool i_bFirst)
    {
        // オペレーターのキャラをセリフレベルで生成する
        string oprid = Global.param.user.user_detail.operator_id;
        if (MLTutorialManager.bTutorial)
        {
            oprid = "oprid_00001";
        }

        if (null != m_AdvManager)
        {
            // ステータスの初期化
            m_AdvManager.Initialize();

            m_AdvManager.CreateChara(
                MLConstantEnum.SERIF.MYPAGE_GO_INSTALLATIONS,
                oprid,
                delegate() { MLDelayFunc.RunAfterFrame(() => {
                    if (MLTutorialManager.bTutorial)
                    {
                        // The tutorial panel is set up before the state change, and the transition
                        // happens in both modes.
                        m_TutorialFacilities.Initialzie(m_AdvManager);
                    }
                    m_StateMachine.Goto(_charaLoadComp);
                },1);
            }
            );
        }
        
		// フッターのコールバック設置
		MypageTopUtility.SettingFotterOnClickForCharaVoice(m_PanelManager.m_Footer,m_AdvManager,MypageTopUtility.PanelKind.Facility, m_PanelManager );
		
		m_StateMachine.Goto(_wait);
    }
    
    protected void _charaLoadComp(bool i_bFirst)
    {
        // パネル表示に伴うフラグの設置
		_endRady();
		
		// 待機モード
		m_StateMachine.Goto(_wait);
    }

	// Cブロック終了後
	public void AfterStartPanel()
	{
        // In the tutorial only the tutorial's flag is set and no line plays.
        if (MLTutorialManager.bTutorial)
        {
            m_TutorialFacilities.bAfterOpenPanel = true;

            return;
        }

		// セリフ
		m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_INSTALLATIONS, Global.param.user.user_detail.operator_id
			, null  // 会話終了時のコールバック
			, true  // 会話バーをゲージ連動
			, false // 戦車からのアドバイスを使うか
			, false // ランダムか
			, true  // オートか
		);
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		// パネル終了処理のフラグ設置
		_endRady();

		// 待機モード
		m_StateMachine.Goto(_wait);
	}

    public void AfertHide()
    {
        // メモ：セリフの中止はやめておく
    }
	
	/// <summary>
	/// The queued state runs on a later Update, after base.StartPanel returns.
	/// </summary>
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}

	public override void ShutPanel()
	{
        // メモ：セリフの中止はやめておく

		m_StateMachine.Goto(_beforeShutPanel);

		base.ShutPanel();
	}
	#endregion
	// === 毎回呼ばれる処理ここまで ===

	// === ボタン処理ここから ===

    private bool _chackBtnValue()
    {
        // UIButton.current is the NGUI button whose event is being handled. The result is true
        // only for a UIToggle that is now on, so a plain button or a press that turns a toggle off
        // does nothing.
        UIToggle otl = UIButton.current.GetComponent<UIToggle>();
        return ((null != otl) && otl.value);
    }
    
	// バー
	public void OnBarClick()
	{
        // ボタン証明アニメ中は、セリフを呼ばない、連続的なお知らせセリフで処理が止まっていたので、２重セリフが防止できる
        if (m_bSendLine)
        {
            return;
        }

		if(_chackBtnValue())
		{
            // マイページオート会話
            m_bSendLine = true;
            // The flag is raised before SendLines and lowered only in its completion callback, so
            // presses during the line return early; the scene change follows in the same callback.
            m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_BAR_BTN, Global.param.user.user_detail.operator_id, () =>
            {
                m_bSendLine = false;
                MLSceneManager.ChangeScene("BarScene");
            }
			, true      // 会話バーをゲージ連動
			, false     // 戦車からのアドバイスを使うか
			, true     // ランダムか
			, true     // オートか
			);
        }
	}
	
	// サロン
	public void OnSalonClick()
	{
        // ボタン証明アニメ中は、セリフを呼ばない、連続的なお知らせセリフで処理が止まっていたので、２重セリフが防止できる
        if (m_bSendLine)
        {
            return;
        }

        if (_chackBtnValue())
		{
            // マイページオート会話
            m_bSendLine = true;
			m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_SALOON_BTN, Global.param.user.user_detail.operator_id, () =>
            {
                m_bSendLine = false;
                MLSceneManager.ChangeScene("SalonScene");
            }
			, true      // 会話バーをゲージ連動
			, false     // 戦車からのアドバイスを使うか
			, true     // ランダムか
			, true     // オートか
			);
        }
	}
	
	// ハンターオフィス
	public void OnOfficeClick()
	{
		// チュートリアル中は動かない
		if (MLTutorialManager.bTutorial)		
		{
			// The office cannot be entered during the tutorial; this handler neither checks nor
			// sets m_bSendLine.
			return;
		}

		if(_chackBtnValue())
		{
			// マイページオート会話
			m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_OFFICE_BTN, Global.param.user.user_detail.operator_id, () =>
				{
					MLSceneManager.ChangeScene("HunterOfficeScene");
				}  
				, true             // 会話バーをゲージ連動
				, false            // 戦車からのアドバイスを使うか
				, true             // ランダムか
				, true             // オートか
				);
		}
	}
	
	// ガレージ
	public void OnGarageClick()
	{
        // ボタン証明アニメ中は、セリフを呼ばない、連続的なお知らせセリフで処理が止まっていたので、２重セリフが防止できる
        if (m_bSendLine)
        {
            return;
        }

        if (_chackBtnValue())
		{
            // マイページオート会話
            m_bSendLine = true;
			m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_GARAGE_BTN, Global.param.user.user_detail.operator_id, () =>
                {
                    m_bSendLine = false;
                    MLSceneManager.ChangeScene("GarageScene");
                }
                , true             // 会話バーをゲージ連動
                , false            // 戦車からのアドバイスを使うか
                , true             // ランダムか
                , true             // オートか
                );
        }
	}
	
	// ショップ
	public void OnShopClick()
	{
        // ボタン証明アニメ中は、セリフを呼ばない、連続的なお知らせセリフで処理が止まっていたので、２重セリフが防止できる
        if (m_bSendLine)
        {
            return;
        }

        if (_chackBtnValue())
		{
            // マイページオート会話
            m_bSendLine = true;
			m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_PX_BTN, Global.param.user.user_detail.operator_id, () =>
                {
                    m_bSendLine = false;
                    MLSceneManager.ChangeScene("ShopScene");
                }
                , true             // 会話バーをゲージ連動
                , false            // 戦車からのアドバイスを使うか
                , true             // ランダムか
                , true             // オートか
                );
        }
	}
	
	// 工房
	public void OnLaboClick()
	{
        // ボタン証明アニメ中は、セリフを呼ばない、連続的なお知らせセリフで処理が止まっていたので、２重セリフが防止できる
        if (m_bSendLine)
        {
            return;
        }

        if (_chackBtnValue())
		{
            // マイページオート会話
            m_bSendLine = true;
			m_AdvManager.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_LABO_BTN, Global.param.user.user_detail.operator_id, () =>
                {
                    m_bSendLine = false;
                    MLSceneManager.ChangeScene("LaboScene");
                }
                , true             // 会話バーをゲージ連動
                , false            // 戦車からのアドバイスを使うか
                , true             // ランダムか
                , true             // オートか
                );
        }
	}

    // 戻るボタン
    public void OnBackClick()
    {
        m_PanelManager.m_Footer.BtnReplaceCancel();

        _goBack();
    }

    // パネル戻るっていうか、マイページトップに戻る
    private void _goBack()
    {
        // myページトップの情報をもらってから戻る
        MypageTopUtility.ExecMyPageTop((res ,next)=>
        {
            // next is the panel index chosen by ExecMyPageTop, and NONE leaves this panel showing.
            // The response is stored on the target panel before the change, so that panel's show
            // step can read it from m_ExData.
            if (next != (int)MLRouteManager.SCENE.NONE)
            {
                ML_UIPanelBase panel = m_PanelManager.GetPanel(next);
                panel.m_ExData = res;

                // ヘッダーとフッターを無効にする
                if ((next == (int)MLRouteManager.SCENE.COMRADE) || (next == (int)MLRouteManager.SCENE.HELPER))
                {
                    // Comrade and helper panels are entered with the header and footer hidden.
                    m_PanelManager.HideHeader();
                    m_PanelManager.HideFooter();
                }

                m_PanelManager.PanelChangeByIndex(next, false);
            }
        });
    }
}
	// === ボタン処理ここまで ===
