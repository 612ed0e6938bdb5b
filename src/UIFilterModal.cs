/*
 * Class filter modal. Args receives a class code, remembers it and turns on the matching toggle.
 * Return gives that code, which OnSeceletFilter replaces when a toggle sends a valid class name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIFilterModal : UIModalPassingData<int>
{
    public UIModal		myModal;
	public UIToggle[] filers;

	private int chashCode;
	private UIModalGeneralPurpose generalModal;

	/// <summary>
	/// Maps each class to its toggle position in filers.
	/// </summary>
	private Dictionary<MLConstantEnum.CHARACTER_CLASS, int> classButton = new Dictionary<MLConstantEnum.CHARACTER_CLASS, int>()
	{
		{MLConstantEnum.CHARACTER_CLASS.CLASS_ALL, 0},
		{MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER, 1},
		{MLConstantEnum.CHARACTER_CLASS.CLASS_SOLIDER, 2},
		{MLConstantEnum.CHARACTER_CLASS.CLASS_MECANIC, 3},
		{MLConstantEnum.CHARACTER_CLASS.CLASS_TRIDER, 4},
		{MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL, 5},
	};
	
	public UIFilterModal Args(int value)
	{
		chashCode = value;
		
		// Codes not in classButton fall back to toggle 0, the CLASS_ALL entry.
		int target = 0;
		if (classButton.ContainsKey((MLConstantEnum.CHARACTER_CLASS)value))
		{
			target = classButton[(MLConstantEnum.CHARACTER_CLASS)value];
		}
		
		//ボタンの値を再設定
		if (0 <= target && filers.Length > target)
		{
			filers[target].value = true;
		}
		
		return this;
	}
 
	//戻り値
	public override int Return()
	{
		return chashCode;
	}

	//キャンセル
	public void OnClickCancel()
	{
		// Cancel keeps chashCode, so Return yields the code passed to Args.
		myModal.Close();
	}
	
	public void OnSeceletFilter(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		
		// value must be a CHARACTER_CLASS member name. The modal closes even when it is not, and
		// the earlier code is kept.
		if (Enum.IsDefined(typeof(MLConstantEnum.CHARACTER_CLASS),value))
		{
			chashCode = (int)Enum.Parse(
				typeof(MLConstantEnum.CHARACTER_CLASS),
				value);
		}
		
		myModal.Close();
	}
}
