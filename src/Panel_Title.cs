/*
 * Drives the title panel. StartPanel and ShutPanel each hand a preparation step to the state
 * machine, and each step returns it to _wait. On show, the step handles the fade, the repair
 * button, the logo, the sand animation load and the sign-in buttons. On shut, it stops the logo.
 * Button handlers cover data repair after confirmation, account takeover after a start request,
 * and sign-in, sign-out and achievements through GameCenterUtil. For sign-in and sign-out, the
 * auto-login preference is saved before the call.
 */
using System;
using UnityEngine;

/// <summary>
/// パネルタイトル
/// </summary>
public class Panel_Title : ML_UIPanelBase
{	
	private SimpleStateMachine m_StateMachine = null;
	public TitleScene m_TitleScene = null;
	public UIModalManager m_ModalManager = null;
	public ML_PanelManager m_PanelManager = null;
	public ModalTakeOverNgui m_ModalTakeOver = null;
	public SimpleFadeObject m_FadeObject = null;
	public UIButton m_BtnGoogleGame = null;
	public UIButton m_BtnSignIn = null;
	public UIButton m_BtnSignOut = null;
	public UIButton m_BtnRepair = null;
	public MLLogoManager m_LogoManager = null;
	public UIMovieClipBehaviour m_McSandAnim = null;
	public MLSandAnimManager m_SandAnimManager = null;
	
	private string REPAIR_DEDA = "ゲーム画面に不具合が起こる場合のみ\nお試しください。\nデータ復旧のため、リソースを削除します。\nよろしいですか？\n(ログイン時、再ダウンロードします)";
	private string REPAIR_DEDA_COMP = "リソースを削除しました。";
	
	// Use this for initialization
	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}
	
	private void Start()
	{
	}
	
	// Update is called once per frame
	private void Update()
	{
		m_StateMachine.Update();
	}
	
	private void OnDestroy()
	{
	}

	/// <summary>
	/// パネル表示前処理
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// m_ExData, when set, is cast to bool, and true calls QuickOut on the fade object.
		if (m_ExData != null && (bool)m_ExData)
		{
			m_FadeObject.QuickOut();
		}
		
		// mst_bRrpair is static and cleared here, so the repair button appears only on the first
		// panel show in the process. Later shows hide it.
		if (true == mst_bRrpair)
		{
			mst_bRrpair = false;
				
			m_BtnRepair.gameObject.SetActive(true);
		}
		else
		{
			m_BtnRepair.gameObject.SetActive(false);
		}
		
		if(null != m_LogoManager)
		{
			m_LogoManager.Initilaize();
		}
		
		if (null != m_McSandAnim)
		{
			m_McSandAnim.LoadFromAssetBundle("01_title", "s_mc_dust", () =>
			{
				if (null != m_McSandAnim)
				{
					m_SandAnimManager.Initialize(m_McSandAnim);
				}
				// Runs from the animation load callback, so it is reached only when m_McSandAnim
				// was set. _beforeShutPanel also calls it.
				_endRady();
			});
		}
		
		SettingGoogleBtn();
		
		m_StateMachine.Goto(_wait);
	}
	
	public void OnAfterOpenTite()
	{
		if (null != m_LogoManager)
		{
			m_LogoManager.Play();
		}
	}

	/// <summary>
	/// パネル非表示前処理
	/// </summary>
	protected void _beforeShutPanel(bool i_bFirst)
	{
		if (null != m_LogoManager)
		{
			m_LogoManager.Stop();
		}
		
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	
	[HideInInspector]
	public void AfterHide()
	{
	}
	
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		base.StartPanel();
	}
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		base.ShutPanel();
	}
	
	/// <summary>
	/// ボタン設定
	/// </summary>
	public void SettingGoogleBtn()
	{
		m_BtnGoogleGame.active = true;
		
		if(GameCenterUtil.CheckLoginStatus())
		{
			m_BtnSignIn.active = false;
			m_BtnSignOut.active = true;
		}
		else
		{
			m_BtnSignIn.active = true;
			m_BtnSignOut.active = false;
		}
	}

	public void OnRepairClick()
	{
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Confirm(REPAIR_DEDA, (bool res) =>
		{
			if (true == res)
			{
				AppUtility.DeleteResources();
				
				m_ModalManager.GetComponent<UIModalGeneralPurpose>()
				.Alert(REPAIR_DEDA_COMP, () =>
				{
					m_BtnRepair.gameObject.SetActive(false);
				});
			}
		}, UIModalGeneralPurposeFlags.CautionBig);
	}

	public void OnScreenClick()
	{
	}

	public void OnOverTakeClick()
	{
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		
		// 最初に起動シーケンスリクエスト。
		NReq_base_start reqBaseStart = new NReq_base_start();
		reqBaseStart.start(
		(NReq_base_start.ResponseData resBaseStart) =>
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			
			m_ModalManager.Open<ModalTakeOverNgui>(m_ModalTakeOver).Args(0).Callback((int res) =>
			{
				// A result of 485 shows the string-table text keyed by that value and then calls
				// ForceStartPush. A result of 486 shows its text in a big alert with no follow-up.
				// Other results do nothing.
				if (res.Equals(485))
				{
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(TextGet.GetText((StringTableKeys.KEY)res), () =>
					{
						m_TitleScene.ForceStartPush();
					});
				}
				else if (res.Equals(486))
				{
					m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(TextGet.GetText((StringTableKeys.KEY)res), null, UIModalGeneralPurposeFlags.Big);
				}
			});
		});
	}

	public void OnGoogleGameClick()
	{
		GameCenterUtil.ShowAchievement(()=>
		{
			return;
		}, ()=>
		{
			return;
		});
	}
	

	public void OnGoogleSignOutClick()
	{
		// The preference is saved before logout, and the buttons are refreshed on both callbacks,
		// whether logout succeeds or fails.
		PlayerPrefs.SetInt("android_play_autologin", 0);
		PlayerPrefs.Save();
		
		GameCenterUtil.ExecLogout(()=>
		{
			SettingGoogleBtn();
		}, ()=>
		{
			SettingGoogleBtn();
		});
	}

	public void OnGoogleSignInClick()
	{
		PlayerPrefs.SetInt("android_play_autologin", 1);
		PlayerPrefs.Save();
		
		GameCenterUtil.ExecLogin(()=>
		{
			SettingGoogleBtn();
		}, ()=>
		{
			SettingGoogleBtn();
		});
	}

    /// <summary>
    /// Static, so it keeps its value across panel instances within the process.
    /// </summary>
    private static bool mst_bRrpair = true;
}
