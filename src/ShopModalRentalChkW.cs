/*
 * Confirms renting a tank. Args previews the selected element's master tank with a confirmation
 * text. Yes sends the rental request under an input blocker and loading indicator and polls until
 * it is done. On success it stores the returned tank and its base, parts, other and shell lists,
 * updates the selected element and alerts. Either alert closes this modal as it starts closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class ShopModalRentalChkW : UIModalPassingData<bool> 
{
	public RentalListElement element;
	
	public RentalListElement selectedElement;
	
	public UILabel label;
	
	public ShopModalRentalChkW Args(RentalListElement elem)
	{
		this.selectedElement = elem;
		
		this.element.SetParam(this.selectedElement.mstTank, null);
		
		this.label.text = TextGet.GetText(StringTableKeys.KEY.rentaltank_modal_rend_confirm_info);
		
		return this;
	}
	
	public void OnClickYes()
	{
		StartCoroutine(this.DoRental());
	}
	
	IEnumerator<YieldInstruction> DoRental()
	{
		// Shared by the limit and success paths so both close this modal when their alert begins
		// closing.
		var openAlert = new Action<string>((message) =>
		{
			modal.manager.GetComponent<UIModalGeneralPurpose>().Alert(
				message, null, UIModalCallbackTiming.Default, UIModalGeneralPurposeFlags.Default
			).onCloseStarted.Add(new NGUIEventDelegate.Callback(() => {
				modal.Close();
			}));
		});
		
		NReq_shop_rental_tank req = new NReq_shop_rental_tank();
		req.start(this.selectedElement.mstTank.rental_tank_id, null);
		InteractionBlocker.Start();
		MLLoading.Show(false);
		while(!req.isDone()) { yield return null; }
		InteractionBlocker.End();
		MLLoading.Hide(false);
		
		var res = req.getResponseData();
		// Checked before ResponceErrorCheck, so the rental limit gets its own message and exits
		// before any user data is changed.
		if(res.header.error_code == MLErrorCode.ERROR_CODE_IN_RENTAL_LIMIT)
		{
			openAlert("レンタル制限中です。");
			yield break;
		}
		ErrorCheck.ResponceErrorCheck(res.header, true);
		
		yield return null;
		
		Global.param.user.SetUserTankList(new NR_parts_user_tank[]{res.user_tank}, false);
		Global.param.user.SetUserTankBaseList(res.user_tank_base, true);
		Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
		Global.param.user.SetUserTankOtherList(res.user_tank_other, true);
		Global.param.user.SetUserTankShellList(res.user_tank_shell, true);
		
		// The list row now shows the rented user tank alongside its master data.
		this.selectedElement.SetParam(this.selectedElement.mstTank, res.user_tank);
		this.selectedElement.background.value = false;
		
		returnValue = true;
		
		// The voice plays only outside trader shops and only while the loaded scene is ShopScene.
		if(!ShopScene.isTraderShop && Application.loadedLevelName.Equals("ShopScene"))
		{
			VoiceUtility.PlayRentalTankVoice();
		}
		
		openAlert("レンタルしました。");
	}
	
	public void OnClickNo()
	{
		returnValue = false;
		modal.Close();
	}
}
