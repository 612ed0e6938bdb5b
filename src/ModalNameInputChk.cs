/*
 * Confirmation modal for a chosen name that waits until its passing data has received the name.
 * Yes sends the name to the server, and No closes the modal with Result false. On success the user
 * record is replaced from the response and the tutorial status is set before the modal closes with
 * Result true. Two specific error codes on an ng status show an alert that closes the modal with
 * Result false, and every closing path calls _onClose to release both tutorial buttons.
 */
using UnityEngine;
using System.Collections;
using UniLinq;

/// <summary>
/// 名前入力確認モーダル.
/// </summary>
//----------------------------------------------.
public class ModalNameInputChk : WaitOpenUIModal 
{
	// <inner Param>.
	private UIModalManager m_ModalManager;	//!<	モーダル管理.
	public UIModalPassingDataForNameChk m_PassinData;
	private bool m_Result;					//!< 成功?失敗?

	//	ボタン.
	public UIButton m_BtnYes;
	public UIButton m_BtnNo;

	public bool Result
	{
		get
		{
			return m_Result;
		}
	}

	//-----------------------------------------------.
	protected override IEnumerator Processing()
	{
		// Waits a frame at a time until Args sets bComp, so the manager lookup and tutorial
		// buttons run only after the name is in the label.
		bool bWait = true;
		while(bWait)
		{
			if(m_PassinData.bComp)
			{
				bWait = false;
			}
			yield return null;
		}


		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		
		if(MLTutorialManager.bMainTutorial)
		{
			MLTutorialManager.SetActiveBtn( m_BtnYes , null, BtnClick.Once);
			MLTutorialManager.SetActiveBtn( m_BtnNo , null, BtnClick.Once);
		}
	}
	
	//-----------------------------------------------.
	public void OnYesClick()
	{
		// The nested blocker and loading indicator are released first in the response callback,
		// before any branch runs.
		InteractionBlocker.StartForNested(InteractionBlocker.Type.Default);
		MLLoading.ShowForNested( MLLoading.Type.Default, false );
		//	入力した名前を決定する.
		NReq_user_set_user_name request = new NReq_user_set_user_name();
		request.start( m_PassinData.m_Label.text , (NReq_user_set_user_name.ResponseData res) => 
		{
			InteractionBlocker.EndForNested(InteractionBlocker.Type.Default);
			MLLoading.HideForNested( MLLoading.Type.Default, false );

			if( "ng" == res.header.status )
			{
				if( res.header.error_code == 40 )	//	文字列入ってる.
				{
					//	NGワードが入ってました.
					_openErrorModal();
					return ;
				}else if ( res.header.error_code == -500001 )	//	グローバル
				{
					//	グローバルが入ってました.
					_openErrorModal();
					return ;
				}
			}
					// A false return from ResponceErrorCheck counts as success here; other
					// failures leave the modal open with input unblocked.
					if(ErrorCheck.ResponceErrorCheck( res.header , true ) == false)
					{
						//	成功！.
						Global.param.user.SetUser( res.user );
						
						// The modal closes only after the tutorial status call reports completion.
						MLTutorialManager.SetStatus( MLConstantEnum.Tutorial.TP_CHARA_CREATE, () =>
						             {
							m_Result = true;
							_onClose();
							GetComponent<UIModal>().Close();
						});
						
					}

		});
	}
	
	//-----------------------------------------------.
	public void OnNoClick()
	{
		m_Result = false;
		_onClose();
		GetComponent<UIModal>().Close();
	}

	//---------------------------------------.
	private void _openErrorModal()
	{
		// Every button of the alert is passed to MLTutorialGUI.ActiveteBtn as a one-shot tutorial
		// button.
		m_ModalManager.GetComponent<UIModalGeneralPurpose>().Alert(
			TextGet.GetText(StringTableKeys.KEY.NG_WORD),
			() =>
			            {
				m_Result = false;
							     _onClose();
							     GetComponent<UIModal>().Close();
						     },
			UIModalGeneralPurposeFlags.Caution
			).Buttons.Do(
				( UIButton btn ) => { MLTutorialGUI.ActiveteBtn( btn , null , BtnClick.Once );} );
	}


	//---------------------------------------.
	private void _onClose()
	{
		MLTutorialManager.UnSetActiveBtn( m_BtnYes );
		MLTutorialManager.UnSetActiveBtn( m_BtnNo );
	}
}
