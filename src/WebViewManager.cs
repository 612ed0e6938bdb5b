using UnityEngine;
using System;

/// <summary>
/// The one web view. init takes the page and margins, start shows it, close hides it and
/// reports through CloseCallBack, end drops it. The device's web view is not reached: the page,
/// margins and shown state are kept here.
/// </summary>
public class WebViewManager : MonoBehaviour
{
	private static WebViewManager	smInstance	= null;

	/// <summary>
	/// Made on first use and kept across scenes.
	/// </summary>
	public static WebViewManager Instance
	{
		get
		{
			if (smInstance == null)
			{
				GameObject obj = new GameObject("WebViewManager");
				smInstance = obj.AddComponent<WebViewManager>();
				DontDestroyOnLoad(obj);
			}
			return smInstance;
		}
	}

	/// <summary>
	/// Called once by close(); callers usually end() in it.
	/// </summary>
	public Action	CloseCallBack;

	private GameObject	m_callbackObject;
	private string		m_url;
	private int[]		m_margins;
	private bool		m_bShow;


	public void init(GameObject i_callbackObject, WebUrlData i_data)
	{
		m_callbackObject	= i_callbackObject;
		m_url				= (i_data != null) ? i_data.url : null;
		m_margins			= (i_data != null && i_data.size != null) ? (int[])i_data.size.Clone() : new int[] { 0, 0, 0, 0 };
		m_bShow				= false;
	}

	public void start()
	{
		if (string.IsNullOrEmpty(m_url))
		{
			Debug.LogWarning("WebViewManager::start() url がありません");
			return;
		}
		m_bShow = true;
	}

	public void close()
	{
		m_bShow = false;
		Action l_cb = CloseCallBack;
		CloseCallBack = null;
		if (l_cb != null)
		{
			l_cb();
		}
	}

	public void end()
	{
		m_bShow				= false;
		m_url				= null;
		m_margins			= null;
		m_callbackObject	= null;
		CloseCallBack		= null;
	}

	void OnDestroy()
	{
		if (smInstance == this)
		{
			smInstance = null;
		}
	}
}
