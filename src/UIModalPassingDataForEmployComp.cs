
/// <summary>
/// Prepares the employ completion notice and returns which button closed it. Args loads user data
/// for the saved photo id, sets the message text from the string table, and then clears the wait
/// flag. The modal reads that flag through bWait. Return sets it back to true.
/// </summary>
public class UIModalPassingDataForEmployComp : UIModalPassingData<bool>
{
	public ModalEmployComp	m_EmployCompModal;
	public UILabel			m_TxMessage;

	/// <summary>
	/// シグナルが変更中
	/// </summary>
	private bool	m_bWait = true;
	public bool bWait{
		get{ return m_bWait; }
		set{ m_bWait = value; }
	}

	public UIModalPassingDataForEmployComp	Args()
	{
		// Runs before the wait flag is cleared, so this load is started before the modal stops
		// waiting.
		AvatarDataUtil.Instance.LoadUserData( Global.commParam.PhotoSaveId, false );
		if( null != m_TxMessage ){
			m_TxMessage.text =
				TextGet.GetText (StringTableKeys.KEY.salon_employ_helper_modal_done);
		}
		m_bWait = false;
		return this;
	}

	public override bool	Return()
	{
		m_bWait = true;
		return m_EmployCompModal.GetReturnValue ();
	}
}
