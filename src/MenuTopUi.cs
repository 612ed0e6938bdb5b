/*
 * Menu top panel that routes button presses to other menu panels, other scenes, modals and a help
 * web view. A SimpleStateMachine made in Awake and ticked in Update rests in _wait. StartPanel and
 * ShutPanel switch it to a state that does the show or hide work, calls _endRady and returns to
 * _wait. Panel buttons switch through m_PanelManager by a MLMenuPanelManager.Panel_Kind index, and
 * scene buttons change scene by name.
 */
using UnityEngine;

/// <summary>
/// メニュートップUIクラス.
/// </summary>
public class MenuTopUi : ML_UIPanelBase
{
	public ML_PanelManager		    m_PanelManager;
    public UIModalManager           m_ModalManager;
    public UIModalGeneralPurpose    generalModal;
    public UIModal                  helpModal;

    /// <summary>
    /// ステートマシン.
    /// </summary>
    private SimpleStateMachine	m_StateMachine;
    /// <summary>
    /// Non-null while the help web view is open. Help returns early while it is set, and both the
    /// close callback and the modal callback set it back to null.
    /// </summary>
    private WebViewManager m_WebViewManager = null;

	private void Awake()
	{
        if (m_StateMachine == null)
        {
			m_StateMachine	= new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}
	
	private void Update()
	{
        if (m_StateMachine != null)
        {
			m_StateMachine.Update();
		}
	}

	/// <summary>
	/// 画面を表示する時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}

	/// <summary>
	/// 画面を非表示にする時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	/// <summary>
	/// Moves back to _wait at the end of its body, so starting the music and calling _endRady
	/// happen in a single pass rather than on every update.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
        Init();
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

    public void Init()
    {
        AudioManager.PlayMusic( "bgm_005", string.Empty );
    }

    public void Back()
    {
        MLSceneManager.ChangeScene("MyPageScene");
    }

	/// <summary>
	/// 戦友スキルボタンが押されている.
	/// </summary>
    public void Comrade()
    {
        MLSceneManager.ChangeScene("ComradeScene");
    }
	/// <summary>
	/// プロフィールボタンが押されている.
	/// </summary>
	public void Profile()
	{
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.ProfileUi, false);
    }

	/// <summary>
	/// オプションボタンが押されている.
	/// </summary>
	public void Option()
	{
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.OptionUi, false);
	}

	/// <summary>
	/// 実績ボタンが押されている.
	/// </summary>
	public void Results()
	{
        if (GameCenterUtil.CheckLoginStatus())
        {
            GameCenterUtil.ConfirmAchievement(true);
        }
        else
        {
            string message = TextGet.GetText(StringTableKeys.KEY.achievements_modal_googleplay_no_sign_in);
            generalModal.Alert(message);
        }
	}

	/// <summary>
	/// シリアルコード入力ボタンが押されている.
	/// </summary>
	public void SerialCode()
	{
		// When TGSManager.IsTGS() returns true this button does nothing; Support uses the same
		// gate.
		if (TGSManager.IsTGS())
		{
			return;
		}

        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.SerialCodeUi, false);
    }

	/// <summary>
	/// ヘルプボタンが押されている.
	/// </summary>
	public void Help()
    {
		if (m_WebViewManager != null)
		{
			return;
		}
		m_WebViewManager = WebViewManager.Instance;
		// The asset loaded from Resources has its url overwritten with MLDebugHost.APP_HOST plus
		// "help/" before it is handed to the modal.
		WebUrlData data = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
		data.url = MLDebugHost.APP_HOST + "help/";
		m_WebViewManager.CloseCallBack = () =>
		{
			m_WebViewManager.end();
			m_WebViewManager = null;
		};
		FindObjectOfType<UIModalManager>()
			.Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView)
			.Args(m_WebViewManager, data)
			.Callback(() =>
				{
					// The modal's callback only clears the field, without calling end(), so either
					// exit path lets Help open a view again.
					if (m_WebViewManager != null)
					{
						m_WebViewManager = null;
					}
				});
	}

	/// <summary>
	/// クレジットボタンが押されている.
	/// </summary>
	public void Credit()
    {
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.CreditUi, false);
	}

	/// <summary>
	/// サポートボタンが押されている.
	/// </summary>
	public void Support()
	{
		if (TGSManager.IsTGS())
		{
			return;
		}

        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.SupportUi, false);
    }

    /// <summary>
    /// ログインボーナスを見る(ダミー)
    /// </summary>
    public void LoginBonus()
    {
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.LoginBonusUi, false);
    }

    /// <summary>
    /// タイトルに戻るボタンが押されている.
    /// </summary>
	public void Title()
	{
		// Only a true answer leaves the menu. Loading and input blocking stay on until
		// PartyLoadAPI.Procession calls back, and only then are music and voice stopped and
		// TitleScene loaded.
		generalModal.Confirm(
			TextGet.GetText(StringTableKeys.KEY.menu_return_title),
			(e) =>
			{
				if (e)
				{
					MLLoading.Show();
					InteractionBlocker.Start();
					PartyLoadAPI.Procession(() =>
					{
						MLLoading.Hide();
						InteractionBlocker.End();
						AudioManager.StopMusic(string.Empty);
						AudioManager.StopVoice();
						MLSceneManager.ChangeScene("TitleScene");
					});
				}
			}
		);
	}
}
