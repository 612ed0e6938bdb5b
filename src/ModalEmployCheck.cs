/*
 * A confirmation dialog comparing a newly offered helper with the one it would replace. After Args
 * clears the wait flag, both helper part views are filled from the passing data. Yes sends an
 * employ request for the new helper and closes only when the response carries no error. No closes
 * at once and reports false.
 */
using System.Collections;
using UnityEngine;

public class ModalEmployCheck : WaitOpenUIModal
{
	public MLReqCompEmploy		m_ReqEmploy;
	public UIModalPassingDataForEmployCheck m_PassingData;
	public MLUIHelperParts		m_NewHelper;
	public MLUIHelperParts		m_OldHelper;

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

		// The two helper views are set up with different second arguments.
		m_NewHelper.Setting( m_PassingData.m_newHelper, false );
		m_OldHelper.Setting( m_PassingData.m_oldHelper, true );
	}

	public bool GetReturnValue()
	{
		return( m_bEnable );
	}

	public void OnYesClick()
	{
		// The request sends the new helper's user id and the thumbnail taken from the displayed
		// helper part.
		m_ReqEmploy.Request( 
			m_PassingData.m_newHelper.user_id,
			m_NewHelper.GetThumbnail(),
		                    (MLReqCompEmploy res ) => {
			// If there is an error, the modal stays open and m_bEnable keeps its earlier value.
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
