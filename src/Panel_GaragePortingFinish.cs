/*
 * Runs the porting result sequence. ShowWait moves the state machine to _communicate, which sends
 * the source (sel_item) and destination (sel_item2) ids with the gold and blocks interaction until
 * the reply arrives. On success the user data is refreshed, and the destination item is read again
 * into m_new_item. The equipped tank or character data is updated before _effect plays the movie
 * and, once it ends, asks the manager to change to this panel. AfterShow then moves to _talk,
 * which sends the closing line and enables the receive button, and onClick returns to the previous
 * panel.
 */
using UnityEngine;

public class Panel_GaragePortingFinish : Panel_GarageBase
{
	public UIModalManager m_ModalManager;

	public MLAdvManager mlAdvManager;
	public MLUIMovieClipGarage m_MovieClip;
	public GaragePartsItem m_item;
	public GaragePartsItemHeader m_parts_header;
	public GarageItemViewUI m_item_view;
	public UIButton m_bt_receive;

	/// <summary>
	/// Destination item re-read after a successful reply; while it is null, the views are given
	/// null.
	/// </summary>
	private UserItemParam m_new_item;

	private void Awake()
	{
		m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	private void Start()
	{
		mlAdvManager.Initialize ();
	}

	private void Update()
	{
		m_StateMachine.Update();
	}

	private void OnDestroy()
	{
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// Receive stays disabled until _talk enables it.
		m_bt_receive.isEnabled = false;
		
		mlAdvManager.m_AdvWindowController.ClearMessage();

		m_item.SetItem((m_new_item != null) ? m_new_item.item_property_user : null);
		m_parts_header.SetItem((m_new_item != null) ? m_new_item.item_property_user : null);
		// Shows the item selected as destination alongside the refreshed m_new_item.
		m_item_view.SetParam(m_scene.m_param.sel_item2.item_property_user, 
		                     (m_new_item != null) ? m_new_item.item_property_user : null);

		this._endRady();
		this.m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(_wait);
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

	public void AfterShow()
	{
		m_StateMachine.Goto(_talk);
	}

	[HideInInspector]
	public override void ShowWait()
	{
		m_StateMachine.Goto(_communicate);
	}

	private void _communicate(bool i_bFirst)
	{
		// Runs only on entry, so the request is sent once even though the state is updated every
		// frame.
		if (i_bFirst)
		{
			UserItemParam src_param = m_scene.m_param.sel_item;

			long src_user_equip_weapon_id = 0;
			long src_user_equip_armor_id = 0;
			long src_user_equip_tank_id = 0;
			// Only the slot for the item's table type is filled and the others stay 0; a tank part
			// source, for example, sends 0, 0 and its user_item_id.
			if (src_param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON) src_user_equip_weapon_id = src_param.user_item_id;
			if (src_param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR) src_user_equip_armor_id = src_param.user_item_id;
			if (src_param.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS) src_user_equip_tank_id = src_param.user_item_id;

			UserItemParam dst_param = m_scene.m_param.sel_item2;
			
			long dst_user_equip_weapon_id = 0;
			long dst_user_equip_armor_id = 0;
			long dst_user_equip_tank_id = 0;
			if (dst_param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON) dst_user_equip_weapon_id = dst_param.user_item_id;
			if (dst_param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR) dst_user_equip_armor_id = dst_param.user_item_id;
			if (dst_param.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS) dst_user_equip_tank_id = dst_param.user_item_id;

			int gold = m_scene.m_param.gold;
			
			NReq_garageporting_porting_equip req = new NReq_garageporting_porting_equip();
			req.start(
				src_user_equip_weapon_id,
				src_user_equip_armor_id,
				src_user_equip_tank_id,
				dst_user_equip_weapon_id,
				dst_user_equip_armor_id,
				dst_user_equip_tank_id,
				gold,
				(NReq_garageporting_porting_equip.ResponseData res) => {
				// The block ends before the error check, so an error reply also releases input;
				// the state then stays in _communicate and does nothing more.
				InteractionBlocker.End();
				
				// エラーチェック
				if (!ErrorCheck.ResponceErrorCheck(res.header, true))
				{
					Global.param.user.SetUserParam(res.user_param);
					
					NR_parts_user_character chara = null;
					NR_parts_user_tank tank = null;
					Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
					Global.param.user.SetUserCharacterArmorList(res.user_character_armor, false);
					// The lists are replaced before the lookups below, so the destination is read
					// from the fresh data.
					Global.param.user.SetUserTankPartsList(res.user_tank_parts, false);
					
					var param = m_scene.m_param.sel_item2;
					if (param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON)		// 攻撃
					{
						NR_parts_user_character_weapon data = Global.param.user.GetUserCharacterWeaponData(param.user_item_id);
						m_new_item = new UserItemParam(data);
						chara = AppUtility.GetEquipChara(data);
					}
					else if (param.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR) // 装甲
					{
						NR_parts_user_character_armor data = Global.param.user.GetUserCharacterArmorData(param.user_item_id);
						m_new_item = new UserItemParam(data);
						chara = AppUtility.GetEquipChara(data);
					}
					else if (param.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS) // 戦車
					{
						NR_parts_user_tank_parts data = Global.param.user.GetUserTankPartsData(param.user_item_id);
						m_new_item = new UserItemParam(data);
						tank = AppUtility.GetEquipTank(data);
					}
					
					// 戦車情報を更新
					if (tank != null)
					{
						TankDataUtil.Instance.UpdateTankData(tank);
					}
					// For a character item the move to _effect waits for the avatar server update
					// to finish; otherwise it happens at once.
					if (chara != null)
					{
						AvatarDataUtil.Instance.UpdateServerParam( chara.user_character_id, () => {
							m_StateMachine.Goto(_effect);
						});
					}else{
						m_StateMachine.Goto(_effect);
					}
				}

			});
			// Interaction stays blocked until the response callback calls End.
			InteractionBlocker.Start();
		}
	}

	private void _effect(bool i_bFirst)
	{
		if (i_bFirst)
		{
			// The sound plays from the clip's callback; later frames poll until the clip is shown
			// and no longer playing.
			m_MovieClip.Play("s_mc_transplanting", string.Empty, () => { AudioManager.PlaySE("se_080"); });
		}
		else if (m_MovieClip.IsShow() && !m_MovieClip.IsPlay())
		{
			m_scene.panelManager.PanelChangeByGameObject(gameObject, false);
			// Going back to _wait makes the panel change happen only once.
			m_StateMachine.Goto(_wait);
		}
	}

	private void _talk(bool i_bFirst)
	{
		// Runs in a single frame: it sends the closing line, enables receive and goes back to
		// _wait.
		mlAdvManager.SendLines(MLConstantEnum.SERIF.GARAGE_GRAFT_END, string.Empty, null, true, false, false, true);
		
		m_bt_receive.isEnabled = true;
		
		m_StateMachine.Goto(_wait);
	}
	
	public void onClick()
	{
		// Disabling the button first stops a second click from repeating the return.
		m_bt_receive.isEnabled = false;
		
		m_MovieClip.Hide ();
		m_scene.panelManager.PanelChangePrev();
	}
}
