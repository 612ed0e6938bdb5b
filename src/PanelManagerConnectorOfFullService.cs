/*
 * Sells ammunition refills in the shop, either for every part of one tank or for a single part in
 * a chosen amount, charged at Price gold per round. Start captures the scroll view and scroll bar
 * sizes, then the panel start-up waits for user data, builds the tank drum and the part list, and
 * selects a first tank. Tapping a tank rebuilds the part list and total, and the two bottom
 * buttons switch between whole-tank mode and single-part mode, which animates the list's clip
 * region taller or back. Purchases run as coroutines that send a request, apply the returned user
 * data, and rebuild both lists and the gold label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

/// <summary>
/// Refills ammunition for tanks; whole-tank refill or one part in a chosen amount, priced
/// per round.
/// </summary>
public class PanelManagerConnectorOfFullService : PanelManagerConnectorForCoroutine
{
	/// <summary>
	/// Gold per missing round; the total shown and the amount sent with each request are missing
	/// rounds times this value.
	/// </summary>
	public const int Price = 5;
	public UILabel totalG;
	public ML_UIPanelControler totalGPanel;
	public UILabel haveG;

	[Header("System")]
	public UIModalManager modalManager;

	[Header("Container")]
	public UIDrumScroll drum;
	public UIGrid tanks;
	public UIGrid items;
	public UIScrollView itemsScrollView;
	public UIScrollBar itemsBar;

	[Header("FootButton")]
	public ML_UIPanelControler allButtonsPanel;
	public ML_UIPanelControler selectButtonsPanel;

	[Header("Prefab")]
	public TankStateElement tankElement;
	public FullServiceListElement itemElement;
	public ShopModalFullServiceW buyAll;
	public ShopModalFullServiceBulletsNumW buySingle;
	public ShopModalFullServiceChkW buySingleChk;

	[Header("View")]
	public GameObject mainView;
	public GameObject noItemView;

	/// <summary>
	/// True in single-part mode and false in whole-tank mode; it decides which button panel shows,
	/// whether parts can be picked, and which way the list animates.
	/// </summary>
	bool selectElementMode;
	/// <summary>
	/// Tank last reported by a tank toggle callback; the displayed total and the price passed to
	/// the whole-tank modal come from it.
	/// </summary>
	TankStateElement selectElement;

	List<TankStateElement> tankElementList;

	/// <summary>
	/// Sums the missing rounds of every part of the selected tank; parts at 3/10 and 8/8 give (7 +
	/// 0) * 5 = 35, and no selection gives 0.
	/// </summary>
	private int selectElementTotalG { get { return selectElement == null ? 0 : selectElement.parts.Sum(e => (e.bullet_num_max - e.bullet_num) * Price); } }
	private TankStateElement currentTankElement { get { var toggle = UIToggle.GetActiveToggle(tankElement.backgroundGroup); return toggle == null ? null : toggle.gameObject.GetComponentInParent<TankStateElement>(); } }
	private FullServiceListElement currentItemElement { get { var toggle = UIToggle.GetActiveToggle(itemElement.backgroundGroup); return toggle == null ? null : toggle.gameObject.GetComponentInParent<FullServiceListElement>(); } }

	/// <summary>
	/// Sizes recorded in Start; the mode animation always grows from these rather than from the
	/// current size.
	/// </summary>
	private int initForegroundWidgetHeight;
	private Vector4 initScrollViewRegion;

	void Start()
	{
		var fr = itemsBar.foregroundWidget;
		var ba = itemsBar.backgroundWidget;
		initForegroundWidgetHeight = fr.height;
		initScrollViewRegion = itemsScrollView.panel.baseClipRegion;
	}

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		var itr = Initialize();
		while(itr.MoveNext())
		{
			yield return itr.Current;
		}
	}

	private IEnumerator<YieldInstruction> Initialize()
	{
		// Waits one frame at a time until user data and the tank list have arrived, since the
		// lists are built from them.
		while(Global.param.user == null || Global.param.user.user_tank_list == null)
		{
			yield return null;
		}

		var itr = RefleshTankList();
		while(itr.MoveNext()){ yield return itr.Current; }

		RefleshModeView(false);

		// Turns on the first enabled tank's toggle so the part list has a target.
		var tankFirstElement = tankElementList.FirstOrDefault(e => e.isEnable);
		if(tankFirstElement != null)
		{
			tankFirstElement.toggle.value = true;
		}

		// Waits one frame before repositioning the grid and resetting the pager; then the grid's
		// first child is forced enabled and its selection callback is run by hand.
		yield return null;
		tanks.Reposition();
		tanks.GetComponent<UICenterOnChildPager>().Reset();

		var firstTankElement = tanks.GetChildList().FirstOrDefault();
		if(firstTankElement != null)
		{
			var elem = firstTankElement.GetComponent<TankStateElement>();
			elem.isEnable = true;
			OnClickTankElementSelected(elem);
		}

		RefleshGlobalParam();
	}

	public IEnumerator<YieldInstruction> RefleshTankList()
	{
		tankElementList = new List<TankStateElement>();

		// Existing children are reused in order; new ones are added only when the pool runs out,
		// and leftovers are hidden below.
		var tankElementsCache = new Queue<TankStateElement>(tanks.transform.Cast<Transform>().Select(e => e.GetComponent<TankStateElement>()).NotNull());

		// Trader shops list only the main team's tanks; otherwise every owned tank that still
		// needs rounds is listed.
		var tankAndParts = GetTankAndParts(ShopScene.isTraderShop);

		foreach(var e in tankAndParts)
		{
			TankStateElement elem =
				(tankElementsCache.Count <= 0 ?
				NGUITools.AddChild(tanks.gameObject, tankElement.gameObject).GetComponent<TankStateElement>() :
				tankElementsCache.Dequeue());

			elem.SetParam(e.user_tank, e.user_parts, false);
			elem.SetCollider(false);
			elem.AddCenterOnChild();
			elem.SetCallbackToggle(OnClickTankElementSelected);
			elem.gameObject.SetActive(true);
			tankElementList.Add(elem);
			yield return null;
		}

		while(tankElementsCache.Count > 0)
		{
			tankElementsCache.Dequeue().gameObject.SetActive(false);
		}

		mainView.SetActive(tankAndParts.Length != 0);
		noItemView.SetActive(tankAndParts.Length == 0);
		drum.RefleshChildren();
		tanks.GetComponent<UICenterOnChild>().Recenter();

		var itr = RefleshItemList();
		while(itr.MoveNext()){ yield return itr.Current; }
	}

	private IEnumerator<YieldInstruction> RefleshItemList()
	{
		UIToggle targetUIToggle = UIToggle.GetActiveToggle(tankElement.toggle.group);
		// Uses the tank whose toggle is on, or the first listed tank when none is on.
		TankStateElement target = targetUIToggle == null ? tankElementList.FirstOrDefault() : targetUIToggle.GetComponentInParent<TankStateElement>();

		var itemElementList = new List<FullServiceListElement>();
		var itemElementsCache = new Queue<FullServiceListElement>(items.transform.Cast<Transform>().Select(e => e.GetComponent<FullServiceListElement>()).NotNull());

		if(target != null && target.parts != null && target.parts.Any())
		{
			foreach(var info in target.parts)
			{
				FullServiceListElement elem =
					(itemElementsCache.Count <= 0 ?
					NGUITools.AddChild(items.gameObject, itemElement.gameObject).GetComponent<FullServiceListElement>() :
					itemElementsCache.Dequeue());

				elem.SetParam(info, info.bullet_num_max - info.bullet_num);
				elem.SetCallback(OnClickServiceElementSelected);
				// In whole-tank mode every part row is disabled.
				elem.isEnable = elem.isEnable && selectElementMode;
				elem.gameObject.SetActive(true);
				itemElementList.Add(elem);

				// In single-part mode a part that needs no service is disabled and dimmed; other
				// rows are left undimmed.
				if(selectElementMode && !elem.needService)
				{
					elem.isEnable = false;
					elem.black.enabled = true;
				}
				else
				{
					elem.black.enabled = false;
				}

				// The add mark appears only in whole-tank mode.
				elem.add.enabled = !selectElementMode;

				yield return null;
			}
		}

		while(itemElementsCache.Count > 0)
		{
			itemElementsCache.Dequeue().gameObject.SetActive(false);
		}

		items.Reposition();
		itemsScrollView.ResetPosition();

		RefleshButton();
		RefleshModeViewHelper();
	}

	private void RefleshModeView(bool selectElementMode)
	{
		this.selectElementMode = selectElementMode;
		// The flag is set before the helper runs, because the helper, RefleshButton and
		// RefleshItemList all read it.
		StartCoroutine(RefleshModeViewHelper().ToTimeCheckIEnumeratorYieldInstruction(0.01f));
	}

	private IEnumerator<YieldInstruction> RefleshModeViewHelper()
	{
		RefleshButton();

		var itr = RefleshItemList();
		while(itr.MoveNext()){ yield return itr.Current; }

		// Input is blocked while the clip region and scroll bar are resized frame by frame.
		InteractionBlocker.Start();

		var offset = itemsScrollView.panel.clipOffset;
		var localPosition = itemsScrollView.transform.localPosition;

		float itemHeight = items.cellHeight;

		const float TransitionTime = 0.25f;
		// The animation lasts 0.25 seconds in frames; at a target of 60 fps that is 15, giving
		// steps 0/15 through 15/15.
		int frame = (int)(TransitionTime * Application.targetFrameRate);
		var iterable = Enumerable.Range(0, frame + 1).Select(e => e / (float)frame);

		// Entering single-part mode grows from 0 to a full cell height; leaving it runs the same
		// steps in reverse to shrink back.
		iterable = selectElementMode ? iterable : iterable.Reverse();

		foreach(var v in iterable)
		{
			var cellHeight = items.cellHeight * v;
			var region = initScrollViewRegion;
			// Growing the height by h while moving the centre down by h/2 keeps the top edge where
			// it was, so the region extends downward only.
			region.y += cellHeight / -2;
			region.w += cellHeight;

			// Adds cellHeight * v, and cellHeight already includes v; with a 100-pixel cell at v =
			// 0.5 the region grows by 50 and the bar by 25.
			itemsBar.foregroundWidget.height = (int)(initForegroundWidgetHeight + cellHeight * v);
			itemsBar.backgroundWidget.height = (int)(initForegroundWidgetHeight + cellHeight * v);

			itemsScrollView.panel.baseClipRegion = region;
			// Restores the clip offset and position after each resize so the visible content does
			// not jump.
			itemsScrollView.panel.clipOffset = offset;
			itemsScrollView.transform.localPosition = localPosition;
			yield return null;
		}

		InteractionBlocker.End();
	}

	private void RefleshButton()
	{
		(selectElementMode ? (Action)totalGPanel.Hide : totalGPanel.Show)();
		(selectElementMode ? (Action)allButtonsPanel.Hide : allButtonsPanel.Show)();
		(!selectElementMode ? (Action)selectButtonsPanel.Hide : selectButtonsPanel.Show)();

		totalGPanel.m_TotalTime = allButtonsPanel.m_TotalTime = selectButtonsPanel.m_TotalTime = 0.25F;

		var activeToggle = UIToggle.GetActiveToggle(itemElement.background.group);

		// The single-part buttons are enabled only while a part row's toggle is on.
		selectButtonsPanel.GetComponentsInChildren<UIButton>().Do(e => e.isEnabled = activeToggle != null);
	}

	private void RefleshGlobalParam()
	{
		AppUtility.SetGoldToLabel(haveG);
	}

	private void RequestAddBullet(NR_parts_user_tank_parts parts, int num, Action endProc)
	{
		StartCoroutine(RequestAddBulletCoroutine(parts, num, endProc));
	}

	private IEnumerator<YieldInstruction> RequestAddBulletCoroutine(NR_parts_user_tank_parts parts, int num, Action endProc)
	{
		InteractionBlocker.Start();
		MLLoading.Show(false);

		NReq_shop_add_bullet req = new NReq_shop_add_bullet();
		// Sends the part's item id, the round count and its cost; 4 rounds cost 20 gold.
		req.start(parts.user_item_id, num, Price * num);

		while(!req.isDone())
		{
			yield return null;
		}

		var res = req.getResponseData();
		NR_parts_header header = res.header;

		// Not having enough gold shows an alert instead of the default error handling.
		var header_dic = new Dictionary<int,Action>(){
			{
				(int)ErrorCheck.NR_parts_header_code.SHORT_MONEY,
				()=>{
					modalManager.GetComponent<UIModalGeneralPurpose>().Alert("Goldが足りません。");
				}
			}};

		if(!ErrorCheck.ResponceErrorCheck(header, header_dic))
		{
			// The supply voice plays only in the regular ShopScene, not in a trader shop.
			if(!ShopScene.isTraderShop && Application.loadedLevelName.Equals("ShopScene"))
			{
				VoiceUtility.PlayShopSupplyVoice();
			}

			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankParts(res.user_tank_parts);
		}

		// endProc runs whether or not the request succeeded, before both lists are rebuilt from
		// the updated user data.
		endProc();

		{
			var itr = RefleshTankList();
			while(itr.MoveNext()){ yield return itr.Current; }
		}

		{
			var itr = RefleshModeViewHelper();
			while(itr.MoveNext()){ yield return itr.Current; }
		}

		RefleshGlobalParam();

		InteractionBlocker.End();
		MLLoading.Hide(false);
	}

	private void RequestAddBulletAll(Action endProc)
	{
		StartCoroutine(RequestAddBulletAllCoroutine(endProc));
	}

	private IEnumerator<YieldInstruction> RequestAddBulletAllCoroutine(Action endProc)
	{
		InteractionBlocker.Start();
		MLLoading.Show(false);

		// The tank is read from the toggle that is on when the coroutine starts; the amount sent
		// is that tank's missing rounds times Price.
		var tank = currentTankElement.tank;
		var parts = currentTankElement.parts;

		NReq_shop_add_bullet_all req = new NReq_shop_add_bullet_all();
		req.start(tank.user_tank_id, parts.Sum(e => (e.bullet_num_max - e.bullet_num) * Price));

		while(!req.isDone())
		{
			yield return null;
		}

		var res = req.getResponseData();
		NR_parts_header header = res.header;

		var header_dic = new Dictionary<int,Action>(){
			{
				(int)ErrorCheck.NR_parts_header_code.SHORT_MONEY,
				()=>{
					modalManager.GetComponent<UIModalGeneralPurpose>().Alert("Goldが足りません。");
				}
			}};

		if(!ErrorCheck.ResponceErrorCheck(header, header_dic))
		{
			if(!ShopScene.isTraderShop && Application.loadedLevelName.Equals("ShopScene"))
			{
				VoiceUtility.PlayShopFullVoice();
			}

			Global.param.user.SetUserParam(res.user_param);
			Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
		}

		endProc();

		{
			var itr = RefleshTankList();
			while(itr.MoveNext()){ yield return itr.Current; }
		}

		{
			var itr = RefleshModeViewHelper();
			while(itr.MoveNext()){ yield return itr.Current; }
		}

		RefleshGlobalParam();

		InteractionBlocker.End();
		MLLoading.Hide(false);
	}

	//OnEventSystem

	public void OnClickTankElementSelected(TankStateElement element)
	{
		// Stores the tank for the total, rebuilds the part list by calling MoveNextAll on the
		// iterator instead of starting a coroutine, then updates the total label.
		selectElement = element;
		var iterator = RefleshItemList();
		iterator.MoveNextAll();

		totalG.text = selectElementTotalG.ToString() + "G";
	}

	public void OnClickServiceElementSelected(FullServiceListElement element)
	{
		// RefleshButton runs on the next update instead of immediately; it reads which part row's
		// toggle is on.
		MLDelayFunc.RunNextUpdate(RefleshButton);
	}

	//BottomButton

	public void OnClickAllSelect()
	{
		RefleshModeView(false);
	}

	public void OnClickSingleSelect()
	{
		RefleshModeView(true);
	}

	public void OnClickBuyAll()
	{
		// Nothing opens unless a tank toggle is on.
		if(currentTankElement == null)
		{
			return;
		}

		Func<NR_parts_user_tank_parts, int, string> etos = (e, num) => { return e != null ? string.Format("{0} {1}/{2}", e.name, num, e.bullet_num_max) : string.Empty; };

		// The modal gets the total from selectElementTotalG and calls back with an endProc that
		// the request runs after the server replies.
		modalManager.Open<ShopModalFullServiceW>(buyAll).
			Args(selectElementTotalG, (endProc) =>
			{
				RequestAddBulletAll(endProc);
			});
	}

	public void OnClickBuySelected()
	{
		var parts = currentItemElement.parts;
		// The default purchase is every missing round of the chosen part.
		var num = parts.bullet_num_max - parts.bullet_num;

		modalManager.Open<ShopModalFullServiceChkW>(buySingleChk).
			Args(parts, num, (endProc, buyNum) =>
			{
				RequestAddBullet(parts, buyNum, endProc);
			});
	}

	public void OnClickBuySelectedNumber()
	{
		var parts = currentItemElement.parts;
		var num = parts.bullet_num_max - parts.bullet_num;

		// With more than one missing round a count picker opens first, and only a positive count
		// leads to the confirmation; exactly one goes straight to confirmation; zero or fewer does
		// nothing.
		if(num > 1)
		{
			modalManager.Open<ShopModalFullServiceBulletsNumW>(buySingle).
			Args(parts).
			Callback((buyNum) =>
			{
				if(buyNum > 0)
				{
					modalManager.Open<ShopModalFullServiceChkW>(buySingleChk).
						Args(parts, buyNum, (endProc, num2) =>
						{
							RequestAddBullet(parts, num2, endProc);
						});
				}
			});
		}
		else if(num == 1)
		{
			OnClickBuySelected();
		}
	}

	public static TankAndParts[] GetTankAndParts(bool mainTeamOnly = false)
	{
		Func<NR_parts_user_tank, TankAndParts> userTankToTankAndParts =
			e =>
			{
				// Ids of the six weapon slots; an id of 0 is skipped, and parts with no bullet
				// capacity are dropped.
				var userPartsId = new[]
					{
						e.user_chassis_weapon_id_1,
						e.user_chassis_weapon_id_2,
						e.user_chassis_weapon_id_3,
						e.user_turret_weapon_id_1,
						e.user_turret_weapon_id_2,
						e.user_turret_weapon_id_3,
					};

				var f = new TankAndParts()
				{
					user_tank = e,
					user_parts =
					userPartsId.Where(f1 => f1 != 0).
					Select(f1 => Global.param.user.GetUserTankPartsData(f1)).
					Where(f1 => f1.bullet_num_max > 0).
					ToArray()
				};

				return f;
			};

		var mainTeam = AppUtility.GetMainTeam();
		List<NR_parts_user_tank> mainTeamTankList = new List<NR_parts_user_tank>();

		// A tank is added once for each team slot it matches; the Distinct below keeps one copy of
		// each.
		Global.param.user.user_tank_list.Do(tankData =>
			{
				if(mainTeam.leader_user_tank_id == tankData.Value.user_tank_id)
				{
					mainTeamTankList.Add(tankData.Value);
				}

				if(mainTeam.member1_user_tank_id == tankData.Value.user_tank_id)
				{
					mainTeamTankList.Add(tankData.Value);
				}

				if(mainTeam.member2_user_tank_id == tankData.Value.user_tank_id)
				{
					mainTeamTankList.Add(tankData.Value);
				}

				if(mainTeam.helper_user_tank_id == tankData.Value.user_tank_id)
				{
					mainTeamTankList.Add(tankData.Value);
				}
			});

		// Keeps only tanks with at least one listed part and at least one part below its maximum;
		// parts at 10/10 and 3/8 keep the tank, while 10/10 and 8/8 drop it.
		var tanks = (mainTeamOnly ? mainTeamTankList : Global.param.user.user_tank_list.Select(e => e.Value)).Distinct().ToArray().Select(e => userTankToTankAndParts(e)).
			Where(e => e.user_parts.Any()).
			Where(e => !e.user_parts.All(f => f.bullet_num >= f.bullet_num_max)).
			ToArray();

		return tanks;
	}

	/// <summary>
	/// Pairs a user tank with its weapon parts that can hold rounds.
	/// </summary>
	public struct TankAndParts
	{
		public NR_parts_user_tank user_tank;
		public NR_parts_user_tank_parts[] user_parts;
	}
}
