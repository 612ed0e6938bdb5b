/*
 * Panel for viewing and changing a tank's chassis, turret and their weapon slots. Its state
 * machine runs _beforeShowPanel after StartPanel: a TankEquipData in m_ExData leads to Init and
 * MakeEquipList, which fill the rows from the base and part indexes. Clicks set selectItem and
 * gate the detail and change buttons; ViewChange hands the selection to panel 16 in tankEquipData,
 * and an ItemBase coming back in m_ExData goes to ChangeEnd.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TankBasePartSetUi : EquipMainUiBase {
	public ML_PanelManager MainPanelManager;
	public EquipBasePartItemData chassisDataItems;
	public EquipBasePartItemData turretDataItems;
	/// <summary>
	/// Both slot lists are indexed 0 to 2 by MakeEquipList and ViewItemStatus, so each needs at
	/// least three entries.
	/// </summary>
	public List<EquipPartSlotItemData> chassisEquipItems;
	public List<EquipPartSlotItemData> turretEquipItems;
	public GameObject changeButtonObj;
	private UIButton changeButton;
	public UIButton dateilButton;
	private TankDataUtil util;
	private TankDataIndex tankIndex;
	private BasePartsDataIndex baseIndex;
	private BasePartsDataIndex partIndex;
	private TankSetUp setUp;
	private TankModelData myTank;
	private ItemBase selectItem;
	/// <summary>
	/// Shared with the change panel: ViewChange writes the selection into it and ChangeEnd writes
	/// the chosen ids back.
	/// </summary>
	private TankEquipData tankEquipData;
	private TankLoad loader;

	private void Awake()
	{
		if(m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	private void Update()
	{
		if(m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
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
	protected void _beforeShowPanel(bool i_bFirst)
	{
		// m_ExData decides the mode: a TankEquipData opens the panel fresh for a tank, an ItemBase
		// is the result from the change panel; every case then calls _endRady and returns to
		// _wait.
		if(m_ExData != null && m_ExData is TankEquipData)
		{
			tankEquipData = (TankEquipData)m_ExData;
			dungionNowFlg = tankEquipData.dungionNow;
			Init();
		}
		else if(m_ExData != null && m_ExData is ItemBase)
		{
			ChangeEnd((ItemBase)m_ExData);
		}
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
		// Utilities, indexes and setUp are captured on the first Init only; later calls keep these
		// indexes though setUp is reassigned below.
		if(util == null)
		{
			util = TankDataUtil.Instance;
			tankIndex = TankAssemblerAPI.TankDatas;
			setUp = tankEquipData.setUp;

			baseIndex = setUp.baseDataIndex;
			partIndex = setUp.partDataIndex;
		}

		if(null == myModal)
		{
			myModal = util.ModalInstance;
		}

		string tankId = tankEquipData.user_tank_id.ToString();

		if(!string.IsNullOrEmpty(tankId))
		{
			if(tankIndex.tanks.ContainsKey(tankId))
			myTank = tankIndex.tanks[tankId];
		}

		// Both buttons start disabled until a row is clicked; in a dungeon the change button is
		// hidden outright.
		changeButton = changeButtonObj.GetComponent<UIButton>();
		changeButton.isEnabled = false;
		changeButtonObj.SetActive(!dungionNowFlg);
		dateilButton.isEnabled = false;
		setUp = tankEquipData.setUp;
		MakeEquipList();
	}

	/// <summary>
	/// Builds every row from tankEquipData. Each of the three chassis slots, and later the
	/// turret's, goes through SetSlotData; a slot it reports as empty is checked against the
	/// model's maximum layout, others take the base's attach_weapon value as fixedCode.
	/// </summary>
	private void MakeEquipList()
	{
		PartData dummyPartData = baseIndex.GetData(tankEquipData.user_chassis_id);
		NR_parts_user_tank_base baseData = (NR_parts_user_tank_base)dummyPartData.param;
		chassisDataItems.SetData_BasePart(dummyPartData, ChassisClick);
		int max = 3;
		List<int> equipWeaponList = new List<int>();
		equipWeaponList.Add(baseData.master_data.attach_weapon_1);
		equipWeaponList.Add(baseData.master_data.attach_weapon_2);
		equipWeaponList.Add(baseData.master_data.attach_weapon_3);

		Dictionary<int, List<string>> slotVariation = util.GetSlotHash(dummyPartData, dummyPartData.joinVariations);
		string tankModelName = baseData.tank_base_id;
		NR_parts_mst_tank_slot maxData = util.GetTankMaxSlot(tankModelName);
		Dictionary<int, List<string>> maxSlotData = util.GetSlotHash(dummyPartData, maxData);
		
		for(int i = 0 ; i < max ; i++)
		{
			if(SetSlotData(chassisEquipItems, tankEquipData.user_chassis_weapons, slotVariation, dummyPartData.modelName, i))
			{
				SetMaxSlotData(chassisEquipItems, maxSlotData, i);
			}
			else
			{
				chassisEquipItems[i].fixedCode = equipWeaponList[i];
				// Icon lit only for fixedCode 1, the value ItemClick requires before it enables a
				// change.
				chassisEquipItems[i].LightUpIcon(1.Equals(equipWeaponList[i]));
			}
			chassisEquipItems[i].slotNo = i;
		}
		
		int turretBaseID = baseData.master_data.attach_turret;
		// A base with attach_turret 0 has no turret: the turret row and all its slots are cleared
		// and unlocked, and the method returns before turretDataItems.fixedCode is set.
		if(turretBaseID.Equals(0))
		{
			turretDataItems.SetNoEquip();
			turretDataItems.SetButtonActive(false);
			int turretMax = turretEquipItems.Count;
			for(int i = 0 ; i < turretMax ; i++)
			{
				turretEquipItems[i].SetNoEquip();
				turretEquipItems[i].slotNo = i;
				turretEquipItems[i].SetIconsActive(false, false, false);
				turretEquipItems[i].LockItem(false);
			}
			return;
		}
		PartData dummyTurretPartData = baseIndex.GetData(tankEquipData.user_turret_id);
		turretDataItems.SetButtonActive(true);
		// An unset or NONE_EQUIP turret gets an empty row wired to ItemClick while its slots are
		// cleared.
		if(dummyTurretPartData == null || util.NONE_EQUIP.Equals(dummyTurretPartData.id))
		{
			turretDataItems.SetDataEmpty(ItemClick);
			turretDataItems.LightUpIcon(false);
			int turretMax = turretEquipItems.Count;
			for(int i = 0 ; i < turretMax ; i++)
			{
				turretEquipItems[i].SetNoEquip();
				turretEquipItems[i].slotNo = i;
				turretEquipItems[i].SetIconsActive(false, false, false);
				turretEquipItems[i].LockItem(false);
			}
		}
		else
		{
			turretDataItems.SetData_BasePart(dummyTurretPartData, ItemClick);
			turretDataItems.LightUpIcon(true);
			NR_parts_user_tank_base turretBaseData = (NR_parts_user_tank_base)dummyTurretPartData.param;
			Dictionary<int, List<string>> turretSlotVariation = util.GetSlotHash(dummyTurretPartData, dummyTurretPartData.joinVariations);
			// Slot variations and the maximum layout come from the turret's own model, and its
			// attach_weapon values replace the chassis ones.
			tankModelName = turretBaseData.tank_base_id;
			
			maxData = util.GetTankMaxSlot(tankModelName);
			Dictionary<int, List<string>> turretSlotMax = util.GetSlotHash(dummyTurretPartData, maxData);

			equipWeaponList = new List<int>();
			equipWeaponList.Add(turretBaseData.master_data.attach_weapon_1);
			equipWeaponList.Add(turretBaseData.master_data.attach_weapon_2);
			equipWeaponList.Add(turretBaseData.master_data.attach_weapon_3);
			
			for(int i = 0 ; i < max ; i++)
			{
				if(SetSlotData(turretEquipItems, tankEquipData.user_turret_weapons, turretSlotVariation, dummyTurretPartData.modelName, i))
				{
					SetMaxSlotData(turretEquipItems, turretSlotMax, i);
				}
				else
				{
					turretEquipItems[i].fixedCode = equipWeaponList[i];
					turretEquipItems[i].LightUpIcon(1.Equals(equipWeaponList[i]));
				}
				turretEquipItems[i].slotNo = i;
			}
		}
		// Reached for both the empty and the equipped turret; fixedCode 1 lights the row and lets
		// ItemClick enable the change button.
		turretDataItems.fixedCode = turretBaseID;
		turretDataItems.LightUpIcon(turretBaseID.Equals(1));
	}

	/// <summary>
	/// Fills slot no from slotHash[no], whose first three entries each name a weapon type or are
	/// empty, and from weapon[no], where 0 means none. Returns true only when all three are empty,
	/// leaving the slot disabled; otherwise returns false with the weapon or an empty clickable
	/// slot shown.
	/// </summary>
	private bool SetSlotData(List<EquipPartSlotItemData> slotItem, long[] weapon, Dictionary<int, List<string>> slotHash, string modelName, int no)
	{
		slotItem[no].LockItem(false);
		string weaponId = string.Empty;
		if(weapon[no] != 0)
		{
			weaponId = weapon[no].ToString();
		}
		List<string> slotStringArray = slotHash[no];
		
		bool weaponSlot = false;
		bool[] slotArray = new bool[3];
		for(int i = 0 ; i < 3 ; i++)
		{
			bool slot = !string.IsNullOrEmpty(slotStringArray[i]);
			slotArray[i] = slot;
			if(slot)
			{
				weaponSlot = true;
			}
		}
		slotItem[no].SetIconsActive(slotArray[0], slotArray[1], slotArray[2]);
		slotItem[no].EnableItem(weaponSlot);
		if(!weaponSlot)
		{
			slotItem[no].SetDataEmpty(null ,null);
			return true;
		}
		Dictionary<string, string> vals = new Dictionary<string, string>();
		// Each non-empty entry i is keyed by the name of TankDataUtil.WEAPON_TYPE value 11 + i,
		// e.g. entry 2 by value 13, so the slot data lookup receives only the types this slot
		// offers.
		int baseSlotNo = 11;
		for(int i = 0 ; i < 3 ; i ++)
		{
			if(!string.IsNullOrEmpty(slotStringArray[i]))
			{
				int dummyId = baseSlotNo+i;
				vals[((TankDataUtil.WEAPON_TYPE)dummyId).ToString()] = slotStringArray[i];
			}
		}
		Dictionary<string,PartSlotData> WeaponSlotData =	baseIndex.partSlotDataIndex.GetDataOfSlotNoAndSlotType(modelName, vals);
		if(string.IsNullOrEmpty(weaponId))
		{
			slotItem[no].SetDataEmpty(WeaponSlotData, ItemClick);
			return false;
		}
		PartData dummyWeaponData = partIndex.GetData(weaponId);
		slotItem[no].SetData_WeaponPart(dummyWeaponData, WeaponSlotData, ItemClick);
		return false;
	}

	/// <summary>
	/// Runs for a slot the current part leaves empty: if the tank model's maximum layout offers any
	/// weapon type there, the slot is locked; otherwise it is shown as no-equip, unlit and
	/// unlocked.
	/// </summary>
	private void SetMaxSlotData(List<EquipPartSlotItemData> slotItem, Dictionary<int, List<string>> slotHash, int no)
	{
		List<string> slotStringArray = slotHash[no];
		
		for(int i = 0 ; i < 3 ; i++)
		{
			bool slot = !string.IsNullOrEmpty(slotStringArray[i]);
			if(slot)
			{
				slotItem[no].LockItem(true);
				return;
			}
		}
		slotItem[no].SetNoEquip();
		slotItem[no].LightUpIcon(false);
		slotItem[no].LockItem(false);
	}

	/// <summary>
	/// The change button needs fixedCode 1, no dungeon, a set tankEquipData.tank and an empty
	/// rental_tank_id; the detail button only needs data in the row. Other ItemBase types leave
	/// details as they were and disable change.
	/// </summary>
	public void ItemClick(ItemBase inData)
	{
		selectItem = inData;
		bool dummy = false;
		if(selectItem is EquipBasePartItemData)
		{
			EquipBasePartItemData dummyItem = (EquipBasePartItemData)selectItem;
			dateilButton.isEnabled = null != dummyItem.myData;
			dummy = dummyItem.fixedCode.Equals(1);
		}
		else if(selectItem is EquipPartSlotItemData)
		{
			EquipPartSlotItemData dummyItem = (EquipPartSlotItemData)selectItem;
			dateilButton.isEnabled = null != dummyItem.myData;
			dummy = dummyItem.fixedCode.Equals(1);
		}
		
		changeButton.isEnabled = (dummy && !dungionNowFlg && tankEquipData.tank != null && string.IsNullOrEmpty(tankEquipData.tank.rental_tank_id));
	}
	
	/// <summary>
	/// The chassis row always allows details and never a change from this panel.
	/// </summary>
	public void ChassisClick(ItemBase inData)
	{
		selectItem = inData;
		dateilButton.isEnabled = true;
		changeButton.isEnabled = false;
	}

	public void ViewChange()
	{
		if(TGSManager.IsTGS())
			return;
		
		// Panel 16 receives tankEquipData as m_ExData; the type of selectItem sets which part and
		// slot it describes.
		ML_UIPanelBase panel =  MainPanelManager.GetPanel(16);
		tankEquipData.item = selectItem;
		if(selectItem is EquipBasePartItemData)
		{
			// 該当枠選択
			tankEquipData.partType = util.PART_TU;
			tankEquipData.slots = null;
			tankEquipData.slotNo = 0;
		}
		else if(selectItem is EquipPartSlotItemData)
		{
			// 該当枠選択
			EquipPartSlotItemData dummyItem = (EquipPartSlotItemData)selectItem;
			tankEquipData.partType = dummyItem.baseType.ToString();
			tankEquipData.slots = dummyItem.mySlots;
			tankEquipData.slotNo = dummyItem.slotNo;
		}
		panel.m_ExData = tankEquipData;
		MainPanelManager.PanelChangeByIndex(16, false);
	}
	//Changeから返ってきたとき
	private void ChangeEnd(ItemBase chengeItem)
	{
		// Applies a part picked in the change panel. Only an EquipChangeGeneralItemData is
		// applied, according to the row selected before ViewChange; in every case both buttons end
		// disabled.
		if(null != chengeItem && chengeItem is EquipChangeGeneralItemData)
		{
			EquipChangeGeneralItemData changData = (EquipChangeGeneralItemData)chengeItem;
			if(selectItem is EquipBasePartItemData)
			{
				EquipBasePartItemData dummy = (EquipBasePartItemData)selectItem;
				PartData newPart = baseIndex.GetData(changData.myId);
				if(null != dummy && dummy.myData != null)
				{
					// The outgoing part's param goes to util.AddEquipData and the incoming part's
					// to RemoveEquipData.
					util.AddEquipData(dummy.myData.param);
				}
				if(newPart != null)
				{
					if(!long.TryParse(newPart.id, out tankEquipData.user_turret_id))
					{
						tankEquipData.user_turret_id = 0;
					}
					dummy.SetData_BasePart(newPart, null);
					util.RemoveEquipData(newPart.param);
				}
				else
				{
					dummy.SetDataEmpty(null);
					tankEquipData.user_turret_id = 0;
				}
				// The old turret's weapons are released and every turret slot reset to NONE_EQUIP,
				// then MakeEquipList rebuilds all rows for the new turret.
				int max = turretEquipItems.Count;
				for(int i = 0 ; i < max ; i++)
				{
					if(turretEquipItems[i].myData != null)
					{
						util.AddEquipData(turretEquipItems[i].myData.param);
					}
					turretEquipItems[i].SetDataEmpty(null, null);
					tankEquipData.user_turret_weapons[i] = util.NONE_EQUIP;
				}
				MakeEquipList();
			}
			else if(selectItem is EquipPartSlotItemData)
			{
				EquipPartSlotItemData dummy = (EquipPartSlotItemData)selectItem;
				if(null != dummy && dummy.myData != null)
				{
					util.AddEquipData(dummy.myData.param);
				}
				PartData newPart = partIndex.GetData(changData.myId);
				// A missing part writes "0", which parses to 0, the value SetSlotData treats as no
				// weapon.
				string newPartId = "0";
				if(newPart != null)
				{
					newPartId = newPart.id;
					util.RemoveEquipData(newPart.param);
				}
				if(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS.Equals(dummy.baseType))
				{
					long.TryParse(newPartId, out tankEquipData.user_chassis_weapons[dummy.slotNo]);
				}
				else
				{
					long.TryParse(newPartId, out tankEquipData.user_turret_weapons[dummy.slotNo]);
				}
				dummy.SetData_WeaponPart(newPart, null, null);
			}
		}
		dateilButton.isEnabled = false;
		changeButton.isEnabled = false;
	}

	/// <summary>
	/// A base-part row opens details with isBaseDeteile true so detaile is kept, then each enabled
	/// slot row of the turret (partType PART_TU) or of the chassis passes its weapon param, or
	/// null, to the detail's slots; a weapon slot opens plain details.
	/// </summary>
	public void ViewItemStatus()
	{
		object id = null;
		if(selectItem is EquipBasePartItemData)
		{
			PartData dummy = ((EquipBasePartItemData)selectItem).myData;
			NR_Base itemStatus = dummy.param;
			id = itemStatus;
			ViewDeteile(id, true);
			if(dummy.partType.Equals(util.PART_TU))
			{
				for(int i = 0 ; i < 3 ; i++)
				{
					if(turretEquipItems[i].enabled)
					{
						if(turretEquipItems[i].myData != null && turretEquipItems[i].myData.param != null)
						{
							SetDetaileSlotData(i, (NR_parts_user_tank_parts)turretEquipItems[i].myData.param);
						}
						else
						{
							SetDetaileSlotData(i, null);
						}
					}
				}
			}
			else
			{
				for(int i = 0 ; i < 3 ; i++)
				{
					if(chassisEquipItems[i].enabled)
					{
						if(chassisEquipItems[i].myData != null && chassisEquipItems[i].myData.param != null)
						{
							SetDetaileSlotData(i, (NR_parts_user_tank_parts)chassisEquipItems[i].myData.param);
						}
						else
						{
							SetDetaileSlotData(i, null);
						}
					}
				}
			}
		}
		else if(selectItem is EquipPartSlotItemData)
		{
			NR_Base itemStatus = ((EquipPartSlotItemData)selectItem).myData.param;
			id = itemStatus;
			ViewDeteile(id, false);
		}
	}

}
