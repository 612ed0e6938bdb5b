/*
 * Modal that shows a total in G. Yes sets true, hands the callback a completion action and closes
 * only once that action runs; No closes with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopModalFullServiceW : UIModalPassingData<bool> 
{
	public UILabel totalG;
	
	Action<Action> callback;
	
	public ShopModalFullServiceW Args(int totalG, Action<Action> callback)
	{
		this.totalG.text = totalG + "G";
		this.callback = callback;
			
		return this;
	}
	
	public void OnClickYes()
	{
		StartCoroutine(this.OnClickYesCoroutine());
	}
	
	IEnumerator<YieldInstruction> OnClickYesCoroutine()
	{
		// Set before the callback runs, unlike the other shop modals, which set it after.
		returnValue = true;
		
		var gate = true;
		
		callback(() => { gate = false; });
		
		while(gate)
		{
			yield return null;
		}
		
		modal.Close();
	}
	
	public void OnClickNo()
	{
		returnValue = false;
		modal.Close();
	}
}
