/*
 * Test scene that opens modal dialogs through the general-purpose modal m and a UIModalManager on
 * the same GameObject, and writes the current time to a label every frame. Alert, Confirm and
 * Confirm2 are public entry points with empty callbacks; the many modal fields serve as the data
 * passed to Open.
 */
using UnityEngine;
using System;

public class ModalFactory : MLSceneBase {


	public UIModalPassingDataForDetailSearch m_Modal;

	public UIModalPassingDataForPresentSort m_Modal2;

	public UIModalPassingDataForMaintenance m_Modal3;

	public UIModalPassingDataForHelperLog m_Modal4;

	public UIModalGeneralPurpose m;

	public UIModalPassingDataForDetailSearch m_DetailSearchModal;
	// 表示切り替え
	public UIModalPassingDataForDisplayChange m_DispChanegModal;
	public UIModalPassingDataForEmploySort m_EmploySoetModal;
	public UIModalPassingDataForPresentSort m_PresentSortModal;
	public UIModalPassingDataForEmployCheck m_EmployCheckModal;
	public UIModalPassingDataForECheckSimple m_EmployCheckSimpleModal;
	public UIModalPassingDataForEmployComp m_EmployCompModal;
	public UIModalPassingDataForCommentInput m_CommentInput;
	public ShopModalBuyNumW m_ShopModalBuyNumW;
	public UIModalPassingDataForSearchR m_SearchResult;
	public UIModalPassingDataForComrSort m_ComradeSort;
	public UIModalPassingDataForReject m_Reject;
	public UIModalPassingDataForRelease m_Release;

	// 名前入力
	public UIModalPassingDataForNameInput m_ModalNameInput;

	// 引き継ぎ
	public ModalTakeOverNgui	m_ModalTakeOver;

	// ラベル！
	public UILabel m_Label;

	/// <summary>
	/// Alert this instance.（へー．）
	/// </summary>
	public void Alert(){

		// The callback is empty, so dismissing the alert does nothing further.
		m.Alert( "あけおめ", () =>{

		},UIModalGeneralPurposeFlags.CautionBig,null);
	}


	#region Unity-C#

	void Update()
	{
		if( null != m_Label )
		{
			// Runs every frame, so the label shows local time updated per frame; with no label
			// assigned nothing is written.
			m_Label.text = System.DateTime.Now.ToString();
		}
	}

	#endregion


	/// <summary>
	/// Confirm this instance.(名前の確認)
	/// </summary>
	public void Confirm()
	{

		// Open returns an object whose Args and Callback calls are chained; the callback receives
		// the dialog result, and a true result currently triggers nothing.
		m.GetComponent<UIModalManager>().Open<UIModalPassingDataForNameInput>(m_ModalNameInput).Args().Callback( (bool res) => 
		{
			if(res == true){

			}
		});
	}

	/// <summary>
	/// Confirm2 this instance.
	/// </summary>
	public void Confirm2()
	{
		// Opens the present-sort modal with no callback, so its result is not observed.
		m.GetComponent<UIModalManager>().Open<UIModalPassingDataForPresentSort>(m_Modal2);
	}
}
