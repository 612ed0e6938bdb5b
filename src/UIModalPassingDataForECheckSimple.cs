
/// <summary>
/// Passes one helper summary into ModalEmployCheckSimple and returns whether the employ was
/// confirmed. Args stores the helper and clears m_bWait to release the modal. Return sets the flag
/// back so the next open waits again.
/// </summary>
public class UIModalPassingDataForECheckSimple : UIModalPassingData<bool>
{
	public ModalEmployCheckSimple	m_EmployCheckSimpleModal;
	/// <summary>
	/// This is set only through Args, and it is read by the modal after the wait ends.
	/// </summary>
	public NR_parts_user_summary	m_Helper{
		get;
		private set;
	}

	public bool		m_bWait = true;

	public UIModalPassingDataForECheckSimple	Args(NR_parts_user_summary i_Helper)
	{
		m_Helper = i_Helper;
		m_bWait = false;
		return this;
	}

	public override bool Return()
	{
		m_bWait = true;
		return m_EmployCheckSimpleModal.GetReturnValue();
	}
}
