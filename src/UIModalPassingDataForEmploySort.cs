
/// <summary>
/// 傭兵アイランド並び順用
/// </summary>
public class UIModalPassingDataForEmploySort : UIModalPassingData<ModalEmploySort.EmploySoetData>
{
	/// <summary>
	/// The modal whose GetReturnValue result Return passes on.
	/// </summary>
	public ModalEmploySort	m_EmploySort;
	/// <summary>
	/// These 1-based selections are read by the modal once m_bWait turns false. A default of 0 is
	/// put back to 1 there.
	/// </summary>
	public int				m_SortBtnSelect;
	public int				m_AlignmentBtnSelect;

	public bool				m_bWait = true;

	public UIModalPassingDataForEmploySort	Args( int i_SortSelect=0, int i_AlignmentOder=0 )
	{
		m_SortBtnSelect = i_SortSelect;
		m_AlignmentBtnSelect = i_AlignmentOder;
		m_bWait = false;
		return this;
	}

	public override ModalEmploySort.EmploySoetData Return()
	{
		// Resetting the flag makes the next open wait for a fresh Args call.
		m_bWait = true;
		return m_EmploySort.GetReturnValue();
	}
}
