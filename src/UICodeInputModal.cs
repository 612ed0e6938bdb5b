/*
 * Collects a transfer code and password and reports the outcome through Return as an int: -1 on
 * cancel, 486 for blank input or any server error, 485 on success. Valid input is sent with the
 * device id. The modal closes only after the response arrives.
 */
using UnityEngine;
using System;

/// <summary>
/// コード入力・決定Modal.
/// </summary>
public class UICodeInputModal : UIModalPassingData<int>
{
	public UIModal myModal;
	public UILabel codeLabel;
	public UILabel passLabel;
	private int acceptCode;
	private NReq_base_finalize_transition nReq_base_finalize_transition;
	private int CANSEL_CODE = -1;

	public UICodeInputModal Args(int value)
	{
		return this;
	}


	public override int Return()
	{
		return acceptCode;
	}


	public void OnClickCancel()
	{
		acceptCode = CANSEL_CODE;
		myModal.Close();
	}


	public void OnClickOK()
	{
		string codeValue = codeLabel.text;
		string passValue = passLabel.text;
		// Blank fields skip the request entirely and close with the failure value.
		if (string.IsNullOrEmpty(codeValue) || string.IsNullOrEmpty(passValue)) {
			acceptCode = 486;
			myModal.Close();
			return;
		}
		if (nReq_base_finalize_transition == null) {
			nReq_base_finalize_transition = new NReq_base_finalize_transition();
		}
		// The blocker and loading indicator stay up until the callback ends them.
		InteractionBlocker.Start();
		MLLoading.Show();
		nReq_base_finalize_transition.start(Global.param.GetDeviceId(), codeValue, passValue, (NReq_base_finalize_transition.ResponseData e) => {
			MLLoading.Hide();
			InteractionBlocker.End();
			// Any error code (111 among them) maps to 486; only an answer without one is success 485.
			if(!e.header.error_code.Equals(0)) {
				// 指定したトランジションコードは存在しません
				acceptCode = 486;
			} else {
				// 正常に、ユーザー情報の引き継ぎが完了した場合
				acceptCode = 485;
			}
			myModal.Close();
		});
	}
}
