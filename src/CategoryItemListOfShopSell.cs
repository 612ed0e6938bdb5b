/*
 * Builds and shows the shop's sell list. It gathers the user's unequipped, sellable items, sorts
 * them per category, and lays out one page of pooled row objects under per-type header bars.
 * Pressing the action button with items selected opens a confirmation, quantity or bulk modal. Its
 * yes callback starts a coroutine that sends the sell request, updates the global user data from
 * the response, rebuilds the list and restores the scroll position. CreateCache relies on Awake
 * having created the pool lists, and RefleshList relies on the data having been initialized first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class CategoryItemListOfShopSell : CategoryItemList<CategoryItemElementDataForShopCellItem> {
	/// <summary>
	/// Rows per page, and also the size of the row pool, so one page never needs more row objects
	/// than exist.
	/// </summary>
	public const int PageNumber = 30;
	/// <summary>
	/// Size of the header bar pool; a page with more type groups than this shows the extra groups
	/// without headers.
	/// </summary>
	public const int BarMax = 10;

	[Header("Prefab")]
	public CategoryItemElementOfShopSell element;
	public MLUIPartsEquipTypeBar partition;

	public ShopModalSellNumW sellNumW;
	public ShopModalSellChkLotW sellChkLotW;

	[Header("Property")]
	public MLConstantEnum.SHOP_TYPE type;

	List<CategoryItemElementOfShopSell> elementsInstanceList;
	List<MLUIPartsEquipTypeBar> partitionInstanceList;

	/// <summary>
	/// Header bars are only pooled and placed when a bar prefab is assigned.
	/// </summary>
	private bool needPartition { get { return this.partition != null; } }

	void Awake()
	{
		elementsInstanceList = new List<CategoryItemElementOfShopSell>();
		partitionInstanceList = new List<MLUIPartsEquipTypeBar>();
	}

	public override IEnumerator<YieldInstruction> InitializeItemDataFromResponce() {
		modalManagerForItemDetail.m_kind = ModalItemDetailBase.KIND.SELL;
		
		//取得データ *****************************************************************
		MLUserData shared = Global.param.user;
		
		//所持アイテム取得
		List<IItemPropertyUser> history = new List<IItemPropertyUser>();
		history.AddRange(shared.GetNotEquipUserCharacterWeaponList().Values.ToArray());
		history.AddRange(shared.GetNotEquipUserCharacterArmorList().Values.ToArray());
		history.AddRange(shared.GetNotEquipUserTankBaseList().Values.ToArray());
		history.AddRange(shared.GetNotEquipUserTankPartsList().Values.ToArray());
		history.AddRange(shared.GetNotEquipUserTankOtherList().Values.ToArray());
		history.AddRange(shared.user_tool_list.Values.ToArray());
		history.AddRange(shared.user_tank_shell_list.Values.ToArray());
		
		// An item is listed only when all four hold: is_disposable isn't 1, mt_price is 0,
		// sale_price is positive and is_protect is 0.
		var exceptItem =history.Where(e => e.is_disposable != 1).Where(e => e.mt_price == 0).Where(e => e.sale_price > 0).Where(e => e.is_protect == 0);

		var itemPropertyUser = exceptItem.SplitToWrap().Select(e => new CategoryItemElementDataForShopCellItem(e, this)).ToArray();
		
		this.data.Initialize(itemPropertyUser);
		
		// Each category's list is re-sorted in place, first by sale category and then by item_id.
		// The sorted array is built before Clear empties the list it reads from.
		foreach (var items in data.container.Values) {
			var orderedItems = items.OrderBy(f=>f.itemProperty.GetItemCategoryForUserSale())
				.ThenBy(f=>f.itemProperty.item_id).ToArray();
			items.Clear();
			items.AddRange(orderedItems);
		}
		
		// キャッシュを作る
		this.CreateCache();
		yield break;
	}


	/// <summary>
	/// Tops the pools up to their fixed sizes, so calls after each sale add nothing once they are
	/// full. New objects start inactive and are shown by RefleshList.
	/// </summary>
	void CreateCache() {
		while(elementsInstanceList.Count < PageNumber) {
			var cache = NGUITools.AddChild(container.gameObject, element.gameObject).GetComponent<CategoryItemElementOfShopSell>();
			cache.gameObject.SetActive(false);
			cache.SetParam(this);
			elementsInstanceList.Add(cache);
		}

		while(needPartition && partitionInstanceList.Count < BarMax) {
			var cache = NGUITools.AddChild(container.gameObject, partition.gameObject).GetComponent<MLUIPartsEquipTypeBar>();
			cache.gameObject.SetActive(false);
			partitionInstanceList.Add(cache);
		}
	}
	
	public override void RefleshList() {
		
		//ページ数の変更
		if(this.pager != null) {
			// The page count rounds up and is at least one, using integer division: 0 items gives
			// (-1)/30+1 = 1, 30 gives 1, 31 gives 2.
			this.pager.max = (data.container[category].Count - 1) / PageNumber + 1;
		}
		
		var elementEnumerator = elementsInstanceList.GetEnumerator();
		var partitionEnumerator = partitionInstanceList.GetEnumerator();
		
		// Without a pager the first 30 items are shown; otherwise the page index times 30 items
		// are skipped.
		var offset = this.pager == null ? 0 : this.pager.now * PageNumber;
		var items = data.GetItem(category, PageNumber, offset).ToArray();
		
		
		var currentY = 0f;
		
		// Stacks each placed header or row downward from y 0, one cellHeight per object, so a
		// header takes a full row height.
		Action<Component> setRect = (c) => {
			var p = c.transform.localPosition;
			p.y = currentY;
			c.transform.localPosition = p;
			currentY -= container.cellHeight;
		};

		// The page's items are grouped by equipment type number. Each group gets a header bar
		// while pooled bars last, followed by its rows.
		var typeDictionary = items.ToDictionarys(e => e.itemProperty.GetEqTypeNumber());
		foreach(var group in typeDictionary) {
			// MoveNext runs first; with no bar prefab the pool is empty, so it is false anyway.
			if(partitionEnumerator.MoveNext() && needPartition) {
				var cache = partitionEnumerator.Current;
				var typeStr = group.Value.FirstOrDefault().itemProperty.GetEqTypeString();

				if(!cache.gameObject.activeSelf)
					cache.gameObject.SetActive(true);
				// The header shows the group's type name and a count taken from the data for this
				// category and type.
				cache.SetParam(typeStr, this.data.GetCategoryNumber(this.category, group.Key));
				setRect(cache);
			}

			foreach(var item in group.Value) {
				if(elementEnumerator.MoveNext()) {
					var cache = elementEnumerator.Current;
					if(!cache.gameObject.activeSelf) {
						cache.gameObject.SetActive(true);
					}
					// A pooled row may still hold a previous item, so it is cleared before the new
					// item binds to it.
					cache.SetEmptyElementData();
					item.SetElement(cache);
					setRect(cache);
				}
			}
		} 

		// Pooled objects not used on this page are hidden; unused rows are also cleared even when
		// already hidden.
		while(partitionEnumerator.MoveNext()) {
			if(partitionEnumerator.Current.gameObject.activeSelf)
				partitionEnumerator.Current.gameObject.SetActive(false);
		}

		while(elementEnumerator.MoveNext()) {
			if(elementEnumerator.Current.gameObject.activeSelf)
				elementEnumerator.Current.gameObject.SetActive(false);
			elementEnumerator.Current.SetEmptyElementData();
		}

		if(this.noElementMessage != null) {
			// The message shows only when the current page has no items.
			noElementMessage.enabled = !items.Any();
		}
	}
	
	public override void RefleshButton() {
		
		//ボタンの有効無効化
		var selected = data.GetSelected();
		if(this.doButton != null) {
			// The action button is enabled only while at least one item is selected.
			this.doButton.isEnabled = selected.Count() != 0;
		}
	}
	
	public override void RefleshAll() {
		base.RefleshAll();
		// Also refreshes the info of a connector on an ancestor, when one exists.
		var tc = GetComponentInParent<PanelManagerConnectorOfSellTop>();
		if(null != tc) {
			tc.RefleshInfo();
		}
	}


	protected override void OnClickDo() {
		var item = data.GetSelected();
		// Returns when nothing is selected, so OpenSellModal always gets at least one item from
		// here.
		if(!item.Any())
			return;

		OpenSellModal(item.Select(e => e.itemUserPropertyWrap).ToArray());
	}

	public void OpenSellModal(ItemPropertyUserWrapForSell<IItemPropertyUser>[] array, bool needSingleSelectModal = false)
	{
		// The quantity callback sells only the first wrap with the chosen num; the lot callback
		// sells the whole array as it stands.
		Action<Action, int> yesCallback = (sellEndCallback, num) => {
			StartCoroutine(Sell(sellEndCallback, array.FirstOrDefault(), num));
		};

		Action<Action> yesLotCallback = (sellEndCallback) => {
			StartCoroutine(Sell(sellEndCallback, array));
		};

		// In single-select mode only the first item is used. A single-stock category or a stock of
		// 1 skips the quantity picker and confirms one unit; otherwise the quantity modal supplies
		// num.
		if(data.singleSelect || needSingleSelectModal) {

			var item = array.FirstOrDefault();

			if(item.item_property.IsSingleStockCategory() || item.num == 1) {
				this.modalManager.Open<ShopModalSellChkW>(sellNumW.sellChk).Args(item.item_property_user, 1, AppUtility.CalcItemSalePriceJustOne(item.item_property.sale_price, 1, false) + AppUtility.GetMoneyUnit(type), yesCallback);
			} else {
				this.modalManager.Open<ShopModalSellNumW>(sellNumW).Args(item, type, yesCallback);
			}

		} else {
			// In multi-select mode a single item is confirmed with its whole num, and several
			// items go to the bulk confirmation.
			if(array.Length <= 1) {
				var item = array.FirstOrDefault();
				this.modalManager.Open<ShopModalSellChkW>(sellNumW.sellChk).Args(item.item_property_user, item.num, AppUtility.CalcItemSalePriceJustOne(item.item_property.sale_price, item.num, false) + AppUtility.GetMoneyUnit(type), yesCallback);
			} else {
				this.modalManager.Open<ShopModalSellChkLotW>(sellChkLotW).Args(array, type, yesLotCallback);
			}
		}
	}

	public void OnClickToggleSingleSelectMode() {
		if(completeInitializeOnce) {
			// Single-select is on when the toggle is off. Selections are cleared on each switch,
			// and the click is ignored until the first initialization has completed.
			data.singleSelect = !UIToggle.current.value;
			data.AllNonSelected();
			RefleshAll();
		}
	}

	IEnumerator Sell(Action sellEndCallback, ItemPropertyUserWrapForSell<IItemPropertyUser>[] sellDataList) {
		// Saved before the list is rebuilt, so the view returns to about the same place after the
		// sale.
		var temporaryScrollBarValue = scroll.verticalScrollBar.value;

		//リクエスト処理
		var request = Request(sellDataList);
		while(request.MoveNext()) yield return request.Current;

		// Runs after the request finishes and before the list data is rebuilt from the updated
		// user data.
		sellEndCallback();

		//アイテム用のリストデータを初期化
		var itor = InitializeItemDataFromResponce();
		while(itor.MoveNext()) yield return itor.Current;

		//リフレッシュ
		RefleshAll();

		//スクロールバーの位置を調整
		RefleshScrollPosition(temporaryScrollBarValue);
	}

	IEnumerator Sell(Action sellEndCallback, ItemPropertyUserWrapForSell<IItemPropertyUser> sellData, int num) {
		var temporaryScrollBarValue = scroll.verticalScrollBar.value;

		// Writes the chosen quantity into the wrap itself before it is sent.
		sellData.num = num;
		var sellDataList = new ItemPropertyUserWrapForSell<IItemPropertyUser>[] {sellData};

		//リクエスト処理
		var request = Request(sellDataList);
		while(request.MoveNext()) yield return request.Current;

		sellEndCallback();

		//アイテム用のリストデータを初期化
		var itor = InitializeItemDataFromResponce();
		while(itor.MoveNext()) yield return itor.Current;

		//リフレッシュ
		RefleshAll();

		//スクロールバーの位置を調整
		RefleshScrollPosition(temporaryScrollBarValue);
	}

	void RefleshScrollPosition(float ratio) {
		// Bounds are recomputed for the rebuilt rows. If the content still scrolls, the saved
		// ratio is applied and the second call also updates the scroll bars; otherwise the
		// position is reset.
		scroll.InvalidateBounds();
		if(scroll.shouldMoveVertically) {
			scroll.SetDragAmount(0, ratio, false);
			scroll.SetDragAmount(0, ratio, true);
		} else {
			scroll.ResetPosition();
		}
	}

	IEnumerator Request(ItemPropertyUserWrapForSell<IItemPropertyUser>[] sellDataList) {
		Func<ItemPropertyUserWrapForSell<IItemPropertyUser>[], int, string> toString = (array, t) => {
			// Table types 1, 2, 3, 4 and 6 are sent as comma-separated user_item_id lists, which
			// carry no quantity.
			return string.Join(",", array.Where(e => e.item_property.table_type == t).Select(e => e.item_property_user.user_item_id).Select(e => e.ToString()).ToArray());
		};
		Func<ItemPropertyUserWrapForSell<IItemPropertyUser>[], int, string> toJson = (array, t) => {

			// Types 5 and 7 are sent as JSON objects that map user_item_id to quantity, built from
			// the merged wraps of that type.
			var targets = array.Where(e => e.item_property.table_type == t).ToArray();
			var diff = targets.MergeOfNumber().ToArray();
			return PropertyToJson(diff);
		};

		var req = new NReq_shop_sell_item();
		// The total sent is the sum, over every wrap, of the sale price computed for that wrap's
		// num.
		req.start(
			toString(sellDataList, 1),
			toString(sellDataList, 2),
			toString(sellDataList, 3),
			toString(sellDataList, 4),
			toString(sellDataList, 6),
			toJson(sellDataList, 5),
			toJson(sellDataList, 7),
			sellDataList.Sum(e => AppUtility.CalcItemSalePriceJustOne(e.item_property.sale_price, e.num, false)),
			null
		);
		while(!req.isDone()) yield return null;

		// The response header is error-checked before any user data is replaced from it.
		var res = req.getResponseData();

		// エラーチェック
		ErrorCheck.ResponceErrorCheck(res.header);

		//ユーザー情報を更新
		Global.param.user.SetUserParam(res.user_param);
		Global.param.user.SetUserCharacterArmorList(res.user_character_armor, false);
		Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
		Global.param.user.SetUserTankBaseList(res.user_tank_base, false);
		Global.param.user.SetUserTankOtherList(res.user_tank_other, false);
		Global.param.user.SetUserTankPartsList(res.user_tank_parts, false);
		Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
		Global.param.user.SetUserToolList(res.user_tool);

		// The sell voice plays only outside the trader shop and while the loaded scene is named
		// ShopScene.
		if(!ShopScene.isTraderShop && UnityEngine.Application.loadedLevelName.Equals("ShopScene")){
			VoiceUtility.PlayShopSellVoice();
		}
	}

	string PropertyToJson(IEnumerable<ItemPropertyUserWrapForSell<IItemPropertyUser>> list) {

		var json = new JSONObject(JSONObject.Type.OBJECT);
		foreach(var e in list) {
			json.AddField(e.item_property_user.user_item_id.ToString(), e.num);
		}
		return json.ToString();
	}
}
