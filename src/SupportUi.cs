/*
 * Opens a support web view and leads to the data takeover panel. Suppot loads a WebUrlData from
 * Resources, points it at MLDebugHost.APP_HOST plus "support/" and opens it in a modal.
 * m_WebViewManager and data record that a view is open. EndWeb closes the view and unloads the
 * asset; it runs when the panel shuts and from Back while data is held.
 */
using UnityEngine;

/// <summary>
/// サポートUIクラス.
/// </summary>
public class SupportUi : ML_UIPanelBase
{
    public ML_PanelManager      m_PanelManager;

    /// <summary>
    /// ステートマシン.
    /// </summary>
    protected SimpleStateMachine m_StateMachine;
    public Transform pointObj = null;

    /// <summary>
    /// Non-null while the web view opened by Suppot is held, and a second Suppot call returns early
    /// on it.
    /// </summary>
    private WebViewManager m_WebViewManager = null;

    /// <summary>
    /// Kept after the view opens so EndWeb can unload it. Back treats a non-null value as an open
    /// web view.
    /// </summary>
    private WebUrlData data = null;
	
	private void Awake()
	{
		if( m_StateMachine == null )
		{
			m_StateMachine	= new SimpleStateMachine();
		}
		m_StateMachine.Goto(_wait);
	}
	
	private void Update()
	{
		if( m_StateMachine != null )
		{
			m_StateMachine.Update();
		}
	}

	/// <summary>
	/// 画面を表示する時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void StartPanel()
	{
		m_StateMachine.Goto(_beforeShowPanel);
		
		base.StartPanel();
	}

	/// <summary>
	/// 画面を非表示にする時に呼ばれます.
	/// </summary>
	[HideInInspector]
	public override void ShutPanel()
    {
		m_StateMachine.Goto(_beforeShutPanel);

        base.ShutPanel();
    }

    protected void _beforeShowPanel(bool i_bFirst)
    {
        Init();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    protected void _beforeShutPanel(bool i_bFirst)
    {
        // The web view is ended before _endRady, so a view left open does not outlive the panel.
        EndWeb();
        _endRady();
        m_StateMachine.Goto(_wait);
    }

    public void Init()
    {
    }

    public void Suppot()
    {
        if (m_WebViewManager != null)
        {
            return;
        }
        m_WebViewManager = WebViewManager.Instance;
        data = Resources.Load<WebUrlData>("Prefabs/9300_WebView/SuppotUrlData");
        data.url = MLDebugHost.APP_HOST + "support/";
        m_WebViewManager.CloseCallBack = () =>
        {
            m_WebViewManager.end();
            // The close callback ends the manager and clears the field, but data is cleared only
            // by EndWeb.
            m_WebViewManager = null;
        };
        FindObjectOfType<UIModalManager>()
            .Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView)
            .Args(m_WebViewManager, data)
            .Callback(() =>
                {
                    if (m_WebViewManager != null)
                    {
                        m_WebViewManager = null;
                    }
                });
    }

    public void EndWeb()
    {
        if (m_WebViewManager != null)
        {
            m_WebViewManager.close();
        }
        if (null != data)
        {
            Resources.UnloadAsset(data);
            data = null;
        }
    }
    /// <summary>
    /// データ引き継ぎボタンが押されている
    /// </summary>
    public void DataTakeOver()
    {
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.DataTakeoverUi, false);
    }

	/// <summary>
	/// メニュー画面に戻るボタンが押されている.
	/// </summary>
	public void Back()
    {
        // While data is held, the first Back only ends the web view. A second Back, with data now
        // null, returns to the menu top panel.
        if (null != data)
        {
            EndWeb();
            return;
        }
        m_PanelManager.PanelChangeByIndex((int)MLMenuPanelManager.Panel_Kind.MenuTopUi, false);
    }


}
