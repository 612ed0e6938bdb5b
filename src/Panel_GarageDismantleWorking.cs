/*
 * Shows a running dismantle line with a countdown to completion, the held ticket count and an
 * effect animation. On show it reads the line's completion date, stores it as m_end_time and draws
 * the remaining time; Update then redraws whenever the whole-second count changes. When the
 * countdown reaches zero, or tickets are spent to finish early, a request collects the items and
 * hands the result JSON to the result panel. The panel then hides with m_is_finish set, and
 * AfterHide opens the result panel. ShowWait plays the effect, and AfterShow starts the dialogue.
 */
using UnityEngine;
using UnityEngine.UI;
using System;



public class Panel_GarageDismantleWorking : Panel_GarageBase
{
	public UIModalManager			m_ModalManager;

	public MLAdvManager				mlAdvManager;
	public MLUIMovieClipGarage		m_MovieClip;
	public UILabel					m_tx_timer;
	public UILabel					m_tx_ticket;

	[Header("Prefab")]
	public NotEnoughMetalTicketsModal	notEnoughMetalTicketPrefab;
	
	/// <summary>
	/// Set when a collect succeeds and the panel is hidden; AfterHide uses it once to open the
	/// result panel.
	/// </summary>
	bool				m_is_finish = false;
	/// <summary>
	/// Makes sure the automatic collect is sent at most once per show; it is reset in
	/// _beforeShowPanel.
	/// </summary>
	bool				m_is_connect = false;
	
	/// <summary>
	/// Whole seconds left as last drawn. Update ticks only while this is positive, so 0 after
	/// completion and -1 from onBack both stop the countdown.
	/// </summary>
	long				m_remaining_time = 0;
	long				m_end_time = 0;

	int					m_mt;


	void Start()
	{
		mlAdvManager.Initialize();
	}

	void Update()
	{
		//ステートマシン更新
		m_StateMachine.Update();
		
		//残り時間を経過時間から算出.
		if( m_remaining_time > 0 )
		{
			TimeSpan time_span = NRequestTimeUtil.getTimeSpanFromNow(m_end_time);
			// Redraws only when the whole-second value changes, so the label updates about once a
			// second instead of every frame.
			if( m_remaining_time != (long)time_span.TotalSeconds )
				updateTimer(time_span,false);
		}
	}


	protected void _beforeShowPanel( bool i_bFirst )
	{
		m_is_finish = false;
		m_is_connect = false;

		mlAdvManager.m_AdvWindowController.ClearMessage();

		//分解時間を取得.
		NR_parts_user_dismantle userDismantle = Global.param.user.GetUserDismantleDataByNo(m_scene.m_param.line_no, true);
		//完了日時を取得(ミリ秒刻みで計算)
		DateTime dateTime = NRequestTimeUtil.getDateTimeFromString(userDismantle.complete_date);
		//完了日時(ミリ秒)
		long end_time = NRequestTimeUtil.convertUnixTimeMinutesFromDate(dateTime);

		//残り時間を更新.
		setTimer(end_time);

		//チケット情報更新.
		updateTicket();

		this._endRady();
		m_StateMachine.Goto(this._wait);
	}
	
	protected void _beforeShutPanel( bool i_bFirst )
	{
		this._endRady();
		m_StateMachine.Goto(this._wait);
	}

	[HideInInspector] public override void StartPanel()
	{
		this.m_StateMachine.Goto(this._beforeShowPanel);
		base.StartPanel();
	}
	
	[HideInInspector] public override void ShutPanel()
	{
		this.m_StateMachine.Goto(this._beforeShutPanel);
		base.ShutPanel();
	}

	//ドキュメント表示終了.
	public void AfterShow()
	{
		m_StateMachine.Goto(this._talk);
	}
	//今、hideされた.
	public void AfterHide()
	{
		if( m_is_finish )
		{
			m_is_finish = false;
			//完了処理.
			((Panel_GarageBase)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantleResult)).ShowWait();
		}
	}

	[HideInInspector] public override void ShowWait()
	{
		m_StateMachine.Goto(this._effect);
	}



	void _effect( bool i_bFirst)
	{
		if( i_bFirst )
		{
			// A fresh dismantle plays from the start label and a reopened one plays straight from
			// the loop. Either way the effect ends once loading is done and the loop label is
			// current, and then the panel is switched in.
			if(m_scene.m_param.is_start_working)
			{
				m_MovieClip.Play("s_mc_breakUp", "start", ()=>{
					AudioManager.PlaySE("se_009");
				});
			}
			else
			{
				m_MovieClip.Play("s_mc_breakUp", "loop", ()=>{
					AudioManager.PlaySE("se_009");
				});
			}
		}
		else if( !m_MovieClip.IsLoading && m_MovieClip.IsCurrentLabel("loop"))
		{
			//エフェクト終了.
			m_scene.panelManager.PanelChangeByGameObject(this.gameObject, false);
			m_StateMachine.Goto(this._wait);
		}
	}

	void _talk( bool i_bFirst )
	{
		if( i_bFirst )
		{
			//セリフを表示する
			mlAdvManager.SendLines( MLConstantEnum.SERIF.GARAGE_DISMANTLE_NOW );
			
			m_StateMachine.Goto(this._wait);

			TimeSpan time_span = NRequestTimeUtil.getTimeSpanFromNow(m_end_time);
			updateTimer(time_span,false);
		}
	}



	void setTimer(long end_time)
	{
		m_end_time = end_time;
		TimeSpan time_span = NRequestTimeUtil.getTimeSpanFromNow(m_end_time);
		updateTimer(time_span,false);
	}
	void updateTimer( TimeSpan time_span, bool is_first )
	{
		m_remaining_time = (long)time_span.TotalSeconds;
		// At zero or below, the collect request is sent only once per show, guarded by
		// m_is_connect, and the label is pinned to zero.
		if( m_remaining_time <= 0 )
		{
			//もう、残り時間が無くなりました.
			if( !m_is_connect )
			{
				if( !is_first )
				{
					m_is_connect = true;
				
					//通信.
					var request = new NReq_garagedismantle_receive_dismantle();
					request.start(m_scene.m_param.line_no, (NReq_garagedismantle_receive_dismantle.ResponseData res) =>
					{
						InteractionBlocker.End();
						if ( ErrorCheck.ResponceErrorCheck( res.header, true ) )
						{
							return;
						}

						//分解ライン更新
						Global.param.user.SetUserDismantleList(res.user_dismantle);
						
						//獲得アイテム更新.
						Global.param.user.SetUserGetItemList(res.user_get_item);

						//アイテムを更新.
						{
							Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon, true );
							Global.param.user.SetUserCharacterArmorList( res.user_character_armor, true );

							Global.param.user.SetUserTankList( res.user_tank, false );
							Global.param.user.SetUserTankBaseList( res.user_tank_base, true );
							Global.param.user.SetUserTankPartsList( res.user_tank_parts, true );
							Global.param.user.SetUserTankOtherList( res.user_tank_other, true );
							Global.param.user.SetUserTankShellList( res.user_tank_shell, true );
							Global.param.user.SetUserToolList( res.user_tool, true );
						}

						Panel_GarageBase panel = (Panel_GarageBase)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantleResult);
						panel.m_ExData = res.item_json;
					
						//ドキュメント着せ替え表示.
						m_scene.panelManager.HidePanel(this.gameObject);
						m_is_finish = true;
					});
					InteractionBlocker.Start();
				}

				m_tx_timer.text = "00:00:00";
			}
		}
		else
		{
			// Hours come from TotalHours, so they can exceed 23: 26 h 5 min 3 s shows as 26:05:03.
			int hour = (int)System.Math.Floor(time_span.TotalHours);
			int minute = time_span.Minutes;
			int second = time_span.Seconds;

			m_tx_timer.text = String.Format("{0:D2}:{1:D2}:{2:D2}",hour,minute,second);
		}
	}

	void updateTicket()
	{
		//チケット表示更新.
		m_tx_ticket.text = Global.param.user.user_param.mt_all.ToString();
	}

	public void onBack()
	{
		// -1 stops Update from ticking, so leaving this panel does not fire the automatic collect.
		m_remaining_time = -1;
		m_MovieClip.Hide();
		
		//ライン一覧へ
		m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleLine );		
		m_StateMachine.Goto(this._wait);	//一応.
	}
	public void onClickTicket()
	{
		int user_mt = Global.param.user.user_param.mt_all;
		// Ticket cost is the remaining whole minutes plus 10, rounded down to a multiple of 10:
		// 125 s gives 2+10=12, so 10 tickets, and 600 s gives 20.
		var work = (int)(m_remaining_time / 60+10);
		m_mt = work/10;
		m_mt *= 10;

		m_ModalManager.Open<GarageModalTicket>(m_scene.m_mo_ticket_check).Args(GarageModalTicket.TYPE.DISMANTLE, user_mt, m_mt).Callback((bool f)=>{
			if(f)
			{
				{
					// With too few tickets the purchase modal opens instead, and after buying only
					// the label is refreshed; nothing is completed.
					if( m_mt > user_mt )
					{
						//足りない.
						m_ModalManager.Open<NotEnoughMetalTicketsModal>( notEnoughMetalTicketPrefab ).Args().Callback((bool isBuy)=>{
							if( isBuy )
							{
								updateTicket();
							}
						});
					}
					else
					{
						//足りる.
						InteractionBlocker.Start();

						var request = new NReq_garagedismantle_complete_dismantle();
						request.start( m_scene.m_param.line_no, m_mt, (NReq_garagedismantle_complete_dismantle.ResponseData res) =>
						{
							InteractionBlocker.End();
							
							if ( ErrorCheck.ResponceErrorCheck(res.header,true))
							{
								return;
							}

							// When error_code is 10 after the check, nothing is applied and only a
							// caution alert is shown.
							if ( res.header.error_code == 10 )
							{
								m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert( TextGet.GetText(StringTableKeys.KEY.decompose_instant_finish_modal_caution), null, UIModalGeneralPurposeFlags.Caution, null );
							}
							else
							{
								//分解ライン更新
								Global.param.user.SetUserDismantleList(res.user_dismantle);

								//有償ポイント.
								Global.param.user.SetUserParam(res.user_param);

								//獲得アイテム更新
								Global.param.user.SetUserGetItemList(res.user_get_item);
								
								//アイテムを更新.
								{
									Global.param.user.SetUserCharacterWeaponList( res.user_character_weapon, true );
									Global.param.user.SetUserCharacterArmorList( res.user_character_armor, true );

									Global.param.user.SetUserTankList( res.user_tank, false );
									Global.param.user.SetUserTankBaseList( res.user_tank_base, true );
									Global.param.user.SetUserTankPartsList( res.user_tank_parts, true );
									Global.param.user.SetUserTankOtherList( res.user_tank_other, true );
									Global.param.user.SetUserTankShellList( res.user_tank_shell, true );
									Global.param.user.SetUserToolList( res.user_tool, true );
								}								

								Panel_GarageBase panel = (Panel_GarageBase)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantleResult);
								panel.m_ExData = res.item_json;
								
								//ドキュメント着せ替え表示.
								m_remaining_time = 0;
								m_scene.panelManager.HidePanel(this.gameObject);
								m_is_finish = true;
							}
							// Runs on both paths after the error check, so the label shows the
							// tickets whether they were spent or not.
							updateTicket();
						});
					}
				}
			}
		});
	}
}
