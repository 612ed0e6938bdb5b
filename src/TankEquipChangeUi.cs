/*
 * Runs a panel for swapping one equipment piece on a tank. It lists the unequipped candidate parts
 * as icons, previews a chosen part on the 3D model and in a before/after status comparison, and
 * commits the change on request. StartPanel sends the state machine to _beforeShowPanel, which
 * reads the TankEquipData from m_ExData and calls one of three public Init overloads by item kind:
 * base part, weapon slot or other slot. Each overload resets shared state through the private
 * Init, builds the icon list with MakeEquipList and sets up both status views. ItemClick then
 * previews a choice, EquipItem saves it, and Back returns to panel index 1. Icon objects move
 * between usedItems and itemsStok so they can be reused.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Battle2AI.AIFightEngine;

public class TankEquipChangeUi : EquipChengeUiBase
{
		public GameObject body;

		public UILabel nameLabel;

		public UILabel tankTypeLabel;

		public EquipChangeGeneralItemData equipdDataItem;

		public Dictionary<string, PartSlotData> selectSlots;
	
		public EquipChangeGeneralItemData selectDataItem;

		public StatusViewUi beforeStatusView;

		public StatusViewUi afterStatusView;

		public GameObject attackTypeObj;

		public UILabel beforeAttackType;

		public UILabel afterAttackType;

		public EquipChangeGeneralItemData removeIcon;

		public UIButton changeButton;

		public UIScrollView scroll;

		public Transform itemViewArea;

		UIGrid grid;

		public TankSetUp setUp;

		TankDataUtil util;

		TankDataIndex tankIndex;

		BasePartsDataIndex partIndex;

		/// <summary>
		/// Pool of hidden icon objects that MakeEquipList takes from the front before it
		/// instantiates new ones.
		/// </summary>
		List<EquipChangeGeneralItemData> itemsStok;
	
		/// <summary>
		/// Icons now shown in the list, keyed by user part id; ResetViewArea moves every entry back
		/// into itemsStok.
		/// </summary>
		Dictionary<long, EquipChangeGeneralItemData> usedItems;
    
		/// <summary>
		/// List icon that carries the equip mark; EquipItem moves the mark from this icon to the
		/// newly selected one.
		/// </summary>
		EquipChangeGeneralItemData nowEquipedIcon;
	
		/// <summary>
		/// Last icon passed to ItemClick; EquipItem does nothing while this is null, and the
		/// private Init clears it.
		/// </summary>
		EquipChangeGeneralItemData nowSelecedIcon;

		/// <summary>
		/// Equip data received through m_ExData; ItemClick copies it into afterEquipData before
		/// each preview, so the original is never edited.
		/// </summary>
		TankEquipData tankEquipData;
	
		TankEquipData _afterEquipData;
	
		/// <summary>
		/// Created lazily, then reused and overwritten by Copy on every click.
		/// </summary>
		TankEquipData afterEquipData
		{
			get{
				if(_afterEquipData == null) {
					_afterEquipData = new TankEquipData ();
				}
				return	this._afterEquipData;
			} 
		}
	
		TankModelData myTank;
	
		/// <summary>
		/// Cached parameters of the loaded tank, read from the model's userDataCache in the private
		/// Init.
		/// </summary>
		CHARADATA_AI myParam;
	
		/// <summary>
		/// Status of the tank as currently equipped; each Init overload replaces it with
		/// GetWorkStatus of the incoming data, and the getter only covers use before that.
		/// </summary>
		CHARADATA_AI _beforeParam;

		CHARADATA_AI beforeParam
		{
			get{
				if(_beforeParam == null) {
					_beforeParam = new CHARADATA_AI ();
				}
				return	this._beforeParam;
			} 
		}

		/// <summary>
		/// Status with the candidate part applied, recomputed by ItemClick.
		/// </summary>
		CHARADATA_AI _afterParam;

		CHARADATA_AI afterParam
		{
			get{
				if(_afterParam == null) {
					_afterParam = new CHARADATA_AI ();
				}
				return	this._afterParam;
			} 
		}	
	
		/// <summary>
		/// Base-part type string for the base view; null for weapons and empty for other slots.
		/// </summary>
		string equipPartType;
	
		/// <summary>
		/// Weapon slots keyed by part type, set only by the weapon Init; the weapon branches of
		/// ItemClick index into it.
		/// </summary>
		Dictionary<string, PartSlotData> equipPartSlot;
	
		/// <summary>
		/// Set by EquipItem; it tells Back whether to photograph the tank and hand the equipped
		/// icon to the status panel.
		/// </summary>
		bool updateFlg;
	
		VIEW_TYPE viewType;
	
		/// <summary>
		/// Chooses how ItemClick previews a part and which slot it writes. Only Weapon, Base and
		/// Acc update the 3D model; the other values change only the status numbers.
		/// </summary>
		enum 	VIEW_TYPE
		{
			Base = 0,
			Weapon = 1,
			Acc = 2,
			NoModel = 100,
			Cunit = 101,
			Engine = 102,
			Etc = 103
		}
	
		/// <summary>
		/// Creates the state machine if needed and parks it in _wait, so that Update has something
		/// to tick from the first frame.
		/// </summary>
		void 	Awake () 
		{
			if (m_StateMachine == null) {
				m_StateMachine = new SimpleStateMachine ();
			}

			m_StateMachine.Goto (_wait);
		}

		void 	Update () 
		{
			if (m_StateMachine != null) {
				m_StateMachine.Update ();
			}
		}

		[HideInInspector]
		public override 	void 	StartPanel () 
		{
			m_StateMachine.Goto (_beforeShowPanel);
		
			base.StartPanel ();
		}
	
		[HideInInspector]
		public override 	void 	ShutPanel () 
		{
			m_StateMachine.Goto (_beforeShutPanel);
		
			base.ShutPanel ();
		}
	
		protected 	void 	_beforeShowPanel ( bool i_bFirst ) 
		{
			// If m_ExData is not equip data, or the item is none of the three kinds, no Init runs,
			// but the background and state change below still happen.
			if( m_ExData != null && m_ExData is TankEquipData )
			{
				tankEquipData = (TankEquipData)m_ExData;
				this.setUp = tankEquipData.setUp;

				if( tankEquipData.item != null && (object)tankEquipData.item is EquipBasePartItemData)
				{
					EquipBasePartItemData itemData = (EquipBasePartItemData)(object)tankEquipData.item;
					Init(tankEquipData, tankEquipData.partType, itemData);
				}else if( tankEquipData.item != null  && (object)tankEquipData.item is EquipPartSlotItemData) {
					EquipPartSlotItemData itemData = (EquipPartSlotItemData)(object)tankEquipData.item;
					Init(tankEquipData, tankEquipData.slots, itemData);
				} else if( tankEquipData.item != null  && (object)tankEquipData.item is EquipOtherSlotItemData) {
					EquipOtherSlotItemData itemData = (EquipOtherSlotItemData)(object)tankEquipData.item;
					Init(tankEquipData, itemData);
				}
			}

			this.modelViewUi.BgView(UIBgManager.BgKind.bg00_statusTank01);
			this._endRady();
			m_StateMachine.Goto( _wait );
		}

		protected 	void 	_beforeShutPanel ( bool i_bFirst ) 
		{
			this._endRady();
			m_StateMachine.Goto( _wait );
		}
		/// <summary>
		/// Sets up the base-part view (chassis, turret or other body part). It lists unequipped
		/// parts of one base type and shows the current part as the equipped icon.
		/// </summary>
		public void Init( TankEquipData inEquipData, string partType, EquipBasePartItemData itemData)
		{
			this.Init(inEquipData);
			this.partIndex = setUp.baseDataIndex;
			this.equipPartSlot = null;
			this.equipPartType = partType;
			string partId = string.Empty;
			if( itemData.myData != null)
			{
				partId = itemData.myData.id;
			}
	
			List<NR_parts_user_tank_base> partDatas = null;
			// The turret type asks the util for one base-type code, and every other part type asks
			// for the other.
			if(util.PART_TU.Equals(partType))
			{
				partDatas = util.GetNoEquipedDatasOfBaseType(tankEquipData, 2);
			}else{
				partDatas = util.GetNoEquipedDatasOfBaseType(tankEquipData, 3);
			}
			this.MakeEquipList(partDatas, partId);
			this.viewType = VIEW_TYPE.Base;
			// A part counts as equipped only when its id is non-empty and differs from the util's
			// NONE_EQUIP marker; otherwise the equipped slot shows as empty.
			if(!string.IsNullOrEmpty(partId) && !util.NONE_EQUIP.ToString().Equals(partId)){
				this.equipdDataItem.SetData( itemData.myData.param, ItemClick);
				this.equipdDataItem.ViewData();
				this.equipdDataItem.SetEquipMarkActive(true);
			}else{
				this.equipdDataItem.SetDataEmpty(null);
				this.equipdDataItem.SetEquipMarkActive(false);
			}
			// Both views start from the same status, so before and after match until an item is
			// clicked.
			this._beforeParam = util.GetWorkStatus(inEquipData);
			this.beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
			this.afterStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
			this.afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
			this.attackTypeObj.SetActive(false);
			// Non-weapon views show windows 2 and 3 and hide the offense-attribute window; the
			// weapon Init does the reverse.
			this.beforeStatusView.SetActives(true, new int[]{2, 3});
			this.afterStatusView.SetActives(true, new int[]{2, 3});
			this.beforeStatusView.SetActives(false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});
			this.afterStatusView.SetActives(false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});

		}	
	
		/// <summary>
		/// Sets up the weapon-slot view. It gathers unequipped weapons for each weapon kind that
		/// the slot map contains and puts the weapon now in the slot at the head of the list.
		/// </summary>
		public void Init( TankEquipData inEquipData, Dictionary<string, PartSlotData> slots, EquipPartSlotItemData itemData)
		{
			this.Init(inEquipData);
			this.partIndex = setUp.partDataIndex;
			this.equipPartSlot = slots;
			this.equipPartType = null;
			string partId = string.Empty;
		
			this._beforeParam = util.GetWorkStatus(inEquipData);
			
			if( itemData.myData != null)
			{
				partId = itemData.myData.id;
			}
			int type =  0;
			List<NR_parts_user_tank_parts> partDatas = new List<NR_parts_user_tank_parts>();
			// Each slot kind found adds its own list, in the order tc, td, te; a map with all
			// three keys yields the three lists joined together.
			if(slots.ContainsKey((TankDataUtil.WEAPON_TYPE.tc).ToString()))
			{
				type = 11;
				partDatas.AddRange(util.GetNoEquipedDatasOfWeaponPartType(1, type));
			}
			if(slots.ContainsKey((TankDataUtil.WEAPON_TYPE.td).ToString()))
			{
				type = 12;
				partDatas.AddRange(util.GetNoEquipedDatasOfWeaponPartType(1, type));
			}
			if(slots.ContainsKey((TankDataUtil.WEAPON_TYPE.te).ToString()))
			{
				type = 13;
				partDatas.AddRange(util.GetNoEquipedDatasOfWeaponPartType(1, type));
			}
			
			long id = 0;
			// The slot number indexes the chassis or turret weapon array; for any other base type
			// the id stays 0.
			switch (itemData.baseType) 
			{
				case MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS: 
					id = tankEquipData.user_chassis_weapons[itemData.slotNo];
					break;
				case MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET: 
					id = tankEquipData.user_turret_weapons[itemData.slotNo];
					break;
			}
		
			NR_parts_user_tank_parts equipedWeaponData = Global.param.user.GetUserTankPartsData(id);
			if(equipedWeaponData != null)
			{
				// Inserting at index 0 places the equipped weapon first, ahead of the unequipped
				// candidates.
				partDatas.Insert(0, equipedWeaponData);
			}
			
			this.MakeEquipList(partDatas, partId);
			this.attackTypeObj.SetActive(true);
			this.afterAttackType.text = string.Empty;
			this.beforeAttackType.text = string.Empty;
			this.viewType = VIEW_TYPE.Weapon;
			NR_parts_mst_tank_parts beforeEquipedWeaponMasterData = null;
			if(!string.IsNullOrEmpty(partId) && !util.NONE_EQUIP.ToString().Equals(partId)){
				this.equipdDataItem.SetData( itemData.myData.param, ItemClick);
				this.equipdDataItem.ViewData();
				this.equipdDataItem.SetEquipMarkActive(true);
				
				NR_parts_user_tank_parts mybeforeDatas = (NR_parts_user_tank_parts)(object)itemData.myData.param;
				if( mybeforeDatas != null)
				{
					// Applies the equipped weapon and its enhance level to beforeParam, so the
					// before column includes the weapon's stats.
					util.SelectWeapon(beforeParam, mybeforeDatas.master_data, mybeforeDatas.enhance_num);
					beforeEquipedWeaponMasterData = mybeforeDatas.master_data;
				}
				this.beforeAttackType.text = MLTextUtility.GetTargetRangeText(mybeforeDatas.attack_target_type);
			}else{
				this.equipdDataItem.SetDataEmpty(null);
				this.equipdDataItem.SetEquipMarkActive(false);
			}

			this.beforeStatusView.Init(beforeParam, beforeEquipedWeaponMasterData);
			this.afterStatusView.Init(beforeParam, beforeEquipedWeaponMasterData);
			this.afterStatusView.SetColors(beforeEquipedWeaponMasterData);
			this.beforeStatusView.SetActives(false, new int[]{2, 3});
			this.afterStatusView.SetActives(false, new int[]{2, 3});
			this.beforeStatusView.SetActives(true, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});
			this.afterStatusView.SetActives(true, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});

		}	
	
		/// <summary>
		/// Sets up accessory, C-unit, engine and other slots. Type 6 reads the other-item list;
		/// every other type reads built-in parts of that type for the slot.
		/// </summary>
		public void Init( TankEquipData inEquipData, EquipOtherSlotItemData itemData)
		{
			this.Init(inEquipData);
			this.equipPartSlot = null;
			this.equipPartType = string.Empty;
			this.partIndex = setUp.partDataIndex;
			string partId = string.Empty;
			if( itemData.myData != null)
			{
				// Unlike the other overloads, the id comes from partsId instead of myData.id.
				partId = itemData.partsId.ToString();
			}
			if(itemData.type.Equals(6))
			{
				List<NR_parts_user_tank_other> partDatas = util.GetNoEquipedDatasOfOtherType(tankEquipData, itemData.slotNo);
				this.MakeEquipList(partDatas, partId);
				this.viewType = VIEW_TYPE.Etc;
			}else{
				List<NR_parts_user_tank_parts> partDatas = util.GetNoEquipedDatasOfBuiltinPartType(tankEquipData, itemData.slotNo, itemData.type);
				this.MakeEquipList(partDatas, partId);
				// Type 4 maps to Acc, 2 to Cunit and 3 to Engine; any other type maps to NoModel,
				// which gets no model preview.
				switch (itemData.type) {
					case 4: this.viewType = VIEW_TYPE.Acc;break;
					case 2: this.viewType = VIEW_TYPE.Cunit;break;
					case 3: this.viewType = VIEW_TYPE.Engine;break;
					case 6: this.viewType = VIEW_TYPE.Etc;break;
					default: this.viewType = VIEW_TYPE.NoModel; break;
				}
			}
			if(!string.IsNullOrEmpty(partId) && !util.NONE_EQUIP.ToString().Equals(partId)){
				// Passes myData itself, whereas the base and weapon overloads pass myData.param.
				this.equipdDataItem.SetData( itemData.myData, ItemClick);
				this.equipdDataItem.ViewData();
				this.equipdDataItem.SetEquipMarkActive(true);
			}else{
				this.equipdDataItem.SetDataEmpty(null);
				this.equipdDataItem.SetEquipMarkActive(false);
			}

			this.attackTypeObj.SetActive(false);	
			this._beforeParam = util.GetWorkStatus(inEquipData);
			this.beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
			this.afterStatusView.Init(beforeParam, StatusViewUi.ViewType.Tank);
			this.afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
			this.beforeStatusView.SetActives(true, new int[]{2, 3});
			this.afterStatusView.SetActives(true, new int[]{2, 3});
			this.beforeStatusView.SetActives(false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});
			this.afterStatusView.SetActives(false, new StatusViewUi.Windows[]{StatusViewUi.Windows.OffenseAttr});

		}
		

		
		/// <summary>
		/// Shared reset called first by every public Init. The first call caches the util
		/// singleton, modal managers, tank index, pools and grid; later calls reuse them.
		/// </summary>
		void Init(TankEquipData inEquipData)
		{
			string tankId = inEquipData.user_tank_id.ToString();
			if (util == null) {
				util = TankDataUtil.Instance;
				this.myModal = util.ModalInstance;
				this.modalManagerForItemDetail = util.DetailModalInstance;
				this.tankIndex = TankAssemblerAPI.TankDatas;
				this.itemsStok = new List<EquipChangeGeneralItemData> ();
				this.usedItems = new Dictionary<long, EquipChangeGeneralItemData> ();
				this.grid = this.itemViewArea.gameObject.GetComponent<UIGrid> ();
			}
			// If the id is empty or not in the index, myTank keeps the value from an earlier call.
			if (!string.IsNullOrEmpty (tankId) && tankIndex.tanks.ContainsKey (tankId)) {
				myTank = tankIndex.tanks [tankId];
			}
			if (null != this.removeIcon) {
				this.removeIcon.SetDataRemove (this.ItemClick);
				this.removeIcon.SetDetaileButtonActive (false);
			}
			// Loads the tank into setUp before the model data below is read.
			this.setUp.LoadTankData(tankId);
			myParam = myTank.tankParam.userDataCache;
			this.nameLabel.text = myTank.name;
			PartData chassisData = myTank.modelData.bodyPartList[util.PART_CHASSIS];
			NR_parts_user_tank_base cParam = (NR_parts_user_tank_base)chassisData.param;
			this.tankTypeLabel.text = cParam.name;
	
			// Clears any previous selection and disables the change button until ItemClick runs,
			// then recycles all list icons before the caller builds a new list.
			this.selectDataItem.SetDataNoSelect(null);
			nowSelecedIcon = null;
			this.changeButton.isEnabled = false;
			this.updateFlg = false;
			this.ResetViewArea();
		}

		/// <summary>
		/// Flattens the typed rows into NR_Base items plus a parallel id list whose indices match,
		/// then hands both to the core builder.
		/// </summary>
		void MakeEquipList(List<NR_parts_user_tank_base> partDatas, string equipedId)
		{
			List<NR_Base> items = new List<NR_Base> ();
			List<long> ids = new List<long> ();
			int cnt = partDatas.Count;
			for (int i = 0; i < cnt; i++) {
				items.Add((NR_Base)partDatas [i]);
				ids.Add (partDatas [i].user_tank_base_id);
			}
			this.MakeEquipList(items, ids, equipedId);
		}
		
		void MakeEquipList(List<NR_parts_user_tank_parts> partDatas, string equipedId)
		{
			List<NR_Base> items = new List<NR_Base> ();
			List<long> ids = new List<long> ();
			int cnt = partDatas.Count;
			for (int i = 0; i < cnt; i++) {
				items.Add((NR_Base)partDatas [i]);
				ids.Add (partDatas [i].user_tank_parts_id);
			}
			this.MakeEquipList(items, ids, equipedId);
		}
		
		void MakeEquipList(List<NR_parts_user_tank_other> partDatas, string equipedId)
		{
			List<NR_Base> items = new List<NR_Base> ();
			List<long> ids = new List<long> ();
			int cnt = partDatas.Count;
			for (int i = 0; i < cnt; i++) {
				items.Add((NR_Base)partDatas [i]);
				ids.Add (partDatas [i].user_tank_other_id);
			}
			this.MakeEquipList(items, ids, equipedId);
		}
		
		/// <summary>
		/// Fills the list from the pool, or by instantiating the util's item resource, registers
		/// each icon under its id, binds ItemClick and the detail modal, and marks the icon whose
		/// id equals equipedId.
		/// </summary>
		void MakeEquipList(List<NR_Base> partDatas, List<long> idList, string equipedId)
		{
			int cnt = partDatas.Count;
			for (int i = 0; i < cnt; i++) {
				EquipChangeGeneralItemData newUi;
				if (0 < this.itemsStok.Count) {
					newUi = this.itemsStok [0];
					// A duplicate id overwrites the earlier entry, so only the last icon with that
					// id is recycled by ResetViewArea.
					this.usedItems [idList [i]] = newUi;
					newUi.VisibleItem (true);
					this.itemsStok.RemoveAt (0);
				} else {
					GameObject tmp = (GameObject)GameObject.Instantiate (util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
					newUi = tmp.GetComponent<EquipChangeGeneralItemData> ();
					this.usedItems [idList [i]] = newUi;
				}
				newUi.SetData (partDatas [i], ItemClick, modalManagerForItemDetail);
				newUi.ViewData ();
				// Parents the icon under the grid area and resets its scale to the util's base
				// size.
				newUi.transform.parent = this.itemViewArea;
				newUi.transform.localScale = util.BASE_SIZE;

				// The comparison is by string against the icon's myId. When no icon matches,
				// nowEquipedIcon is left unchanged.
				if (!string.IsNullOrEmpty (equipedId) && equipedId.Equals (newUi.myId)) {
					newUi.SetEquipMarkActive (true);
					this.nowEquipedIcon = newUi;
				} else {
					newUi.SetEquipMarkActive (false);
				}
			}

			// Repositioning runs once after every icon is parented; the scroll view then returns
			// to its start.
			this.grid.Reposition ();
			this.scroll.ResetPosition ();
		}

		void ResetViewArea ()
		{
			if (null != usedItems && 0 < usedItems.Count) {
				// Copies the keys first, because removing entries while enumerating the Keys
				// collection would throw.
				List<long> idList = new List<long> (usedItems.Keys);
				int cnt = idList.Count;
				for (int i = 0; i < cnt; i++) {
					this.itemsStok.Add (usedItems [idList [i]]);
					usedItems [idList [i]].SetToggleSelection (false);
					usedItems [idList [i]].VisibleItem (false);
					usedItems.Remove (idList [i]);
				}
			}
		}

		/// <summary>
		/// Closes the model viewer and returns to panel 1. After an equip change, the tank rotation
		/// is reset and a photo is taken before leaving, and the equipped icon is passed as that
		/// panel's data; otherwise the data is set to null.
		/// </summary>
		public 	void 	Back() 
		{
			this.modelViewUi.EndView(true);
			this.HideModel();
			this.modelViewData = null;
			if(updateFlg)
			{
				setUp.myTank.transform.rotation = util.ROTATE_IDENTITY;
				util.GetPhoto(myTank.id,setUp.myTank, 
					()=>{
						TankAssemblerAPI.ReturnModel(myTank.id);
						ML_UIPanelBase statusPanel = this.m_PanelManager.GetPanel(1);
						statusPanel.m_ExData = this.equipdDataItem;
						this.m_PanelManager.PanelChangeByIndex(1, false);
					});
			}else{
				TankAssemblerAPI.ReturnModel(myTank.id);
				ML_UIPanelBase statusPanel = this.m_PanelManager.GetPanel(1);
				statusPanel.m_ExData = null;
				this.m_PanelManager.PanelChangeByIndex(1, false);
			}
		}
	
		/// <summary>
		/// Previews a clicked icon. It first removes the model preview of the previous choice (the
		/// selected item if it has an id, else the equipped one), then shows the new part on the
		/// model, rebuilds afterEquipData and refreshes the after-status column.
		/// </summary>
		public void ItemClick(ItemBase inData)
		{			
			EquipChangeGeneralItemData beforeSelectedItem = null;
			if(null != this.selectDataItem && !string.IsNullOrEmpty(this.selectDataItem.myId))
			{
				beforeSelectedItem = this.selectDataItem;
			}
			else if(null != this.equipdDataItem && !string.IsNullOrEmpty(this.equipdDataItem.myId))
			{
				beforeSelectedItem = this.equipdDataItem;
			}
			if(null != this.partIndex && null != beforeSelectedItem && !string.IsNullOrEmpty(beforeSelectedItem.myId))
			{
				if(VIEW_TYPE.Weapon.Equals(viewType))
				{
					PartData unSelectedPartData = this.partIndex.GetData(beforeSelectedItem.myId);
					PartSlotData slotData = this.equipPartSlot[unSelectedPartData.partType];
					// The weapon type is the two characters at index 6 of the slot's part type
					// string.
					string weaponType = slotData.partType.Substring(6, 2);
					this.setUp.SetWeapons(null, slotData,weaponType);
					this.afterAttackType.text = string.Empty;
				}else if(VIEW_TYPE.Base.Equals(viewType))
				{
					PartData unSelectedPartData = this.partIndex.GetData(beforeSelectedItem.myId);
					this.setUp.SetBasePart(null, unSelectedPartData.partType);
				}else if(VIEW_TYPE.Acc.Equals(viewType))
				{
					PartData unSelectedPartData = this.partIndex.GetData(beforeSelectedItem.myId);
					string chaseeName = myTank.modelData.bodyPartList[util.PART_CHASSIS].modelName;
					// Accessory slots are looked up by the chassis model name together with the
					// part type.
					PartSlotData slotData = this.partIndex.partSlotDataIndex.GetData(chaseeName, unSelectedPartData.partType);
					this.setUp.SetAccs(null, slotData);
					this.afterAttackType.text = string.Empty;
				}
			}
			
			NR_Base selectedUserData = null;
			EquipChangeGeneralItemData selectedItem = null;
			if (null != inData && inData is EquipChangeGeneralItemData) {
				selectedItem = (EquipChangeGeneralItemData)inData;
				selectedUserData = selectedItem.myData;
				this.nowSelecedIcon = selectedItem;
				if (null != selectedItem.myData) {
					this.selectDataItem.SetData (selectedItem.myData);
					this.selectDataItem.ViewData ();
			
					if (VIEW_TYPE.Weapon.Equals (viewType)) {
						PartData selectedPartData = this.partIndex.GetData (selectedItem.myId);
						// When the selected weapon's type has no matching slot and the map has any
						// key, the click ends here; selectDataItem already shows the part, but the
						// status and change button are not updated.
						if(!this.equipPartSlot.ContainsKey(selectedPartData.partType))
						{
							foreach(string key in this.equipPartSlot.Keys)
							{
								return;
							}
						}
						PartSlotData slotData = this.equipPartSlot [selectedPartData.partType];
						string weaponType = slotData.partType.Substring(6, 2);
						this.setUp.SetWeapons(selectedPartData, slotData,weaponType);
					}else if(VIEW_TYPE.Base.Equals(viewType))
					{
						PartData selectedPartData = this.partIndex.GetData (selectedItem.myId);
						this.setUp.SetBasePart(selectedPartData, string.Empty);
					}else if(VIEW_TYPE.Acc.Equals(viewType))
					{
						PartData selectedPartData = this.partIndex.GetData (selectedItem.myId);
						string chaseeName = myTank.modelData.bodyPartList[util.PART_CHASSIS].modelName;
						PartSlotData slotData = this.partIndex.partSlotDataIndex.GetData(chaseeName, selectedPartData.partType);
						this.setUp.SetAccs(selectedPartData, slotData);
					}
				}else{
					this.selectDataItem.SetDataEmpty(null);
				}
			}
			
			// Starts each preview from a fresh copy of the original data, so earlier clicks leave
			// no trace.
			this.afterEquipData.Copy(this.tankEquipData);
			long selectedPartsId = 0;
			if(null != selectedItem)
			{
				// The id stays 0 when no item was clicked or its myId is not numeric, for example
				// the remove icon; that 0 is written into the slot.
				long.TryParse(selectedItem.myId, out selectedPartsId);
			}
				
			switch (viewType) {
				case VIEW_TYPE.Base:
					// PART_CH writes the chassis and PART_TU the turret; any other base part type
					// is written as the wheel.
					if(util.PART_CH.Equals(tankEquipData.partType))
					{
						this.afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS);
					}else if(util.PART_TU.Equals(tankEquipData.partType)){
						this.afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET);
					}else{
						this.afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_BASE.WHEEL);
					}
					break;
				case VIEW_TYPE.Weapon:
					// Weapon slots compare against the enum names; a part type matching neither
					// gets no SetParts, so afterEquipData stays equal to the original.
					if(MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS.ToString().Equals(tankEquipData.partType))
					{
						afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS, tankEquipData.slotNo);
					}else
					if(MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET.ToString().Equals(tankEquipData.partType))
					{
						afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_BASE.TURRET, tankEquipData.slotNo);
					}
					NR_parts_user_tank_parts user_part = Global.param.user.GetUserTankPartsData(selectedPartsId);
					if(user_part != null){
					this.afterAttackType.text = MLTextUtility.GetTargetRangeText(user_part.attack_target_type);
					}
					break;
				case VIEW_TYPE.Acc:
					afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ACCESSORY, tankEquipData.slotNo);
					break;
				case VIEW_TYPE.Cunit:
					afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.CUNIT, tankEquipData.slotNo);
					break;
				case VIEW_TYPE.Engine:
					afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ENGINE, tankEquipData.slotNo);
					break;
				case VIEW_TYPE.Etc:
					afterEquipData.SetParts(selectedPartsId, MLConstantEnum.ITEM_TYPE_TANK_EQUIPMENT.ETC, tankEquipData.slotNo);
					break;

			}
			
			// Recomputed from the edited copy, so afterParam reflects only the current candidate.
			this._afterParam = util.GetWorkStatus(afterEquipData);
		
			if(VIEW_TYPE.Weapon.Equals(viewType))
			{
				NR_parts_user_tank_parts user_part = Global.param.user.GetUserTankPartsData(selectedPartsId);
				NR_parts_mst_tank_parts selectedWeaponMasterData = null;
				if( user_part != null)
				{
					selectedWeaponMasterData = user_part.master_data;
					// The candidate weapon is applied with its own enhance level, in the same way
					// the weapon Init treats the equipped one.
					util.SelectWeapon(afterParam, selectedWeaponMasterData, user_part.enhance_num);
				}
				
				this.afterStatusView.Init(afterParam, selectedWeaponMasterData);
				this.afterStatusView.SetColors(this.beforeStatusView.myWeapon, StatusViewUi.ViewType.Tank);
				this.afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
			}else{
				this.afterStatusView.Init(afterParam, StatusViewUi.ViewType.Tank);
				this.afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
			}
			this.changeButton.isEnabled = true;
		}
		/// <summary>
		/// Commits the previewed choice. The after column becomes the before column, the selection
		/// moves into the equipped icon, and the tank is saved and reloaded through setUp.
		/// </summary>
		public void EquipItem()
		{
			if(null == this.nowSelecedIcon)
			{
				return;
			}
			this.updateFlg = true;
			// Once this copy is made, later previews are compared against the newly equipped
			// state.
			this.beforeStatusView.Copy(this.afterStatusView, StatusViewUi.ViewType.Tank);
			this.afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Tank);
			if(VIEW_TYPE.Weapon.Equals(viewType))
			{
				this.afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Tank);
			}
			this.beforeAttackType.text = this.afterAttackType.text;
			if(selectDataItem.myData != null )
			{
				this.equipdDataItem.SetData(this.selectDataItem.myData);
				this.equipdDataItem.ViewData();
				this.equipdDataItem.SetEquipMarkActive(true);
			}else{
				this.equipdDataItem.SetDataEmpty(null);
				this.equipdDataItem.SetEquipMarkActive(false);
			}
			
			if(null != nowEquipedIcon)
			{
				nowEquipedIcon.SetEquipMarkActive(false);
			}
			// Choosing the remove icon leaves no list icon marked as equipped.
			if(!this.removeIcon.Equals(nowSelecedIcon))
			{
				nowEquipedIcon = nowSelecedIcon;
				nowEquipedIcon.SetEquipMarkActive(true);
			}
			
			// Saving and reloading rebuilds the model, so the rotation is captured here and
			// restored afterwards.
			Quaternion oldRot = this.setUp.myTank.transform.localRotation;
			
			this.setUp.SaveTankData(myTank.id);
			this.setUp.LoadTankData(myTank.id);
			// A hidden body means the model viewer is open, so the viewer is pointed at the
			// reloaded tank object.
			if(!this.body.activeSelf && null != this.modelViewUi)
			{
				this.modelViewData.viewObj = this.setUp.myTank.transform;
				this.modelViewUi.ModelChange(this.setUp.myTank);
			}
			
			this.setUp.myTank.transform.localRotation = oldRot;
		}
		/// <summary>
		/// Opens the model viewer on the current tank object. The view data is built on first use,
		/// including after Back has set it to null, and is retargeted otherwise.
		/// </summary>
		public override void ViewModel()
		{
			if(null == modelViewData){
				modelViewData = new ModelViewData(this.setUp.myTank.transform, true, ModelViewData.VIEW_POINT.TANK_BOT);
			}else{
				this.modelViewData.viewObj = this.setUp.myTank.transform;
			}
			
			this.modelView = m_PanelManager.ShowPanel(modelViewersObject, false);
			this.modelView.m_ExData = modelViewData;
			this.body.SetActive(false);
			modelViewButton.SetActive(false);
			deteileViewButton.SetActive(true);
		}
		
		/// <summary>
		/// Closes the viewer and restores the panel body and button states that ViewModel changed.
		/// </summary>
		public override void HideModel()
		{
			m_PanelManager.HidePanel(modelViewersObject);
			this.body.SetActive(true);
			modelViewButton.SetActive(true);
			deteileViewButton.SetActive(false);
		}
}
