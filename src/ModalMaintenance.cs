/*
 * Maintenance notice modal. When it opens, it finds the modal manager and resets its scroll view
 * position; the quit button only closes the modal.
 */
using UnityEngine;
using System.Collections;



public class ModalMaintenance : WaitOpenUIModal 
{
	private UIModalManager m_ModalManager;	//!<	モーダル管理.
	public UIModalPassingDataForMaintenance m_PassingData;
	public UIScrollView m_ScrollView;
	
	protected override IEnumerator Processing()
	{
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
		m_ScrollView.ResetPosition ();
		yield break;
	}
	

	public void OnQuitClick()
	{
		GetComponent<UIModal>().Close();
	}


}
