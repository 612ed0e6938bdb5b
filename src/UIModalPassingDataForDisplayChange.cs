
/// <summary>
/// Carries the starting toggle index into ModalDisplayChange and returns its result, which is an
/// index or -1 on cancel. Args clears m_bWait, which releases the modal's waiting coroutine.
/// </summary>
public class UIModalPassingDataForDisplayChange : UIModalPassingData<int>
{
	public ModalDisplayChange	m_DispChangeModal;
	public int		m_BtnFlag;

	public bool		m_bWait = true;

	public UIModalPassingDataForDisplayChange	Args(int value = 0)
	{
		m_BtnFlag = value;
		m_bWait = false;
		return this;
	}

	public override int Return()
	{
		return m_DispChangeModal.GetReturnValue();
	}
}
