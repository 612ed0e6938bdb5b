/*
 * Confirmation modal for deleting an avatar. Args shows the avatar with the given id. Return
 * yields that id only after a positive delete check, and an empty string otherwise.
 */
using UnityEngine;

public class UICharaDeleteModal : UIModalPassingData<string>
{
	public UIModal					myModal;
	public PartyDataItem			myItem;
	public UIButton					deleteButton;
	
	private AvatarDataIndex			index;
	private UIModalGeneralPurpose	generalModal;

	private string selectId					= string.Empty;
	private string deleteId					= string.Empty;
	
	public UICharaDeleteModal Args(string value)
	{
		//値のチェック
		if(null == this.index)
		{
			this.index = AvatarAssemblerAPI.AvatarsDatas;
		}

		if(this.index.avatars.ContainsKey(value))
		{
			this.myItem.SetData_Avatar(this.index.avatars[value], 0, null);
		}
		else
		{
			// An unknown id closes the modal at once, but selectId is still recorded afterwards.
			this.OnClickCancel();
		}
		selectId = value;
		deleteId = string.Empty;
		return this;
	}
 
	//戻り値
	public override string Return()
	{
		return deleteId;
	}

	//キャンセル
	public void OnClickCancel()
	{
		deleteId = string.Empty;
		myModal.Close();
	}

	public void DeleteButtonEnabled(bool value)
	{
		deleteButton.isEnabled = value;
	}
	
	public void OnDeleteCheck(bool value)
	{
		//とりあえず通常削除
		if(value)
		{
			this.deleteId = this.selectId;
			myModal.Close();
		}
	}
}
