/*
 * Sizes and starts a web view inside a modal, then closes both through OnBackClick.
 */
using UnityEngine;

public class UIModalPassingDataForWebView : UIModalPassingData
{
	public WebUrlData			m_WebUrlData;
	public WebViewManager		m_WebViewManager;
	public GameObject			m_TopBar;

	/// <summary>
	/// Works out the web view's margins from the screen size and starts it. The margins are written
	/// into the URL data; without one the view gets neither page nor margins.
	/// </summary>
	public UIModalPassingDataForWebView Args(WebViewManager i_WebViewManager,WebUrlData i_WebUrlData=null)
	{
		m_WebViewManager = i_WebViewManager;
		m_WebUrlData = i_WebUrlData;

		int iScreenQuater = Screen.height / 2;
		Vector3 top = UIStaticRoot.instance.GetComponent<UIPanel>().transform.TransformPoint(m_TopBar.transform.localPosition);
		Vector3 v = UIStaticRoot.instance.m_StaticUIRootCam.WorldToScreenPoint(top);

		// 離すのは80px
		int top_height = (int)System.Math.Ceiling(Screen.height * 0.09f);
		if (80 > top_height)
			top_height = 80;
		
		int iNaiyoWidth = 0;
		int iNaiyoHegiht = 0;
		int iWidthLost=0;
		int iHeightLost=0;
		// Fits a 640:960 content area to the longer screen side first.
		if (Screen.height > Screen.width) {
			// 高さか横幅か
			iNaiyoHegiht = Screen.height;
			iNaiyoWidth = (int)System.Math.Ceiling(640f * Screen.height / 960f);
		} else {
			iNaiyoWidth = Screen.width;
			iNaiyoHegiht = (int)System.Math.Ceiling(960f * Screen.width / 640f);
		}


		int iHeightRemander = Screen.height - iNaiyoHegiht;
		int iWidthRemander = Screen.width - iNaiyoWidth;
			
		// When the height leftover is the smaller one, the content is refit to the screen height
		// and the spare width is split into side margins. For example, 1136×640 gives a width of
		// 427 and side margins of ceil(709 / 2) = 355.
		if (iHeightRemander < iWidthRemander) {
			// 横幅調整
			iNaiyoWidth = (int)System.Math.Ceiling(640f * Screen.height / 960f);
			if (0 < Screen.width - iNaiyoWidth) {
				iWidthLost = (int)System.Math.Ceiling((Screen.width - iNaiyoWidth) / 2f);
			}
		} else
		{
			iNaiyoHegiht = (int)System.Math.Ceiling(960f * Screen.width / 640f);
			if (0 < Screen.height - iNaiyoHegiht) {
				iHeightLost = (int)System.Math.Ceiling((Screen.height - iNaiyoHegiht) / 2f);
			}
		}
		if (m_WebUrlData != null)
			m_WebUrlData.size = new int[]{iWidthLost, top_height, iWidthLost, 0};
		m_WebViewManager.init(null,m_WebUrlData);
		m_WebViewManager.start();
		return this;
	}
	
	public void OpenFinished()
	{
		
	}
	
	/// <summary>
	/// Closes the web view at most once by clearing the reference, then closes the modal.
	/// </summary>
	public void OnBackClick()
	{
		if (m_WebViewManager != null)
		{
			m_WebViewManager.close();
			m_WebViewManager = null;
		}
		
		GetComponent<UIModal>().Close();
	}
}
