/*
 * Requests a new transfer code as soon as Args is called and fills the labels from the response,
 * including a localized note built from the expiry. Return yields true once the close button has
 * been pressed.
 */
using UnityEngine;
using System;

/// <summary>
/// ID・コード取得Modal.
/// </summary>
public class UICodeIssueModal : UIModalPassingData<bool>
{
	public UIModal myModal;
	public UILabel idLabel;
	public UILabel codeLabel;
	public UILabel commentLabel;
	private bool acceptFlg;
	private NReq_user_begin_transition nReq_user_begin_transition;

	public UICodeIssueModal Args(bool value)
	{
		if (nReq_user_begin_transition == null) {
			nReq_user_begin_transition = new NReq_user_begin_transition();
		}
		nReq_user_begin_transition.start((NReq_user_begin_transition.ResponseData e) => {
			string id = e.user_transition.transition_code; // 引き継ぎコード
			string code = e.user_transition.password; // 暗証用パスワード
			string limitDate = e.user_transition.limit_date;
			// limit_date is split at the space into date and time parts, which are split again on
			// '-' and ':' to fill the format placeholders.
			string[] params1 = limitDate.Split(' ');
			string[] params2 = params1[0].Split('-');
			string[] params3 = params1[1].Split(':');
			idLabel.text = id;
			codeLabel.text = code;
			commentLabel.text = String.Format(TextGet.GetText(StringTableKeys.KEY.transfer_acount_make_id_password_modal_done), params2[0], params2[1], params2[2], params3[0], params3[1], params3[0]);
		});
		return this;
	}

	public override bool Return()
	{
		return acceptFlg;
	}

	public void OnClickCancel()
	{
		acceptFlg = true;
		myModal.Close();
	}
}
