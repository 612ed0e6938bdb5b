/*
 * Opens the battle help page in a web view modal at panel depth 150. Both the web view close
 * callback and the modal callback end the manager, and the close callback also unloads the URL
 * asset.
 */
using System;
using UnityEngine;

///////////////////////////////////////////////////////
public class BattleModalHelp : UIModalPassingData<string>
{
	private WebViewManager m_WebViewManager;
	private WebUrlData data;

	public BattleModalHelp Args(string value)
	{
		// While a web view opened here is still active, repeated calls do nothing until a close
		// clears this field.
		if (m_WebViewManager != null) {
			return this;
		}
		
		m_WebViewManager = WebViewManager.Instance;
		data = Resources.Load<WebUrlData>("Prefabs/9300_WebView/BattleUrlData");
		data.url = MLDebugHost.APP_HOST+"help/index4.php";

		m_WebViewManager.CloseCallBack = () =>
		{
			m_WebViewManager.end();
			m_WebViewManager = null;
			if( null != data )
			{
				Resources.UnloadAsset( data );
				data = null;
			}
		};

		UnityEngine.Object.FindObjectOfType<UIModalManager>().Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView).Args(m_WebViewManager,data)
		 .Callback(() =>
		{
			if(m_WebViewManager!=null) {
			m_WebViewManager.end();
			m_WebViewManager = null;
			}

		}).gameObject.GetComponent<UIPanel>().depth=150;
		return this;
	}

	//閉じるボタンが押された時
	public void Close()
	{
		modal.Close();
	}
}
