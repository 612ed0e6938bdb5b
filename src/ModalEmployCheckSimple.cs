/*
 * A one-helper version of the employ confirmation. It waits for Args, shows that helper, and
 * closes on Yes only after an employ request returns with no error. No reports false.
 */
using System.Collections;
using UnityEngine;

public class ModalEmployCheckSimple : WaitOpenUIModal
{
	public MLReqCompEmploy		m_ReqEmploy;
	public UIModalPassingDataForECheckSimple m_PassingData;
	public MLUIHelperParts		m_Helper;

	private UIModalManager	m_ModalManager;

	private bool	m_bEnable = true;

	protected override IEnumerator Processing ()
	{
		// シグナル変更待ち
		bool	wait = true;
		while( wait ){
			if( !m_PassingData.m_bWait ){
				wait = false;
			}
			yield return( null );
		}

		m_bEnable = true;

		m_ModalManager = GameObject.Find ("Modal Manager").GetComponent<UIModalManager> ();

		m_Helper.Setting( m_PassingData.m_Helper, false );
	}

	public bool GetReturnValue()
	{
		return( m_bEnable );
	}

	public void OnYesClick()
	{
		m_ReqEmploy.Request( 
			m_PassingData.m_Helper.user_id,
			m_Helper.GetThumbnail(),
			(MLReqCompEmploy res ) => {
			// On an error response nothing happens here, so the dialog stays open for another try
			// or for No.
			if( !res.m_bError ){
				m_bEnable = true;
				GetComponent<UIModal>().Close();
			}});
	}

	public void OnNoClick()
	{
		m_bEnable= false;
		GetComponent<UIModal>().Close();
	}
}
