using System;
using System.Collections;
using System.Collections.Generic;
using LibUniSWF;
using UnityEngine;
using UniLinq;

public class MetalShopModalBuyMTTop : UIModalPassingData<bool>
{
	#region message
	#endregion

	//--------------------------------------------------

	#region field

	[SerializeField, Header("Ref")]
	public	UIGrid					container;
	public	UILabel					totalTickets;

	[SerializeField, Header("Prefab")]
	public	MetalShopModalAgeCertify01		ageCheck;
	public	BuyMTListElement		containerElement;
	public	MetalShopModalHaveMT	haveCheckModal;
	public	MetalShopModalErrorBuy			errorBuyModal;
	private	UIModalManager			manager;
	private	BillingManageUtil		billingManageUtil;
	private Action					loadingEndCallback;
	private WebViewManager          webViewManager;

	#endregion

	//--------------------------------------------------

	#region method: args

	public MetalShopModalBuyMTTop Args( UIModalManager manager, Action loadingEndCallback = null)
	{
		this.manager			= manager;
		this.loadingEndCallback = loadingEndCallback;

		StartCoroutine(WaitingInitialize());

		return this;
	}

	protected IEnumerator<YieldInstruction> WaitingInitialize()
	{
		InteractionBlocker.Start();
		MLLoading.Show(false);

		var t		= Time.realtimeSinceStartup;
		var itr		= Initialize().ToTimeCheckIEnumeratorYieldInstruction( 0.01f );
		while( itr.MoveNext() )
		{
			yield return itr.Current;
		}

		MLLoading.Hide(false);
		InteractionBlocker.End();
	}
	
	private IEnumerator<YieldInstruction> Initialize()
	{
		modal.panel.alpha = 0;
		System.Collections.Generic.IEnumerable<NR_parts_mst_metal_ticket> d = null;

		while (Global.param.user == null || Global.param.user.user_param == null)
		{
			yield return null;
		}

		NReq_charge_get_mt req_charge_get_mt = new NReq_charge_get_mt();
		req_charge_get_mt.start(delegate(NReq_charge_get_mt.ResponseData res)
		{
			if (ErrorCheck.ResponceErrorCheck(res.header))
			{
				return;
			}
			List<NR_parts_mst_metal_ticket> list = new List<NR_parts_mst_metal_ticket>();
			int request_os_type = 3;
			if (SystemInfo.operatingSystem.Contains("Android"))
			{
				request_os_type = 1;
			}
			else if (SystemInfo.operatingSystem.Contains("iPhone"))
			{
				request_os_type = 2;
			}
			foreach (NR_parts_mst_metal_ticket mst_metal_ticket in res.mt)
			{
				if (mst_metal_ticket.os_type == request_os_type)
				{
					list.Add(mst_metal_ticket);
				}
			}
			d = list;
		});

		while (d == null)
		{
			yield return null;
		}
		if (GameObject.Find("BillingManageUtil") == null)
		{
			billingManageUtil = gameObject.AddComponent<BillingManageUtil>();
			billingManageUtil.setProductIdList(d);
		}

		var modalDataList = d
			.Select(e => new
			{
				price			= e.price,
				mainTickets		= e.mt,
				bonusTickets	= e.bonus_mt,
				onClick			= (Action)(() => OnClickBuy( e ))
			}).ToArray();

		for(int i=0; i<modalDataList.Length; ++i)
		{
			var data = modalDataList[i];

			BuyMTListElement element = NGUITools.AddChild(container.gameObject, containerElement.gameObject).GetComponent<BuyMTListElement>();
			element.SetParam(string.Format("メタルチケット {0}枚", data.mainTickets + data.bonusTickets), string.Format("（{0}枚＋おまけ{1}枚）", data.mainTickets, data.bonusTickets), string.Format("￥{0}", data.price), data.onClick);

			yield return null;
		}

		container.Reposition();
		container.GetComponentInParent<UIScrollView>().ResetPosition();

		totalTickets.text = Global.param.user.user_param.int_mt_all.ToString();

		//------------------------
		if(loadingEndCallback != null) loadingEndCallback();
		//------------------------

		UIModalTweenAlpha tween = gameObject.AddComponent<UIModalTweenAlpha>();
		modal.tweeners.Add( tween );

		tween.Reset();
		tween.duration = 0.7f;
		tween.PlayForward();

		while( tween.tweenFactor < 0.8f ) { yield return new WaitForEndOfFrame(); }

		var req		= new NReq_charge_check_birth();
		req.start(null);
		
		while(!req.isDone()) yield return null;

		var resBirth	= req.getResponseData();
		if(ErrorCheck.ResponceErrorCheck(resBirth.header)){ yield break; }

		bool	isSet	= resBirth.is_set == 1;
				
		if(!isSet){
			manager.Open<MetalShopModalAgeCertify01>( ageCheck ).Args( Unauthenticated );
			yield break;
		}
	}
	
	#endregion

	//--------------------------------------------------

	#region button events

	public	void	OnClickHaveCheck()
	{
		manager.Open<MetalShopModalHaveMT>( haveCheckModal ).Args(Global.param.user.user_param.int_charge, Global.param.user.user_param.int_free);
	}
	
	public void OnClickBack()
	{
		modal.Close();
	}
	
	public void OnClickOpenLaw()
	{
		if (webViewManager != null)
		{
			return;
		}

		webViewManager = WebViewManager.Instance;
		WebUrlData webUrlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
		webUrlData.url = MLDebugHost.APP_HOST + "help/index3.php";
		webViewManager.CloseCallBack = (() => { webViewManager.end(); webViewManager = null; });
		
		UIModalManager manager = FindObjectOfType<UIModalManager>();
		UIModalPassingDataForWebView window = manager.Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView);
		window.Args(webViewManager, webUrlData).Callback(delegate ()
		{
			if (webViewManager != null)
			{
				webViewManager = null;
			}
		}).GetComponent<UIPanel>().depth = 150;
	}


	public void OnClickOpenFund()
	{
		if (webViewManager != null)
		{
			return;
		}

		webViewManager = WebViewManager.Instance;
		WebUrlData webUrlData = Resources.Load<WebUrlData>("Prefabs/9300_WebView/InfoUrlData");
		webUrlData.url = MLDebugHost.APP_HOST + "help/index5.php";
		webViewManager.CloseCallBack = (() => { webViewManager.end(); webViewManager = null; });

		UIModalManager manager = FindObjectOfType<UIModalManager>();
		UIModalPassingDataForWebView window = manager.Open<UIModalPassingDataForWebView>(UIStaticRoot.GetUIStaticObjectPool().m_ModalWebView);
		window.Args(webViewManager, webUrlData).Callback(delegate ()
		{
			if (webViewManager != null)
			{
				webViewManager = null;
			}
		}).GetComponent<UIPanel>().depth = 150;
	}	
	#endregion

	//--------------------------------------------------

	#region method

	private void Unauthenticated()
	{
		modal.Close();
	}
	
	private void OnClickBuy( NR_parts_mst_metal_ticket mst_metal_ticket)
	{
		UIModalGeneralPurpose	gmanager= manager.GetComponent<UIModalGeneralPurpose>();
		NR_parts_mst_metal_ticket e = mst_metal_ticket;

		#region Impl
		InteractionBlocker.Start();
		MLLoading.Show(false);
		
		NReq_charge_check_purchase	req	= new NReq_charge_check_purchase();
		req.start( e.mt_id,
			delegate(NReq_charge_check_purchase.ResponseData i_res_check){
				InteractionBlocker.End();
				MLLoading.Hide(false);
				
				if( ErrorCheck.ResponceErrorCheck( i_res_check.header ) ){ return; }
				
				bool	isLimit	= i_res_check.is_limit == 1;
						
				if( !isLimit ) {
					#if UNITY_EDITOR || UNITY_EDITOR_WIN
					
					StartCoroutine( OnClickBuyForEditor( gmanager, e ) );
					
					#else
					
					InteractionBlocker.Start();
					MLLoading.Show(false);
					
					System.Action	onSuccess	= delegate {
						FinishAndUpdateTicket(gmanager, TextGet.GetText(StringTableKeys.KEY.buy_mt_modal_done), false, true);
						returnValue = true;
					};
					System.Action	onFailure	= delegate {
						FinishAndUpdateTicket(gmanager, "失敗しました。");
					};
					System.Action	onCancel	= delegate {
						FinishAndUpdateTicket(gmanager, TextGet.GetText(StringTableKeys.KEY.buy_mt_modal_cancel));
					};
					System.Action	onStoppedCompleted = delegate {
						FinishAndUpdateTicket(gmanager, "前回MT購入の際に不具合が発生しました\nが現在は復旧しております。\nMTが付与されているか、お客様による確認を\nお願い致します。", true);
					};

					billingManageUtil.StartBuyItem( e.product_id, onSuccess, onFailure, onCancel, onStoppedCompleted );
					
					#endif
				}
				else{
					manager.Open<MetalShopModalErrorBuy>( errorBuyModal ).Args(i_res_check.age_type - 1);
				}
			}
		);
		#endregion
	}
	
	private	IEnumerator<YieldInstruction>	OnClickBuyForEditor(UIModalGeneralPurpose	gmanager, NR_parts_mst_metal_ticket	mst_metal_ticket)
	{
		#region Impl
		
		System.Action blockerStart = delegate {
			MLLoading.Show(false);
			InteractionBlocker.Start();
		};
		System.Action blockerEnd = delegate {
			MLLoading.Hide(false);
			InteractionBlocker.End();
		};
		
		string message	= string.Format("メタルチケット{0}枚を、{1}円で購入しますか？(このモーダルはダミーモーダルです。実際はネイティブのモーダルです。)", mst_metal_ticket.mt + mst_metal_ticket.bonus_mt, mst_metal_ticket.price);
		bool? answer = null;
		gmanager.Confirm( message, delegate(bool e) { answer = e; } ); while(!(answer != null)) yield return null;
		
		if(!(bool)answer){ gmanager.Alert("キャンセルしました。"); yield break; }

		NReq_charge_check_purchase	check_req	= new NReq_charge_check_purchase();
		check_req.start( mst_metal_ticket.mt_id, null );
		blockerStart();		
		while(!check_req.isDone()) yield return null;
		blockerEnd();
		
		var	i_res_check		= check_req.getResponseData();
		if(ErrorCheck.ResponceErrorCheck( i_res_check.header )){ yield break; }
		
		bool	isLimit	= i_res_check.is_limit == 1;
		if( !isLimit )
		{
			NReq_charge_prepare_purchase	prepare_req	= new NReq_charge_prepare_purchase();
			prepare_req.start( mst_metal_ticket.mt_id, null );
			blockerStart();		
			while(!prepare_req.isDone()) yield return null;
			blockerEnd();
			
			var	i_res		= prepare_req.getResponseData();
			if(ErrorCheck.ResponceErrorCheck( i_res.header )){ yield break; }
					
			string	transactionId	= i_res.transaction_id.ToString();
							
			NReq_charge_complete_purchase	comp_req	= new NReq_charge_complete_purchase();
			comp_req.start( System.Convert.ToInt64(transactionId), "Editor Test", string.Empty, null );
			blockerStart();
			
			while(!comp_req.isDone()) yield return null;
			
			blockerEnd();
			
			var				i_res_comp		= comp_req.getResponseData();
							
			if(ErrorCheck.ResponceErrorCheck( i_res_comp.header )){ yield break; }
					
			VoiceUtility.PlayMetalShopTicketVoice();
			
			gmanager.Alert("購入しました。");
			returnValue = true;
			
			Global.param.user.SetUserParam( i_res_comp.user_param );
								
			totalTickets.text = Global.param.user.user_param.int_mt_all.ToString();
		}
		else{
			manager.Open<MetalShopModalErrorBuy>( errorBuyModal ).Args(i_res_check.age_type - 1);
		}
		#endregion
	}
	#region FinishAndUpdateTicket
	private void FinishAndUpdateTicket(UIModalGeneralPurpose i_modalManager = null, string i_modalMessage = null, bool i_isBigModal = false, bool i_bSuccess = false)
	{
		if (!i_isBigModal)
		{
			if (i_modalManager != null && i_modalMessage != null)
			{
				i_modalManager.Alert(i_modalMessage);
			}
		}
		else if (i_modalManager != null && i_modalMessage != null)
		{
			i_modalManager.Alert(i_modalMessage, null, UIModalGeneralPurposeFlags.Big, null);
		}
		if (i_bSuccess && "MetalShopScene".Equals(Application.loadedLevelName))
		{
			VoiceUtility.PlayMetalShopTicketVoice();
		}
		InteractionBlocker.End();
		MLLoading.Hide(false);
		totalTickets.text = Global.param.user.user_param.int_mt_all.ToString();
	}
	#endregion
	
	#endregion
}
