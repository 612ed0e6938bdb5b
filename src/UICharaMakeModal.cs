/*
 * Two-way modal. The Args flag shows either the extend button or the delete button, along with
 * matching text. Return is true after extend or delete and false after OK.
 */
using UnityEngine;

public class UICharaMakeModal : UIModalPassingData<bool>
{
	public UIModal		myModal;
	
	[SerializeField] private	UILabel 			label;
	[SerializeField] private	GameObject 			deleteButton;
	[SerializeField] private	GameObject 			extendButton;
	private bool finishFlg = false;
	
	//引数
	public UICharaMakeModal Args(bool value)
	{
		// true shows extend and hides delete. false does the reverse and uses the second text key.
		extendButton.SetActive(value);
		deleteButton.SetActive(!value );
		
		if (value == true)
		{
			label.text = TextGet.GetText(StringTableKeys.KEY.character_making_modal_over_capacity01);
		}
		else
		{
			label.text = TextGet.GetText(StringTableKeys.KEY.character_making_modal_over_capacity02);
		}
		return this;
	}
 
	//戻り値
	public override bool Return()
	{
		return finishFlg;
	}

	//キャンセル
	public void OnClickOk()
	{
		finishFlg = false;
		myModal.Close();
	}
	
	public void OnClickExtend()
	{
		finishFlg = true;
		myModal.Close();
	}
	
	public void OnClickDelete()
	{
		finishFlg = true;
		myModal.Close();
	}
}
