/*
 * Requests shop/get_rental_tank with an empty body and exposes the reply as a ResponseData holding
 * rental tank entries and user tank entries. A caller runs start, which stores the callback and
 * hands the path and body to the inherited _request. The NRequestBase overrides then build
 * m_ResponseData, either from the full reply through initialize or from the header only through
 * initializeHeader. _isDoneFunction passes that same object to the stored callback. An instance
 * holds one callback and one response at a time, so calling start again replaces the earlier
 * callback.
 */
using System;
using System.Collections.Generic;

/**
 * shop/get_rental_tank API用リクエストクラス
 */
public class NReq_shop_get_rental_tank : NRequestBase
{
	/// <summary>
	/// Completion callback signature; it receives whatever m_ResponseData holds when
	/// _isDoneFunction runs, which is null if neither parse hook has assigned it yet.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_shop_get_rental_tank()
	{
		// Clears the inherited retry flag for this request type.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		// initialize returns false only for a null i_Data, so that is the one case this branch
		// throws for.
		if(!this.m_ResponseData.initialize(i_Data)){
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// A fresh object replaces any earlier one; its rental_tank and user_tank arrays stay null
		// here, because only initialize assigns them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// A header failure is reported through the base _error instead of the exception used
			// for the full body.
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}
	
	//==============================================
	// レスポンスデータクラス
	//==============================================
	public new class ResponseData :NR_Base_response_parts
	{
		/// <summary>
		/// レンタル戦車 一覧
		/// </summary>
		private NR_parts_mst_rental_tank[] m_rental_tank;
		/// <summary>
		/// ユーザ戦車 一覧 mstから生成されたユーザ戦車オブジェクト
		/// </summary>
		private NR_parts_user_tank[] m_user_tank;

		//==============================================
		// レスポンスデータクラス
		//==============================================
		public ResponseData()
		{

		}

		public override bool initialize(Dictionary<object,object>  i_Data)
		{
			if(i_Data == null){
				return false;
			}

			// Reads keys "header", "rental_tank" and "user_tank"; the method returns true for any
			// non-null i_Data, whatever these helpers produce.
			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			NRequestUtil < NR_parts_mst_rental_tank >.createAndInitPartsArray(out this.m_rental_tank , i_Data ,"rental_tank", true);
			NRequestUtil < NR_parts_user_tank >.createAndInitPartsArray(out this.m_user_tank , i_Data ,"user_tank", true);

			return true;
		}		
		
		/// <summary>
		/// レンタル戦車 一覧
		/// </summary>
		public NR_parts_mst_rental_tank[] rental_tank 
		{
			get { return this.m_rental_tank; }

		}
		/// <summary>
		/// ユーザ戦車 一覧 mstから生成されたユーザ戦車オブジェクト
		/// </summary>
		public NR_parts_user_tank[] user_tank 
		{
			get { return this.m_user_tank; }

		}
	};

	public void start(callbackIsDone i_callback = null)
	{
		// The body stays empty because start takes no request parameters.
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		m_CallBackIsDone = i_callback;
		this._request("shop/get_rental_tank",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// With the default null callback, completion does nothing here, and the result can still
		// be read through getResponseData.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
