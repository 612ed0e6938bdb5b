/*
 * Shows the player's characters or tanks that a shop item can be fitted on, so that one can be
 * picked to preview the item on it, or the item can be bought. Init reads the item's master data
 * in SetViewType to choose avatar or tank mode and the matching conditions, then SetViewItems
 * builds the matching list; a panel entry without new FittingData only clears the selection
 * through ReView. ViewPartyMemberItems draws one page at a time, reusing row objects that
 * ResetViewArea moves from the used dictionaries back to the stock lists. Filter, sort and paging
 * all redraw from nowView, and ViewCompareEquip passes the shared fittingData to a fitting panel
 * chosen by mode.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CharacterFittingListView : CharacterListBase
{
	#region Property :Header

	[HeaderAttribute("ItemData")]
	public UISprite icon;
	public UISprite rarity;
	public UILabel itemName;
	public UILabel itemNumber;

	#endregion


	
	#region Property :PanelContents

	[HeaderAttribute("PanelContents")]	
	public UILabel numLabel;
	public UISprite numSprite;	// 枠数・ゲージ増減用
	public UILabel filterLabel;
	public UILabel sortLabel;
	public GameObject noneItemLabel;
	public UIButton filterButton;

	#endregion

	#region Property :Modals

	[HeaderAttribute("Modals")]	
	public UIModal filterModal;
	public UIModal avatarSortModal;
	public UIModal tankSortModal;

	public UIModalItemDetailPack modalManagerForItemDetail;
	public ShopModalBuyChkW buyChkW;

	#endregion	
	
	#region  Property :Contents Child

	public UIScrollView scroll;
	public Transform memberViewArea;
	UIGrid grid;

	public GameObject DummyGridObj;

	public UIButton goldButton;
	public UIButton pointButton;
	public UIButton mtButton;
	UIButton buyButton;

	public GameObject bg;
	
	#endregion

	#region Property :Manager

	[HeaderAttribute("FittingViews")]
	public ML_PanelManager fittingPanelManager;

	#endregion

	#region  Property :Party Data

	string userAvatarMax = string.Empty;

	/// <summary>
	/// Pools of hidden row objects; ViewPartyMemberItems takes from the front of these before it
	/// instantiates new ones.
	/// </summary>
	List<PartyDataItem> avatarItemsStok;
	List<PartyDataItem> tankItemsStok;
	/// <summary>
	/// Rows shown on the current page, keyed by member id; ResetViewArea empties these into the
	/// stock lists.
	/// </summary>
	Dictionary<string, PartyDataItem> usedAvatarItems;
	Dictionary<string, PartyDataItem> usedTankItems;

	FittingData fittingData;
	/// <summary>
	/// Avatar or Tank, set by SetViewType; every later switch branches on it, so it must be set
	/// before SetViewItems runs.
	/// </summary>
	AssembleyUtil.ViewType viewCode;

	/// <summary> 表示対象となるマシン情報 </summary>
	List<AssembleParamBase> memberList;
	TankDataIndex tankIndex;
	AvatarDataIndex avatarIndex;
	AvatarDataUtil avatarUtil;
	TankDataUtil tankUtil;
	List<GameObject> ViewListObject;

	/// <summary>
	/// Current filter value from the filter modal; 0 after Init, and also cast to
	/// PartyDataUtil.AutoFilter for the label.
	/// </summary>
	int filterCode;
	SortData sortData;
	/// <summary>
	/// The list that paging and sorting redraw: memberList after SetViewItems, or the filtered
	/// subset after ChangeViewType.
	/// </summary>
	List<AssembleParamBase> nowView;
	/// <summary>
	/// Allowed classes or tank base ids as one string, checked with string containment; empty means
	/// no restriction.
	/// </summary>
	string condition_list = string.Empty;
	int type = 0;
	int kind = 0;
	int gender = 0;


	#endregion

	#region Unity lifecycle

	/// <summary>
	/// Creates the state machine on first wake and parks it in _wait, so that StartPanel and
	/// ShutPanel can switch its state.
	/// </summary>
	void Awake()
	{
		if (m_StateMachine == null)
		{
			m_StateMachine = new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}

	/// <summary>
	/// Drives the state machine each frame, which is where _beforeShowPanel and _beforeShutPanel
	/// actually run.
	/// </summary>
	void Update()
	{
		if (m_StateMachine != null)
		{
			m_StateMachine.Update();
		}
	}


	#endregion

	#region Implements of PanelBase

	[HideInInspector]
	public override void StartPanel()
	{
		// Queues the show handler before the base runs; the list is built later on an Update tick,
		// not inside this call.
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
		
		// New FittingData in m_ExData means a fresh item, so the whole list is rebuilt; otherwise
		// the kept fittingData is reused and only the selection is cleared.
		if (m_ExData != null && m_ExData is FittingData)
		{
			fittingData = (FittingData)m_ExData;
			Init();
		}
		else
		{
			ReView();
		}
		
		// For gold-shop items the background object is hidden; the check reads the item kept in
		// fittingData.
		if(fittingData.shopItem.shopType == MLConstantEnum.SHOP_TYPE.G)
		{
			bg.SetActive(false);
		}
		
		// Both handlers finish the same way: signal ready, then go back to _wait so they run only
		// once per request.
		_endRady();
		m_StateMachine.Goto(_wait);
	}
	
	protected void _beforeShutPanel(bool i_bFirst)
	{
		_endRady();
		m_StateMachine.Goto(_wait);
	}

	#endregion

	#region Original

	//--------------
	// State Event
	//--------------

	#region Initialize method.

	// 初回はこちらを使用
	public override void Init()
	{
		base.Init();
		
		// The grid is looked up once and cached, because ViewPartyMemberItems repositions it on
		// every redraw.
		if(null == grid)
		{
			grid = memberViewArea.GetComponent<UIGrid>();
		}
		// buyButton is passed by ref so this call can assign it; it is read at the end of Init.
		AppUtility.SettingBuyButton(ref buyButton, goldButton, mtButton, pointButton, fittingData.shopItem.shopType);
		
		// Count suffix for the filtered label in ChangeViewType; SetViewItems uses
		// user_detail.character_max instead.
		userAvatarMax = "/" + Global.param.user.user_character_list.Count;

		// Must run before SetViewItems, which reads viewCode, condition_list, type, kind and
		// gender.
		SetViewType();

		// サイドタブ・センターパネルの情報設定
		SetViewItems();

		CategoryItemElementDataForShopBuyItem item = fittingData.shopItem;
		
		NR_parts_mst_shop_item select_mst_shop_item = item.mst_shop_item;
		rarity.spriteName = select_mst_shop_item.GetRaritySpriteName();
		icon.spriteName = select_mst_shop_item.icon;
		itemName.text = IItemPropertyExtensions.GetNameForDisplay(AppUtility.GetIItemPropertyMaster(select_mst_shop_item.item_id));
		itemNumber.text = select_mst_shop_item.price + select_mst_shop_item.GetMoneyUnit();

		// Clears the selection and resets filter and sort codes to 0, so a new item starts
		// unselected, unfiltered and in default order.
		myViewData.id = string.Empty;

			filterCode = 0;
			if(null != sortData)
			{
				sortData.SortTypeCode = 0;
				sortData.SortUpBotCode = 0;
			}		

		// The buy button follows IsBuyItem; m_fit_button is turned off here and back on in Back.
		buyButton.isEnabled = AppUtility.IsBuyItem(item, fittingData.shopItem.shopType);
		modalManagerForItemDetail.m_fit_button = false;
	}

	void SetViewType()
	{
		// table_type picks the master class to cast to; any value other than 1, 2, 3, 4 or 6
		// leaves the previous viewCode and conditions in place.
		switch(fittingData.shopItem.itemProperty.table_type)
		{
		// 武器タイプ
		case 1:
			viewCode = AssembleyUtil.ViewType.Avatar;
			NR_parts_mst_character_weapon master = (NR_parts_mst_character_weapon)fittingData.GetMaster();
			condition_list = master.condition_class;
			type = master.type;
			kind = master.kind;
			break;
		// 防具タイプ
		case 2:
			viewCode = AssembleyUtil.ViewType.Avatar;
			
			NR_parts_mst_character_armor armor_master = (NR_parts_mst_character_armor)fittingData.GetMaster();
			condition_list = armor_master.condition_class;
			type = armor_master.type;
			gender = armor_master.condition_gender;
			kind = armor_master.kind;
			break;
		// 戦車ベース
		case 3:
			viewCode = AssembleyUtil.ViewType.Tank;
			NR_parts_mst_tank_base base_master = (NR_parts_mst_tank_base)fittingData.GetMaster();
			condition_list = base_master.allowed_tank_id_list;
			type = base_master.type;
			kind = base_master.kind;
			break;
			
		// 戦車パーツ
		case 4:
			viewCode = AssembleyUtil.ViewType.Tank;
			NR_parts_mst_tank_parts parts_master = (NR_parts_mst_tank_parts)fittingData.GetMaster();
			condition_list = string.Empty;
			type = parts_master.type;
			kind = parts_master.kind;
			break;

		// ステッカー情報(戦車その他データ)
		case 6:
			viewCode = AssembleyUtil.ViewType.Tank;
			NR_parts_mst_tank_other other_master = (NR_parts_mst_tank_other)fittingData.GetMaster();
			condition_list = string.Empty;
			type = other_master.type;
			kind = other_master.kind;

			break;

		}
	}

	// 以降のセンターパネルやサイドタブ表示更新等はこちら
	void ReView()
	{
		// Clears the toggle selection and disables the base buttons, and sets the detail modal's
		// kind from the shop type, without rebuilding the list.
		dummyToggle.value = true;

		foreach(UIButton button in buttons)
		{
			button.isEnabled = false;
		}
		myViewData.id = string.Empty;
		if(fittingData.shopItem.shopType == MLConstantEnum.SHOP_TYPE.G)
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY;
		}else if(fittingData.shopItem.shopType == MLConstantEnum.SHOP_TYPE.MT)
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.BUY_MT;
		}else if(fittingData.shopItem.shopType == MLConstantEnum.SHOP_TYPE.HELPER_POINT)
		{
			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.EXCHANGE;
		}
	}
	
	/// <summary>
	/// Builds memberList for the current mode, updates the count, page and labels, then draws the
	/// first page.
	/// </summary>
	void SetViewItems()
	{
		int cnt = 0;
		switch (viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			// ごみ処理
			if (null == avatarIndex) {
				avatarIndex = AvatarAssemblerAPI.AvatarsDatas;
			}

			if(null == avatarUtil)
			{
				avatarUtil = AvatarDataUtil.Instance;
				avatarUtil.LoadAllUserData();
			}

			// Both the used dictionary and the stock list are created together whenever the
			// dictionary is null, as after DestroyPartyChange.
			if(null == usedAvatarItems)
			{
				usedAvatarItems = new Dictionary<string, PartyDataItem>();
				avatarItemsStok = new List<PartyDataItem> ();
			}

			// 表示対象となるマシン情報を設定			
			List<AvatarModelData> avatar_list = new List<AvatarModelData> (avatarIndex.avatars.Values);
			Dictionary<string, AvatarModelData> models = new Dictionary<string, AvatarModelData>();
			
			cnt = avatar_list.Count;
			for(int i = 0; cnt > i; i++)
			{
				NR_parts_user_character avatar_item = Global.param.user.GetUserCharacterData(avatar_list[i].avatarParam.userDataCache.id, true);
				int check_class = 0;
				// Class below 210 gives check_class 1, otherwise 2; weapons (table_type 1) keep
				// only characters whose check_class equals the weapon's type.
				if(avatar_item.character_class < 210 )
				{
					check_class = 1;
				}else{
					check_class = 2;
				}
				
				// Gender 0 accepts any character; for example, an armor with condition_gender 2
				// keeps only characters with gender 2.
				if(gender.Equals(0) || gender.Equals(avatar_item.gender))
				{
					if(!string.IsNullOrEmpty(condition_list))
					{
						if(!condition_list.Contains(avatar_item.character_class.ToString()))
						{
							continue;
						}
					}
					
					if(1 == fittingData.shopItem.itemProperty.table_type
					   && !type.Equals(check_class)) continue;
					
					// For armor, characters of class 210 are kept only when the armor's type is
					// 256.
					if(2 == fittingData.shopItem.itemProperty.table_type)
					{
						if(210 == avatar_item.character_class)
						{
							if(256 != type) continue;
						}
					}
					
					models[avatar_list[i].id] = avatar_list[i];
				}
			}
			
			// The filtered models become memberList; the filter button is enabled in avatar mode
			// only.
			memberList = partyUtil.GetParamList(models, false);
			
			filterButton.isEnabled = true;
			filterLabel.text = PartyDataUtil.AutoFilter.ALL.ToString();
			
			sortLabel.text = PartyDataUtil.SortType_Avatar.作成順.ToString();
			
			filterLabel.text = PartyDataUtil.AutoFilter.ALL.ToString();
			break;
			
		case AssembleyUtil.ViewType.Tank:
			
			// ごみ処理
			if (null == tankIndex) {
				tankIndex = TankAssemblerAPI.TankDatas;
			}
			
			if(null == tankUtil)
			{
				tankUtil = TankDataUtil.Instance;
				tankUtil.LoadAllUserData();
			}
			
			if(null == usedTankItems)
			{
				usedTankItems = new Dictionary<string, PartyDataItem>();
				tankItemsStok = new List<PartyDataItem> ();
			}
			
			// Slot match uses type, except that type 1 uses kind, so a type 1 tank item with kind
			// 5 is matched against slot 5.
			int matchSlotType = type;
			if(type.Equals(1)) matchSlotType = kind;
			
			NR_parts_user_tank[] user_tank_list = Global.param.user.user_tank_list.Values
				.ToArray();
			Dictionary<string, TankModelData> tanks = new Dictionary<string, TankModelData> ();
			cnt = user_tank_list.Length;
			for (int i = 0; cnt > i; i++) {
				string tank_base_id = Global.param.user.GetUserTankBaseData(user_tank_list[i].user_chassis_id, true).master_data.tank_base_id;
				// A tank is kept only when it is not rented, IsRideRady is true, its slot matches,
				// and its base id is in condition_list (when that is non-empty).
				if (string.IsNullOrEmpty(user_tank_list [i].rental_tank_id)) {
					if (tankUtil.IsRideRady (user_tank_list [i].user_tank_id)) {
						if(tankUtil.IsSlotMatch(user_tank_list[i].user_tank_id, matchSlotType))
						{
							if(string.IsNullOrEmpty(condition_list) || condition_list.Contains(tank_base_id))
							{
								string id = user_tank_list [i].user_tank_id.ToString ();
								tanks [id] = tankIndex.tanks [id];
							}
						}
					}
				}
			}
			
			memberList = partyUtil.GetParamList(tanks, false);
			
			filterButton.isEnabled = false;
			filterLabel.text = string.Empty;
			sortLabel.text = PartyDataUtil.SortType_Tank.入手順.ToString();
			
			filterLabel.text = string.Empty;
			break;
		}
		
		// ページ情報再設定
		cnt = memberList.Count;
		pageMax = 0;
		// Page count stays 0 for an empty list; otherwise it comes from the member count over
		// MAX_VIEW_DATA.
		if(0 < cnt) pageMax = Mathf.CeilToInt(cnt / MAX_VIEW_DATA);
		
		NR_parts_user_detail user = Global.param.user.user_detail;
		int maxNum = user.character_max;
		string labelString = cnt.ToString () + "/" + maxNum.ToString ();
		
		numLabel.text = labelString;

		pageLabel.text = (1 + selectPage).ToString() + "/" + pageMax.ToString();
		
		nowView = memberList;
		partyUtil.SortDataItems(ref memberList, 0, 0);

		// 表示対象開始位置と選択Pageを再設定
		ResetPage();
		// Draws from memberList starting at index 0, on the page that ResetPage set.
		ViewPartyMemberItems(memberList, 0);
	}
	
	// センターメンバーの一覧作成
	void ViewPartyMemberItems(List<AssembleParamBase> inData, int fastNo = 0)
	{
		ResetViewArea();

		NR_parts_user_detail user = Global.param.user.user_detail;
		int allNum = inData.Count;
		int notView = 0;
		if(0 < selectPage)
		{
			notView = (int)(selectPage * MAX_VIEW_DATA);
		}

		int viewCount= 0;
		
		// The empty-list label shows only when inData has no entries.
		noneItemLabel.SetActive(0 >= allNum);

		switch (viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			numSprite.spriteName = "charaNumBg";
			
			numLabel.text = allNum.ToString () + "/" + user.character_max.ToString ();
			for (int i = fastNo; allNum > i; i++) {
				// 今ページに載せるべき数に満たないら処理を止める
				if (notView > i) continue;
				if (viewCount >= MAX_VIEW_DATA) break;
				viewCount++;

				PartyDataItem item = null;

				// Reuses a pooled row if one exists; only new instances get SetToggleGroup(2), and
				// pooled rows keep theirs.
				if (0 < avatarItemsStok.Count) {
					item = avatarItemsStok [0];
					item.VisibleItem (true);
					avatarItemsStok.RemoveAt (0);
				} else {
					GameObject village = (GameObject)Instantiate (partyUtil.AvatarItemResource, partyUtil.POINT_ZEOR, partyUtil.ROTATE_IDENTITY);
					item = village.GetComponent<PartyDataItem> ();
					item.SetToggleGroup (2);
				}

				string id = inData [i].id;
				// Registers the row under its id so that ResetViewArea can return it to the pool
				// on the next redraw.
				usedAvatarItems [id] = item;

				item.SetData_Avatar (avatarIndex.avatars [id], 0, MemberClick);
				// Parenting under memberViewArea puts the row in the grid laid out by Reposition
				// below.
				item.transform.parent = memberViewArea;
				item.transform.localScale = avatarUtil.BASE_SIZE;

				// 使用中マシンIDが自身のIDと一致していたら、ToggleのValueをtrueに設定する
				if (!string.IsNullOrEmpty(myViewData.id) && item.myId.Equals(myViewData.id)) {
					item.SetToggleSelection (true);
				}
			}			
			break;
		case AssembleyUtil.ViewType.Tank:
			numSprite.spriteName = "tankNumBg";
			
			// Tank mode shows a plain count, while avatar mode shows count over character_max.
			numLabel.text = allNum.ToString ();
			for (int i = fastNo; allNum > i; i++) {
				// 今ページに載せるべき数に満たないら処理を止める
				if (notView > i) continue;
				if (viewCount >= MAX_VIEW_DATA) break;
				viewCount++;

				PartyDataItem item = null;
				
				if (0 < tankItemsStok.Count) {
					item = tankItemsStok [0];
					item.VisibleItem (true);
					tankItemsStok.RemoveAt (0);
				} else {
					GameObject village = (GameObject)Instantiate (partyUtil.TankItemResource, partyUtil.POINT_ZEOR, partyUtil.ROTATE_IDENTITY);
					item = village.GetComponent<PartyDataItem> ();
					item.SetToggleGroup (2);
				}
				
				string id = inData [i].id;
				usedTankItems [id] = item;
				
				item.SetData_Tank (tankIndex.tanks [id], 0, MemberClick);
				item.transform.parent = memberViewArea;
				item.transform.localScale = tankUtil.BASE_SIZE;

				// 使用中マシンIDが自身のIDと一致していたら、ToggleのValueをtrueに設定する
				if (!string.IsNullOrEmpty(myViewData.id) && item.myId.Equals(myViewData.id)) {
					item.SetToggleSelection (true);
				}
			}			
			break;
		}
		
		
		// When one row or none is shown, the dummy object joins the grid; otherwise it is moved
		// out to the grid's parent.
		if(1 >= viewCount)
		{
			DummyGridObj.SetActive(true);
			DummyGridObj.transform.parent = memberViewArea;
		}else{
			DummyGridObj.SetActive(false);
			DummyGridObj.transform.parent = memberViewArea.parent;
		}
		
		// Re-lays out the grid and scrolls back to the top after the rows change.
		grid.Reposition();
		scroll.ResetPosition();
	}
	
	// 表示領域の更新時の初期処理
	void ResetViewArea()
	{
		dummyToggle.value = true;
		if (null != usedAvatarItems && 0 < usedAvatarItems.Count) {
			// Keys are copied first because entries are removed from the dictionary inside the
			// loop.
			List<string> keys = new List<string> (usedAvatarItems.Keys);
			int keyCnt = keys.Count;
			for (int i = 0; keyCnt > i; i++) {
				avatarItemsStok.Add (usedAvatarItems [keys [i]]);
				usedAvatarItems [keys [i]].VisibleItem (false);
				usedAvatarItems.Remove (keys [i]);
			}
		}
		if (null != usedTankItems && 0 < usedTankItems.Count) {
			List<string> keys = new List<string> (usedTankItems.Keys);
			int keyCnt = keys.Count;
			for (int i = 0; keyCnt > i; i++) {
				tankItemsStok.Add (usedTankItems [keys [i]]);
				usedTankItems [keys [i]].VisibleItem (false);
				usedTankItems.Remove (keys [i]);
			}
		}
		
		// The base buttons are disabled on every redraw, since the selection is cleared above.
		foreach(UIButton button in buttons)
		{
			button.isEnabled = false;
		}
	}
	
	#endregion

	#region Button Events 

	/// <summary>
	/// Restores m_fit_button, hides all rows and returns to the panel stored in
	/// fittingData.returnPanel.
	/// </summary>
	public void Back()
	{
		modalManagerForItemDetail.m_fit_button = true;
		dummyToggle.value = true;
		ResetViewArea();
		m_PanelManager.PanelChangeByGameObject(fittingData.returnPanel, false);
	}

	public void Detaile()
	{
		bool isBuy = AppUtility.IsBuyItem(fittingData.shopItem, fittingData.shopItem.shopType);
		// The detail modal calls back with a button id; 3 or 6 opens the buy modal, and any id
		// resets the modal kind to OK.
		modalManagerForItemDetail.SetItemId(fittingData.shopItem.itemProperty.item_id, isBuy, delegate(int buttonID) 
		{
			if(buttonID == 3 || buttonID == 6) {
				OpenBuyModal(fittingData.shopItem);
			}

			modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.OK;
		});
	}
	
	public void Buy()
	{
		OpenBuyModal(fittingData.shopItem);
	}
	
	/// <summary>
	/// ショップ購入画面を表示する.
	/// </summary>
	/// <param name="item">Item.</param>
	private void OpenBuyModal(CategoryItemElementDataForShopBuyItem item)
	{
		// Opens the purchase check with the item and 1; a true result returns to the previous
		// panel through Back.
		myModal.Open<ShopModalBuyChkW>( buyChkW ).
			Args(item, 1).
				Callback((isBuye) => 
                {
                    if (isBuye)
                    {
                        this.Back();
                    }
                });
	}
	
	// 自マシン保持データ想定タイプチェンジ
	public void ChangeViewType()
	{
		// The filter is applied to the full memberList, not to nowView, so each filter replaces
		// the last one instead of stacking.
		myModal.Open<UIFilterModal>(filterModal).
			Args(filterCode).
				Callback((resultData) =>
         {
				         // 変更なし
				         if(filterCode.Equals(resultData))
				         {
				         	return;
				         }
				         filterCode = resultData;

				         // データ表示対象取得
				         nowView = partyUtil.FilerDataItems(memberList, filterCode);
				         int lineMax = nowView.Count;

				         pageMax = 0;
				         if(0 < lineMax) pageMax = Mathf.CeilToInt(lineMax / MAX_VIEW_DATA);

				         numLabel.text = lineMax.ToString () + userAvatarMax;

				         filterLabel.text = ((PartyDataUtil.AutoFilter)filterCode).ToString();
				         dummyToggle.value = true;
				         myViewData.id = string.Empty;

				         ResetPage();
				         ViewPartyMemberItems(nowView, 0);
			         });
	}

	/// <summary>
	/// データソートタイプ変更処理.
	/// </summary>
	public void ChangeSortType()
	{
		// sortData is created on first use and then kept; Init only zeroes its codes.
		if(null == sortData)
		{
			sortData = new SortData();
		}

		switch (viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			myModal.Open<UIAvatarSortModal>(avatarSortModal).
				Args(sortData).
					Callback((SortData inData) =>
			         {
						SortExect(inData);					
			         });
			break;	
		case AssembleyUtil.ViewType.Tank:
			myModal.Open<UITankSortModal>(tankSortModal).
				Args(sortData).
					Callback((SortData inData) =>
			         {
				SortExect(inData);					
			         });
			break;	
		}
	}
	
	/// <summary>
	/// Ignores a result equal to the current codes; otherwise sorts nowView, relabels, clears the
	/// selection and redraws from the first page.
	/// </summary>
	private void SortExect(SortData inData)
	{
		// データに変更なし
		if(sortData.SortTypeCode.Equals(inData.SortTypeCode)
		   && sortData.SortUpBotCode.Equals(inData.SortUpBotCode)) return;
		
		sortData = inData;
		
		// データの並べ替え
		partyUtil.SortDataItems(ref nowView, sortData.SortTypeCode, sortData.SortUpBotCode);
		
		switch (viewCode) {
		case AssembleyUtil.ViewType.Avatar:
			sortLabel.text = ((PartyDataUtil.SortType_Avatar)sortData.SortTypeCode).ToString();
			break;
		case AssembleyUtil.ViewType.Tank:
			sortLabel.text = ((PartyDataUtil.SortType_Tank)sortData.SortTypeCode).ToString();
			break;
		}

		dummyToggle.value = true;
		myViewData.id = string.Empty;
		
		ResetPage();
		ViewPartyMemberItems (nowView, 0);
	}

	public override void NextPage()
	{
		base.NextPage();
		// Paging redraws nowView, so an active filter is kept on the new page.
		ViewPartyMemberItems (nowView, 0);
	}
	
	public override void PrevPage()
	{
		base.PrevPage();
		// Passes selectPage as the start index, where NextPage passes 0.
		ViewPartyMemberItems (nowView, selectPage);
	}

	/// <summary>
	/// Does nothing without a selection; otherwise records the chosen id in fittingData and opens
	/// the matching fitting panel with fittingData as its m_ExData.
	/// </summary>
	public void ViewCompareEquip()
	{
		if(string.IsNullOrEmpty(myViewData.id)) return;
		
		fittingData.characterID = myViewData.id;
		ML_UIPanelBase targetPanel;
		switch(viewCode)
		{
		// Avatar view
		case AssembleyUtil.ViewType.Avatar:
			AvatarModelData target = avatarIndex.avatars[myViewData.id];
			// 人間だったら人間用の装備フィッティング
			if(210 > target.avatarParam.userDataCache.character_class)
			{
				targetPanel = fittingPanelManager.GetPanel((int)MLFittingPanelManager.Panel_Kind.AvatarEquipFittingUi);
				// データ受け取り
				targetPanel.m_ExData = fittingData;

				fittingPanelManager.ShowPanel((int)MLFittingPanelManager.Panel_Kind.AvatarEquipFittingUi, false);
			}else{
				targetPanel = fittingPanelManager.GetPanel((int)MLFittingPanelManager.Panel_Kind.AnimalEquipFittingUi);
				// データ受け取り
				targetPanel.m_ExData = fittingData;

				fittingPanelManager.ShowPanel((int)MLFittingPanelManager.Panel_Kind.AnimalEquipFittingUi, false);
			}
			break;
		// Tank view
		case AssembleyUtil.ViewType.Tank:
			// Tank mode always opens the tank fitting panel, whatever the selected tank.
			targetPanel = fittingPanelManager.GetPanel((int)MLFittingPanelManager.Panel_Kind.TankEquipFittingUi);
			// データ受け取り
			targetPanel.m_ExData = fittingData;

			fittingPanelManager.ShowPanel((int)MLFittingPanelManager.Panel_Kind.TankEquipFittingUi, false);
			break;
		}

		// Hides this panel after the fitting panel is shown.
		m_PanelManager.HidePanel(this.gameObject);
	}

	/// <summary>
	/// 所有マシンリストをタップした時の処理
	/// </summary>
	public override void MemberClick(PartyDataItem item)
	{
		base.MemberClick(item);
	}

	/// <summary>
	/// 再編成の終了時に行う共通処理
	/// </summary>
	public void DestroyPartyChange()
	{
		
		dummyToggle.value = true;
		myViewData.id = string.Empty;
		ResetViewArea();
		
		if(null != avatarItemsStok && 0 < avatarItemsStok.Count)
		{
			int itemCnt = avatarItemsStok.Count;
			for(int i = 0; itemCnt > i; i++)
			{
				Destroy( avatarItemsStok[i].transform.gameObject );
			}
		}
		
		if(null != tankItemsStok && 0 < tankItemsStok.Count)
		{
			int itemCnt = tankItemsStok.Count;
			for(int i = 0; itemCnt > i; i++)
			{
				Destroy( tankItemsStok[i].transform.gameObject );
			}
		}
		
		if(null != avatarItemsStok) avatarItemsStok.Clear();
		avatarItemsStok = null;
		
		if(null != tankItemsStok) tankItemsStok.Clear();
		tankItemsStok = null;
		
		if(null != usedAvatarItems) usedAvatarItems.Clear();
		usedAvatarItems = null;
		
		if(null != usedTankItems) usedTankItems.Clear();
		usedTankItems = null;
		
		partyUtil = null;
		
		memberList = null;
		ViewListObject = null;

	}

	#endregion
	#endregion
}
