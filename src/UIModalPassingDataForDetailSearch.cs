
/// <summary>
/// Passes a job, a level range and a target into ModalDetailSearch and returns its
/// DetailSearchData. Args calls SetInitData directly, which clamps 0 defaults such as job 0 up to
/// 1, and does not use a wait flag.
/// </summary>
public class UIModalPassingDataForDetailSearch : UIModalPassingData<ModalDetailSearch.DetailSearchData>
{
	public ModalDetailSearch	m_DetailSearch;

	public UIModalPassingDataForDetailSearch Args( int i_Job=0, int i_MinLv=0,int i_MaxLv=0,int i_Target=0 )
	{
		m_DetailSearch.SetInitData( i_Job, i_MinLv, i_MaxLv, i_Target );
		return this;
	}

	/// <summary>
	/// This returns the modal's own object, so the caller sees the values as they were when the
	/// modal closed.
	/// </summary>
	public override ModalDetailSearch.DetailSearchData	Return()
	{
		return m_DetailSearch.m_DetailSearchData;
	}
}
