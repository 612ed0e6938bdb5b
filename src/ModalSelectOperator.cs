/*
 * Runs an operator-selection confirm modal that is fed by UIModalPassingDataForSelectOper.
 * Processing waits each frame until Args has supplied an operator id and an optional equipped tool
 * id. On confirm, OnSelect sends a reset request when a tool id is given and a set request
 * otherwise. It refreshes the global user data on a good response and closes the modal, and Return
 * reads the result back through GetReturnValue.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UIModalPassingDataForSelectOper : UIModalPassingData<ModalSelectOperator.SelectResult>
{
	// Required argument.
	public ModalSelectOperator m_SelectOperator;

	// Arguments to be set.
	public string m_OperId = string.Empty;
	public long m_UserToolId = -1;	// 装備していないなら-1

	// Internal states
	public bool m_bArgsComp = false;


	// Setter 
	public UIModalPassingDataForSelectOper Args(string i_OperId, long i_UserToolId = -1)
	{
		m_OperId = i_OperId;
		m_UserToolId = i_UserToolId;

		// This flag is set last so that ModalSelectOperator.Processing stops waiting, and
		// returning this lets the opener chain further calls.
		m_bArgsComp = true;
		return this;
	}

	// Accessors
	public override ModalSelectOperator.SelectResult Return()
	{ return m_SelectOperator.GetReturnValue(); }
}

public class ModalSelectOperator : WaitOpenUIModal
{
	// Input data from the opening side.
	public UIModalPassingDataForSelectOper m_PassingData;

	// Result
	private SelectResult m_SelectResult = SelectResult.Cancel;
	/// <summary>
	/// m_SelectResult starts as Cancel, so a request that fails its error check still closes the
	/// modal with Cancel.
	/// </summary>
	public enum SelectResult
	{
		Select,	// 確認
		Cancel	// 戻る
	}

	// Initialize
	protected override IEnumerator Processing()
	{
		bool wait = true;
		while(wait)
		{
			if(m_PassingData.m_bArgsComp)
				wait = false;
			yield return null;
		}
	}

	// Getter
	public SelectResult GetReturnValue() { return m_SelectResult; }

	public void OnSelect()
	{
		// 戻す対象のオペレータがいるかどうか．
		if (m_PassingData.m_UserToolId != -1)	// オペレータがいる
		{
			// Interaction stays blocked from the request until its callback, which releases it
			// before the error check so that it is released on both outcomes.
			InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
			NReq_user_reset_operator request_reset_operator = new NReq_user_reset_operator();
			request_reset_operator.start(
				m_PassingData.m_OperId, m_PassingData.m_UserToolId,
				(NReq_user_reset_operator.ResponseData res) =>
				{
					InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

					if (ErrorCheck.ResponceErrorCheck(res.header) == false)
					{
						Global.param.user.SetUserDetail(res.user_detail);
						Global.param.user.SetUserToolList(res.user_tool);

						m_SelectResult = SelectResult.Select;
					}
					GetComponent<UIModal>().Close();
				}
			);
		}
		else	// オペレータがいない
		{
			InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
			NReq_user_set_operator request_set_operator = new NReq_user_set_operator();
			request_set_operator.start(
				m_PassingData.m_OperId,
				(NReq_user_set_operator.ResponseData res) =>
				{
					InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);

					if (ErrorCheck.ResponceErrorCheck(res.header) == false)
					{
						// Unlike the reset path, only the user detail is refreshed here, and the
						// tool list is left as it was.
						Global.param.user.SetUserDetail(res.user_detail);

						m_SelectResult = SelectResult.Select;
					}
					GetComponent<UIModal>().Close();
				}
			);
		}
	}
	public void OnCancel()
	{
		m_SelectResult = SelectResult.Cancel;
		GetComponent<UIModal>().Close();
	}
}
