/*
 * Requests shop/get_shop_item for an int type and a string camp_id, and parses the reply into shop
 * item entries and the user's shop item entries. start puts both arguments into a Hashtable body,
 * keeps the callback and calls the inherited _request. The parse overrides then replace
 * m_ResponseData, fully or from the header alone. _isDoneFunction hands that object to the
 * callback, and getResponseData returns the same reference.
 */
using System;
using System.Collections.Generic;

/**
 * shop/get_shop_item API用リクエストクラス
 */
public class NReq_shop_get_shop_item : NRequestBase
{
	/// <summary>
	/// Completion callback type; the argument is the instance's current m_ResponseData, not a copy.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_shop_get_shop_item()
	{
		// Turns off the inherited retry flag for this request.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// Reached only when i_Data is null, since that is the sole false path of initialize.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// Discards any earlier response; after this path shop_item and user_shop_item read as null
		// because only initialize fills them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// Unlike the full-body path, this does not throw and leaves the new, header-only
			// object in place.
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
		/// ショップアイテム一覧
		/// </summary>
		private NR_parts_mst_shop_item[] m_shop_item;
		/// <summary>
		/// ユーザ所持ショップアイテム一覧 mstから生成されたユーザショップアイテムオブジェクト
		/// </summary>
		private NR_parts_user_shop_item[] m_user_shop_item;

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

			// The header part and both arrays pass true as the last argument; the result is true
			// for any non-null i_Data.
			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			NRequestUtil < NR_parts_mst_shop_item >.createAndInitPartsArray(out this.m_shop_item , i_Data ,"shop_item", true);
			NRequestUtil < NR_parts_user_shop_item >.createAndInitPartsArray(out this.m_user_shop_item , i_Data ,"user_shop_item", true);

			return true;
		}		
		
		/// <summary>
		/// ショップアイテム一覧
		/// </summary>
		public NR_parts_mst_shop_item[] shop_item 
		{
			get { return this.m_shop_item; }

		}
		/// <summary>
		/// ユーザ所持ショップアイテム一覧 mstから生成されたユーザショップアイテムオブジェクト
		/// </summary>
		public NR_parts_user_shop_item[] user_shop_item 
		{
			get { return this.m_user_shop_item; }

		}
	};

	public void start(int type, string camp_id, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// Both values go into the body unchanged, for example start(2, "a") yields the pairs
		// "type" → 2 and "camp_id" → "a"; a null camp_id is stored as a null value.
		requestBodyJson.Add("type",type);
		requestBodyJson.Add("camp_id",camp_id);
		m_CallBackIsDone = i_callback;
		this._request("shop/get_shop_item",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Skipped when start was called without a callback.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
