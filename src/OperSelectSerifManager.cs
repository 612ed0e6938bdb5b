/*
 * Holds an AdvWindowController and passes null to its Initialize when this manager is initialized.
 */
using UnityEngine;

public class OperSelectSerifManager : MonoBehaviour
{
	public AdvWindowController m_WindowController;
	
	public void Initialize()
	{
		m_WindowController.Initialize( null );
	}
	
	// セットメッセージ
	public void SendLines( MLConstantEnum.SERIF i_Timming, string i_OperId )
	{
	}
	
	// セットメッセージ
	public void SendLines( string i_SerifId, string i_OperId )
	{
	}
}
