/*
 * Confirmation modal for selling one item stack. Args shows the item row with a 個 count unless its
 * category is single-stock, the given price text, and a warning for rarity 3 or above. Yes runs
 * the sell callback with the stored count under an input blocker and loading indicator, then
 * closes with true once the callback signals completion; No closes with false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopModalSellChkW : UIModalPassingData<bool> 
{
	public UILabel itemValue;
	public CategoryItemElementParts parts;
	public GameObject message;
	
	System.Action<Action, int> sellProcess;
	
	int num;

	public ShopModalSellChkW Args(IItemPropertyUser itemPropertyUser, int num, string price, System.Action<Action, int> sellProcess)
	{
		this.sellProcess = sellProcess;
		this.num = num;
		
		this.parts.SetParam(itemPropertyUser, (itemPropertyUser.property_master.IsSingleStockCategory() ? 
			string.Empty : 
			num + "個"));
		
		// The price arrives already formatted, as ShopModalSellNumW passes its total label text.
		this.itemValue.text = price;
		this.message.SetActive(itemPropertyUser.rarity >= 3);
		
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
		
		bool gate = true;
		
		Action endProc = () =>
		{
			gate = false;
		};
		
		// The coroutine resumes only after sellProcess calls endProc.
		sellProcess(endProc, num);
		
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
