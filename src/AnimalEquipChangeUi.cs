/*
 * Runs a screen for changing one avatar's weapon or armor in a chosen slot, comparing its status
 * before and after the change. When the panel opens, the AvatarEquipData passed in m_ExData is
 * loaded. The weapon or armor Init overload is then picked from the slot item's type. Each
 * overload fills a scroll grid of unequipped items, reusing icons pooled in itemsStok, and shows
 * the current status in both status views. ItemClick edits workEquipData and recomputes afterParam
 * as a preview. EquipItem makes the preview the new "before" side and sets updateFlg, which Back
 * uses to decide whether panel 3 receives the equipped icon.
 */
using UnityEngine;
using System.Collections.Generic;
using static Battle2AI.AIFightEngine;

public class AnimalEquipChangeUi : EquipChengeUiBase {

	public GameObject body;
	public UILabel nameLabel;
	public UISprite classSprite;
	public UISprite classNameSprite;
	public UILabel levelLabel;

	/// <summary>
	/// equipdDataItem shows what the slot holds now; selectDataItem shows the item last clicked in
	/// the list. ItemClick prefers the latter when deciding what to clear.
	/// </summary>
	public EquipChangeGeneralItemData equipdDataItem;
	public EquipChangeGeneralItemData selectDataItem;

	public StatusViewUi beforeStatusView;
	public StatusViewUi afterStatusView;

	public GameObject attackTypeObj;
	public UILabel beforeAttackType;
	public UILabel afterAttackType;

	/// <summary>
	/// removeIcon is given remove data and routes its clicks through ItemClick; EquipItem compares
	/// against it so choosing it leaves no list icon marked as equipped.
	/// </summary>
	public EquipChangeGeneralItemData removeIcon;

	public UIButton changeButton;

	public UIScrollView scroll;
	public Transform itemViewArea;
	UIGrid grid;

	AnimalSetUp setUp;
	AvatarDataUtil util;

	AvatarDataIndex avatarIndex;

	WeaponDataIndex weaponIndex;
	ClothesDataIndex clothesIndex;

	/// <summary>
	/// itemsStok holds hidden icons ready for reuse, and usedItems maps an item id to its visible
	/// icon. ResetViewArea moves every entry from usedItems into itemsStok, and MakeEquipList draws
	/// from itemsStok before instantiating new icons.
	/// </summary>
	List<EquipChangeGeneralItemData> itemsStok;
	Dictionary<long, EquipChangeGeneralItemData> usedItems;

	EquipChangeGeneralItemData nowEquipedIcon;
	EquipChangeGeneralItemData nowSelecedIcon;

	/// <summary>
	/// workEquipData is a separate instance built from myEquipData in _beforeShowPanel. ItemClick
	/// writes only into it, and its status is compared against the one derived from myEquipData.
	/// </summary>
	AvatarEquipData myEquipData;
	AvatarEquipData workEquipData;

	AvatarModelData myAvatar;
	CHARADATA_AI myParam;
	CHARADATA_AI _beforeParam;
	/// <summary>
	/// The lazy getter creates an empty CHARADATA_AI so a read before any Init never returns null.
	/// Init overloads, ItemClick and EquipItem assign the backing fields directly.
	/// </summary>
	CHARADATA_AI beforeParam {
		get {
			if (_beforeParam == null) {
				_beforeParam = new CHARADATA_AI();
			}
			return _beforeParam;
		}
	}

	CHARADATA_AI _afterParam;
	CHARADATA_AI afterParam {
		get {
			if (_afterParam == null) {
				_afterParam = new CHARADATA_AI();
			}
			return _afterParam;
		}
	}

	/// <summary>
	/// Index into workEquipData.user_weapon_id; it is 1 until an Init overload sets it from the
	/// slot item.
	/// </summary>
	int selectSlot = 1;

	VIEW_TYPE viewType;
	enum VIEW_TYPE {
		Weapon,
		Armor,
	}

	/// <summary>
	/// Each Init clears this flag and EquipItem sets it.
	/// </summary>
	bool updateFlg = false;

	/// <summary>
	/// ステートマシン
	/// </summary>
	private void Awake()
	{
		// The machine is created once and parked in _wait. StartPanel and ShutPanel jump to
		// one-shot states that each return to _wait.
		if(m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}

		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// ステートマシンのアップデート
	/// </summary>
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
	
	/// <summary>
	/// Acts only when m_ExData is an AvatarEquipData. The model load runs inside
	/// PartyLoadAPI.Procession, and setUp is read from myEquipData.animalSetUp before Init so that
	/// Init reloads that object instead of creating one. An armor slot item picks the armor
	/// overload and a weapon slot item the weapon overload; any other item runs no Init. BgView and
	/// the return to _wait run at once, without waiting for the load callback.
	/// </summary>
	protected void _beforeShowPanel(bool i_bFirst)
	{
		if(m_ExData != null && m_ExData is AvatarEquipData) {
			myEquipData = (AvatarEquipData)m_ExData;
			workEquipData = new AvatarEquipData(myEquipData);

			PartyLoadAPI.Procession(() => {
				AvatarAssemblerAPI.LoadData(myEquipData.user_character_id.ToString(), (GameObject e) => {
					AvatarAssemblerAPI.ReturnModel(e);

					setUp = myEquipData.animalSetUp;

					if (null != myEquipData.item && myEquipData.item is EquipArmorSlotItemData) {
						EquipArmorSlotItemData armorSlot = (EquipArmorSlotItemData)myEquipData.item;
						Init(myEquipData, armorSlot.slot, armorSlot.myData);
					}
					else if (null != myEquipData.item && myEquipData.item is EquipWeaponSlotItemData) {
						EquipWeaponSlotItemData weaponData = (EquipWeaponSlotItemData)myEquipData.item;
						Init(myEquipData, weaponData.slot, weaponData.myData);
					}
				}, true);
			}, this);
		}

		modelViewUi.BgView(UIBgManager.BgKind.bg00_statusTank01);

		m_StateMachine.Goto(_wait);
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Weapon variant. The shared Init runs first so icons are pooled and the model is reloaded
	/// before anything is shown. A weapon with id 0 or less is shown as an empty slot and plays the
	/// idle animation with no weapon.
	/// </summary>
	public void Init(AvatarEquipData inEquipData, int slot, NR_parts_user_character_weapon weaponData = null) {
		selectSlot = slot;
		Init(inEquipData);

		if (null != weaponData && 0 < weaponData.user_character_weapon_id) {
			equipdDataItem.SetData(weaponData);
			equipdDataItem.ViewData();
			equipdDataItem.SetEquipMarkActive(true);

			WeaponAnimation(weaponData);
		}
		else {
			equipdDataItem.SetDataEmpty();
			equipdDataItem.SetEquipMarkActive(false);
			WeaponAnimation();
		}

		// param
		List<NR_parts_user_character_weapon> weaponDatas = util.GetNoEquipedWeaponDatas(inEquipData, slot);

		// Stays empty when no weapon is passed, so MakeEquipList marks no icon as equipped.
		string equipedId = string.Empty;

		attackTypeObj.SetActive(true);
		afterAttackType.text = string.Empty;
		beforeAttackType.text = string.Empty;

		// The base status comes from the saved equip data, then SelectWeapon receives the current
		// weapon's master data and enhance level. beforeAttackType shows that weapon's target
		// range.
		_beforeParam = util.GetWorkStatus(myEquipData);
		NR_parts_mst_character_weapon activeWeapon = null;
		if (weaponData != null) {
			util.SelectWeapon(beforeParam, weaponData.master_data, weaponData.enhance_num, false);
			equipedId = weaponData.user_character_weapon_id.ToString();

			beforeAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
			activeWeapon = weaponData.master_data;
		}

		// view param
		MakeEquipList(weaponDatas, equipedId);
		viewType = VIEW_TYPE.Weapon;

		setUp.SetWeaponPart(weaponData);

		// Both views start from the same beforeParam, so they match until ItemClick replaces the
		// "after" side.
		beforeStatusView.Init(beforeParam, activeWeapon);
		afterStatusView.Init(beforeParam, activeWeapon);
		afterStatusView.SetColors(activeWeapon);

		// Weapon mode hides windows 2 and 3 and shows OffenseAttr; the armor overload does the
		// reverse.
		beforeStatusView.SetActives(false, 2, 3);
		afterStatusView.SetActives(false, 2, 3);
		beforeStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);

		_endRady();
	}

	/// <summary>
	/// Armor variant. The equipped armor icon also calls ItemClick, the attack-type row is hidden,
	/// and the model plays the no-weapon idle animation.
	/// </summary>
	public void Init(AvatarEquipData inEquipData, int slot, NR_parts_user_character_armor armorData = null) {
		selectSlot = slot;
		Init(inEquipData);

		if (null != armorData && 0 < armorData.user_character_armor_id) {
			equipdDataItem.SetData(armorData, new System.Action<ItemBase>(ItemClick));
			equipdDataItem.ViewData();
			equipdDataItem.SetEquipMarkActive(true);
		}
		else {
			equipdDataItem.SetDataEmpty();
			equipdDataItem.SetEquipMarkActive(false);
		}

		WeaponAnimation();

		// param
		List<NR_parts_user_character_armor> armorDatas = util.GetNoEquipedDatasOfArmorType(inEquipData, slot);

		string equipedId = string.Empty;
		attackTypeObj.SetActive(false);

		if (armorData != null) {
			equipedId = armorData.user_character_armor_id.ToString();
		}

		// view param
		MakeEquipList(armorDatas, equipedId);
		viewType = VIEW_TYPE.Armor;

		_beforeParam = util.GetWorkStatus(myEquipData);
		beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.Init(beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Avatar);
		beforeStatusView.SetActives(true, 2, 3);
		afterStatusView.SetActives(true, 2, 3);
		beforeStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
		_endRady();
	}

	/// <summary>
	/// Shared setup for both overloads. The first call (util still null) caches singletons and
	/// creates the icon pools and grid reference. Later calls reuse them. The avatar id must be a
	/// key of avatarIndex.avatars, because myAvatar is read below for the name and status cache.
	/// </summary>
	void Init(AvatarEquipData inEquipData) {
		string avatarId = inEquipData.user_character_id.ToString();

		// setup
		if (util == null) {
			util = AvatarDataUtil.Instance;
			myModal = util.ModalInstance;
			modalManagerForItemDetail = util.DetailModalInstance;

			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;

			itemsStok = new List<EquipChangeGeneralItemData>();
			usedItems = new Dictionary<long, EquipChangeGeneralItemData>();

			grid = itemViewArea.gameObject.GetComponent<UIGrid>();
		}

		// load
		if (!string.IsNullOrEmpty(avatarId) && avatarIndex.avatars.ContainsKey(avatarId)) {
			myAvatar = avatarIndex.avatars[avatarId];
		}

		// A missing setUp is created and initialized before loading; an existing one only reloads
		// the model for this avatar.
		if (setUp == null) {
			setUp = new AnimalSetUp();
			setUp.Init();
			setUp.LoadAvatar(avatarId);
		}
		else {
			setUp.LoadAvatar(avatarId);
		}

		// The clothes and weapon indices are taken from setUp once and kept for later calls.
		if (clothesIndex == null) {
			clothesIndex = setUp.clothesDataIndex;
			weaponIndex = setUp.weaponDataIndex;
		}

		if (null != removeIcon) {
			removeIcon.SetDataRemove(new System.Action<ItemBase>(ItemClick));
			removeIcon.SetDetaileButtonActive(false);
		}

		// param
		myParam = myAvatar.avatarParam.userDataCache;

		// set info
		// 名前・レベル
		nameLabel.text = myAvatar.name;
		levelLabel.text = myParam.level.ToString();

		updateFlg = false;

		// Each Init clears the selection preview and returns all listed icons to the pool, so the
		// overloads always rebuild the list from scratch.
		selectDataItem.SetDataNoSelect();

		ResetViewArea();
	}

	/// <summary>
	/// Flattens the typed list into an NR_Base list plus a parallel id list in the same order, so
	/// index i of both refers to the same item.
	/// </summary>
	void MakeEquipList(List<NR_parts_user_character_weapon> weaponData, string equipedId) {
		List<NR_Base> test = new List<NR_Base>();
		List<long> idList = new List<long>();

		int l = weaponData.Count;
		for (int i = 0; l > i; i++) {
			test.Add(weaponData[i]);
			idList.Add(weaponData[i].user_character_weapon_id);
		}

		MakeEquipList(test, idList, equipedId);
	}

	void MakeEquipList(List<NR_parts_user_character_armor> armorData, string equipedId) {
		List<NR_Base> test = new List<NR_Base>();
		List<long> idList = new List<long>();

		int l = armorData.Count;
		for (int i = 0; l > i; i++) {
			test.Add(armorData[i]);
			idList.Add(armorData[i].user_character_armor_id);
		}

		MakeEquipList(test, idList, equipedId);
	}

	/// <summary>
	/// Takes a pooled icon from index 0 and makes it visible, or instantiates the icon resource
	/// when the pool is empty. Each icon is registered in usedItems under its item id; a repeated
	/// id overwrites the earlier entry. Icons are parented under itemViewArea at BASE_SIZE scale.
	/// </summary>
	void MakeEquipList(List<NR_Base> equipDatas, List<long> idList, string equipedId) {
		EquipChangeGeneralItemData setItem;

		int l = equipDatas.Count;
		for (int i = 0; l > i; i++) {
			if (0 < itemsStok.Count) {
				setItem = itemsStok[0];
				usedItems[idList[i]] = setItem;

				setItem.VisibleItem(true);
				itemsStok.RemoveAt(0);
			}
			else {
				GameObject obj = (GameObject)Instantiate(util.GetEquipItemResource,
																	util.POINT_ZEOR, util.ROTATE_IDENTITY);
				setItem = obj.GetComponent<EquipChangeGeneralItemData>();
				usedItems[idList[i]] = setItem;
			}

			setItem.SetData(equipDatas[i], new System.Action<ItemBase>(ItemClick), modalManagerForItemDetail);
			setItem.ViewData();

			setItem.transform.parent = itemViewArea;
			setItem.transform.localScale = util.BASE_SIZE;

			// The equipped mark uses a string comparison: an equipped weapon with id 57 gives
			// equipedId "57", which matches only the icon whose myId is "57".
			if (!string.IsNullOrEmpty(equipedId) && equipedId.Equals(setItem.myId)) {
				setItem.SetEquipMarkActive(true);
				nowEquipedIcon = setItem;
			}
			else {
				setItem.SetEquipMarkActive(false);
			}
		}

		// The grid is repositioned and the scroll reset once, after all icons are placed.
		grid.Reposition();
		scroll.ResetPosition();
	}

	void ResetViewArea() {
		if (null != usedItems && 0 < usedItems.Count) {
			// The keys are copied first because entries are removed from usedItems inside the
			// loop. Each icon is unselected, hidden and pooled.
			List<long> keyList = new List<long>(usedItems.Keys);

			int l = keyList.Count;
			for (int i = 0; l > i; i++) {
				itemsStok.Add(usedItems[keyList[i]]);
				usedItems[keyList[i]].SetToggleSelection(false);

				usedItems[keyList[i]].VisibleItem(false);
				usedItems.Remove(keyList[i]);
			}
		}
	}

	/// <summary>
	/// Both branches destroy and return the model; they differ only in the m_ExData handed to panel
	/// 3, which is the equipped icon after an EquipItem and null otherwise.
	/// </summary>
	public void Back() {
		HideModel();
		modelViewData = null;

		if (updateFlg) {
			setUp.AvatarDestroy();
			AvatarAssemblerAPI.ReturnModel(myAvatar.id);

			ML_UIPanelBase panel = m_PanelManager.GetPanel(3);
			panel.m_ExData = equipdDataItem;
			m_PanelManager.PanelChangeByIndex(3, false);
		}
		else {
			setUp.AvatarDestroy();
			AvatarAssemblerAPI.ReturnModel(myAvatar.id);
			ML_UIPanelBase panel = m_PanelManager.GetPanel(3);
			panel.m_ExData = null;
			m_PanelManager.PanelChangeByIndex(3, false);
		}
	}

	/// <summary>
	/// Builds a preview of the status after a change. The slot in workEquipData is cleared first if
	/// the preview icon or the equipped icon holds an item. The clicked item's id is then written
	/// in, or the slot stays empty for an icon without data such as removeIcon. For example, with
	/// weapon 10 equipped and nothing previewed, clicking weapon 20 sets the slot to 0 and then to
	/// 20. afterParam is then recomputed from workEquipData.
	/// </summary>
	public void ItemClick(ItemBase inData) {
		EquipChangeGeneralItemData changeBefore = null;
		EquipChangeGeneralItemData changeAfter = null;

		if (null != selectDataItem && !string.IsNullOrEmpty(selectDataItem.myId)) {
			changeBefore = selectDataItem;
		}
		else if (null != equipdDataItem && !string.IsNullOrEmpty(equipdDataItem.myId)) {
			changeBefore = equipdDataItem;
		}

		if (null != changeBefore && !string.IsNullOrEmpty(changeBefore.myId)) {
			if (VIEW_TYPE.Weapon.Equals(viewType)) {
				setUp.SetWeaponPart(null);
				workEquipData.user_weapon_id[selectSlot] = 0;
			}
			else {
				workEquipData.user_other_id = 0;
			}
		}

		if (null != inData && inData is EquipChangeGeneralItemData) {
			changeAfter = (EquipChangeGeneralItemData)inData;
			nowSelecedIcon = changeAfter;

			if (null != changeAfter.myData && !string.IsNullOrEmpty(changeAfter.myId)) {
				selectDataItem.SetData(changeAfter.myData);
				selectDataItem.ViewData();

				if (VIEW_TYPE.Weapon.Equals(viewType)) {
					NR_parts_user_character_weapon selected = (NR_parts_user_character_weapon)changeAfter.myData;
					setUp.SetWeaponPart(selected);

					WeaponAnimation(selected);

					afterAttackType.text = MLTextUtility.GetTargetRangeText(selected.attack_target_type);
					workEquipData.user_weapon_id[selectSlot] = selected.user_character_weapon_id;
				}
				else {
					NR_parts_user_character_armor selected = (NR_parts_user_character_armor)changeAfter.myData;
					workEquipData.user_other_id = selected.user_character_armor_id;
				}
			}
			else {
				selectDataItem.SetDataEmpty();
				if (VIEW_TYPE.Weapon.Equals(viewType)) {
					WeaponAnimation();
					afterAttackType.text = string.Empty;
				}
			}
		}

		_afterParam = util.GetWorkStatus(workEquipData);

		if (VIEW_TYPE.Weapon.Equals(viewType)) {
			// The weapon is looked up again by the id now stored in the slot, so a cleared slot
			// (id 0) passes a null weapon to the view.
			NR_parts_user_character_weapon weaponData = Global.param.user.GetUserCharacterWeaponData(workEquipData.user_weapon_id[selectSlot], false);
			NR_parts_mst_character_weapon selecetd = null;
			if (null != weaponData) {
				selecetd = weaponData.master_data;
				util.SelectWeapon(afterParam, selecetd, weaponData.enhance_num, false);
			}
			afterStatusView.Init(afterParam, selecetd);
			afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);
		}
		else {
			afterStatusView.Init(afterParam, StatusViewUi.ViewType.Avatar);
		}

		// Runs in both modes, after the weapon-only SetColors call above.
		afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Avatar);
		changeButton.isEnabled = true;
	}

	/// <summary>
	/// Does nothing until an icon has been clicked.
	/// </summary>
	public void EquipItem() {

		if (null == nowSelecedIcon) {return;}

		updateFlg = true;

		// From here beforeParam and afterParam refer to the same object until the next ItemClick
		// reassigns _afterParam.
		_beforeParam = afterParam;

		beforeStatusView.Copy(afterStatusView, StatusViewUi.ViewType.Avatar);
		afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Avatar);
		if (VIEW_TYPE.Weapon.Equals(viewType)) {
			afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);
		}

		beforeAttackType.text = afterAttackType.text;

		if (null != selectDataItem.myData) {
			equipdDataItem.SetData(selectDataItem.myData);
			equipdDataItem.ViewData();
			equipdDataItem.SetEquipMarkActive(true);
		}
		else {
			equipdDataItem.SetDataEmpty();
			equipdDataItem.SetEquipMarkActive(false);
		}

		if (null != nowEquipedIcon) {
			nowEquipedIcon.SetEquipMarkActive(false);
		}

		if (!removeIcon.Equals(nowSelecedIcon)) {
			nowEquipedIcon = nowSelecedIcon;
			nowEquipedIcon.SetEquipMarkActive(true);
		}

		Quaternion tmpQ = setUp.myModel.transform.localRotation;

		setUp.myModel.transform.localRotation = tmpQ;

		// modelViewData exists only after ViewModel, so the viewer is updated only once it has
		// been opened.
		if (null != modelViewData) {
			modelViewData.viewObj = setUp.myModel.transform;
			modelViewUi.ModelChange(setUp.myModel);
		}
	}

	/// <summary>
	/// With no weapon, "XX" is passed as the weapon type; otherwise the weapon master's model
	/// string is passed. If no _weaponwait clip is found, no animation is played.
	/// </summary>
	void WeaponAnimation(NR_parts_user_character_weapon w = null) {
		string weaponType = "XX";
		if (w != null) {
			weaponType = w.master_data.model;
		}
		AnimationClip clip = AvatarAssemblerAPI.GetPlayAnimation(setUp.myModel.animation, AvatarAssemblerAPI.AnimationType._weaponwait, weaponType);

		if (null != clip) {
			AvatarAssemblerAPI.PlayAnimation(setUp.myModel, clip.name);
		}
	}

	/// <summary>
	/// モデルビュア
	/// </summary>
	public override void ViewModel() {
		// The first call creates the viewer data centered for an animal, and later calls only
		// retarget it at the current model. The body is hidden while the viewer is shown;
		// HideModel reverses these toggles.
		if (modelViewData == null) {
			// 初期化
			modelViewData = new ModelViewData(setUp.myModel.transform, true, ModelViewData.VIEW_POINT.ANIMAL_CENTER);
		}
		else {
			// 上書き
			modelViewData.viewObj = setUp.myModel.transform;
		}

		modelView = m_PanelManager.ShowPanel(modelViewersObject, false);
		modelView.m_ExData = modelViewData;

		body.SetActive(false);
		modelViewButton.SetActive(false);

		deteileViewButton.SetActive(true);
	}

	public override void HideModel()
	{
		m_PanelManager.HidePanel(modelViewersObject);

		body.SetActive(true);

		modelViewButton.SetActive(true);
		deteileViewButton.SetActive(false);
	}
}
