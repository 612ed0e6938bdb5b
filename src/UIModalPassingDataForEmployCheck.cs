
/// <summary>
/// Passes the new and the replaced helper summaries into ModalEmployCheck and returns whether the
/// employ was confirmed. Args must set both helpers before clearing m_bWait, because the modal
/// reads them as soon as the flag turns false. Return resets the flag for the next open.
/// </summary>
public class UIModalPassingDataForEmployCheck : UIModalPassingData<bool>
{
	public ModalEmployCheck	m_EmployCheckModal;
	/// <summary>
	/// ジェネレイトされた新しいヘルパー情報
	/// </summary>
	/// <value>The m_new helper.</value>
	public NR_parts_user_summary	m_newHelper{
		get;
		private set;
	}
	/// <summary>
	/// トレード予定の傭兵
	/// </summary>
	/// <value>The m_old helper.</value>
	public NR_parts_user_summary	m_oldHelper{
		get;
		private set;
	}

	/// <summary>
	/// Starts true, so the modal's coroutine waits until Args has supplied the helpers.
	/// </summary>
	public bool		m_bWait = true;

	public UIModalPassingDataForEmployCheck	Args(NR_parts_user_summary i_newHelper, NR_parts_user_summary i_oldHelper)
	{
		m_newHelper = i_newHelper;
		m_oldHelper = i_oldHelper;
		m_bWait = false;
		return this;
	}

	public override bool Return()
	{
		// The flag is reset before the value is read, so a later open waits for new Args.
		m_bWait = true;
		return m_EmployCheckModal.GetReturnValue();
	}
}
