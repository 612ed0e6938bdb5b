/*
 * Text entry modal whose Return gives the accepted text, or an empty string after cancel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コメント入力Modal.
/// </summary>
public class UICommentModal : UIModalPassingData<string>
{
	public UIModal myModal;
	public UILabel label;
	private string name;
	public UIModalGeneralPurpose generalModal;
	private List<NR_parts_mst_ng_word> ngWords;

	public UICommentModal Args(string value)
	{
		label.text = value;
		return this;
	}


	public override string Return()
	{
		return name;
	}

	public void OnClickCancel()
	{
		name = string.Empty;
		myModal.Close();
	}


	public void OnClickOK(string value)
	{
		// Empty input, or input left empty after BBCode is stripped, keeps the modal open instead
		// of returning.
		if (string.IsNullOrEmpty(value)) {
			return;
		}
		value = AppUtility.GetRemoveBBCodeText(value);
		if (string.IsNullOrEmpty(value)) {
			return;
		}
		name = value;
		myModal.Close();
	}
}
