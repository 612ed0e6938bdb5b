/*
 * A shop try-on panel that loads the character's avatar, shows the shop item on the model and
 * compares status with the item against the character's owned gear. StartPanel and ShutPanel only
 * switch the state machine, and Update runs the chosen step on the next frame. _beforeShowPanel
 * calls Init, which loads the avatar in nested callbacks and then calls Init_Weapon or Init_Armor
 * depending on the item's master type. Those methods fill the owned-item list, set beforeParam and
 * afterParam, and end the loading overlay and input blocker that Init started. ItemClick rebuilds
 * the "before" column from beforeParam, and list entries move between usedItems and the itemsStok
 * pool.
 */
using System;
using System.Collections.Generic;
using static Battle2AI.AIFightEngine;
using static MLConstantEnum;
using UnityEngine;

public class AvatarFittingUi : EquipChengeUiBase
{

	public GameObject listViewObject;

	public GameObject body;

	public UILabel nameLabel;

	public UISprite classSprite;

	public UISprite classNameSprite;

	public UILabel genderLabel;

	public UILabel levelLabel;

	public UILabel itemNumber;

	public EquipChangeGeneralItemData equipdDataItem;
	public EquipChangeGeneralItemData selectDataItem;

	public EquipChangeGeneralItemData equipdDataItem_modelView;


	public GameObject attackTypeObj;
	public UILabel beforeAttackType;
	public UILabel afterAttackType;

	public StatusViewUi beforeStatusView;
	public StatusViewUi afterStatusView;

	public EquipChangeGeneralItemData removeIcon;

	public UIScrollView scroll;
	public Transform itemViewArea;
	UIGrid grid;

	public UIButton goldButton;

	public UIButton pointButton;

	public UIButton mtButton;

	UIButton buyButton;

	public ShopModalBuyChkW buyChkW;

	ClothesSetUp setUp;
	AvatarDataUtil util;
	AvatarDataIndex avatarIndex;
	WeaponDataIndex weaponIndex;
	ClothesDataIndex clothesIndex;
	AvatarLoad loader;
	List<EquipChangeGeneralItemData> itemsStok;
	Dictionary<long, EquipChangeGeneralItemData> usedItems;
	AvatarModelData myAvatar;
	FittingData fittingData;

	/// <summary>
	/// Allocated on first read only; Init_Armor assigns _beforeParam and _afterParam directly, so
	/// after that the getters return those assigned objects.
	/// </summary>
	Battle2AI.AIFightEngine.CHARADATA_AI beforeParam {
		get {
			if (this._beforeParam == null) {
				this._beforeParam = new CHARADATA_AI();
			}
			return this._beforeParam;
		}
	}
	Battle2AI.AIFightEngine.CHARADATA_AI afterParam {
		get {
			if (this._afterParam == null) {
				this._afterParam = new CHARADATA_AI();
			}
			return this._afterParam;
		}
	}
	CHARADATA_AI myParam;
	NR_parts_user_character myCharacter;

	CHARADATA_AI _beforeParam;
	CHARADATA_AI _afterParam;

	int selectSlot;

	enum VIEW_TYPE
	{
		weapon,
		armor
	}
	/// <summary>
	/// Set by Init_Weapon or Init_Armor; ItemClick uses it to decide whether the clicked data is
	/// applied as a weapon or as armor.
	/// </summary>
	VIEW_TYPE viewType;

	/// <summary>
	/// Starts idle in _wait; StartPanel and ShutPanel later switch to another step, which Update
	/// then runs.
	/// </summary>
	void Awake()
	{
		if (this.m_StateMachine == null) {
			this.m_StateMachine = new SimpleStateMachine();
		}
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	void Update()
	{
		if (this.m_StateMachine != null) {
			this.m_StateMachine.Update();
		}
	}

	[HideInInspector]
	public override void StartPanel()
	{
		if (this.m_StateMachine == null) {
			this.m_StateMachine = new SimpleStateMachine();
		}
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShowPanel));
		base.StartPanel();
	}

	[HideInInspector]
	public override void ShutPanel()
	{
		this.m_StateMachine.Goto(new Action<bool>(this._beforeShutPanel));
		base.ShutPanel();
	}

	protected void _beforeShowPanel(bool i_bFirst)
	{
		// If ExData is not a FittingData, the panel just ends readiness and fittingData keeps
		// whatever it held before, which may be null.
		if (this.m_ExData != null && this.m_ExData is FittingData) {
			fittingData = (FittingData)this.m_ExData;
			Init(fittingData.characterID);
		}
		else {
			this._endRady();
		}

		// For shop type G the shop scene's background manager draws the background; in every other
		// case the model viewer's own background is used.
		if (fittingData != null && fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			ShopScene.instance.bgManager.DisplayBg(UIBgManager.BgKind.bg00_statusHuman01, null);
		}
		else
		{
			this.modelViewUi.BgView(UIBgManager.BgKind.bg00_statusHuman01);
		}
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		this._endRady();
		this.m_StateMachine.Goto(new Action<bool>(this._wait));
	}

	void Init(string avatarId)
	{
		// util doubles as a first-run flag, so the pools, avatar index and grid are created once
		// and kept across later openings of the panel.
		if (this.util == null) {
			this.util = AvatarDataUtil.Instance;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			this.itemsStok = new List<global::EquipChangeGeneralItemData>();
			this.usedItems = new Dictionary<long, global::EquipChangeGeneralItemData>();
			grid = itemViewArea.gameObject.GetComponent<UIGrid>();
		}
		
		// myAvatar is replaced only when the id is found; otherwise the avatar from an earlier
		// opening stays in place.
		if (!string.IsNullOrEmpty(avatarId) && avatarIndex.avatars.ContainsKey(avatarId))
		{
			this.myAvatar = avatarIndex.avatars[avatarId];
		}

		if (null != removeIcon)
		{
			removeIcon.SetDataRemove(ItemClick);
			removeIcon.SetDetaileButtonActive(false);
		}

		// Passes buyButton by reference so SettingBuyButton can set it to one of the gold, MT or
		// point buttons according to the shop type.
		AppUtility.SettingBuyButton(ref this.buyButton, this.goldButton, this.mtButton, this.pointButton, fittingData.shopItem.shopType);
		equipdDataItem.SetData(fittingData.GetMaster(), null, null);
		equipdDataItem.ViewData();

		equipdDataItem_modelView.SetData(fittingData.GetMaster(),null, modalManagerForItemDetail);
		equipdDataItem_modelView.ViewData();

		myParam = myAvatar.avatarParam.userDataCache;
		myCharacter = Global.param.user.GetUserCharacterData(myParam.id, true);

		nameLabel.text = myAvatar.name;
		levelLabel.text = myParam.level.ToString();
		classSprite.spriteName = ((AvatarDataUtil.CLASS_MARK_ICONS)myCharacter.character_class).ToString();
		classNameSprite.spriteName = ((AvatarDataUtil.CLASS_NAME_ICONS)myCharacter.character_class).ToString();
		genderLabel.text = ((AvatarDataUtil.GENDER)myCharacter.gender).ToString();

		selectDataItem.SetDataNoSelect(null);
		selectDataItem.SetEquipMarkActive(false);
		this.buyButton.isEnabled = AppUtility.IsBuyItem(this.fittingData.shopItem, this.fittingData.shopItem.shopType);
		this.itemNumber.text = this.fittingData.shopItem.mst_shop_item.price + this.fittingData.shopItem.mst_shop_item.GetMoneyUnit();
		modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;

		// Returns list entries from the previous opening to the pool before Init_Weapon or
		// Init_Armor builds the new list.
		ResetViewArea();



		// Blocker and overlay stay up through the asynchronous load below; Init_Weapon or
		// Init_Armor ends them.
		InteractionBlocker.Start();
		MLLoading.Show(false);

		// The avatar is loaded inside the party-load step, and the returned GameObject is handed
		// straight back. setUp and the clothes and weapon indexes are created on the first load
		// only.
		PartyLoadAPI.Procession(() =>
		{ 
			AvatarAssemblerAPI.LoadData(avatarId, (GameObject e) =>
			{
				AvatarAssemblerAPI.ReturnModel(e);
				if (null == setUp)
				{
					setUp = new ClothesSetUp();
					setUp.Init(string.Empty);
				}
				if (null == this.clothesIndex)
				{
					clothesIndex = setUp.clothesDataIndex;
					weaponIndex = setUp.weaponDataIndex;
				}

				var data = fittingData.GetMaster();
				if (data != null && data is NR_parts_mst_character_weapon)
				{
					// The weapon path loads the full avatar before Init_Weapon attaches the weapon
					// model to setUp.myModel; the armor path loads its own work model inside
					// Init_Armor.
					setUp.LoadAvatar(myAvatar.id);
					Init_Weapon((NR_parts_mst_character_weapon)data);
				}
				else if (data != null && data is NR_parts_mst_character_armor)
				{
					Init_Armor((NR_parts_mst_character_armor)data);
				}
				this._endRady();
			}, true);
		 }, this);
	}

	//装備してる装備品をセットアップ
	public void Init_Weapon(NR_parts_mst_character_weapon weaponData)
	{
		// Reads the three weapon slots in order; any slot that comes back null is skipped by
		// MakeEquipList.
		List<NR_parts_user_character_weapon> wp = new List<NR_parts_user_character_weapon>();
		wp.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_1, false));
		wp.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_2, false));
		wp.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_3, false));

		MakeEquipList(wp);

		this.viewType = VIEW_TYPE.weapon;

		// Before is a plain copy of the character's status. After is a second copy with the shop
		// weapon selected at enhancement 0, so the two columns differ only by that weapon.
		beforeParam.copy(myParam);
		beforeStatusView.Init(beforeParam, weaponData);

		afterParam.copy(myParam);
		util.SelectWeapon(afterParam, weaponData, 0, false);
		afterStatusView.Init(afterParam, weaponData);

		afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Avatar);

		afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);

		// Weapon view hides status windows 2 and 3 and shows the offense attribute window;
		// Init_Armor does the reverse.
		beforeStatusView.SetActives(false, new int[] { 2, 3 });
		afterStatusView.SetActives(false, new int[] { 2, 3 });
		beforeStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);

		attackTypeObj.SetActive(true);
		afterAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
		// Left blank until ItemClick picks an owned weapon to compare against.
		beforeAttackType.text = string.Empty;

		setUp.SetWeaponModel(weaponData);
		AvatarAssemblerAPI.PlayAnimation(setUp.myModel, AvatarAssemblerAPI.AnimationType._weaponwait, weaponData.model);

		MLLoading.Hide(false);
		InteractionBlocker.End();
	}

	//装備してる装備品をセットアップ
	public void Init_Armor(NR_parts_mst_character_armor armor)
	{

		AvatarEquipData avatar = new AvatarEquipData(myAvatar.avatarParam);

		//設定されている装備 
		long armorId = 0;
		// Maps the armor's type to the id of the piece the character wears in that slot. A type
		// not listed leaves the id at 0, and MakeEquipList returns early if the lookup gives null.
		switch (armor.type)
		{
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.HEAD:      // 頭　
				armorId = myCharacter.user_head_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER:     //胴部
				armorId = myCharacter.user_upper_body_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.ARM:       //腕　
				armorId = myCharacter.user_hand_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.LOWER:     //下半身
				armorId = myCharacter.user_lower_body_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.LEG:       //足　
				armorId = myCharacter.user_foot_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.F_ACCESSORY:      // 視界装飾
				armorId = myCharacter.user_face_accessory_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.U_ACCESSORY:      // 胴部装飾
				armorId = myCharacter.user_upper_accessory_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.L_ACCESSORY:      // 足部装飾
				armorId = myCharacter.user_lower_accessory_id;
				break;
			case (int)MLConstantEnum.ITEM_TYPE_ARMOR.ETC:       //その他
				armorId = myCharacter.user_other_id;
				break;
		}
		MakeEquipList(Global.param.user.GetUserCharacterArmorData(armorId, false));


		avatar.SetArmorData(0, armor.type);
		this.viewType = VIEW_TYPE.armor;

		// Both snapshots come from the same work equip data. Only after then gets the shop armor
		// added, at enhancement 0.
		this._beforeParam = util.GetWorkStatus(avatar);
		this._afterParam = util.GetWorkStatus(avatar);

		util.AddStatus(afterParam, armor, 0, false);

		beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.Init(afterParam, StatusViewUi.ViewType.Avatar);

		afterStatusView.SetColors(beforeParam, StatusViewUi.ViewType.Avatar);

		beforeStatusView.SetActives(true, new int[] { 2, 3 });
		afterStatusView.SetActives(true, new int[] { 2, 3 });
		beforeStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);

		attackTypeObj.SetActive(false);

		// Looked up by armor id and the character's body. Without a match no part is loaded and
		// only the overlay and blocker are ended.
		ClothesData clothesData = clothesIndex.GetData(armor.character_armor_id, myCharacter.body);
		if (clothesData != null)
		{
			setUp.LoadWorkModel(avatar);

			// LoadPart finishes asynchronously, so the overlay and blocker end inside the
			// callback, after the part is attached and the idle animation starts.
			setUp.LoadPart(clothesData.modelName, myAvatar.modelData.baseModelType, () =>
			{
				setUp.SetBasePart(clothesData, armor.type);
				AvatarAssemblerAPI.PlayAnimation(setUp.myModel, AvatarAssemblerAPI.AnimationType._mapwait, "XX");
				MLLoading.Hide(false);
				InteractionBlocker.End();
			});
		}
		else
		{
			MLLoading.Hide(false);
			InteractionBlocker.End();
		}
	}

	/// <summary>
	/// Reuses the first pooled entry or instantiates a new one. Entries are keyed by slot index, so
	/// weapons only in slots 1 and 3 are stored under keys 0 and 2.
	/// </summary>
	void MakeEquipList(List<NR_parts_user_character_weapon> weaponData)
	{
		int num = weaponData.Count;
		for (int i = 0; i < num; i++)
		{
			if (weaponData[i] == null)
			{
				continue;
			}

			EquipChangeGeneralItemData uiItem;
			if (0 < itemsStok.Count)
			{
				uiItem = itemsStok[0];
				uiItem.VisibleItem(true);
				itemsStok.RemoveAt(0);
			}
			else
			{
				GameObject setItemObj = (GameObject)Instantiate(util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
				uiItem = setItemObj.GetComponent<EquipChangeGeneralItemData>();
				// Only new instances get toggle group 2; pooled ones already had it set when they
				// were first created.
				uiItem.SetToggleGroup(2);
			}
			usedItems[i] = uiItem;

			uiItem.SetData(weaponData[i], ItemClick,modalManagerForItemDetail);
			uiItem.ViewData();
			uiItem.SetDetaileButtonActive(true);
			uiItem.transform.parent = itemViewArea;
			uiItem.transform.localScale = util.BASE_SIZE;
		}
		// Repositions once, after every entry has been parented under itemViewArea.
		grid.Reposition();
		scroll.ResetPosition(); 
	}

	/// <summary>
	/// Armor version: one entry keyed by the user armor id. The equip mark is hidden, and the
	/// detail button is not switched on here.
	/// </summary>
	void MakeEquipList(NR_parts_user_character_armor armorData)
	{
		if (armorData == null)
		{
			return;
		}
		EquipChangeGeneralItemData uiItem;
		if (0 < itemsStok.Count)
		{
			uiItem = itemsStok[0];
			uiItem.VisibleItem(true);
			itemsStok.RemoveAt(0);
		}
		else
		{
			GameObject setItemObj = (GameObject)Instantiate(util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
			uiItem = setItemObj.GetComponent<EquipChangeGeneralItemData>();
			uiItem.SetToggleGroup(2);
		}
		usedItems[armorData.user_character_armor_id] = uiItem;

		uiItem.SetData(armorData, ItemClick, modalManagerForItemDetail);
		uiItem.ViewData();
		uiItem.transform.parent = itemViewArea;
		uiItem.transform.localScale = util.BASE_SIZE;
		uiItem.SetEquipMarkActive(false);

		grid.Reposition();
		scroll.ResetPosition();
	}

	/// <summary>
	/// Sets dummyToggle and moves every used entry back to itemsStok, deselected and hidden. The
	/// keys are copied first because removing from a dictionary while enumerating its Keys would
	/// throw.
	/// </summary>
	void ResetViewArea()
	{
		this.dummyToggle.value = true;
		if (null != usedItems && 0 < usedItems.Count)
		{
			List<long> keys = new List<long>(usedItems.Keys);
			int num = keys.Count;
			for (int i = 0; i < num; i++)
			{
				itemsStok.Add(usedItems[keys[i]]);
				usedItems[keys[i]].SetToggleSelection(false);
				usedItems[keys[i]].VisibleItem(false);
				usedItems.Remove(keys[i]);
			}
		}
	}


	//戻る
	public void Back()
	{
		// Closes the model viewer and clears modelViewData, so ViewModel builds a fresh one next
		// time. Then it destroys the avatar, pools the list entries, restores the shop background
		// for type G and returns to the list panel.
		HideModel();
		modelViewData = null;

		setUp.AvatarDestroy();
		ResetViewArea();
		if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			ShopScene.instance.bgManager.DisplayBg(ShopScene.bgKind, null);
		}
		
		m_PanelManager.ShowPanel(listViewObject, false);

		this.fittingPanelManager.HidePanel(gameObject);
	}

	/// <summary>
	/// 装備品を変更
	/// </summary>
	public void ItemClick(ItemBase inData)
	{

		// The selected item is shown in selectDataItem; an item with no data, such as the remove
		// icon, shows as empty.
		NR_Base tempData = null;
		var oldData = selectDataItem.myData;

		if (null != inData && inData is EquipChangeGeneralItemData)
		{
			var tempItem = (EquipChangeGeneralItemData)inData;
			tempData = tempItem.myData;
			//装備したデータを反映
			if (tempItem.myData != null)
			{
				selectDataItem.SetData(tempItem.myData, null, null);
				selectDataItem.ViewData();
				selectDataItem.SetEquipMarkActive(true);
			}
			else
			{
				selectDataItem.SetDataEmpty(null);
				selectDataItem.SetEquipMarkActive(false);
			}

			this.selectDataItem.mySlot = tempItem.mySlot;
		}

		// Each click starts over from a copy of beforeParam, so earlier selections never add up
		// and beforeParam itself is left unchanged.
		CHARADATA_AI workParam = new CHARADATA_AI();
		workParam.copy(beforeParam);


		if (viewType.Equals(VIEW_TYPE.weapon))
		{
			NR_parts_mst_character_weapon weaponData = null;
			if ((null != tempData) && (tempData is NR_parts_user_character_weapon))
			{ 
				var userWeponData = (NR_parts_user_character_weapon)tempData;
				weaponData = userWeponData.master_data;
				beforeAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
				util.SelectWeapon(workParam, weaponData, userWeponData.enhance_num, false);

			}

			// When no owned weapon was chosen, weaponData is still null here and the before view
			// is set up with no weapon.
			beforeStatusView.Init(workParam, weaponData);

			afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);

		}
		else
		{
			if ((null != tempData) && (tempData is NR_parts_user_character_armor))
			{
				var userArmorData = (NR_parts_user_character_armor)tempData;
				util.AddStatus(workParam, userArmorData.master_data, userArmorData.enhance_num, false);

			}

			beforeStatusView.Init(workParam, StatusViewUi.ViewType.Avatar);
		}
		// Recolors the after column against the recomputed before status, so the colors reflect
		// the shop item versus the selected owned item.
		afterStatusView.SetColors(workParam, StatusViewUi.ViewType.Avatar);

	}

	/// <summary>
	/// modelViewData starts at ADULT_CENTER. Body 100 or more switches to the animal view;
	/// otherwise armor aims at the part from GetViewPoint, and bodies 1 and 3 with weapons use the
	/// child view.
	/// </summary>
	public override void ViewModel()
	{
		
		if (modelViewData == null)
		{
			modelViewData = new ModelViewData(setUp.myModel.transform, true, ModelViewData.VIEW_POINT.ADULT_CENTER);
		}
		//動物用の視線に！
		if (this.myCharacter.body >= 100)
		{
			this.modelViewData.viewPoint = ModelViewData.VIEW_POINT.ANIMAL_CENTER;
		}
		else if (this.viewType.Equals(VIEW_TYPE.armor))
		{
			modelViewData.viewPoint = ModelViewData.VIEW_POINT.SPECIFY;
			modelViewData.SetPoint(GetViewPoint(equipdDataItem.myType), false);
		}
        else
		{
			int body = this.myCharacter.body;
			if (body.Equals(3) || this.myCharacter.body.Equals(1))
			{
				this.modelViewData.viewPoint = ModelViewData.VIEW_POINT.CHILD_CENTER;
			}
		}

		// Hides the status body and shows the model viewer; HideModel undoes each of these steps.
		modelView = fittingPanelManager.ShowPanel(modelViewersObject, false);
		modelView.m_ExData = modelViewData;

		body.SetActive(false);
		modelViewButton.SetActive(false);
		deteileViewButton.SetActive(true);
		equipdDataItem_modelView.VisibleItem(true);
		modelViewUi.ZoomSilderPointDown();
	}

	public void BuyItem()
	{
		// Opens the purchase confirmation for quantity 1; a true result closes the panel through
		// Back.
		this.myModal.Open<ShopModalBuyChkW>(this.buyChkW).Args(this.fittingData.shopItem, 1).Callback(delegate (bool e)
		{ 
			if (e)
			{
				this.Back();
			}
		});
	}

	public void Detaile()
	{
		// The detail modal's kind follows the shop type. Types not listed keep the current kind,
		// which Init sets to OK.
		var isBuy = AppUtility.IsBuyItem(this.fittingData.shopItem, this.fittingData.shopItem.shopType);
		if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			this.modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY;
		}
		else if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.MT))
		{
			this.modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY_MT;
		}
		else if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.HELPER_POINT))
		{
			this.modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.EXCHANGE;
		}

		this.modalManagerForItemDetail.SetItemId(this.fittingData.shopItem.itemProperty.item_id, isBuy, delegate (int e)
		{
			// Result 3 or 6 opens the purchase flow; either way the kind goes back to OK
			// afterwards.
			if (e.Equals(3) || e.Equals(6))
			{
				this.BuyItem();
			}
			this.modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;
		});
	}

	public override void HideModel()
	{
		fittingPanelManager.HidePanel(modelViewersObject);
		body.SetActive(true);
		modelViewButton.SetActive(true);
		deteileViewButton.SetActive(false);
		equipdDataItem_modelView.VisibleItem(false);
	}

	/// <summary>
	/// Types 8, 16, 24 and 128 search for a "leg_" bone, and types 1 and 32 search for "Head",
	/// including inactive children. The first transform whose name contains the target gives its
	/// world position. Any other type falls back to the adult-center point, and a search with no
	/// match gives Vector3.zero.
	/// </summary>
	Vector3 GetViewPoint(int type)
	{
		if (null == setUp || null == setUp.myModel)
		{
			return Vector3.zero;
		}
		Transform[] tfs = null;
		var targetName = string.Empty;
		switch (type)
		{
			case 8:
			case 16:
			case 24:
			case 128:
				tfs = setUp.myModel.GetComponentsInChildren<Transform>(true);  
				targetName = "leg_";
				break;
			case 1: //頭　
			case 32:
				tfs = setUp.myModel.GetComponentsInChildren<Transform>(true);  
				targetName = "Head";
				break;
		}
		if(string.IsNullOrEmpty(targetName)
		   || null == tfs)
		{
			return modelViewData != null ? modelViewData.GetPoint(ModelViewData.VIEW_POINT.ADULT_CENTER) : Vector3.zero;
		}

		for (int i = 0; i < tfs.Length; i++)
		{
			if (tfs[i].name.Contains(targetName))
			{
				return tfs[i].transform.position;
			}
		}
		return Vector3.zero;
	}
	
}
