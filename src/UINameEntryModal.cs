/*
 * Name input modal. Args shows the current name. OK stores the entered text with BBCode removed
 * and closes; cancel makes Return yield an empty string.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINameEntryModal : UIModalPassingData<string>
{
	public UIModal		myModal;
	public UILabel		label;
	
	
	private string name;
	private List<NR_parts_mst_ng_word> ngWords;
	
	
	
	private UIModalGeneralPurpose generalModal;
	
	public UINameEntryModal Args(string value)
	{
		label.text = value;
		generalModal = AvatarDataUtil.Instance.GetGeneralModalInstance;
		return this;
	}
	
	//戻り値
	public override string Return()
	{
		return name;
	}
	//キャンセル
	public void OnClickCancel()
	{
		name = string.Empty;
		myModal.Close();
	}
	
	public void OnClickOK(string value)
	{
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		value = AppUtility.GetRemoveBBCodeText(value);
		// Text that is empty after BBCode removal is ignored, and the modal stays open.
		if (string.IsNullOrEmpty(value))
		{
			return;
		}
		name = value;
		myModal.Close();
	}
}
