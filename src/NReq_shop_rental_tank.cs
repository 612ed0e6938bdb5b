/*
 * Requests shop/rental_tank for one rental_tank_id and parses a reply holding a single user tank
 * plus lists of tank bases, parts, others and shells. start builds the body, records the callback
 * and calls the inherited _request. The base overrides then set m_ResponseData, either fully or
 * from the header only. _isDoneFunction forwards that object to the callback. Each start
 * overwrites the stored callback, so one instance tracks one pending completion.
 */
using System;
using System.Collections.Generic;

/**
 * shop/rental_tank API用リクエストクラス
 */
public class NReq_shop_rental_tank : NRequestBase
{
	/// <summary>
	/// Completion callback type; it gets m_ResponseData as it stands when completion runs.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_shop_rental_tank()
	{
		// Disables the inherited retry flag for this request.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// initialize fails only on a null payload, so this throw covers that case alone.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// Replaces the previous object; user_tank and the four arrays remain null on this path,
		// since only initialize assigns them.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
			// Routes the failure to the base _error rather than throwing.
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
		/// ユーザ戦車
		/// </summary>
		private NR_parts_user_tank m_user_tank;
		/// <summary>
		/// ユーザ戦車ベース一覧
		/// </summary>
		private NR_parts_user_tank_base[] m_user_tank_base;
		/// <summary>
		/// ユーザ戦車パーツ一覧
		/// </summary>
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		private NR_parts_user_tank_other[] m_user_tank_other;
		/// <summary>
		/// ユーザ戦車弾一覧
		/// </summary>
		private NR_parts_user_tank_shell[] m_user_tank_shell;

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

			NRequestUtil < NR_parts_header >.createAndInitParts(out this.m_header , i_Data ,"header", true);
			// user_tank is read as one part here, while get_rental_tank reads the same key as an
			// array. header and user_tank pass true as the last argument and the four lists below
			// pass false.
			NRequestUtil < NR_parts_user_tank >.createAndInitParts(out this.m_user_tank , i_Data ,"user_tank", true);
			NRequestUtil < NR_parts_user_tank_base >.createAndInitPartsArray(out this.m_user_tank_base , i_Data ,"user_tank_base", false);
			NRequestUtil < NR_parts_user_tank_parts >.createAndInitPartsArray(out this.m_user_tank_parts , i_Data ,"user_tank_parts", false);
			NRequestUtil < NR_parts_user_tank_other >.createAndInitPartsArray(out this.m_user_tank_other , i_Data ,"user_tank_other", false);
			NRequestUtil < NR_parts_user_tank_shell >.createAndInitPartsArray(out this.m_user_tank_shell , i_Data ,"user_tank_shell", false);

			// Returned for any non-null i_Data; individual parts are not checked here.
			return true;
		}		
		
		/// <summary>
		/// ユーザ戦車
		/// </summary>
		public NR_parts_user_tank user_tank 
		{
			get { return this.m_user_tank; }

		}
		/// <summary>
		/// ユーザ戦車ベース一覧
		/// </summary>
		public NR_parts_user_tank_base[] user_tank_base 
		{
			get { return this.m_user_tank_base; }

		}
		/// <summary>
		/// ユーザ戦車パーツ一覧
		/// </summary>
		public NR_parts_user_tank_parts[] user_tank_parts 
		{
			get { return this.m_user_tank_parts; }

		}
		/// <summary>
		/// ユーザ戦車砲一覧
		/// </summary>
		public NR_parts_user_tank_other[] user_tank_other 
		{
			get { return this.m_user_tank_other; }

		}
		/// <summary>
		/// ユーザ戦車弾一覧
		/// </summary>
		public NR_parts_user_tank_shell[] user_tank_shell 
		{
			get { return this.m_user_tank_shell; }

		}
	};

	public void start(string rental_tank_id, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// The id is sent as a string under "rental_tank_id"; a null id becomes a null value in the
		// body.
		requestBodyJson.Add("rental_tank_id",rental_tank_id);
		m_CallBackIsDone = i_callback;
		this._request("shop/rental_tank",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Invoked only if a callback was supplied to start.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
