/*
 * Name entry modal whose decide button is enabled only while the label has text. Deciding opens
 * the confirmation modal with the name stripped of BBCode, and the confirmation result decides
 * what happens next. A true result closes this modal with Result true; otherwise the modal stays
 * open for another try. Result is reset to false on each open, and during the main tutorial the
 * decide button is registered as a one-shot tutorial button again after each rejection.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 大統領名前入力モーダル.
/// </summary>
//----------------------------------------------.
public class ModalNameInput : WaitOpenUIModal 
{
	// <inner Param>.
	private UIModalManager m_ModalManager;	//!<	モーダル管理.
	public UIModalPassingDataForNameChk m_ModalNameInputChk;

	//-----------------------------------------------.
	public UILabel	m_TxLabel;				//!<	テキストラベル
	public UIButton m_Btn;					//!< 決定ボタン
	private bool m_Result;					//!< 結果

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
		m_Result = false;

		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		m_TxLabel.text = string.Empty;
		_updateBtnEnable();

		if(MLTutorialManager.bMainTutorial)
		{
			MLTutorialManager.SetActiveBtn( m_Btn , null, BtnClick.Once);
		}
		yield break;
	}

	//-----------------------------------------------.
	public void OnDecideClick()
	{
		//	空入力されてたら.
		string str = m_TxLabel.text;
		if(string.IsNullOrEmpty(str))
		{
			return;
		}
		
		// Stripping happens after the first empty check, so a label holding only markup passes
		// that check but is rejected below.
		str = AppUtility.GetRemoveBBCodeText(str);

		//	0文字なら.
		if(string.IsNullOrEmpty(str))
		{
			return;
		}

		m_ModalManager.Open(m_ModalNameInputChk)
			.Args( str )
			.Callback( (bool res) => 
		{

			if(res)
			{
				//	正常に終了したら.
				m_Result = true;
				GetComponent<UIModal>().Close();
			}else
			{
				//	異常ならモーダルが閉じて入力画面に戻る.
				if(MLTutorialManager.bMainTutorial)
				{
					MLTutorialManager.SetActiveBtn( m_Btn , null, BtnClick.Once);
				}
			}

		});
	}
	//-----------------------------------------------.
	public void OnInputChange()
	{
		// Called when the input changes, so the button follows the label text as it is typed.
		_updateBtnEnable();
	}

	//-----------------------------------------------.
	private void _updateBtnEnable()
	{
		if (string.IsNullOrEmpty(m_TxLabel.text))
		{
			m_Btn.isEnabled = false;
		}
		else
		{
			m_Btn.isEnabled = true;
		}
	}
}
