/*
 * Opens item detail dialogs through a UIModalManager and picks the dialog either from the prefix
 * of a master item id or from the runtime type of a user item. Each opening path calls
 * Open<UIModalPassingDataForItemDetail> on the chosen prefab and attaches the callback if one is
 * given. It then fills the matching detail component on the modal and runs updateParam, which
 * pushes this pack's kind, lock display, button states and lock action onto the modal's
 * ModalItemDetailBase. The callback receives one of the int codes set by the Close methods of
 * UIModalPassingDataForItemDetail. m_manager must be set, or found in _Awake, before any Set
 * method runs.
 */
using System;
using UnityEngine;

public class UIModalItemDetailPack : MLMonoBehaviour
{
	/// <summary>
	/// Every Set method opens its dialog through this manager; if it is left empty in the
	/// Inspector, _Awake fills it with the first UIModalManager found in the scene.
	/// </summary>
	public UIModalManager m_manager;

	/// <summary>
	/// Copied onto each opened panel by updateParam through SetKind.
	/// </summary>
	public ModalItemDetailBase.KIND m_kind = ModalItemDetailBase.KIND.WAREHOUSE;
	/// <summary>
	/// Read only by SetItemId; the SetItem overloads and SetRentalTank call updateParam with its
	/// default, so their fitting button is enabled whatever this holds.
	/// </summary>
	public bool m_fit_button = true;
	/// <summary>
	/// Passed to ShowLock on every panel that updateParam configures.
	/// </summary>
	public bool m_show_lock = false;

	/// <summary>
	/// Dialog prefabs, one per detail layout; several item kinds share one prefab, for example
	/// m_mo_chara_item serves both tools and tank shells, and m_mo_tank_weapon serves both tank
	/// parts and other tank items.
	/// </summary>
	[Header("Modal")]
	[SerializeField] public UIModal m_mo_chara_weapon;

	[SerializeField] public UIModal m_mo_chara_equip;

	[SerializeField] public UIModal m_mo_tank_weapon;

	[SerializeField] public UIModal m_mo_tank_chassis;

	[SerializeField] public UIModal m_mo_tank_turret;

	[SerializeField] public UIModal m_mo_tank_wheel;

	[SerializeField] public UIModal m_mo_chara_item;

	[SerializeField] public UIModal m_mo_material;

	[SerializeField] public UIModal m_mo_rental_tank;

	/// <summary>
	/// Backing field of a write-only property; updateParam copies it onto the panel only when it is
	/// non-null, so assigning null leaves the panel's own m_action_lock in place.
	/// </summary>
	System.Action<bool> action_lock_;
	public System.Action<bool> action_lock
	{
		private get		{ return action_lock_; }
		set		{ action_lock_ = value; }
	}


	protected override void _Awake()
	{
		// Only searches when nothing was assigned, so an Inspector reference takes precedence over
		// the scene lookup.
		if (m_manager == null) {
			m_manager = GameObject.FindObjectOfType<UIModalManager> ();
		}
	}

	protected override void _Start()
	{

	}

	protected override void _Update (float i_deltaTime)
	{

	}



	/// <summary>
	/// Picks the dialog from the text before the first underscore of the master id, for example
	/// "TC_..." opens the chassis dialog. An unlisted prefix opens nothing and returns null.
	/// </summary>
	public UIModal SetItemId(string mst_item_id, bool enable_buy, System.Action<int> callback)
	{
		UIModal modal = null;

		// An id with no underscore yields the whole id as columns[0], so "TC" alone still selects
		// the chassis dialog.
		string[] columns = mst_item_id.Split('_');

		switch (columns[0]) {
		case "HW":
		case "AW":
		{
			var data = Global.param.master.GetMstCharacterWeaponData(mst_item_id, true);

			// The callback is attached only when given; without one the dialog opens with no
			// result handler.
			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_weapon)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_weapon).modal;
			}

			var detail = modal.GetComponent<ModalDetailCharacterWeapon>();
			detail.SetItem(data);
		} break;
		case "HA":
		case "HO":
		{
			var data = Global.param.master.GetMstCharacterArmorData(mst_item_id, true);

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_equip)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_equip).modal;
			}

			var detail = modal.GetComponent<ModalDetailCharacterEquip>();
			detail.SetItem(data);
		} break;
		case "HI":
		case "AI":
		case "TI":
		case "MI":
		{
			var data = Global.param.master.GetMstToolData(mst_item_id, true);

			// Tools of type 4 are shown in the material dialog; any other type, and a lookup that
			// returns null, falls through to the general item dialog.
			if (data != null && data.type == 4){

				if (callback != null) {
					modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_material)
						.Callback(callback)
						.modal;
				} else {
					modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_material).modal;
				}

				var detail = modal.GetComponent<ModalDetailMaterial>();
				detail.SetItem(data, 0);

			} else {

				if (callback != null) {
					modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item)
						.Callback(callback)
						.modal;
				} else {
					modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item).modal;
				}

				var detail = modal.GetComponent<ModalDetailCharacterItem>();
				detail.SetItem(data, 0);
			}
		} break;
		// Tank shells have no dialog of their own and reuse the character item dialog and its
		// detail component.
		case "TS":
		{
			var data = Global.param.master.GetMstTankShellData(mst_item_id, true);

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item).modal;
			}

			var detail = modal.GetComponent<ModalDetailCharacterItem>();
			detail.SetItem (data, 0);
		} break;
		// These four prefixes share one lookup and the tank weapon dialog.
		case "TW":
		case "TU":
		case "TE":
		case "TA":
		{
			var data = Global.param.master.GetMstTankPartsData(mst_item_id, true);

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon).modal;
			}

			var detail = modal.GetComponent<ModalDetailTankWeapon>();
			detail.SetItem(data);
		} break;
		// Same dialog and detail component as the tank parts case, but the data comes from a
		// different master table.
		case "TO":
		{
			var data = Global.param.master.GetMstTankOtherData(mst_item_id, true);

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon).modal;
			}

			var detail = modal.GetComponent<ModalDetailTankWeapon>();
			detail.SetItem(data);
		} break;
		// TC, TT and TF all read GetMstTankBaseData and differ only in the dialog prefab and
		// detail component they use.
		case "TC":
		{
			var data = Global.param.master.GetMstTankBaseData(mst_item_id, true);

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_chassis)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_chassis).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankChassis>();
			detail.SetItem(data);
		} break;
		case "TT":
		{
			var data = Global.param.master.GetMstTankBaseData(mst_item_id, true);
			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_turret)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_turret).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankTurret>();
			detail.SetItem(data);
		} break;
		case "TF":
		{
			var data = Global.param.master.GetMstTankBaseData(mst_item_id, true);
			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_wheel)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_wheel).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankWheel>();
			detail.SetItem(data);
		} break;
		}

		// An unlisted prefix leaves modal null, so updateParam is skipped and null is returned;
		// otherwise this path alone passes both enable_buy and m_fit_button through.
		if (modal != null) {
			updateParam(modal, enable_buy, m_fit_button);
		}
		
		return modal;
	}

	/// <summary>
	/// Dispatches on the runtime type to the matching SetItem overload; a null item or a type not
	/// listed here opens nothing and returns null.
	/// </summary>
	public UIModal SetUserItem(object item, System.Action<int> callback)
	{
		if (item is NR_parts_user_character_weapon) {
			return SetItem ((NR_parts_user_character_weapon)item, callback);
		} else if (item is NR_parts_user_character_armor) {
			return SetItem ((NR_parts_user_character_armor)item, callback);
		} else if (item is NR_parts_user_tool) {
			return SetItem ((NR_parts_user_tool)item, callback);
		} else if (item is NR_parts_user_tank_base) {
			return SetItem ((NR_parts_user_tank_base)item, callback);
		} else if (item is NR_parts_user_tank_parts) {
			return SetItem ((NR_parts_user_tank_parts)item, callback);
		} else if (item is NR_parts_user_tank_other) {
			return SetItem ((NR_parts_user_tank_other)item, callback);
		} else if (item is NR_parts_user_tank_shell) {
			return SetItem ((NR_parts_user_tank_shell)item, callback);
		}

		return null;
	}

	/// <summary>
	/// The SetItem overloads take no buy flag, so updateParam enables both the buy and fitting
	/// buttons for them.
	/// </summary>
	public UIModal SetItem(NR_parts_user_character_weapon user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_weapon)
				.Callback(callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_weapon).modal;
		}

		var detail = modal.GetComponent<ModalDetailCharacterWeapon> ();
		detail.SetItem (user_item);

		updateParam(modal);

		return modal;
	}

	public UIModal SetItem(NR_parts_user_character_armor user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_equip)
				.Callback(callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_equip).modal;
		}
		
		var detail = modal.GetComponent<ModalDetailCharacterEquip> ();
		detail.SetItem (user_item);

		updateParam(modal);

		return modal;
	}

	public UIModal SetItem(NR_parts_user_tool user_item, System.Action<int> callback)
	{
		UIModal modal;

		// Same split as SetItemId: type 4 opens the material dialog, every other type opens the
		// character item dialog.
		if (user_item.type == 4){

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_material)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_material).modal;
			}

			var detail = modal.GetComponent<ModalDetailMaterial>();
			detail.SetItem(user_item);

			updateParam(modal);

		} else {

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item).modal;
			}

			var detail = modal.GetComponent<ModalDetailCharacterItem>();
			detail.SetItem(user_item);

			updateParam(modal);
		}

		return modal;
	}

	public UIModal SetItem(NR_parts_user_tank_shell user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item)
				.Callback(callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_chara_item).modal;
		}

		var detail = modal.GetComponent<ModalDetailCharacterItem> ();
		detail.SetItem (user_item);

		updateParam(modal);

		return modal;
	}

	public UIModal SetItem(NR_parts_user_tank_parts user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon)
				.Callback(callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon).modal;
		}

		var detail = modal.GetComponent<ModalDetailTankWeapon>();
		detail.SetItem(user_item);

		updateParam(modal);

		return modal;
	}

	public UIModal SetItem(NR_parts_user_tank_other user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon)
				.Callback(callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_weapon).modal;
		}

		var detail = modal.GetComponent<ModalDetailTankWeapon>();
		detail.SetItem(user_item);

		updateParam(modal);

		return modal;
	}

	/// <summary>
	/// Type 1 opens the chassis dialog, 2 the turret dialog and 3 the wheel dialog; any other value
	/// returns null before any dialog is opened.
	/// </summary>
	public UIModal SetItem(NR_parts_user_tank_base user_item, System.Action<int> callback)
	{
		UIModal modal;
		if (user_item.type == 1) {

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_chassis)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_chassis).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankChassis>();
			detail.SetItem(user_item);

			updateParam(modal);

		} else if (user_item.type == 2) {

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_turret)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_turret).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankTurret>();
			detail.SetItem(user_item);            
            
			updateParam(modal);

		} else if (user_item.type == 3) {

			if (callback != null) {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_wheel)
					.Callback(callback)
					.modal;
			} else {
				modal = m_manager.Open<UIModalPassingDataForItemDetail>(m_mo_tank_wheel).modal;
			}
			
			var detail = modal.GetComponent<ModalDetailTankWheel>();
			detail.SetItem(user_item);

			updateParam(modal);
		} else {
			return null;
		}
		
		return modal;
	}

	/// <summary>
	/// Unlike the item paths, the detail component here gets both the rental master row and the
	/// user's tank.
	/// </summary>
	public UIModal SetRentalTank(NR_parts_mst_rental_tank mst_rental_tank, NR_parts_user_tank user_tank, System.Action<int> callback)
	{
		UIModal modal;
		if (callback != null) {
			modal = m_manager.Open<UIModalPassingDataForItemDetail> (m_mo_rental_tank)
				.Callback (callback)
				.modal;
		} else {
			modal = m_manager.Open<UIModalPassingDataForItemDetail> (m_mo_rental_tank).modal;
		}

		var detail = modal.GetComponent<ModalDetailRentalTank> ();
		detail.SetItem(mst_rental_tank, user_tank);

		updateParam(modal);

		return modal;
	}

	/// <summary>
	/// Reads the shared ModalItemDetailBase from the same object as the specific detail component,
	/// so every dialog prefab must carry one. Example: SetItemId(id, false, cb) with m_fit_button
	/// true sets the buy button off and the fitting button on.
	/// </summary>
	void updateParam(UIModal modal, bool enable_buy = true, bool enable_fit = true)
	{
		var panel = modal.GetComponent<ModalItemDetailBase> ();
		
		panel.SetKind (m_kind);
		panel.ShowLock (m_show_lock);
		panel.EnableBuyButton (enable_buy);
		panel.EnableFittingButton (enable_fit);

		if (action_lock_ != null) {
			panel.m_action_lock = action_lock_;
		}
	}
}

/// <summary>
/// Result codes delivered to the callback; each Close method below records its code before closing
/// the modal.
/// </summary>
public class UIModalPassingDataForItemDetail : UIModalPassingData<int>
{
	public const int THROW		= 0;
	public const int USE		= 1;
	public const int CANCEL		= 2;
	public const int BUY		= 3;
	public const int SELL		= 4;
	public const int FITTING	= 5;
	public const int EXCHANGE	= 6;
	public const int OK			= 7;

	/// <summary>
	/// Each handler writes returnValue first and then calls Close, so the code is already in place
	/// when the modal closes.
	/// </summary>
	public void CloseThrow()    { returnValue = THROW;    modal.Close(); }
	public void CloseUse()      { returnValue = USE;      modal.Close(); }
	public void CloseCancel()   { returnValue = CANCEL;   modal.Close(); }
	public void CloseBuy()      { returnValue = BUY;      modal.Close(); }
	public void CloseSell()     { returnValue = SELL;     modal.Close(); }
	public void CloseFitting()  { returnValue = FITTING;  modal.Close(); }
	public void CloseExchange() { returnValue = EXCHANGE; modal.Close(); }
	public void CloseOk()       { returnValue = OK;       modal.Close(); }
}

/// <summary>
/// Returns an int chosen while the dialog is open; 0 is the cancel result.
/// </summary>
public class UIModalPassingDataForItemNum : UIModalPassingData<int>
{
	/// <summary>
	/// Write-only; the last value set is what CloseOk reports.
	/// </summary>
	public int ret { set { returnValue = value; } }

	/// <summary>
	/// Does not touch returnValue, so the result is whatever ret last set.
	/// </summary>
	public virtual void CloseOk()
	{
		modal.Close();
	}

	/// <summary>
	/// Forces the result to 0, so a cancel reads the same as a chosen number of 0.
	/// </summary>
	public virtual void CloseCancel()
	{
		returnValue = 0;

		modal.Close();
	}
}
