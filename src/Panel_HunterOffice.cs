/*
 * Drives the hunter office's top menu panel. A SimpleStateMachine, ticked from Update, runs the
 * show and shut steps that StartPanel and ShutPanel queue; these show the scene character, clear
 * the message window and, during the tutorial, lock scrolling. AfterShow then either plays the
 * office greeting or, in the tutorial, plays the line for the current tutorial step and points an
 * arrow at the quest, reward or back button. Menu toggle handlers play a line and then switch
 * panels through the MLHOfficePanelManager; the reward toggle requests rewards and may close a
 * tutorial quest before showing the result.
 */
using UnityEngine;

public class Panel_HunterOffice : ML_UIPanelBase
{
	private SimpleStateMachine m_StateMachine;
	public HunterOfficeScene m_scene;
	public MLHOfficePanelManager m_PanelManager;
	public MLAdvManager mlAdvManager;
	public UIButton m_bt_quest;
	public UIButton m_bt_reward;
	public UIButton m_bt_back;
	public UIScrollView m_scroll;
	public UIGrid m_grid;

	private void Awake()
	{
		// The machine is created and parked in _wait here, before Start or Update run, so Update
		// never ticks a machine with no state.
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	private void Start()
	{
		this.mlAdvManager.Initialize();
	}

	private void Update()
	{
		this.m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_scene.ShowChara();
		this.mlAdvManager.m_AdvWindowController.ClearMessage();
		// In the tutorial the list stays fixed: scrolling is turned off, and on a reward step the
		// list is first scrolled to where the reward entry is.
		if (MLTutorialManager.IsTutorial())
		{
			MLConstantEnum.Tutorial tutorialStatus = MLTutorialManager.GetTutorialStatus();
			if (tutorialStatus == MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD || tutorialStatus == MLConstantEnum.Tutorial.TP_TQ2_GET_REWARD || tutorialStatus == MLConstantEnum.Tutorial.TP_TQ3_GET_REWARD)
			{
				this.setDrumReward();
			}
			this.m_scroll.enabled = false;
		}
		else
		{
			this.m_scroll.enabled = true;
		}
		// Show work is done in this one step, so the machine goes straight back to _wait and this
		// step runs once per StartPanel.
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(new System.Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		// The show work is only queued here; it runs later, when this panel's Update ticks the
		// machine.
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		// Only the quest button is released here, even though tutorial steps can also lock the
		// reward or back button.
		MLTutorialManager.UnSetActiveBtn(this.m_bt_quest);
		this.m_StateMachine.Goto(new System.Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}

	public void AfterShow()
	{
		// checkTutorial returns true whenever a tutorial is active, so the normal greeting plays
		// only outside the tutorial.
		if (!this.checkTutorial())
		{
			string senderName = string.Empty;
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_INTO_TOP, senderName, null, true, false, false, true);
		}
	}

	private bool _chackBtnValue()
	{
		// Reads the toggle on the button that raised the current NGUI event; a toggle that is on
		// gives true, and a missing toggle or an off toggle gives false.
		UIToggle component = UIButton.current.GetComponent<UIToggle>();
		if (null != component)
		{
			if (component.value)
			{
				return true;
			}
			return false;
		}
		else
		{
			return false;
		}
	}

	private void setDrumReward()
	{
		float num = 0.8f;
		this.m_grid.Reposition();
		this.m_scroll.ResetPosition();
		// Moves the scroll view to 80% of its vertical drag range, first with the third argument
		// false and then with it true.
		this.m_scroll.SetDragAmount(0f, num, false);
		this.m_scroll.SetDragAmount(0f, num, true);
	}

	private bool checkTutorial()
	{
		if (!MLTutorialManager.IsTutorial())
		{
			return false;
		}
		MLConstantEnum.Tutorial tutorialStatus = MLTutorialManager.GetTutorialStatus();
		// Statuses fall through three nested switches. Each group plays its own line and then
		// locks one button with an arrow. Any status not listed in the first two groups reaches
		// the innermost switch, and a status not listed there either gets serif_01055 and the back
		// button.
		switch (tutorialStatus)
		{
		case MLConstantEnum.Tutorial.TP_TALK_OFFICER:
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2:
		case MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ3:
		case MLConstantEnum.Tutorial.TP_TAKE_ON_TQ2:
		case MLConstantEnum.Tutorial.TP_TAKE_ON_TQ_3:
		{
			MLTutorialSerifEnum.Serial serial;
			if (tutorialStatus == MLConstantEnum.Tutorial.TP_TALK_OFFICER)
			{
				// For TP_TALK_OFFICER the group quest0101 plays first, then serif_01031 in its
				// completion callback, and only after that is the quest button locked.
				MLTutorialManager.SendSerifOfGroupe(MLTutorialSerifEnum.Groupe.quest0101, delegate
				{
					MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01031, delegate
					{
						this.setTutorialButton(Arrow.Down, this.m_bt_quest);
					}, this.mlAdvManager, 0);
				}, this.mlAdvManager);
			}
			else
			{
				// TQ2 statuses use serif_01047 and every other status in this case uses
				// serif_01051, so TP_GO_OFFICE_TQ3 and TP_TAKE_ON_TQ_3 share that line.
				if (tutorialStatus == MLConstantEnum.Tutorial.TP_GO_OFFICE_TQ2 || tutorialStatus == MLConstantEnum.Tutorial.TP_TAKE_ON_TQ2)
				{
					serial = MLTutorialSerifEnum.Serial.serif_01047;
				}
				else
				{
					serial = MLTutorialSerifEnum.Serial.serif_01051;
				}
				MLTutorialManager.SendSerifOfSerialNumber(serial, delegate
				{
					this.setTutorialButton(Arrow.Down, this.m_bt_quest);
				}, this.mlAdvManager, 0);
			}
			break;
		}
		default:
			switch (tutorialStatus)
			{
			case MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD:
			case MLConstantEnum.Tutorial.TP_TQ2_GET_REWARD:
			case MLConstantEnum.Tutorial.TP_TQ3_GET_REWARD:
			{
				if (tutorialStatus == MLConstantEnum.Tutorial.TP_TQ1_GET_REWARD)
				{
					// TQ1 gets two lines: the reward button is locked after serif_01042, and
					// serif_01043 plays after that. TQ2 and TQ3 share serif_01049.
					MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01042, delegate
					{
						this.setTutorialButton(Arrow.Down, this.m_bt_reward);
						MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01043, null, this.mlAdvManager, 0);
					}, this.mlAdvManager, 0);
				}
				else
				{
					MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01049, delegate
					{
						this.setTutorialButton(Arrow.Down, this.m_bt_reward);
					}, this.mlAdvManager, 0);
				}
				break;
			}
			default:
				switch (tutorialStatus)
				{
				case MLConstantEnum.Tutorial.TP_GO_MYPAGE:
				case MLConstantEnum.Tutorial.TP_TQ1_START:
				case MLConstantEnum.Tutorial.TP_TQ2_START:
				case MLConstantEnum.Tutorial.TP_TQ3_START:
				case MLConstantEnum.Tutorial.TP_TQ1_END:
				case MLConstantEnum.Tutorial.TP_TQ2_END:
				case MLConstantEnum.Tutorial.TP_TQ3_END:
				case MLConstantEnum.Tutorial.TP_TQ1_GO_MYPAGE:
				case MLConstantEnum.Tutorial.TP_TQ2_GO_MYPAGE:
				case MLConstantEnum.Tutorial.TP_TQ3_GO_MYPAGE:
				{
					MLTutorialSerifEnum.Serial serial;
					// For example TP_TQ2_START is neither of these nor TP_TQ1_END, so it gets
					// serif_01050, the same line as every TQ2 and TQ3 status in this case.
					if (tutorialStatus == MLConstantEnum.Tutorial.TP_GO_MYPAGE || tutorialStatus == MLConstantEnum.Tutorial.TP_TQ1_START)
					{
						serial = MLTutorialSerifEnum.Serial.serif_01041;
					}
					else if (tutorialStatus == MLConstantEnum.Tutorial.TP_TQ1_END)
					{
						serial = MLTutorialSerifEnum.Serial.serif_01046;
					}
					else
					{
						serial = MLTutorialSerifEnum.Serial.serif_01050;
					}
					MLTutorialManager.SendSerifOfSerialNumber(serial, delegate
					{
						this.setTutorialButton(Arrow.Up, this.m_bt_back);
					}, this.mlAdvManager, 0);
					break;
				}
				default:
					MLTutorialManager.SendSerifOfSerialNumber(MLTutorialSerifEnum.Serial.serif_01055, delegate
					{
						this.setTutorialButton(Arrow.Up, this.m_bt_back);
					}, this.mlAdvManager, 0);
					break;
				}
				break;
			}
			break;
		}
		// Reached for every tutorial status, including ones with no matching case, so AfterShow
		// never plays the normal greeting during a tutorial.
		return true;
	}

	private void setTutorialButton(Arrow arrow, UIButton button)
	{
		MLTutorialGUI.ShowArrow(arrow, button);
		// With BtnClick.Once, the arrows are hidden by the callback when the locked button is
		// clicked.
		MLTutorialManager.SetActiveBtn(button, delegate
		{
			MLTutorialGUI.HideArrowAll();
		}, BtnClick.Once);
	}

	public void onBack()
	{
		string senderName = string.Empty;
		this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_GO_MYPAGE_BTN, senderName, delegate
		{
			MLSceneManager.ChangeScene("MyPageScene", null);
			// Runs in the line's completion callback, after ChangeScene has been called.
			Global.commParam.bGoFacilities = true;
		}, true, false, true, true);
	}

	public void OnClickTalk(UIToggle toggle)
	{
		// NGUI toggles notify on both on and off, so these handlers act only on the toggle that
		// was switched on.
		if (toggle.value)
		{
			string senderName = string.Empty;
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_MENU_TALKING, senderName, null, true, false, false, true);
		}
	}

	public void OnClickTarget(UIToggle toggle)
	{
		if (toggle.value)
		{
			string senderName = string.Empty;
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_MENU_TARGET_BTN, senderName, delegate
			{
				// The reload flag is set on the panel returned from the switch call, after the
				// switch.
				Panel_Target panel_Target = (Panel_Target)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.Target);
				panel_Target.is_reload = true;
			}, true, false, true, true);
		}
	}

	public void OnClickQuest(UIToggle toggle)
	{
		if (toggle.value)
		{
			string senderName = string.Empty;
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.OFFICE_MENU_QUEST_BTN, senderName, delegate
			{
				Panel_Quest panel_Quest = (Panel_Quest)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.Quest);
				panel_Quest.m_is_communicate = true;
				panel_Quest.m_type = 1;
			}, true, false, true, true);
		}
	}

	public void OnClickReward(UIToggle toggle)
	{
		if (toggle.value)
		{
			this.m_scene.ReqReceiveRewaed(delegate(NReq_hunteroffice_receive_reward.ResponseData res)
			{
				// A reward exists when any of the three lists is non-empty; null and empty count
				// the same. If all three are empty, the RewardNone panel is shown instead.
				if ((res.user_quest != null && res.user_quest.Length > 0) || (res.user_target != null && res.user_target.Length > 0) || (res.user_wanted != null && res.user_wanted.Length > 0))
				{
					string tutorialQuest = this.getTutorialQuest(res.user_quest);
					if (tutorialQuest != string.Empty)
					{
						// After the main tutorial, the returned user_data replaces the global user
						// lists, and the avatar is reloaded from the leader of the user's current
						// team. Team data is read back after SetUserTeamList, so it comes from the
						// new list.
						if (MLTutorialManager.IsFinishedMainTutorial() && res.user_data != null)
						{
							NR_parts_user_data user_data = res.user_data;
							Global.param.user.SetUserDetail(user_data.user_detail);
							Global.param.user.SetUserParam(user_data.user_param);
							Global.param.user.SetUserTeamList(user_data.user_team, true);
							Global.param.user.SetUserCharacterList(user_data.user_character, true);
							Global.param.user.SetUserCharacterParamList(user_data.user_character_param, true);
							Global.param.user.SetUserCharacterSkillList(user_data.user_character_skill, true);
							Global.param.user.SetUserCharacterWeaponList(user_data.user_character_weapon, true);
							Global.param.user.SetUserCharacterArmorList(user_data.user_character_armor, true);
							Global.param.user.SetUserToolList(user_data.user_tool, true);
							NR_parts_user_team userTeamData = Global.param.user.GetUserTeamData(Global.param.user.user_detail.user_team_id, true);
							AvatarDataUtil.Instance.LoadUserData(userTeamData.leader_user_character_id.ToString(), false);
							MLLocalCharaData.Reset();
						}
						// The RewardOk panel opens only once the tutorial status update has called
						// back, so the status is recorded before the result is shown.
						this.endTutorialQuest(tutorialQuest, delegate
						{
							Panel_RewardOk panel_RewardOk = (Panel_RewardOk)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.RewardOk);
							panel_RewardOk.SetReward(res);
						});
					}
					else
					{
						Panel_RewardOk panel_RewardOk = (Panel_RewardOk)this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.RewardOk);
						panel_RewardOk.SetReward(res);
					}
				}
				else
				{
					this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.RewardNone);
				}
			});
		}
	}

	public void OnClickInfo(UIToggle toggle)
	{
		if (toggle.value)
		{
			this.m_PanelManager.PanelChangeByIndex((int)MLHOfficePanelManager.Panel_Kind.MonstarTop);
		}
	}

	private string getTutorialQuest(NR_parts_user_quest[] user_quest_list)
	{
		// Returns the first quest id that the tutorial manager recognises; a null list, an empty
		// list or no match gives string.Empty.
		if (user_quest_list != null)
		{
			foreach (NR_parts_user_quest nR_parts_user_quest in user_quest_list)
			{
				if (MLTutorialManager.IsTutorialQuest(nR_parts_user_quest.quest_id))
				{
					return nR_parts_user_quest.quest_id;
				}
			}
			return string.Empty;
		}
		return string.Empty;
	}

	private bool endTutorialQuest(string quest_id, System.Action action)
	{
		MLConstantEnum.Tutorial status = MLConstantEnum.Tutorial.TP_END;
		// Only the three ids below map to an end status. Any other id runs the action at once and
		// returns false, without changing the status.
		if (quest_id == "qid_00000")
		{
			status = MLConstantEnum.Tutorial.TP_TQ1_END;
		}
		else if (quest_id == "qid_00001")
		{
			status = MLConstantEnum.Tutorial.TP_TQ2_END;
		}
		else
		{
			if (!(quest_id == "qid_00002"))
			{
				action();
				return false;
			}
			status = MLConstantEnum.Tutorial.TP_TQ3_END;
		}
		// The captured status is used in the callback, so EndTutorialQuest receives the same end
		// status that was set, and the action runs after it.
		MLTutorialManager.SetStatus(status, delegate
		{
			MLTutorialManager.EndTutorialQuest(status);
			action();
		});
		return true;
	}
}
