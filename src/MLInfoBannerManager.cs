/*
 * Rotates server-supplied information banners and turns a tap on the current banner into a web
 * page or a scene shortcut. Initialize hands the banner file names to the texture loader and
 * passes its callback through, so the callback runs when loading completes. With no data, or
 * during the tutorial, it shows only the general banner and marks itself stand-alone. StartDisplay
 * starts a repeating timer that advances the index and cross-fades to the next texture. Taps are
 * accepted only after a cross-fade finishes or the web view modal closes.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class MLInfoBannerManager : MonoBehaviour
{
	public MLBannerTextureLoader m_BannerLoader = null;
	public MLBannerChanger m_BannerChanger = null;
	private bool m_bInit = false;
	/// <summary>
	/// Gate for taps. It is cleared when a change starts or a tap is handled, and set when a swap
	/// finishes or the web view closes, so a tap before the first swap does nothing.
	/// </summary>
	private bool m_bActive = false;
	/// <summary>
	/// Set when there is no banner data or the tutorial is running. StartDisplay and StopDisplay
	/// then return without doing anything.
	/// </summary>
	private bool m_bStandAlone = false;
	private System.Action m_CallBack = null;
	private NR_parts_sys_banner[] m_BannerData = null;
	private int m_BannarDataLength = 0;
	private int m_Index = 0;
	private MLTimer m_Timer = null;
	private WebViewManager m_WebViewManager = null;

	/// <summary>
	/// 初期化処理
	/// </summary>
	//---------------------------------------------------------------------------
	public void Initialize(NR_parts_sys_banner[] i_BannerData = null, System.Action i_CallBack = null)
	{
		if ((null == i_BannerData) || (MLTutorialManager.bTutorial))
		{
			m_BannerChanger.StartDisplay(m_BannerLoader.m_GeneralBanner);
			m_bStandAlone = true;
			// In this path the callback runs immediately instead of after loading.
			if (null != i_CallBack)
			{
				i_CallBack();
			}
			return;
		}

		m_BannerData = i_BannerData;
		m_CallBack = i_CallBack;
		m_BannarDataLength = 0;

		if (null != m_BannerData)
		{
			m_BannarDataLength = m_BannerData.Length;
		}

		m_Index = 0;
		List<string> fileNameList = new List<string>();

		m_BannerData.Do((banner) =>
		{
			fileNameList.Add(banner.banner);
		});

		m_BannerLoader.Initialize(fileNameList);
		m_BannerLoader.LoadStart(m_CallBack);
	}

	/// <summary>
	/// 演出の開始
	/// </summary>
	//---------------------------------------------------------------------------
	public void StartDisplay()
	{
		if (true == m_bStandAlone)
		{
			return;
		}
		
		// 演出の開始
	    m_Timer = new MLTimer();
		m_Timer.TimerAction = TimerAction;
		// Update feeds Time.deltaTime to the timer, and each elapsed interval of 6000 triggers
		// TimerAction.
		m_Timer.Interval = 6000;
		m_Timer.Start(false);

		// バナー用テクスチャの設定
		m_Index = 0;
		// Restarts from the first banner on every call and needs at least one banner in
		// m_BannerData.
		Texture2D tex = m_BannerLoader.GetTexture(m_BannerData[m_Index].banner);
		m_BannerChanger.StartDisplay(tex);
	}

	/// <summary>
	/// 演出の停止
	/// </summary>
	//---------------------------------------------------------------------------
	public void StopDisplay()
	{
		if((true == m_bStandAlone) || (null == m_Timer))
		{
			return;
		}
		
		// 演出の停止
		m_Timer.Stop();
	}
	
	/// <summary>
	/// バナーをクリックしたときの処理
	/// </summary>
	//---------------------------------------------------------------------------
	private void OnClick()
	{
		if (MLTutorialManager.bTutorial)
			return;

		if (false == m_bActive)
		{
			return;
		}

		m_bActive = false;
		_clickAction();
	}
	
	/// <summary>
	/// 更新
	/// </summary>
	//---------------------------------------------------------------------------
	private void Update()
	{
		if (null != m_Timer)
		{
			m_Timer.Update(Time.deltaTime);
		}
	}
	
	/// <summary>
	/// タイマーの更新
	/// </summary>
	//---------------------------------------------------------------------------
	private void TimerAction(object obj)
	{
		m_bActive = false;
		_indexIncrement();
		Texture2D tex = m_BannerLoader.GetTexture(m_BannerData[m_Index].banner);
		m_BannerChanger.ChangeDisplay(tex, () =>{ m_bActive = true; });
	}
	
	/// <summary>
	/// バナーNo.の入れ替え
	/// </summary>
	//---------------------------------------------------------------------------
	private void _indexIncrement()
	{
		m_Index++;
		// Wraps back to 0. For example, with 3 banners the index goes 0, 1, 2, 0.
		if (m_BannarDataLength <= m_Index)
		{
			m_Index = 0;
		}
	}

	/// <summary>
	/// バナーをクリックしたときの処理
	/// </summary>
	//---------------------------------------------------------------------------
	private void _clickAction()
	{
		if (MLTutorialManager.bTutorial)
			return;

		if (null == m_BannerData)
		{
			return;
		}

		// 通常バナーの場合の処理
		int page = -1;
		// A numeric link opens the news page with that number, and -1 counts as no page. A
		// non-numeric link still goes on to the checks below.
		if (int.TryParse(m_BannerData[m_Index].link, out page))
		{
			if (page != -1)
			{
				_openWebView(page);
			}
		}

		// ショートカットバナーの処理
		if (m_BannerData[m_Index].link.Contains("lot_"))
		{
			// 引いた時に分かるように下準備
			Global.commParam.ShotCutGachaId = m_BannerData[m_Index].link;
			// ガチャ中 ルーレット
			if (m_BannerData[m_Index].link.Contains("nomal_"))
			{
				Global.commParam.ShotCutOrder = ShotCutKind.MetalShop_Event_Gacha;
				MLSceneManager.ChangeScene("MetalShopScene");
				return;
			}
			// ガチャトップ
			else if (m_BannerData[m_Index].link.Contains("voice_"))
			{
				Global.commParam.ShotCutOrder = ShotCutKind.MetalShop_Voice_Gacha;
				MLSceneManager.ChangeScene("MetalShopScene");
				return;
			}
		}

		string key = m_BannerData[m_Index].link;
		// Keys not listed, and "NONE", do nothing.
		switch (key)
		{
			case "NONE":
				break;
			// 日替わり討伐
			case "DAYLY_MADDOG":
				Global.commParam.ShotCutOrder = ShotCutKind.HunterOffice_Daily_Maddog;
				MLSceneManager.ChangeScene("HunterOfficeScene");
				break;
			// 日替わりクエスト
			case "DAYLY_QUEST":
				Global.commParam.ShotCutOrder = ShotCutKind.HunterOffice_Daily_Quest;
				MLSceneManager.ChangeScene("HunterOfficeScene");
				break;
			// 日替わりターゲット
			case "DAYLY_TARGET":
				Global.commParam.ShotCutOrder = ShotCutKind.HunterOffice_Daily_Target;
				MLSceneManager.ChangeScene("HunterOfficeScene");
				break;
		}
	}
	
	/// <summary>
	/// Webviewを開く
	/// </summary>
	//---------------------------------------------------------------------------
	private void _openWebView(int i_Page)
	{
		// Allows only one web view at a time; a tap while one is open returns here.
		if (null != m_WebViewManager)
		{
			return;
		}

		m_WebViewManager = WebViewManager.Instance;
		WebUrlData urldata = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
		// Sets the url on the asset returned by Resources.Load. For example, page 12 gives
		// APP_HOST + "news/12/".
		urldata.url = MLDebugHost.APP_HOST + "news/" + i_Page + "/";
		
		m_WebViewManager.CloseCallBack = () =>
		{
			m_WebViewManager.end();
			m_WebViewManager = null;
		};
		
		UIModalManager uImodalmanager = FindObjectOfType<UIModalManager>();
		uImodalmanager.Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView).Args(m_WebViewManager, urldata).Callback(()=>
		{
			if (null != m_WebViewManager)
			{
				m_WebViewManager = null;
			}
			
			m_bActive = true;
		});
	}
}
