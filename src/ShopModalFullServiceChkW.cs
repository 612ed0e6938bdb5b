/*
 * Confirmation modal for a tank part: Args stores the count and callback, fills the part row and
 * prices it at 5G per unit. Yes blocks input and shows loading, runs the callback, waits for its
 * completion signal, then closes with true; No closes with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopModalFullServiceChkW : UIModalPassingData<bool>
{
	public UILabel price;
	
	public FullServiceListElement partsElement;
	
	System.Action<Action, int> sellProcess;
	
	int num;
	
	public ShopModalFullServiceChkW Args(NR_parts_user_tank_parts parts, int num, System.Action<Action, int> sellProcess)
	{
		this.sellProcess = sellProcess;
		this.num = num;
		
		this.partsElement.SetParam(parts, num);
		// For num 3 the label reads "15G".
		this.price.text = (num*5) + "G";
		
		return this;
	}
	
	public void OnClickYes()
	{
		StartCoroutine(this.OnClickYesCoroutine());
	}
	
	IEnumerator<YieldInstruction> OnClickYesCoroutine()
	{
		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		var gate = true;
		
		Action endProc = () =>
		{
			gate = false;
		};
		
		sellProcess(endProc, num);
		
		// Spins one frame at a time until sellProcess invokes endProc; the modal stays open until
		// then.
		while(gate)
		{
			yield return null;
		}
		
		returnValue = true;
		modal.Close();
		MLLoading.Hide(false);
		InteractionBlocker.End();
	}
	
	public void OnClickNo()
	{
		returnValue = false;
		modal.Close();
	}
}
