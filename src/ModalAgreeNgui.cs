/*
 * Agreement modal whose OK button is enabled only while the checkbox is ticked. Each policy
 * handler builds a page URL on MLDebugHost.APP_HOST and passes it to _openWebview. _openWebview
 * points a shared URL data asset at that page and opens the web view modal through the modal
 * manager.
 */
using UnityEngine;
using System.Collections;

public class ModalAgreeNgui : WaitOpenUIModal
{
	//-----------------------------------------------.
	// Inner Param.
	//-----------------------------------------------.
	public UICheckBox	m_CheckBox;				//!<	チェックボックス
	public UIButton		m_BtnCheck;				//!<	OKボタン
	public WebViewManager m_WebViewManager;	//!<	WebView.
	private UIModalManager m_ModalManager;	//!<	モーダル管理.
	
	protected override IEnumerator Processing()
	{
		m_ModalManager = GameObject.Find("Modal Manager").GetComponent<UIModalManager>();

		yield break;
	}
	
	public void OnUserPolicy()
	{
		string strUrl = MLDebugHost.APP_HOST + "help/index2-1.php";
		_openWebview(strUrl);
	}
	
	public void OnPrivvacyPolicy()
	{
		string strUrl = MLDebugHost.APP_HOST + "help/index2-2.php";
		_openWebview(strUrl);
	}

	private void Update()
	{
		if (null != m_CheckBox)
		{
			// This check is polled every frame, and the button is written only when its state
			// differs from the checkbox flag.
			if (m_CheckBox.m_bFlag)
			{
				if (!m_BtnCheck.isEnabled)
				{
					m_BtnCheck.isEnabled = true;
				}
			}
			else
			{
				if (m_BtnCheck.isEnabled)
				{
					m_BtnCheck.isEnabled = false;
				}
			}
		}

	}

	//-----------------------------------------------.
	private void _openWebview( string i_Url )
	{
		// A held web view means one is already open, so further taps are ignored until a close
		// callback clears the field.
		if (null != m_WebViewManager)
		{
			return;
		}
		m_WebViewManager = WebViewManager.Instance;

		WebUrlData data = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
		// The loaded asset's url is overwritten in place, so it holds the last page requested.
		data.url = i_Url;
		
		// Both the web view's own close callback and the modal callback end the web view; the null
		// check makes whichever runs second do nothing.
		m_WebViewManager.CloseCallBack = () =>
		{
			if (null != m_WebViewManager)
			{
				//	WebView閉じる.
				m_WebViewManager.end();
				m_WebViewManager = null;
			}
		};
		
		// The opened modal's panel gets depth 150, which NGUI draws over panels of lower depth.
		FindObjectOfType<UIModalManager>().Open(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView)
			.Args(m_WebViewManager, data)
			.Callback(() =>
			              {
							          //	WebView閉じる.
							          if( m_WebViewManager != null )
							          {
							          	m_WebViewManager.end();
							          	m_WebViewManager = null;
							          }
						          }
			).GetComponent<UIPanel>().depth = 150;
	}
}
