/*
 * Opens the help page in the shared web view while blocking interaction. The web view's close
 * callback lifts the block and tears the view down. Return closes the web view.
 */
using UnityEngine;

/// <summary>
/// ヘルプ画面Modal.
/// </summary>
public class UIHelpModal : UIModalPassingData<string>
{
	public UIModal myModal;
	public Transform pointObj;
	private WebUrlData data;
	private WebViewManager m_WebViewManager;

	public UIHelpModal Args(string value)
	{
		InteractionBlocker.Start();
		m_WebViewManager = WebViewManager.Instance;
		WebUrlData urlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/HelpUrlData");
		// The loaded asset's url is overwritten with the help path under MLDebugHost.APP_HOST
		// before init.
		urlData.url = MLDebugHost.APP_HOST + "help/";
		m_WebViewManager.CloseCallBack = () => {
			InteractionBlocker.End();
			m_WebViewManager.end();
			m_WebViewManager = null;
		};
		m_WebViewManager.init(null, urlData);
		m_WebViewManager.start();
		return this;
	}


	public override string Return()
	{
		if (null != data) {
			Resources.UnloadAsset(data);
		}
		m_WebViewManager.close();
		return string.Empty;
	}


	public void OnClickCancel()
	{
		myModal.Close();
	}


	public void OnClickOK(string value)
	{
		if (string.IsNullOrEmpty(value)) {
			return;
		}
	}
}
