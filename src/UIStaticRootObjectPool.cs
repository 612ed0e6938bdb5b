/*
 * Holds references to the web-view modal data and modal manager.
 */
using UnityEngine;

public class UIStaticRootObjectPool : MonoBehaviour 
{

	public UIModalPassingDataForWebView	m_ModalWebView;
	public UIModalManager				m_ModalManager;
}
