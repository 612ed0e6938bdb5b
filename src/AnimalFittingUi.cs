/*
 * Lets the player try a shop weapon or armor on an animal avatar, compare its status before and
 * after, and buy the item. Opening the panel routes through the state machine into
 * `_beforeShowPanel`, which reads a `FittingData` from `m_ExData` and calls `Init`. `Init` loads
 * the avatar asynchronously, and its callback runs `Init_Weapon` or `Init_Armor` depending on the
 * shop item's master type. Those methods fill the list of currently equipped items from a shared
 * pool (`itemsStok`/`usedItems`) and set up both status views. `ItemClick` then rebuilds the
 * "before" view against a clicked equipped item, and `Back` returns the list entries to the pool
 * and destroys the avatar.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimalFittingUi : EquipChengeUiBase
{
	public GameObject listViewObject;
	public GameObject body;
	public UILabel nameLabel;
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

	AnimalSetUp setUp;

	AvatarDataUtil util;
	AvatarDataIndex avatarIndex;
	WeaponDataIndex weaponIndex;
	AvatarLoad loader;

	/// <summary>
	/// `itemsStok` holds hidden list entries that are reused before any new one is instantiated;
	/// `usedItems` holds the entries on screen, keyed by their slot index.
	/// </summary>
	List<EquipChangeGeneralItemData> itemsStok;
    Dictionary<long, EquipChangeGeneralItemData> usedItems;

	AvatarModelData myAvatar;

	FittingData fittingData;

	AvatarEquipData workEquipData;

	/// <summary>
	/// `myParam` is the avatar's cached parameter set; `myCharacter` is the user's record for that
	/// character and supplies the equipped weapon and armor ids.
	/// </summary>
	Battle2AI.AIFightEngine.CHARADATA_AI myParam;
	NR_parts_user_character myCharacter;

	Battle2AI.AIFightEngine.CHARADATA_AI _beforeParam;
	/// <summary>
	/// Created lazily so `copy()` can be called on it before any assignment. `Init_Armor`
	/// overwrites the backing field directly.
	/// </summary>
	Battle2AI.AIFightEngine.CHARADATA_AI beforeParam
	{
		get
		{
			if (_beforeParam == null)
			{
				_beforeParam = new Battle2AI.AIFightEngine.CHARADATA_AI();
			}
			return _beforeParam;
		}
	}

	Battle2AI.AIFightEngine.CHARADATA_AI _afterParam;
	Battle2AI.AIFightEngine.CHARADATA_AI afterParam
	{
		get
		{
			if (_afterParam == null)
			{
				_afterParam = new Battle2AI.AIFightEngine.CHARADATA_AI();
			}
			return _afterParam;
		}
	}

    private int selectSlot;

	/// <summary>
	/// Set by `Init_Weapon` or `Init_Armor`; `ItemClick` reads it to choose weapon or armor status
	/// math.
	/// </summary>
	VIEW_TYPE viewType;
	enum VIEW_TYPE
	{
		weapon,
		armor
	}

	void Awake()
	{
		if (m_StateMachine == null) m_StateMachine = new SimpleStateMachine();
		m_StateMachine.Goto(_wait);
	}

	void Update()
	{
		if (m_StateMachine != null) m_StateMachine.Update();
	}

	[HideInInspector]
	public override void StartPanel()
	{
		// Panel setup is routed through the state machine before the base class runs its own show
		// logic.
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
		// The `FittingData` carries the character id and the shop item; without it only `_endRady`
		// is called.
		if (m_ExData != null && m_ExData is FittingData)
		{
			fittingData = (FittingData)m_ExData;
			Init(fittingData.characterID);
		}
		else
		{
			_endRady();
		}

		// Shop type G draws the background through the shop scene's manager; every other type
		// draws it in the model view UI.
		if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			ShopScene.instance.bgManager.DisplayBg(UIBgManager.BgKind.bg00_statusHuman01, null);
		}
		else
		{
			modelViewUi.BgView(UIBgManager.BgKind.bg00_statusHuman01);
		}

		m_StateMachine.Goto(_wait);
	}

	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	void Init(string avatarId)
	{
		// `util` being null marks the first call, so the collections and grid lookup are created
		// once and reused on later openings.
		if (util == null)
		{
            util = AvatarDataUtil.Instance;
			avatarIndex = AvatarAssemblerAPI.AvatarsDatas;

			itemsStok = new List<EquipChangeGeneralItemData>();

            usedItems = new Dictionary<long, EquipChangeGeneralItemData>();

			grid = itemViewArea.gameObject.GetComponent<UIGrid>();
		}
        // Chooses, by reference, which of the three currency buttons acts as `buyButton` for this
        // shop type.
        AppUtility.SettingBuyButton(ref buyButton, goldButton, mtButton, pointButton, fittingData.shopItem.shopType);

        // `myAvatar` is replaced only when the id is known; otherwise the previous avatar stays in
        // place.
        if (!string.IsNullOrEmpty(avatarId) && avatarIndex.avatars.ContainsKey(avatarId))
        {
            myAvatar = avatarIndex.avatars[avatarId];
        }

		if (null != removeIcon)
		{
			removeIcon.SetDataRemove(ItemClick);
            removeIcon.SetDetaileButtonActive(false);
		}

        // The shop item is shown twice: once in the panel, and once in the model view, where it is
        // wired to the detail modal.
        equipdDataItem.SetData(fittingData.GetMaster(), null, null);
		equipdDataItem.ViewData();

		equipdDataItem_modelView.SetData(fittingData.GetMaster(), null, modalManagerForItemDetail);
		equipdDataItem_modelView.ViewData();

		myParam = myAvatar.avatarParam.userDataCache;
        myCharacter = Global.param.user.GetUserCharacterData(myParam.id , true);

		nameLabel.text = myAvatar.name;
		levelLabel.text = myParam.level.ToString();

		selectDataItem.SetDataNoSelect(null);
		selectDataItem.SetEquipMarkActive(false);

		buyButton.isEnabled = AppUtility.IsBuyItem(fittingData.shopItem, fittingData.shopItem.shopType);
		// The price and its currency unit are concatenated into a single label.
		itemNumber.text = fittingData.shopItem.mst_shop_item.price.ToString() + fittingData.shopItem.mst_shop_item.GetMoneyUnit();

		modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;

		// Entries from a previous opening go back to the pool before the new list is built.
		ResetViewArea();

		// Input stays blocked and the loading indicator stays up until the innermost load
		// callback. That callback ends both only after the weapon or armor setup has run.
		InteractionBlocker.Start();
        MLLoading.Show(false);
		PartyLoadAPI.Procession(() =>
		{
            AvatarAssemblerAPI.LoadData(avatarId, (go) =>
			{
                AvatarAssemblerAPI.ReturnModel(go);

				// `setUp` is created and initialised once; later openings only load the new avatar
				// into it.
				if (setUp == null)
				{
					setUp = new AnimalSetUp();
					setUp.Init(string.Empty);
                    setUp.LoadAvatar(myAvatar.id);
				}
				else
				{
                    setUp.LoadAvatar(myAvatar.id);
				}

				if (weaponIndex == null)
				{
					weaponIndex = setUp.weaponDataIndex;
				}

				NR_Base data = fittingData.GetMaster();

                // Only weapon and armor masters are handled. For any other type the list and
                // status views are left untouched, but loading still ends.
                if (data != null && data is NR_parts_mst_character_weapon)
				{
					Init_Weapon((NR_parts_mst_character_weapon)data);
				}
				else if (data != null && data is NR_parts_mst_character_armor)
				{
					Init_Armor((NR_parts_mst_character_armor)data);
                }

                MLLoading.Hide(false);
                InteractionBlocker.End();
                _endRady();
        	}, true);
		}, this);
	}

	/// <summary>
	/// "Before" shows the current parameters with no weapon (`lastWeapon` stays null). "After"
	/// applies the shop weapon at enhance level 0.
	/// </summary>
	public void Init_Weapon(NR_parts_mst_character_weapon weaponData)
	{
		List<NR_parts_user_character_weapon> weaponInfo = new List<NR_parts_user_character_weapon>();

		// Three weapon slots are read. `MakeEquipList` skips null slots but keys entries by list
		// index, so an empty second slot leaves keys 0 and 2.
		weaponInfo.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_1, false));
		weaponInfo.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_2, false));
		weaponInfo.Add(Global.param.user.GetUserCharacterWeaponData(myCharacter.user_weapon_id_3, false));

		MakeEquipList(weaponInfo);

		viewType = VIEW_TYPE.weapon;
		setUp.SetWeaponModel(weaponData);

		beforeParam.copy(myParam);

		NR_parts_mst_character_weapon lastWeapon = null;

		beforeStatusView.Init(beforeParam, lastWeapon);

		afterParam.copy(myParam);
		util.SelectWeapon(afterParam, weaponData, 0, false);
		afterStatusView.Init(afterParam, weaponData);

		// Weapon mode hides windows 2 and 3 and shows the offense attribute window; `Init_Armor`
		// does the reverse.
		beforeStatusView.SetActives(false, 2, 3);
		afterStatusView.SetActives(false, 2, 3);
		beforeStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(true, StatusViewUi.Windows.OffenseAttr);        
        AvatarAssemblerAPI.PlayAnimation(setUp.myModel, AvatarAssemblerAPI.AnimationType._weaponwait, weaponData.model);
        attackTypeObj.SetActive(true);
        afterAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
        // The "before" attack type stays blank until `ItemClick` fills it from a clicked weapon.
        beforeAttackType.text = string.Empty;
    }

	/// <summary>
	/// Armor uses a single slot (`user_other_id`). Both parameter sets come from a new
	/// `AvatarEquipData` whose slot 0 holds the shop armor's type.
	/// </summary>
	public void Init_Armor(NR_parts_mst_character_armor armor)
	{		
		MakeEquipList(Global.param.user.GetUserCharacterArmorData(myCharacter.user_other_id, false));		
		
        workEquipData = new AvatarEquipData();		
        workEquipData.Init(myAvatar.avatarParam ,  null);

		workEquipData.SetArmorData(0, armor.type);

		// `GetWorkStatus` is called once for each side, and only the "after" result receives the
		// shop armor's stats at enhance level 0.
		_afterParam = util.GetWorkStatus(workEquipData);
		util.AddStatus(afterParam, armor, 0, false);

		_beforeParam = util.GetWorkStatus(workEquipData);

		viewType = VIEW_TYPE.armor;

		AvatarAssemblerAPI.PlayAnimation(setUp.myModel, AvatarAssemblerAPI.AnimationType._weaponwait, "XX");

		beforeStatusView.Init(beforeParam, StatusViewUi.ViewType.Avatar);
		afterStatusView.Init(afterParam, StatusViewUi.ViewType.Avatar);

		beforeStatusView.SetActives(true, 2, 3);
		afterStatusView.SetActives(true, 2, 3);
		beforeStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);
		afterStatusView.SetActives(false, StatusViewUi.Windows.OffenseAttr);

		attackTypeObj.SetActive(false);
	}

    /// <summary>
    /// For each non-null weapon, takes the first pooled entry and makes it visible, or else
    /// instantiates a new one from `util`'s resource at its origin in toggle group 2.
    /// </summary>
    private void MakeEquipList(List<NR_parts_user_character_weapon> weaponData)
    {
        EquipChangeGeneralItemData newItem;

        int iMax = weaponData.Count;
        for (int cnt = 0; cnt < iMax; cnt++)
        {
            if (weaponData[cnt] == null)
            {
                continue;
            }

            if (0 < itemsStok.Count)
            {
                newItem = itemsStok[0];
                newItem.VisibleItem(true);
                itemsStok.RemoveAt(0);
            }
            else
            {
                GameObject item = (GameObject)Instantiate(util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
                newItem = item.GetComponent<EquipChangeGeneralItemData>();
                newItem.SetToggleGroup(2);
            }

            newItem.SetData(weaponData[cnt], ItemClick, modalManagerForItemDetail);
            newItem.ViewData();
            newItem.SetDetaileButtonActive(true);

            // The indexer replaces any entry already stored under this key; `ResetViewArea`
            // empties the dictionary first.
            usedItems[cnt] = newItem;

            // Entries are parented under `itemViewArea`, and their scale is reset afterwards. The
            // grid is repositioned once, after every entry is placed.
            newItem.transform.parent = itemViewArea;
            newItem.transform.localScale = util.BASE_SIZE;
        }
        grid.Reposition();
        scroll.ResetPosition();
    }

    /// <summary>
    /// A null armor returns before the grid or scroll is touched. The single entry is stored under
    /// key 0, and unlike the weapon version its detail button is not changed.
    /// </summary>
    private void MakeEquipList(NR_parts_user_character_armor armorData)
	{
		if (armorData == null)
		{
			return;
		}

		EquipChangeGeneralItemData newItem;

		if (0 < itemsStok.Count)
		{
			newItem = itemsStok[0];
			newItem.VisibleItem(true);
			itemsStok.RemoveAt(0);
		}
		else
		{
			GameObject item = (GameObject)Instantiate(util.GetEquipItemResource, util.POINT_ZEOR, util.ROTATE_IDENTITY);
			newItem = item.GetComponent<EquipChangeGeneralItemData>();
			newItem.SetToggleGroup(2);
		}

		newItem.SetData(armorData, ItemClick, modalManagerForItemDetail);
		newItem.ViewData();

		usedItems[0] = newItem;

		newItem.transform.parent = itemViewArea;
		newItem.transform.localScale = util.BASE_SIZE;
		
		grid.Reposition();
		scroll.ResetPosition();
	}

    private void ResetViewArea()
    {
		// `dummyToggle` is switched on before the shown entries are deselected.
		dummyToggle.value = true;

		if(usedItems != null && 0 < usedItems.Count)
		{
			// The keys are copied to a list first, because removing from a dictionary while
			// enumerating its `Keys` throws.
			List<long> key = new List<long>(usedItems.Keys);

			int iMax = key.Count;
			for(int cnt = 0; cnt < iMax; cnt++)
			{
				itemsStok.Add(usedItems[key[cnt]]);
				usedItems[key[cnt]].SetToggleSelection(false);
				usedItems[key[cnt]].VisibleItem(false);

				usedItems.Remove(key[cnt]);
			}
        }
    }

    /// <summary>
    /// Clearing `modelViewData` makes `ViewModel` rebuild it from the next avatar's model, since
    /// this avatar is destroyed just below.
    /// </summary>
    public void Back()
    {
		ResetViewArea();
		
		HideModel();
		modelViewData = null;

    	setUp.AvatarDestroy();

		// Only shop type G restores the shop scene background; others drew theirs in the model
		// view.
		if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			ShopScene.instance.bgManager.DisplayBg(ShopScene.bgKind, null);
		}
        m_PanelManager.ShowPanel(listViewObject, false);
		fittingPanelManager.HidePanel(gameObject);
    }

	/// <summary>
	/// Mirrors the clicked entry into `selectDataItem`, or shows it empty when the entry has no
	/// data, and copies its slot. The "before" status is then rebuilt from `beforeParam` plus that
	/// item at its own enhance level. Input that is not a list entry leaves `selectData` null, so
	/// "before" shows `beforeParam` unchanged.
	/// </summary>
	public void ItemClick(ItemBase inData)
	{
		NR_Base selectData = null;
		NR_Base baseData = selectDataItem.myData;

        EquipChangeGeneralItemData clickedItem;
        if (null != inData && inData is EquipChangeGeneralItemData)
		{
            clickedItem = (EquipChangeGeneralItemData)inData;

            selectData = clickedItem.myData;

					if (clickedItem.myData != null)
					{
						selectDataItem.SetData(clickedItem.myData, null, null);
						selectDataItem.ViewData();
						selectDataItem.SetEquipMarkActive(true);
					}
					else
					{
						selectDataItem.SetDataEmpty(null);
						selectDataItem.SetEquipMarkActive(false);
					}
            selectDataItem.mySlot = clickedItem.mySlot;
        }

		// Working on a copy keeps `beforeParam` as the baseline, so successive clicks do not stack
		// stats.
		Battle2AI.AIFightEngine.CHARADATA_AI view = new Battle2AI.AIFightEngine.CHARADATA_AI();
		view.copy(beforeParam);

		if (viewType.Equals(VIEW_TYPE.weapon))
		{
			NR_parts_mst_character_weapon weaponData = null;
            if (selectData is NR_parts_user_character_weapon)
            {
                NR_parts_user_character_weapon work = (NR_parts_user_character_weapon)selectData;

                weaponData = work.master_data;
                beforeAttackType.text = MLTextUtility.GetTargetRangeText(weaponData.attack_target_type);
                util.SelectWeapon(view, weaponData, work.enhance_num, false);
            }
			
			beforeStatusView.Init(view, weaponData);
			// In weapon mode `SetColors` runs twice: first against the displayed weapon, then
			// against `view` after the branch.
			afterStatusView.SetColors(beforeStatusView.myWeapon, StatusViewUi.ViewType.Avatar);
		}
		else
		{
			if (selectData is NR_parts_user_character_armor)
			{
				NR_parts_user_character_armor work = (NR_parts_user_character_armor)selectData;
				util.AddStatus(view, work.master_data, work.enhance_num, false);
			}

			beforeStatusView.Init(view, StatusViewUi.ViewType.Avatar);
		}
		afterStatusView.SetColors(view, StatusViewUi.ViewType.Avatar);
	}

	/// <summary>
	/// Opens the purchase confirmation for quantity 1; only a true result closes the panel through
	/// `Back`.
	/// </summary>
	public void BuyItem()
	{
        myModal.Open<ShopModalBuyChkW>(buyChkW).Args(fittingData.shopItem, 1).Callback(e =>
        {
            if (e)
            {
                Back();
            }
        });
    }

	public void Detaile()
	{
		// Each of the three handled shop types gets its own modal kind; any other type keeps the
		// current kind, which `Init` set to OK.
		bool isBuy = AppUtility.IsBuyItem(fittingData.shopItem, fittingData.shopItem.shopType);
		if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.G))
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY;
		}
		else if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.MT))
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY_MT;
		}
		else if (fittingData.shopItem.shopType.Equals(MLConstantEnum.SHOP_TYPE.HELPER_POINT))
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.EXCHANGE;
		}

		modalManagerForItemDetail.SetItemId(fittingData.shopItem.itemProperty.item_id, isBuy, (value) =>
		{
			// The two result codes 3 and 6 lead to `BuyItem`. For every result, the kind is then
			// reset to OK.
			if (value == 3 || value == 6)
			{
				BuyItem();
			}

			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;
		});
    }

    public override void ViewModel()
    {
        // `modelViewData` is built once per avatar from `setUp.myModel`'s transform and is handed
        // to the model viewer panel via `m_ExData`.
        if(modelViewData == null)
        {
            modelViewData = new ModelViewData(setUp.myModel.transform, true, ModelViewData.VIEW_POINT.ANIMAL_CENTER);
        }

        modelView = fittingPanelManager.ShowPanel(modelViewersObject, false);
        modelView.m_ExData = modelViewData;

        // Hides the panel body and swaps the model and detail buttons; `HideModel` reverses each
        // of these changes.
        body.SetActive(false); 
        modelViewButton.SetActive(false);
        deteileViewButton.SetActive(true);
        equipdDataItem_modelView.VisibleItem(true);
        modelViewUi.ZoomSilderPointDown();
    }

    public override void HideModel()
    {
		fittingPanelManager.HidePanel(modelViewersObject);
        body.SetActive(true);
        modelViewButton.SetActive(true);
        deteileViewButton.SetActive(false);
        equipdDataItem_modelView.VisibleItem(false);
    }
}
