/// <summary>
/// Args stores the sort and alignment indices for ModalComradeSort, both defaulting to 0, and
/// clears m_bWait so its Processing proceeds; Return re-arms m_bWait and returns the modal's
/// ComradeSortData.
/// </summary>
public class UIModalPassingDataForComrSort : UIModalPassingData<ModalComradeSort.ComradeSortData>
{
	public ModalComradeSort m_ComradeSort;

	public int m_SortBtnSelect=0;
	public int m_AlignmentBtnSelect=0;

	public bool m_bWait=true;

	/// <summary>
	/// 引数
	/// </summary>
	public UIModalPassingDataForComrSort Args( int i_SortSelect=0, int i_AlignmentSelect=0 )
	{
		m_SortBtnSelect = i_SortSelect;
		m_AlignmentBtnSelect = i_AlignmentSelect;

		m_bWait = false;

		return this;
	}

	public override ModalComradeSort.ComradeSortData Return()
	{
		m_bWait = true;

		return m_ComradeSort.GetReturnValue();
	}
}
