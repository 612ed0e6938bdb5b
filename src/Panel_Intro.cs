/*
 * Tutorial intro panel that runs an operator character scene, then name entry, then points the
 * player at the formation button. StartPanel routes the state machine to _beforeShowPanel, which
 * starts music, creates the character and loads the voice. The character callback moves to
 * _waitLoad, which finishes readiness once the voice has loaded. AfterOpenPanel plays the intro
 * dialogue and opens the name input modal. After that modal closes, it refreshes the header, shows
 * the header and footer as sub panels and enters _endNameInput for the final dialogue and arrow.
 */
using UnityEngine;

public class Panel_Intro : ML_UIPanelBase
{

	//-----------------------------------------------.
	//	メンバ
	//-----------------------------------------------.
	private SimpleStateMachine m_StateMachine;

	//-----------------------------------------------.
	//	インスタンスメンバ.
	//-----------------------------------------------.
	public UIModalManager m_ModalManager;	//!<	モーダル
	public ML_PanelManager m_PanelManager = null;	//!<	パネルマネージャー
	public UIModalPassingDataForNameInput	m_ModalNameInput;	//!<	名前入力モーダル
	public Panel_Header	m_PanelHeader;	//!<	ヘッダーパネル
	public Panel_Footer m_PanelFooter;	//!<	フッターパネル

	public MLAdvManager	m_AdvManager;	//!< ADVマネージャー
	private bool m_bLoadVoice;	//!<	ボイスロード完了フラグ

	//	ここに行くボタン.
	public UIButton m_GotoFormation;

//--------------------------------------------------------.
	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	//--------------------------------------------------------.
	private void Start()
	{
		MLTutorialGUI.BTN_Reset();
	}

	//--------------------------------------------------------.
	private void Update()
	{
		m_StateMachine.Update();
	}

	//--------------------------------------------------------.
	private void OnDestroy()
	{

	}

	//--------------------------------------------------------.
	//パネルが開く前にやること
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// Setup runs only on the state's first frame; later frames in this state do nothing.
		if (!i_bFirst) return;
	
		AudioManager.PlayMusic("bgm_005", string.Empty);
		
		if (null == m_ModalManager)
		{
			m_ModalManager = FindObjectOfType<UIModalManager>();
		}
		



		//	下にいるキャラは決まってる.
		m_AdvManager.Initialize();
		// If the character is ready before the voice, _waitLoad polls m_bLoadVoice each frame; if
		// the voice loads first, the flag is already set when _waitLoad begins.
		m_AdvManager.CreateChara( "s_mc_char_008B" , MLAdvManager.CharaKind.Operator , () =>
		{
			m_StateMachine.Goto( _waitLoad );
		});

		//	Voice Load.
		AppUtility.LoadVoiceBySerifTiming( MLConstantEnum.SERIF.MYPAGE_TOP , Global.param.user.user_detail.operator_id , () => 
		{
			m_bLoadVoice = true;
		});
		
	}
	
	//--------------------------------------------------------.
	protected void _waitLoad( bool i_bFirst )
	{
		if( m_bLoadVoice )
		{
			AudioManager.PlayMusic("bgm_005", string.Empty);
			_endRady();
			// Returning to _wait makes the music call and _endRady run once.
			m_StateMachine.Goto( _wait );
		}
	}
	
	//--------------------------------------------------------.
	//パネルが閉じる前やること
	protected void _beforeShutPanel(bool i_bFirst)
	{
		// _endRady also runs on close, so a panel shut before loading finishes still reaches it.
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	//--------------------------------------------------------.
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}
	
	//--------------------------------------------------------.
	[HideInInspector]
	public override void ShutPanel()
	{
		m_StateMachine.Goto(_beforeShutPanel);
		
		base.ShutPanel();
	}

	//--------------------------------------------------------.
	//パネルが開ききった後パネルを閉じた後にやること
	public void AfterOpenPanel()
	{
		MLTutorialGUI.PlayMultiSerifForAdvWindow( MLTutorialSerifEnum.Groupe.INTRO01, () =>
		{
			// The callback ignores the bool result, so the follow-up runs however the name modal
			// closed.
			m_ModalManager.Open(m_ModalNameInput).Args().Callback((bool res) =>
			{

				m_PanelHeader.UpdateDisplay();
				m_PanelHeader.UpdateDisplay();
				m_PanelFooter.SetSceneState(Panel_Footer.SCENE.ControlRoom);
				System.Collections.Generic.List<ML_UIPanelBase> SubPanelList = new System.Collections.Generic.List<ML_UIPanelBase>();
				SubPanelList.Add(m_PanelHeader);
				SubPanelList.Add(m_PanelFooter);
				m_PanelManager.ShowSubPanels(SubPanelList);
				m_StateMachine.Goto(_endNameInput);
			});
		}, m_AdvManager );
		

	}

	//-----------------------------------------------.
	//	名前入力終了後.
	private void _endNameInput( bool i_bFirst )
	{
		// The dialogue starts only on the first frame; the machine then stays in this state doing
		// nothing.
		if( i_bFirst )
		{
			MLTutorialGUI.PlayMultiSerifForAdvWindow( MLTutorialSerifEnum.Serial.oprtk_01163, () =>
			{
				Vector3 pos = MLTutorialData.GetArrowPos( MLTutorialData.ArrowPos.Intro_GotoFormation );
				MLTutorialGUI.ShowArrow( Arrow.Down, m_GotoFormation);
				// The click callback hides every arrow, including the one shown just above.
				MLTutorialManager.SetActiveBtn( m_GotoFormation, () =>
				{
					MLTutorialManager.HideArrowAll();
				}, BtnClick.Once );
			}, m_AdvManager, 3  );
		}
	}


}
