/*
 * Passing data for the name confirmation modal: Args puts the name in the label and sets bComp,
 * which the modal's Processing waits on. Return reports that modal's Result.
 */
using UnityEngine;



public class UIModalPassingDataForNameChk : UIModalPassingData<bool>
{
	public ModalNameInputChk m_NameInputChk; //!< 名前確認

	public UILabel	m_Label;		//!<	ラベル

	private bool m_bComp;		//!< 登録終了

	public bool bComp
	{
		get
		{
			return m_bComp;
		}
	}

	public UIModalPassingDataForNameChk Args( string value )
	{
		if(null != m_Label)
		{
			m_Label.text = string.Empty;
			m_Label.text = value;
		}
		// bComp is set even without a label, so the modal stops waiting either way.
		m_bComp = true;										//	情報設定したぜ.
		return this;
	}

	public override bool Return()
	{
		return m_NameInputChk.Result;
	}

}
