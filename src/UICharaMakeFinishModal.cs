/*
 * Yes/no modal that returns true only after OK and false after cancel. Args ignores its value.
 */
using UnityEngine;

public class UICharaMakeFinishModal : UIModalPassingData<bool>
{
	public UIModal		myModal;
	private bool finishFlg = false;
	
	//引数
	public UICharaMakeFinishModal Args(bool value)
	{
		return this;
	}
 
	//戻り値
	public override bool Return()
	{
		return finishFlg;
	}
	//キャンセル
	public void OnClickCancel()
	{
		finishFlg = false;
		myModal.Close();
	}
	
	public void OnClickOk()
	{
		finishFlg = true;
		myModal.Close();
	}
}
