/**
 *	@file	AppHttpRequestManagerUniWeb.cs
 *	@brief	UniWeb版HTTPリクエスト管理.
 */

using UnityEngine;

/*! HTTPリクエスト管理.*/
public class AppHttpRequestManagerUniWeb : RaHttpRequestManagerBase
{
	/*! リクエストパラメータ.*/
	private class RequestParam : RequestParamBase
	{
		//=========================================================
		// 変数.
		//=========================================================
		public HTTP.Request			request{ get; set; }
		/// <summary>
		/// Called from _onResult with the success flag, request id, response and this parameter
		/// object, which the caller can pass back to addRequest(object) to retry.
		/// </summary>
		public callbackLoaded		callbackFunc{ get; set; }		//!< コールバック.
	
		/// <summary>
		/// send uses this to pick the verb: true sends POST and false sends GET.
		/// </summary>
		public bool					doPost{ get; set; }
		
		//=========================================================
		// 関数.
		//=========================================================
		public override void destroy()
		{
			// Base cleanup runs first, then resetWWW drops the request reference.
			base.destroy();
			resetWWW();
		}
		
		public override void send()
		{
			// With a form, the request carries the form and an extra x-platform header added to
			// the form's headers; without one, only the verb and the URL from NetErrorTest.URL are
			// given.
			if(wwwForm != null)
			{
				wwwForm.headers.Add("x-platform", "android");
				if(doPost)
				{
					request = new HTTP.Request("POST", NetErrorTest.URL(url), wwwForm);
				}
				else
				{
					request = new HTTP.Request("GET", NetErrorTest.URL(url), wwwForm);
				}
			}
			else
			{
				if(doPost)
				{
					request = new HTTP.Request("POST", NetErrorTest.URL(url));
				}
				else
				{
					request = new HTTP.Request("GET", NetErrorTest.URL(url));
				}
			}
			// Gzip acceptance is switched off before Send.
			request.acceptGzip = false;
			request.Send();
		}
		
		public override bool isDone()
		{
			// A request that was never created or has been reset counts as done, so polling does
			// not wait on a null request.
			bool result = true;
			if(request != null && !request.isDone)
			{
				result = false;
			}
			return result;
		}
		
		public override bool isError()
		{
			// Error is the default: success needs a request, no exception, a response and status
			// exactly 200, so a 204 or 304 also reports an error.
			bool result = true;
			if(request != null && (request.exception == null) && (request.response != null) && (request.response.status == 200))
			{
				result = false;
			}
			return result;
		}
		
		public override void resetWWW()
		{
			request = null;
		}
	};
	
	/*! コールバック.
	* \param	i_bSuccess	成功
	* \param	i_RequestID	リクエストID
	* \param	i_Response	リクエスト先からの返答
	* \param	i_RequestParam	リクエストパラメータ
	*/
	public delegate	void	callbackLoaded( bool i_bSuccess, uint i_RequestID, HTTP.Response i_Response, object i_RequestParam );
	
	//=========================================================
	// 変数.
	//=========================================================
	private static	AppHttpRequestManagerUniWeb	mst_Instance = null;
	
	
	//=========================================================
	// 関数.
	//=========================================================
	
	//---------------------------------------------------------
	// コンストラクタ.
	//---------------------------------------------------------
	private AppHttpRequestManagerUniWeb()
	{

	}

	//---------------------------------------------------------
	/*! リザルト.*/
	protected override void	_onResult(bool i_bSuccess, RequestParamBase i_Param)
	{
		// The cast expects the RequestParam built in addRequest; any other RequestParamBase
		// subtype throws InvalidCastException here.
		RequestParam Param = (RequestParam)i_Param;
		if(Param.callbackFunc != null)
		{
			// On failure the response is passed as null even if one arrived.
			Param.callbackFunc(i_bSuccess, Param.id, i_bSuccess==false ? null : Param.request.response, Param);
		}
	}
	
	/*! インスタンス生成.*/
	public static AppHttpRequestManagerUniWeb getInstance()
	{
		// Created on the first call and reused afterwards.
		if(mst_Instance == null)
		{
			mst_Instance = new AppHttpRequestManagerUniWeb();
		}
		return mst_Instance;
	}

	
	/*! リクエスト追加.*/
	public uint	addRequest(callbackLoaded i_callbackFunc, bool i_bUseException, string i_Url)
	{
		return this.addRequest(i_callbackFunc, i_bUseException, i_Url, null);
	}
	
	/*! リクエスト追加(Form付き).*/
	public uint	addRequest(callbackLoaded i_callbackFunc, bool i_bUseException, string i_Url, WWWForm i_Form)
	{
		// Defaults to RETRY_COUNT_MAX retries and POST.
		return this.addRequest(i_callbackFunc, i_bUseException, i_Url, i_Form, RETRY_COUNT_MAX, true);
	}

	/*! リクエスト追加(Form付き).*/
	public uint	addRequest(callbackLoaded i_callbackFunc, bool i_bUseException, string i_Url, WWWForm i_Form, int i_RetryCount, bool i_doPost)
	{
		// The HTTP request is only created in send, so it starts null.
		RequestParam Param = new RequestParam();
		Param.request = null;
		Param.callbackFunc = i_callbackFunc;
		Param.doPost = i_doPost;
		return this._setupRequestParam(Param, i_Url, i_Form, i_bUseException, i_RetryCount);
	}

	/*! リクエスト追加(パラメータ情報から再試行).*/
	public uint	addRequest(object i_RequestParam)
	{
		RequestParam Param = (RequestParam)i_RequestParam;
		// The same parameter object is queued again with its url, form, callback and verb, with
		// RETRY_COUNT_MAX as the retry count.
		return this._retryRequestParam(Param, RETRY_COUNT_MAX);
	}
}
