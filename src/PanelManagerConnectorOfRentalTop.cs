/*
 * Shows the rental tank list and starts rentals through a confirmation modal. At panel start it
 * waits for user data, requests the rental tank master list and the user's rented tanks, builds
 * one row per master tank, clears any selection, and updates the rental button. The rental button
 * is usable only while a row is selected. After a confirmed rental the whole start sequence runs
 * again, so the request and the list are rebuilt.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UniLinq;

public class PanelManagerConnectorOfRentalTop : PanelManagerConnectorForCoroutine
{

	//Prefab設定
	[Header("Prefab")]
	[SerializeField]
	private RentalListElement element;

	[SerializeField]
	private ShopModalRentalChkW modal;

	//親オブジェクト設定
	[SerializeField]
	private UIGrid container;

	[SerializeField]
	private UILabel rentalTankRatio;

	[SerializeField]
	private UIButton rentalButton;

	[SerializeField]
	private UIModalManager modalManager;

	[SerializeField]
	private UIModalItemDetailPack itemDetailPack;

	public UIModalItemDetailPack itemDetail { get { return itemDetailPack; } }

	private List<NR_parts_user_tank> usertank;

	private List<NR_parts_mst_rental_tank> mstTank;

	protected override IEnumerator<YieldInstruction> UIPanelControlerStart()
	{
		while(Global.param.user.user_param == null)
		{
			yield return null;
		}
		//通信開始
		var req = new NReq_shop_get_rental_tank();
		req.start(null);
		while(!req.isDone()){
			yield return new WaitForEndOfFrame();
		}
		var res = req.getResponseData();

		// The master list is stored only on a successful response; an error response ends the
		// start-up here.
		if("ng" != res.header.status && !ErrorCheck.ResponceErrorCheck(res.header, true))
		{
			Global.param.master.SetMstRentalTankList(res.rental_tank);
		}
		else
		{
			yield break;
		}

		// Both lists are kept for RefleshScrollView, which pairs each master tank with the user
		// tank that has the same rental_tank_id.
		mstTank = res.rental_tank.ToList();

		usertank = res.user_tank.ToList();

		var itr = RefleshScrollView();

		while(itr.MoveNext()){ yield return itr.Current; }

		//変数を初期化

		var active = UIToggle.GetActiveToggle(element.background.group);

		// The selection is cleared after a rebuild so the rental button starts disabled.
		if(active != null)
		{
			active.value = false;
		}

		RefleshButton();
	}

	public IEnumerator<YieldInstruction> RefleshScrollView()
	{
		//初期化
		var elementQueue = new Queue<RentalListElement>(container.transform.Cast<Transform>().Select(e => e.GetComponent<RentalListElement>()).NotNull());

		foreach(NR_parts_mst_rental_tank mstRentalTank in mstTank)
		{
			//データ表示
			RentalListElement elem =
				(elementQueue.Count <= 0 ?
				NGUITools.AddChild(container.gameObject,element.gameObject).GetComponent<RentalListElement>() :
				elementQueue.Dequeue());

			elem.SetParam(mstRentalTank, usertank.FirstOrDefault(e => e.rental_tank_id == mstRentalTank.rental_tank_id));
			// A row is enabled only when the user has that tank, its rental status date is set,
			// and its status is RENTAL.
			elem.isEnable =
				(elem.userTank != null &&
				elem.userTank.rental_status_date != DateTime.MinValue &&
				elem.userTank.rental_status == (int)ShopContents.RentalStatus.RENTAL);

			yield return null;
		}

		while(elementQueue.Count > 0)
		{
			elementQueue.Dequeue().gameObject.SetActive(false);
		}

		container.Reposition();
	}

	[HideInInspector]
	public void RefleshButton()
	{
		var activeToggle = UIToggle.GetActiveToggle(element.background.group);
		rentalButton.isEnabled = activeToggle != null;
	}

	public void OnClickDoRental()
	{
		var toggle = UIToggle.GetActiveToggle(element.background.group);

		if(toggle != null)
		{
			// The row is found by walking up from the selected toggle.
			var elem = HierarchyUtility.FindInParents<RentalListElement>(toggle.transform);

			//モーダル表示
			modalManager.Open<ShopModalRentalChkW>(modal)
				.Args(elem)
				.Callback(b => CloseCheckModall(b, elem));
		}
	}

	public void CloseCheckModall(bool flag, RentalListElement listElement)
	{
		// Only a positive result from the modal reloads the list; a cancel leaves it unchanged.
		if(flag == true)
		{
			StartCoroutine(_resetDisplay().ToTimeCheckIEnumeratorYieldInstruction(0.01F));
		}
	}

	private IEnumerator<YieldInstruction> _resetDisplay()
	{
		// Reruns the full start-up sequence, including the network request.
		var itr = UIPanelControlerStart();
		while(itr.MoveNext()){ yield return itr.Current; }
	}
}
