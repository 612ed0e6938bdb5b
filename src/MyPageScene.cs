/*
 * Drives the my-page scene through a SimpleStateMachine whose states are methods taking a
 * first-entry flag, and _update ticks it each frame. _sceneInit waits for the global user data and
 * clears leftover battle, dungeon, map and shop state. It then branches: in the tutorial it may
 * open the skip modal and park in _skipModalWait until the callback picks _skipTutorial or
 * _tutorialTransition. Outside the tutorial it opens Facilities directly or fetches the my-page
 * top data. Tutorial and top-data routes load the operator voice in _loadVoice before _panelOpen
 * shows m_PanelManger.m_BootNumber, and the scene then idles in _sceneUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using pumpkin.display;
using pumpkin.events;

public class MyPageScene : MLSceneBase
{
	public MLPanelManagerWithHF m_PanelManger ;
	SimpleStateMachine m_StateMachine;
	NReq_mypage_top m_ReqMyPageTop;
	NReq_mypage_top.ResponseData m_ResMyPageTop;
	
	public UIPanel m_MovieBackBlocker = null;
	
	public UIModalManager  m_ModalManager = null;

	public UIModalPassingDataForTutorialSkip m_ModalTutorialSkip;
	public Transform m_MoviePlayerTransform = null;

	bool bWait = true;
	
	/// <summary>
	/// The integer values are passed as panel indices to the panel manager, so reordering members
	/// changes which panel opens.
	/// </summary>
	public enum MyPagePanel
	{
		Top,
		Facilities,
		Mail,
		Present,
		WorldMap,
		LoginBonus,
		LoginContinueBonus,
		SelectOperator,
		SelectOperatorDetail,
	}
	
	/// <summary>
	/// Plays the opening movie behind an opaque blocker. If the movie is not already paused, the
	/// second callback given to Play pauses it and asks whether to skip. A yes finishes the movie
	/// and starts music, and a no resumes it.
	/// </summary>
	void test()
	{
		m_MovieBackBlocker.alpha = 1f;
		MoviePlayerController.Play(m_MoviePlayerTransform.transform,
		                           ()=>{
		},
		                           () =>
		                           {
			if( MoviePlayerController.IsPause() )
			{
				return;
			}
			
			MoviePlayerController.Pause(true);
			UIModal modal = UIStaticRoot.instance.m_ObjectPool.m_ModalManager.GetComponent<UIModalGeneralPurpose>().Confirm(
				"ムービーをスキップしますか？",
				(res) => {
					if( res == true )
					{
						MoviePlayerController.Finish();
						AudioManager.PlayMusic("bgm_005", string.Empty);
					}
					else
					{
						MoviePlayerController.Pause(false);
					}
				}, UIModalGeneralPurposeFlags.Default, true
				);
			modal.gameObject.layer = 9; // コリジョンカメラのレイヤーに変更
		},
		                           MoviePlayerController.MovieType.Opning, true
		                           );
	}
	
	protected override void _awake()
	{
	}
	
	protected override void _start()
	{
		MLTutorialGUI.BTN_Reset();
		FadeObject.FadeInStart();
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_sceneInit);
	}
	protected override void _update(float i_DeltaTime)
	{
		m_StateMachine.Update();
	}
	protected override void _destroy()
	{
	}
	protected override void _post_render()
	{
	}
	
	void _wait( bool i_bFirst )
	{
	}
	
	void _sceneInit( bool i_IsFirst )
	{
		if( MLTutorialManager.bTutorial == false )
		{
			MLLoading.Show();
		}
		MLLoading.Show ();

		// Returns without changing state and with loading still shown, so nothing below runs until
		// the user data exists.
		if (Global.param == null || Global.param.user == null || Global.param.user.user_param == null)
		{
			return;
		}
		MLLoading.Hide ();

		// Every entry that passes the data check discards the saved battle, dungeon and map
		// restore files and resets the dungeon flags.
		DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.UNKNOWN;
		Battle2Restore.DeleteRestoreFile();
		DungeonRestore.DeleteRestoreFile();
		MapRestore.DeleteRestoreFile(); 
		MLLocalCharaData.Reset();

		// Dungeon, マップ情報クリア
		DungeonInfo.m_bMapInside = false;
		DungeonInfo.m_bDungeonInside = false;
		DungeonInfo.SetDurationValue(0);

		// ショップ情報クリア
		ShopScene.RestCompId();

		Global.commParam.bGoMyPageUseComrade = false;

		MLDelayFunc.RunAfterFrame(() =>
		{
			AudioManager.PlayMusic("bgm_005", string.Empty);
			
			
		}, 1);
		
		if( MLTutorialManager.bTutorial )
		{
			// The skip prompt appears only in the main tutorial while TutorialSkipDisp is set, and
			// only at the three listed statuses; every other status goes straight to
			// _tutorialTransition.
			if( MLTutorialManager.bMainTutorial && Global.commParam.TutorialSkipDisp )
			{
				switch( MLTutorialManager.GetTutorialStatus() )
				{
					case MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE:
					case MLConstantEnum.Tutorial.TP_TQ1_END:	// TQ1
						// Args(true) asks for a checkbox. On a decline, bSkipDisp is stored: an
						// unticked box gives true and keeps the prompt enabled, while a ticked box
						// gives false and stops later prompts.
						m_ModalManager.Open<UIModalPassingDataForTutorialSkip>(m_ModalTutorialSkip).Args(true).Callback((res) => {
							if (res.bSkip == true)
							{
								m_StateMachine.Goto(_skipTutorial);
							}
							else
							{
								m_StateMachine.Goto(_tutorialTransition);
								Global.commParam.TutorialSkipDisp = res.bSkipDisp;
							}
							}
						);
						// The modal answers only after user input, so this Goto takes effect first
						// and the callback's Goto later replaces the parked state.
						m_StateMachine.Goto(_skipModalWait);	// 強制的に次のStateを呼ばないようにするための対応.
						break;
					case MLConstantEnum.Tutorial.TP_TQ2_END:	// TQ2
						// Args(false) hides the checkbox, yet the returned bSkipDisp is still
						// derived from the hidden checkbox's flag.
						m_ModalManager.Open<UIModalPassingDataForTutorialSkip>(m_ModalTutorialSkip).Args(false).Callback((res) => {
							if (res.bSkip == true)
							{
								m_StateMachine.Goto(_skipTutorial);
							}
							else
							{
								m_StateMachine.Goto(_tutorialTransition);
								Global.commParam.TutorialSkipDisp = res.bSkipDisp;
							}
							}
						);
						m_StateMachine.Goto(_skipModalWait);	// 強制的に次のStateを呼ばないようにするための対応.
						break;
					default:
						m_StateMachine.Goto(_tutorialTransition);
						break;
				}
			}
			else
			{
				m_StateMachine.Goto(_tutorialTransition);
			}
			return;
		}
		
		// 第三拠点から来た場合はすぐにFalicitiesへ
		if (Global.commParam.bGoFacilities) 
		{
			// The flag is consumed so that a later visit opens Top, and this route skips both the
			// top-data request and voice loading.
			Global.commParam.bGoFacilities = false;
			m_PanelManger.m_BootNumber = (int)MyPagePanel.Facilities;
			m_StateMachine.Goto(_panelOpen);
		}
		else
		{
			m_PanelManger.m_BootNumber = (int)MyPagePanel.Top;
			m_StateMachine.Goto(_getMypageTop);
		}
	}
	
	void _getMypageTop( bool i_IsFirst )
	{
		if (i_IsFirst)
		{
			MypageTopUtility.ExecMyPageTop( (res, next) => {
				if (next != - 1)
				{
					m_PanelManger.m_BootNumber = next;
					// The response is attached to the target panel's m_ExData, which panels such
					// as Panel_ContinueBonus read when started.
					ML_UIPanelBase panel = m_PanelManger.GetPanel( m_PanelManger.m_BootNumber );
					panel.m_ExData = res;
					m_StateMachine.Goto(_loadVoice);
				}
				else
				{
					m_StateMachine.Goto(_wait);
				}
			});
		}
	}

	void _loadVoice( bool i_IsFirst )
	{
		if (i_IsFirst)
		{
			string operatorId = Global.param.user.user_detail.operator_id;
			// During the main tutorial, a fixed operator id replaces the user's own.
			if (MLTutorialManager.bMainTutorial)
			{
				operatorId = "oprid_00001";
			}
			AppUtility.LoadVoiceBySerifTiming(
				MLConstantEnum.SERIF.MYPAGE_TOP,
				operatorId,
				() => {
					m_StateMachine.Goto(_panelOpen);
				}
			);
		}
	}
	
	void _panelOpen(bool i_IsFirst)
	{
		if( i_IsFirst )
		{
			//表示するパネル
			MLLoading.Hide();
			// StartButton表示状態の更新
			m_PanelManger.SetFotterSceneState( Panel_Footer.SCENE.ControlRoom );
			
			List<ML_UIPanelBase> quickPanels = null;
			if( m_PanelManger.m_BootNumber == (int)MyPagePanel.Top 
			   || m_PanelManger.m_BootNumber == (int)MyPagePanel.Facilities  )
			{
				quickPanels = new List<ML_UIPanelBase>();
				quickPanels.Add(m_PanelManger.m_Header);
				quickPanels.Add(m_PanelManger.m_Footer);
				m_PanelManger.ShowQuickPanels(m_PanelManger.m_BootNumber, quickPanels, true );
			}
			else
			{
				m_PanelManger.ShowQuickPanel(m_PanelManger.m_BootNumber, true);
			}
		}
		else
		{
			// On later frames, the scene moves on only once the boot panel, header and footer all
			// report their order complete.
			if( m_PanelManger.IsOderCompByIndex(m_PanelManger.m_BootNumber)
			   && m_PanelManger.IsHeaderOderComp()
			   && m_PanelManger.IsFooterOderComp()
			   )
			{
				m_StateMachine.Goto( _sceneBegin );
			}
		}
	}
	
	void _sceneinitWait( bool i_IsFirst )
	{
		m_StateMachine.Goto( _sceneBegin );
	}
	
	void _sceneBegin( bool i_IsFirst )
	{
		m_StateMachine.Goto( _sceneUpdate );
	}
	
	void _sceneUpdate( bool i_IsFirst )
	{
	}
	
	void _sceneEndBefore( bool i_IsFirst )
	{
	}
	
	void _sceneChange( bool i_IsFirst )
	{
		
	}

	void _skipTutorial(bool i_IsFirst)
	{
		if (i_IsFirst == true)
		{
			// The state changes only when SetStatus calls back, so the scene waits here until
			// then.
			MLTutorialManager.SetStatus(MLConstantEnum.Tutorial.TP_TQ_COMP, () => {
				m_StateMachine.Goto(_tutorialTransition);
			});
		}
	}

	void _skipModalWait(bool i_IsFirst)
	{
		// Do nothing!!!
	}

	void _tutorialTransition(bool i_IsFirst)
	{
		if (i_IsFirst == false)
		{
			return;
		}

		MLConstantEnum.Tutorial status = MLTutorialManager.GetTutorialStatus();
		// Every listed status maps to Top except TP_SELECT_OPERATOR. An unlisted status leaves
		// next at 0, which is Top's value.
		int next = 0;
		switch (status)
		{
			// 本部前
			case MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE:	// 放置しておく
				next = (int)MyPagePanel.Top;
				break;
			case MLConstantEnum.Tutorial.TP_TQ1_START:	// 放置しておく
				next = (int)MyPagePanel.Top;
				break;

			// TQ1クリア
			case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2:	// 放置しておく
				next = (int)MyPagePanel.Top;
				break;
			// TQ2
			case MLConstantEnum.Tutorial.TP_TQ2_START:	// TQ2の開始.
				next = (int)MyPagePanel.Top;
				break;

			// TQ2クリア
			case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ3:	// TQ2クリア後,強制的にここへ来る．
				next = (int)MyPagePanel.Top;
				break;
			// TQ3開始
			case MLConstantEnum.Tutorial.TP_TQ3_START:	// TQ3.
				next = (int)MyPagePanel.Top;
				break;

			// TQ3クリア
			case MLConstantEnum.Tutorial.TP_TQ_COMP:	// TQ3クリア後，強制的にここへ来る．
				next = (int)MyPagePanel.Top;
				break;
			case MLConstantEnum.Tutorial.TP_SELECT_OPERATOR:	// 放置しておく
				next = (int)MyPagePanel.SelectOperator;
				break;
			case MLConstantEnum.Tutorial.TP_TURORIAL_COMP:	// 放置しておく
				next = (int)MyPagePanel.Top;
				break;
		}
		
		m_PanelManger.m_BootNumber = next;
		m_StateMachine.Goto(_loadVoice);
	}
}
