/*
 * Shows the garage's list of dismantle lines and acts on the line the player taps. On the first
 * show after Start, the line data is fetched from the server and stored in Global.param.user;
 * later shows rebuild the list from that stored data. onClickItem records the tapped line number
 * in m_scene.m_param.line_no before it opens the parts panel, collects a finished line or shows
 * the working panel. Collecting sends a receive request, applies the returned inventories and
 * hands the result JSON to the result panel through m_ExData.
 */
using UnityEngine;

public class Panel_GarageDismantleLine : Panel_GarageBase
{
	[Space (5)]
	public GarageLineList	m_item_list;
	public UILabel			m_tx_msg;

	/// <summary>
	/// Cleared only after a successful fetch, so a failed request leaves it true and the next first
	/// show calls the server again.
	/// </summary>
	[HideInInspector] public bool			is_communicate { get; set; }



	// Use this for initialization
	void Start()
	{
		is_communicate = true;
		m_tx_msg.text = TextGet.GetText (StringTableKeys.KEY.decompose_select_line);
	}

	/// <summary>
	/// Only the first state tick does work. The blocker starts after the request is sent and ends
	/// at the top of the callback, before the error check, so input is released on failure too.
	/// </summary>
	protected void _beforeShowPanel( bool i_bFirst )
	{
		if( i_bFirst )
		{
			//キャラクターを消す
			m_scene.HideChara();

			if( is_communicate )
			{
				//通信
				var request = new NReq_garagedismantle_get_dismantle();
				request.start((NReq_garagedismantle_get_dismantle.ResponseData res) =>
				{
					InteractionBlocker.End();
					if ( ErrorCheck.ResponceErrorCheck(res.header,true))
					{
						return;
					}
					
					is_communicate = false;
					Global.param.user.SetUserDismantleList(res.user_dismantle);
					
					setList();
					this._endRady();
					m_StateMachine.Goto(this._wait);
				});
				InteractionBlocker.Start();
			}
			else
			{
				setList();
				this._endRady();
				m_StateMachine.Goto(this._wait);
			}
		}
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

	//リスト作成.
	void setList()
	{
		m_item_list.ClearItem();

		// With no user_detail the count is 0 and all ten lines are added as waiting.
		int max = Global.param.user.user_detail == null ? 0 : Global.param.user.user_detail.dismantle_max;

		bool bWait = false;
		int j;
		for( j=0 ; j<max ; j++ )
		{
			// Lines below dismantle_max are added as usable, each with whatever data is stored
			// under its number.
			NR_parts_user_dismantle finishData = Global.param.user.GetUserDismantleDataByNo(j, false);
			this.m_item_list.AddDismantle( j, bWait, finishData, onClickItem);
		}
		
		bWait = true;
		for( ; j<10; j++ )
		{
			this.m_item_list.AddDismantle(j, bWait, null, onClickItem);
		}
		this.m_item_list.Reposition();
	}

	void onClickItem( MLUIGarageLineListItem.BTN_TYPE type, int line_no)
	{
		//管理No ライン番号
		m_scene.m_param.line_no = line_no;
		
		// line_no is stored before branching so the panels opened below can read the chosen line.
		switch( type )
		{
		case MLUIGarageLineListItem.BTN_TYPE.DISMANTLE:
			//パーツ一覧へ
			m_scene.panelManager.PanelChangeByIndex( Defines.ePanelIndex_GarageDismantleTop );
			break;
			
		case MLUIGarageLineListItem.BTN_TYPE.RECEIVE:
			//受け取り
			Receive( line_no );
			break;
			
		case MLUIGarageLineListItem.BTN_TYPE.CHECK:
			//状況見る
			m_scene.panelManager.HidePanel(this.gameObject);
			((Panel_GarageDismantleWorking)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantlWorking)).ShowWait();			
			// The working panel reads this flag to play its effect from the loop label rather than
			// the start label.
			m_scene.m_param.is_start_working = false;
			break;
			
		}
	}



	//受け取り通信.
	void Receive(int line_no)
	{
		var request = new NReq_garagedismantle_receive_dismantle();
		request.start(line_no, (NReq_garagedismantle_receive_dismantle.ResponseData res) =>
		{
			InteractionBlocker.End();
			if ( ErrorCheck.ResponceErrorCheck(res.header,true))
			{
				return;
			}

			//分解ライン更新
			Global.param.user.SetUserDismantleList(res.user_dismantle);
			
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
			
			//パーツ分解表示へ
			m_scene.panelManager.HidePanel(this.gameObject);
			Panel_GarageBase panel = (Panel_GarageBase)m_scene.panelManager.GetPanel(Defines.ePanelIndex_GarageDismantleResult);
			// The result panel gets the acquired items as JSON in m_ExData before it is shown.
			panel.m_ExData = res.item_json;
			panel.ShowWait();
		});
		InteractionBlocker.Start();
	}



}
