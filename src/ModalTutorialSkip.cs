/*
 * Shows a tutorial-skip confirmation modal and hands back a TutorialSkipResult saying whether to
 * skip and whether to show the prompt again. The opener calls Args, which clears the passing
 * data's wait flag, and Processing polls that flag each frame. Processing then creates the result
 * and, during the tutorial, activates the buttons through MLTutorialGUI. OnDecide or OnCancel sets
 * bSkip and closes the modal. Return sets the wait flag back and reads GetReturnValue, which
 * derives bSkipDisp from the checkbox.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIModalPassingDataForTutorialSkip : UIModalPassingData<TutorialSkipResult> 
{
	// 必須
	public ModalTutorialSkip m_TutorialSkip;

	// Arguments to be set (Optional).
	public bool m_bCheck = true;

	// Internal states
	private bool m_bWait = true;
	public bool Wait
	{
		get { return m_bWait; }
	}

	// Setter methods (保留).
	public UIModalPassingDataForTutorialSkip Args(bool i_bCheck)
	{
		m_bCheck = i_bCheck;
		// Clearing the flag is what lets ModalTutorialSkip.Processing leave its wait loop.
		m_bWait = false;
		
		return this;
	}

	// Accessors
	public override TutorialSkipResult Return() 
	{
		// Restoring the flag makes the same passing data hold Processing again until the next Args
		// call.
		m_bWait = true;
		return m_TutorialSkip.GetReturnValue();
	}
}

public class ModalTutorialSkip : WaitOpenUIModal
{
	// Input from outside.
	public UIModalPassingDataForTutorialSkip m_PassingData;

	// ローカルで保存する
	private bool m_bSkip = false;

	// Control objectsInformation 
	public UICheckBox m_CheckBox = null;
	public UIButton m_BtnCheck = null;
	public UIButton m_OKButton = null;
	public UIButton m_CancelButton = null;
	public UILabel m_TxSkipCheck = null;

	// internal states
	private bool m_BoolBuffer = false;

	// Result.
	private TutorialSkipResult m_Result;


	// ----------------------------------------------------------------------- //
	// Initialization.
	// ----------------------------------------------------------------------- //
	protected override	IEnumerator Processing()
	{
		bool wait = true;

		// 外部からの渡しを待つ
		while(wait)
		{
			// Stops waiting once Wait is false; Args sets it false and Return sets it back to true.
			if( !m_PassingData.Wait )
			{
				wait = false;
			}
			yield return null;
		}

		// 戻し用
		m_Result = new TutorialSkipResult();

		if (MLTutorialManager.bTutorial)
		{
			MLTutorialGUI.ActiveteBtn(m_OKButton , (null) , BtnClick.Once);
			MLTutorialGUI.ActiveteBtn(m_CancelButton , (null) , BtnClick.Once);
			if( m_PassingData.m_bCheck )
			{
				MLTutorialGUI.ActiveteBtn(m_BtnCheck , (null) , BtnClick.Once);
			}
			else
			{
				m_BtnCheck.gameObject.SetActive(false);
				m_TxSkipCheck.gameObject.SetActive(false);
			}
		}
		// Stores the checkbox state as the reference that Update compares against.
		m_BoolBuffer = m_CheckBox.m_bFlag;
		
		yield break;
	}

	// ----------------------------------------------------------------------- //
	// Unity standard functions.
	// ----------------------------------------------------------------------- //

	private void Update()
	{
		if( m_PassingData.m_bCheck == false )
		{
			return;
		}

		// Each change of the checkbox re-activates the check button in tutorial mode and becomes
		// the new reference, so two toggles activate it twice.
		if( m_BoolBuffer != m_CheckBox.m_bFlag )
		{
			if (MLTutorialManager.bTutorial)
			{
				MLTutorialGUI.ActiveteBtn(m_BtnCheck , (null) , BtnClick.Once);
			}
			m_BoolBuffer = m_CheckBox.m_bFlag;
		}
	}

	// ----------------------------------------------------------------------- //
	// Callback functions.
	// ----------------------------------------------------------------------- //

	// ボタンタップした時に実行される関数
	public void OnDecide( )
	{
		m_Result.bSkip = true;
		GetComponent<UIModal>().Close();
	}

	// ボタンタップした時に実行される関数
	public void OnCancel( )
	{
		m_Result.bSkip = false;
		GetComponent<UIModal>().Close();
	}

	// ----------------------------------------------------------------------- //
	// Getter methods.
	// ----------------------------------------------------------------------- //
	public TutorialSkipResult GetReturnValue()
	{
		if (MLTutorialManager.bTutorial)
		{
			MLTutorialGUI.BTN_Reset();
		}

		// Inverts the checkbox, so ticked gives false and unticked gives true; on a decline,
		// MyPageScene copies this into TutorialSkipDisp.
		m_Result.bSkipDisp = (m_CheckBox.m_bFlag ) ? false : true;

		return m_Result;
	}
}

public class TutorialSkipResult
{
	public bool bSkip = false;
	public bool bSkipDisp = false;

	public TutorialSkipResult()
	{
		bSkip = false;
		bSkipDisp = false;
	}
}
