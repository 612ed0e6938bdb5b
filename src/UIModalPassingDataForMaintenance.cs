/*
 * Passing data for the maintenance modal: Args writes the message into the label when one is
 * assigned and returns itself for chaining.
 */
using UnityEngine;



public class UIModalPassingDataForMaintenance : UIModalPassingData
{
	public ModalMaintenance m_Maintenance; //!< メンテナンス

	public UILabel	m_Label;		//!<	ラベル

	public UIModalPassingDataForMaintenance Args( string value )
	{
		if(null != m_Label)
		{
			m_Label.text = value;
		}
		return this;
	}

}
