/*
 * A completion notice with two buttons. It waits for Args to clear the passing data's wait flag.
 * OK reports true and the other button reports false, and both close the modal.
 */
using System.Collections;
using UnityEngine;

public class ModalEmployComp : WaitOpenUIModal
{
	public UIModalPassingDataForEmployComp	m_PassingData;
	
	private UIModalManager	m_ModalManager;
	
	private bool	m_bEnable = true;
	
	protected override IEnumerator Processing ()
	{
		// シグナル変更待ち
		bool	wait = true;
		while( wait ){
			// This uses the bWait property, which wraps a private flag, instead of a public field.
			if( !m_PassingData.bWait ){
				wait = false;
			}
			yield return( null );
		}
		
		m_bEnable = true;
		
		m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager> ();
	}
	
	public bool GetReturnValue()
	{
		return( m_bEnable );
	}

	public void OnOKClick()
	{
		m_bEnable = true;
		GetComponent<UIModal>().Close();
	}

	public void OnOrgClick()
	{
		m_bEnable= false;
		GetComponent<UIModal>().Close();
	}
}
