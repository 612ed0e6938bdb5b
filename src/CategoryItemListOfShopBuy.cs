/*
 * Fetches the shop's items from the server for the configured shop type, groups them into six
 * item-type bands, and hands them to the base list data. RefleshList lays the current page out
 * from pools of reused element and divider objects, and it marks each shown item as seen.
 * Finalizer later sends the ids of seen items that are still new to the server. Awake must build
 * the pools before InitializeItemDataFromResponce calls CreateCache. The user_shop_item array
 * stored during initialization is what Finalizer's newness check reads. The do button opens a buy
 * modal chosen by shop type.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;


public class CategoryItemListOfShopBuy :
       CategoryItemList<CategoryItemElementDataForShopBuyItem>
{
	/// <summary>
	/// An empty value makes the item request send null instead of a camp id.
	/// </summary>
	[NonSerialized]
	public string traderCampId = string.Empty;
	/// <summary>
	/// Each item_type code picks one group in InitializeItemDataFromResponce; items with any other
	/// code are dropped from the list.
	/// </summary>
	private readonly int SHOP_ITEM_TYPE_HUMAN_EQUIP = 1;
	private readonly int SHOP_ITEM_TYPE_TANK_EQUIP = 2;
	private readonly int SHOP_ITEM_TYPE_ANIMAL_EQUIP = 3;
	private readonly int SHOP_ITEM_TYPE_HUMAN_TOOL = 4;
	private readonly int SHOP_ITEM_TYPE_TANK_TOOL = 5;
	private readonly int SHOP_ITEM_TYPE_MATERIAL = 6;

	/// <summary>
	/// RefleshButton calls this with the selected item's item_id, or an empty string when nothing
	/// is selected.
	/// </summary>
	public System.Action<string> refleshDisplayAC { private get; set; }

#region UI

	/// <summary>
	/// This is both the element pool size and the page size, so page n starts at item n*30.
	/// </summary>
	public const int PageNumber = 30;
	/// <summary>
	/// Also sets the divider pool size and is passed as a panel index in OnClickFitting.
	/// </summary>
	public const int BarMax = 10;
	[HeaderAttribute("Panel")]
	public GameObject buyTopPanel;
	public ML_PanelManager panelManager;
	[HeaderAttribute("Prefab")]
	public CategoryItemElementOfShopBuy element;
	public MLUIPartsEquipTypeBar partition;
	[HeaderAttribute("Modal")]
	public ShopModalBuyNumW buyNumW;
	public MetalShopModalBuyItemChk mtBuyChk;
	public MetalShopModalExtend noticeExtend;
	[HeaderAttribute("Property")]
	public MLConstantEnum.SHOP_TYPE type;

	private List<CategoryItemElementOfShopBuy> elementsInstanceList;
	private List<MLUIPartsEquipTypeBar> partitionInstanceList;

#endregion

	/// <summary>
	/// Set from the shop response, read by isNew in Finalizer, and set to null after the report.
	/// </summary>
	public NR_parts_user_shop_item[] user_shop_item { get; private set; }

	/// <summary>
	/// Dividers are only pooled and shown when a divider prefab is assigned.
	/// </summary>
	private bool needPartition
	{
		get { return partition != null; }
	}

	void Awake()
	{
		elementsInstanceList = new List<CategoryItemElementOfShopBuy>();
		partitionInstanceList = new List<MLUIPartsEquipTypeBar>();
	}

	public override IEnumerator<YieldInstruction> Finalizer()
	{
		// Flattens every category and keeps items that RefleshList displayed and that are still
		// new against user_shop_item, then takes their shop item ids.
		var sawItems = this.data.container.Values.SelectMany(e => { return e; }).Where(e => { return e.saw; }).Where(e => { return e.mst_shop_item.isNew(user_shop_item); }).Select(e => { return e.mst_shop_item.shop_item_id; }).ToArray();
		if (sawItems.Length <= 0) { yield break; }
		// Ids 101 and 205 become "101,205", which is passed as the third request argument.
		var strlist = string.Join(",", sawItems);
		var req = new NReq_user_check();
		req.start(string.Empty, string.Empty, strlist,
		          string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null);
		// Loading is shown and input is blocked while the request is polled once per frame end.
		MLLoading.Show(false);
		InteractionBlocker.Start();
		while (!req.isDone()) { yield return new WaitForEndOfFrame(); }
		MLLoading.Hide(false);
		InteractionBlocker.End();
		var res = req.getResponseData();
		// The error check runs before the user state is cleared.
		ErrorCheck.ResponceErrorCheck(res.header, true);
		this.user_shop_item = null;
		yield break;
	}

	public override IEnumerator<YieldInstruction> InitializeItemDataFromResponce()
	{
		// Any shop type not matched below keeps the BUY detail kind.
		var detailType = ModalItemDetailBase.KIND.BUY;
		if (type == MLConstantEnum.SHOP_TYPE.G) 				{ detailType = ModalItemDetailBase.KIND.BUY; }
		else if (type == MLConstantEnum.SHOP_TYPE.HELPER_POINT) { detailType = ModalItemDetailBase.KIND.EXCHANGE; }
		else if (type == MLConstantEnum.SHOP_TYPE.MT)       { detailType = ModalItemDetailBase.KIND.BUY_MT; }
		this.modalManagerForItemDetail.m_kind = detailType;

		IEnumerable<NR_parts_mst_shop_item> items = null;
		var req = new NReq_shop_get_shop_item();
		req.start((int)type, string.Empty != this.traderCampId ? this.traderCampId : null, null);
		while (!req.isDone()) { yield return new WaitForEndOfFrame(); }
		ErrorCheck.ResponceErrorCheck(req.headers, true);
		var res = req.getResponseData();
		items = res.shop_item;
		this.user_shop_item = res.user_shop_item;

		// マスターに保存
		if (Global.param.master.mst_shop_item_list != null) { Global.param.master.mst_shop_item_list.Clear(); }
		// The master shop item list is replaced with this response's items.
		Global.param.master.SetMstShopItemList(res.shop_item);

		// Each group keeps one item_type within this shop type. Human equipment sorts by
		// table_type then no, and the other groups sort by table_type, kind, then no. These
		// queries are deferred and only run at ToArray below.
		var human_equip = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_HUMAN_EQUIP; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });
						
		var tank_equip = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_TANK_EQUIP; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.kind; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });

		var animal_equip = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_ANIMAL_EQUIP; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.kind; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });
						
		var human_tool = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_HUMAN_TOOL; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.kind; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });
						
		var tank_tool = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_TANK_TOOL; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.kind; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });

		var material = items.Where(e => { return e.type == (int)this.type; })
			.Where(e => { return e.item_type == SHOP_ITEM_TYPE_MATERIAL; })
				.OrderBy(e => { return e.table_type; })
				.ThenBy(e => { return e.kind; })
				.ThenBy(e => { return e.no; })
						.Select(e => { return new CategoryItemElementDataForShopBuyItem(e, this); });

		// The concatenation order fixes the overall order: human equip, tank equip, animal equip,
		// human tool, tank tool, material.
		var connectors = human_equip.Concat(tank_equip).Concat(animal_equip).Concat(human_tool).Concat(tank_tool).Concat(material).ToArray();
		this.data.Initialize(connectors);
		this.CreateCache();
		yield break;
	}

	/// <summary>
	/// Adds inactive instances until the pools hold PageNumber elements and BarMax dividers, so
	/// repeated calls add nothing.
	/// </summary>
	private void CreateCache()
	{
		while (elementsInstanceList.Count < PageNumber)
		{
			var element = NGUITools.AddChild(container.gameObject, this.element.gameObject).GetComponent<CategoryItemElementOfShopBuy>();

			element.buyTopPanel = buyTopPanel;
			element.panelManger = panelManager;
            element.gameObject.SetActive(false);

			element.SetParam(this);
			elementsInstanceList.Add(element);
		}

		if (needPartition)
		{
			while (partitionInstanceList.Count < BarMax)
			{
				var partition = NGUITools.AddChild(container.gameObject, this.partition.gameObject).GetComponent<MLUIPartsEquipTypeBar>();
				partition.gameObject.SetActive(false);
				partitionInstanceList.Add(partition);
			}
		}
	}

	public override void RefleshList()
	{
		var elementEnumerator = this.elementsInstanceList.GetEnumerator();
		var partitionEnumerator = this.partitionInstanceList.GetEnumerator();

		// Page 2 starts at index 2*30 = 60.
		var startPosIndex = (this.pager != null) ? this.pager.now * PageNumber : 0;
		var allItems = this.data.GetItem(category, PageNumber, startPosIndex).ToArray();

		float currentY = 0;
		// Stacks components downward. Each goes at currentY, which then drops by cellHeight, so
		// with a cellHeight of 100 a divider lands at 0 and the first element at -100.
		Action<Component> positionAdjust = (c) =>
		{
			var pos = c.transform.localPosition;
			pos.y = currentY;
			c.transform.localPosition = pos;

            currentY -= this.container.cellHeight;
		};

		// 現状のシーンでは全て装備になるので種類ごとに分割して処理
		var dictionary = allItems.ToDictionarys(e => { return IItemPropertyExtensions.GetEqTypeNumber(e.itemProperty); });

		foreach (var pair in dictionary)
		{
			// If there are more groups than pooled dividers, the later groups appear without a
			// divider.
			if (partitionEnumerator.MoveNext() && needPartition)
			{
				var partition = partitionEnumerator.Current;
				var kind = (pair.Value.FirstOrDefault()).itemProperty.GetEqTypeString();
				if(!partition.gameObject.activeSelf){ partition.gameObject.SetActive(true); }
				// The divider shows the first item's type string and that type's count in the
				// current category.
				partition.SetParam(kind, this.data.GetCategoryNumber(category, pair.Key));
				positionAdjust(partition);
			}
			foreach (var item in pair.Value)
			{
				// The page holds at most PageNumber items, which matches the element pool.
				if (elementEnumerator.MoveNext())
				{
					var element = elementEnumerator.Current;
					if(!element.gameObject.activeSelf){ element.gameObject.SetActive(true); }
					item.SetElement(element);
					positionAdjust(element);
					// This flag is what Finalizer uses to pick which items to report.
					item.saw = true;
				}
			}
		}

		// Hides pooled objects left active by a longer previous page.
		while (partitionEnumerator.MoveNext()) {
			if(partitionEnumerator.Current.gameObject.activeSelf) {
				partitionEnumerator.Current.gameObject.SetActive(false);
			}
		}
		
		while (elementEnumerator.MoveNext()) {
			if(elementEnumerator.Current.gameObject.activeSelf){
				elementEnumerator.Current.gameObject.SetActive(false);
			}
		}

		// Ceiling page count: 61 items gives 60/30+1 = 3, and 0 items gives -1/30+1 = 1.
		if (this.pager != null) { this.pager.max = (this.data.container[category].Count - 1) / PageNumber + 1; }

		if (noElementMessage != null)
		{
			noElementMessage.enabled = !allItems.Any();
		}
	}

	public override void RefleshButton()
	{
		var item = data.GetSelected().FirstOrDefault();

		// An item must be selected; outside MT shops it must also satisfy canBuyOne.
		if (doButton != null) { doButton.isEnabled = (item != null) && (type != MLConstantEnum.SHOP_TYPE.MT ? item.mst_shop_item.canBuyOne : true); }
		// Try-on additionally needs a category value of 3 or less.
		if (tryOnButton != null) { tryOnButton.isEnabled = (item != null) && (category <= 3); }

		if (refleshDisplayAC != null) {
			string itemID = string.Empty;
			if(item!=null){ itemID = item.itemProperty.item_id; }
			this.refleshDisplayAC(itemID);
		}
	}

	public override void RefleshAll()
	{
		base.RefleshAll();
		// After the base refresh, a PanelManagerConnectorOfBuyTop in the parents is also told to
		// refresh its info.
		var panelManagerConnector = base.GetComponentInParent<PanelManagerConnectorOfBuyTop>();
		if (null != panelManagerConnector)
		{
			panelManagerConnector.RefleshInfo();
		}
	}

	public void RefleshCurrencyPoint(UILabel i_Label)
	{
		if (null == i_Label)
		{
			return;
		}

		string pointLabel = string.Empty;

		// G delegates to the gold label helper. MT and HELPER_POINT show the balance plus the
		// currency unit. Any other type sets the label to empty.
		switch (this.type)
		{
		case MLConstantEnum.SHOP_TYPE.G:
			AppUtility.SetGoldToLabel(i_Label);
			return;
		case MLConstantEnum.SHOP_TYPE.MT:
			pointLabel = Global.param.user.user_param.mt_all.ToString() + AppUtility.GetMoneyUnit((int)this.type);
			break;
		case MLConstantEnum.SHOP_TYPE.HELPER_POINT:
			pointLabel = Global.param.user.user_param.hpt.ToString() + AppUtility.GetMoneyUnit((int)this.type);
			break;
		}

		i_Label.text = pointLabel;
	}

	protected override void OnClickDo()
	{
		OpenBuyModal(data.GetSelected().FirstOrDefault());
	}

	public void OpenBuyModal(CategoryItemElementDataForShopBuyItem item)
	{

		switch (this.type)
		{
		case MLConstantEnum.SHOP_TYPE.G:
		case MLConstantEnum.SHOP_TYPE.HELPER_POINT:
			// G and helper-point shops open the quantity modal for the item.
			this.modalManager.Open(this.buyNumW).Args(item);
			break;
		case MLConstantEnum.SHOP_TYPE.MT:
			// User detail is captured before the purchase so the notice can compare the before and
			// after states.
			var temporary_detail = Global.param.user.user_detail;
			this.modalManager.Open(this.mtBuyChk).Args(item).Callback((b) => {
				this.RefleshButton();
				// Only a confirmed purchase of a tool whose effect passes CanOpen refreshes the
				// list and opens the effect notice.
				if( b && (item.mst_shop_item.item_property.table_type == (int)MLConstantEnum.TABLE_TYPE.TOOL)){
					var itemProperty = item.mst_shop_item.item_property as NR_parts_mst_tool;
					var toolEffectId = itemProperty.tool_effect_id;
					if (!MetalShopModalExtend.CanOpen(toolEffectId)){ return; }
					this.RefleshAll();
					this.OpenNoticeItemEffectModal(itemProperty, temporary_detail);
				}
			});
			break;
		}
	}

	private void OpenNoticeItemEffectModal(NR_parts_mst_tool itemProperty, NR_parts_user_detail preDetail)
	{
		// Returns without opening anything when either argument is null or the effect cannot open.
		if ((itemProperty == null) || (preDetail == null)) { return; }
		var newDetail = Global.param.user.user_detail;
		var toolEffectId = itemProperty.tool_effect_id;
		if (!MetalShopModalExtend.CanOpen(toolEffectId)){ return; }
		this.modalManager.Open(this.noticeExtend).Args(preDetail, newDetail, toolEffectId);
	}

	protected override void OnClickTryOn()
	{
		// Does nothing when no MetalShopScene instance exists. Otherwise it passes the selected
		// item and the buy item object to Fitting.
		if (MetalShopScene.instance != null)
		{
			var item = data.GetSelected().FirstOrDefault();

			var comparisonData = new FittingData(item, MetalShopScene.instance.panelManager.buyItem.gameObject);

			MetalShopScene.instance.panelManager.Fitting(comparisonData);
		}
	}
	
	public void OnClickFitting(GameObject obj, ML_PanelManager i_PanelManager)
	{
		var item = data.GetSelected().FirstOrDefault();
		var comparisonData = new FittingData(item, obj);

		// With no panel manager given, the comparison goes to ShopScene's compare panel. Otherwise
		// it goes to the given manager's panel at index BarMax.
		if (null == i_PanelManager)
		{
			var childpanel = ShopScene.instance.panelManager.GetComparePanel();
			childpanel.m_ExData = comparisonData;
			ShopScene.instance.panelManager.Fitting();
		}
		else
		{
			var childPanel = i_PanelManager.GetPanel(BarMax);
			childPanel.m_ExData = comparisonData;
			i_PanelManager.PanelChangeByIndex(BarMax, false);
		}
	}
}
