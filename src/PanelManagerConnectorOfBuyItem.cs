/*
 * Drives the item shop panel. Start assigns RefleshDisplay as the item list's refresh action, then
 * yields through the list's Initialize enumerator until it finishes. End does the same with
 * Finalizer. RefleshDisplay shows warehouse usage as now/max and the ticket count.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelManagerConnectorOfBuyItem : PanelManagerConnectorForCoroutine
{
	public CategoryItemListOfShopBuy itemList;

	[Header("Text")]
	public UILabel whNum;
	public UILabel goldNum;

	[Header("Prefab")]
	public MetalShopModalBuyItemChk buyCheckModal;
	public MetalShopModalBuyMTTop buyTicketModal;

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		// The action is assigned before Initialize runs.
		this.itemList.refleshDisplayAC = this.RefleshDisplay;
		var itr = this.itemList.Initialize();
		while(itr.MoveNext())
			yield return itr.Current;
	}

	protected override IEnumerator<YieldInstruction> UIPanelControlerEnd()
	{
		var itr = this.itemList.Finalizer();
		while(itr.MoveNext())
			yield return itr.Current;
	}

	void RefleshDisplay(string itemId)
	{
		int now = Global.param.user.GetWarehouseContentsNum();
		int max = Global.param.user.user_detail.store_max;
		this.whNum.text = now.ToString() + "/" + max.ToString();

		// The text and color set here are then overwritten by the branch below.
		AppUtility.SetGoldToLabel(this.goldNum);

		// When countstop_mt_all is set, int_mt_all shows in yellow. Otherwise mt_all shows in a
		// pale color.
		if(Global.param.user.user_param.countstop_mt_all)
		{
			goldNum.color = new Color32(255, 216, 0, 255);
			goldNum.text = Global.param.user.user_param.int_mt_all.ToString();
		}
		else
		{
			goldNum.color = new Color32(255, 252, 228, 255);
			goldNum.text = Global.param.user.user_param.mt_all.ToString();
		}
	}

	public void OnClickAddTickets()
	{
		var manager = MetalShopScene.instance.modalManager;
		// Opens the ticket purchase modal with no close callback.
		manager.Open(this.buyTicketModal).Args(manager);
	}
}
