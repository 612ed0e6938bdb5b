/*
 * Update prompt modal: it finds the modal manager on open, and the update button opens a fixed
 * store page through Application.OpenURL without closing the modal.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アップデート誘導モーダル.
/// </summary>
//----------------------------------------------.
public class ModalUpdateNgui : WaitOpenUIModal 
{
	// <inner Param>.
	private UIModalManager m_ModalManager;	//!<	モーダル管理.


	//-----------------------------------------------.
	protected override IEnumerator Processing()
	{
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();
		
		yield break;
	}

	//updateへ飛ばす.
	public void OnUpdateClick()
	{
		string strApp = "https://play.google.com/store/apps/details?id=jp.co.torridex.metalsagasp";

		//	ボタン押されたら、ストアを開く.
		Application.OpenURL( strApp );

	}
}
