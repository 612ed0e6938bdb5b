/*
 * Shows a running development line: its countdown to completion, the ticket balance and an
 * instant-finish option. The end time is read from the line's complete_date on each show. Update
 * redraws the countdown once per second and, when it reaches zero, sends the receive request once.
 * Both the receive and the paid instant finish replace the user data, give the result item_id to
 * the finish panel, hide this panel and set m_is_finish, so AfterHide opens the finish panel.
 * ShowWait plays the start or loop clip, depending on is_start_working, before the panel is
 * switched in.
 */
using System;
using UnityEngine;


public class Panel_GarageDevelopWorking : Panel_GarageBase
{
	public UIModalManager m_ModalManager;

	public MLAdvManager mlAdvManager;

	public MLUIMovieClipGarage m_MovieClip;

	public UILabel m_tx_timer;

	public UILabel m_tx_ticket;

	[Header("Prefab")]
	public NotEnoughMetalTicketsModal notEnoughMetalTicketPrefab;
    
	/// <summary>
	/// Set when a result has been collected; AfterHide consumes it to open the finish panel once.
	/// </summary>
	private bool m_is_finish;

	/// <summary>
	/// Guards the automatic receive so it is sent at most once per show.
	/// </summary>
	private bool m_is_connect;

	/// <summary>
	/// Whole seconds left at the last redraw; a value of 0 or less stops Update from polling.
	/// </summary>
	private long m_remaining_time;

	private long m_end_time;

	private int m_mt;

	private void Awake()
	{
		this.m_StateMachine = new SimpleStateMachine();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	private void Start()
	{
		this.mlAdvManager.Initialize();
	}

	private void Update()
	{
		this.m_StateMachine.Update();
		// Recomputes only while time remains, and redraws only when the whole-second count
		// changes, so the label updates about once a second rather than every frame.
		if (this.m_remaining_time > 0L)
		{
			TimeSpan timeSpanFromNow = NRequestTimeUtil.getTimeSpanFromNow(this.m_end_time);
			if (this.m_remaining_time != (long)timeSpanFromNow.TotalSeconds)
			{
				this.updateTimer(timeSpanFromNow, false);
			}
		}
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		this.m_is_finish = false;
		this.m_is_connect = false;
		this.mlAdvManager.m_AdvWindowController.ClearMessage();
		NR_parts_user_develop userDevelopDataByNo = Global.param.user.GetUserDevelopDataByNo(base.m_scene.m_param.line_no, true);
		DateTime dateTimeFromString = NRequestTimeUtil.getDateTimeFromString(userDevelopDataByNo.complete_date);
		long end_time = NRequestTimeUtil.convertUnixTimeMinutesFromDate(dateTimeFromString);
		// setTimer passes is_first true, so a line that has already finished only shows 00:00:00
		// here; it is collected later when _talk recomputes the timer.
		this.setTimer(end_time);
		this.updateTicket();
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		base._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	[HideInInspector]
	public override void StartPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
        base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
        base.ShutPanel();
	}

	public void AfterShow()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._talk));
	}

	public void AfterHide()
	{
		if (this.m_is_finish)
		{
			this.m_is_finish = false;
			((Panel_GarageBase)base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopFinish)).ShowWait();
		}
	}

	[HideInInspector]
	public override void ShowWait()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._effect));
	}

	private void _effect(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// The start clip plays after a new development begins; reopening a running line goes
			// straight to the loop clip.
			if (base.m_scene.m_param.is_start_working)
			{
				this.m_MovieClip.Play("s_mc_development", "start", delegate
				{
					AudioManager.PlaySE("se_080");
				});
			}
			else
			{
				this.m_MovieClip.Play("s_mc_development", "loop", delegate
				{
					AudioManager.PlaySE("se_080");
				});
			}
		}
		else if (!this.m_MovieClip.IsLoading && this.m_MovieClip.IsCurrentLabel("loop"))
		{
			// Switches in only once the clip has loaded and reached its loop label, so the start
			// clip plays through first.
			base.m_scene.panelManager.PanelChangeByGameObject(base.gameObject, false);
			this.m_StateMachine.Goto(new Action<bool>(this._wait));
		}
	}

	private void _talk(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// After the lines are sent, the timer is recomputed with is_first false, which
			// triggers the receive for a line that was already finished when the panel was shown.
			this.mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_DEVELOP_NOW, string.Empty, null, true, false, false, true);
			this.m_StateMachine.Goto(new Action<bool>(this._wait));
			TimeSpan time_span = NRequestTimeUtil.getTimeSpanFromNow(this.m_end_time);
			this.updateTimer(time_span, false);
		}
	}

	private void setTimer(long end_time)
	{
		this.m_end_time = end_time;
		TimeSpan time_span = NRequestTimeUtil.getTimeSpanFromNow(this.m_end_time);
		this.updateTimer(time_span, true);
	}

	private void updateTimer(TimeSpan time_span, bool is_first)
	{
		this.m_remaining_time = (long)time_span.TotalSeconds;
		// At zero or below, the receive is sent once per show, guarded by m_is_connect; with
		// is_first true, only the label is zeroed.
		if (this.m_remaining_time <= 0L)
		{
			if (!this.m_is_connect)
			{
				if (!is_first)
				{
					this.m_is_connect = true;
					NReq_garagedevelop_receive_develop nReq_garagedevelop_receive_develop = new NReq_garagedevelop_receive_develop();
					nReq_garagedevelop_receive_develop.start(base.m_scene.m_param.line_no, delegate(NReq_garagedevelop_receive_develop.ResponseData res)
					{
						InteractionBlocker.End();
						if (!ErrorCheck.ResponceErrorCheck(res.header, true))
						{
							Global.param.user.SetUserDevelopList(res.user_develop);
							Global.param.user.SetUserGetItemList(res.user_get_item);
							Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, true);
							Global.param.user.SetUserCharacterArmorList(res.user_character_armor, true);
							Global.param.user.SetUserTankBaseList(res.user_tank_base, true);
							Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
							Global.param.user.SetUserTankOtherList(res.user_tank_other, true);
							Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
							Global.param.user.SetUserToolList(res.user_tool, true);
							Global.param.user.SetUserTankList(res.user_tank, false);
							Global.param.user.SetUserTankDecalList(res.user_tank_decal, true);
							// The result id is handed over before HidePanel, and m_is_finish lets
							// AfterHide open the finish panel.
							ML_UIPanelBase panel = base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopFinish);
							panel.m_ExData = res.item_id;
							base.m_scene.panelManager.HidePanel(base.gameObject);
							this.m_is_finish = true;
						}
					});
					InteractionBlocker.Start();
				}
				this.m_tx_timer.text = "00:00:00";
			}
		}
		else
		{
			// Hours come from TotalHours so they do not wrap at a day: 26 h 5 min 3 s shows as
			// 26:05:03.
			int num = (int)Math.Floor(time_span.TotalHours);
			int minutes = time_span.Minutes;
			int seconds = time_span.Seconds;
			this.m_tx_timer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", num, minutes, seconds);
		}
	}

	private void updateTicket()
	{
		this.m_tx_ticket.text = Global.param.user.user_param.mt_all.ToString();
	}

	public void onBack()
	{
		// A negative remaining time stops Update from polling, so no receive is sent after leaving
		// for the line panel.
		this.m_remaining_time = -1L;
		this.m_MovieClip.Hide();
		base.m_scene.panelManager.PanelChangeByIndex((int)MLGaragePanelManager.Panel_Kind.DevelopLine);
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	public void onClickTicket()
	{
		int mt_all = Global.param.user.user_param.mt_all;
		// The cost is whole minutes left plus 10, cut down to a multiple of 10. For example, 1234
		// s gives 20 + 10 = 30, 59 s gives 10, and exactly 600 s gives 20.
		int num = (int)(this.m_remaining_time / 60L + 10L);
		this.m_mt = num / 10;
		this.m_mt *= 10;
		// mt_all is read when the modal opens, and that value is compared with the cost in the
		// callback.
		this.m_ModalManager.Open<GarageModalTicket>(base.m_scene.m_mo_ticket_check).Args(GarageModalTicket.TYPE.DEVELOP, mt_all, this.m_mt).Callback(delegate(bool f)
		{
			if (f)
			{
				if (this.m_mt <= mt_all)
				{
					InteractionBlocker.Start();
					NReq_garagedevelop_complete_develop nReq_garagedevelop_complete_develop = new NReq_garagedevelop_complete_develop();
					nReq_garagedevelop_complete_develop.start(base.m_scene.m_param.line_no, this.m_mt, delegate(NReq_garagedevelop_complete_develop.ResponseData res)
					{
						InteractionBlocker.End();
						if (!ErrorCheck.ResponceErrorCheck(res.header, true))
						{
							// Even when the header check passes, error_code 10 shows a caution
							// alert and leaves all user data and the timer untouched.
							if (res.header.error_code == 10)
							{
								this.m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(TextGet.GetText(StringTableKeys.KEY.develop_instant_finish_modal_caution), null, UIModalGeneralPurposeFlags.Caution, null);
							}
							else
							{
								Global.param.user.SetUserDevelopList(res.user_develop);
								Global.param.user.SetUserParam(res.user_param);
								Global.param.user.SetUserGetItemList(res.user_get_item);
								Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, true);
								Global.param.user.SetUserCharacterArmorList(res.user_character_armor, true);
								Global.param.user.SetUserTankBaseList(res.user_tank_base, true);
								Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
								Global.param.user.SetUserTankOtherList(res.user_tank_other, true);
								Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
								Global.param.user.SetUserToolList(res.user_tool, true);
								Global.param.user.SetUserTankList(res.user_tank, false);
								Global.param.user.SetUserTankDecalList(res.user_tank_decal, true);
								ML_UIPanelBase panel = base.m_scene.panelManager.GetPanel((int)MLGaragePanelManager.Panel_Kind.DevelopFinish);
								panel.m_ExData = res.item_id;
								// Zero remaining time stops Update from polling, so the automatic
								// receive is not also sent.
								this.m_remaining_time = 0L;
								base.m_scene.panelManager.HidePanel(base.gameObject);
								this.m_is_finish = true;
								this.updateTicket();
							}
						}
					});
				}
				else
				{
					// With too few tickets the purchase modal opens; after a purchase only the
					// label is refreshed, and the player must tap again.
					this.m_ModalManager.Open<NotEnoughMetalTicketsModal>(this.notEnoughMetalTicketPrefab).Args().Callback(delegate(bool isBuy)
					{
						if (isBuy)
						{
							this.updateTicket();
						}
					});
				}
			}
		});
	}
}
