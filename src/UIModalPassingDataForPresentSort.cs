/// <summary>
/// Carries sort-button flags into ModalPresentSort and reads back its int result through Return.
/// Given null, Args builds m_SortKindNum entries with 2 first and 1 elsewhere, then sets
/// m_bArgsComp and returns this.
/// </summary>
public class UIModalPassingDataForPresentSort : UIModalPassingData<int>
{
	// Required arguments
	public ModalPresentSort m_PresentSort;

	// Arguments to be set
	public int[] m_BtnFlags;
	public int m_SortKindNum = 11;

	// Internal states
	public bool m_bArgsComp = false;

	// Setter methods.
	public UIModalPassingDataForPresentSort Args(int[] value)
	{
		if (value != null)
			m_BtnFlags = value;
		else
		{
			m_BtnFlags = new int[m_SortKindNum];
			for (int i = 0; i < m_BtnFlags.Length; i++)
			{
				if (i == 0)
				{
					m_BtnFlags [i] = 2;
				} else
				{
					m_BtnFlags [i] = 1;
				}
			}
		}
		m_bArgsComp = true;
		return this;
	}

	// Accessors
	public override int Return()
	{ return m_PresentSort.GetReturnValue(); }
}
