/*
 * Requests skill/resurrect_sp for a tank id, a character id and a skill id, and parses a reply
 * holding one user tank. start puts the three values in the body, stores the callback and calls
 * the inherited _request. The parse overrides then set m_ResponseData from the full reply or from
 * its header alone. _isDoneFunction hands that object to the callback if one was given.
 */
using System;
using System.Collections.Generic;

/**
 * skill/resurrect_sp API用リクエストクラス
 */
public class NReq_skill_resurrect_sp : NRequestBase
{
	/// <summary>
	/// Completion callback type; the argument is the instance's m_ResponseData.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData);
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;
		
	public NReq_skill_resurrect_sp()
	{
		// Turns off the inherited retry flag for this request.
		m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initialize(i_Data)){
			// Runs only for a null i_Data, the single false result of initialize.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID,Dictionary<object,object>  i_Data)
	{
		// On this path user_tank is left null, because only initialize sets it.
		this.m_ResponseData = new ResponseData();
		if(!this.m_ResponseData.initializeHeader(i_Data)){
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
			// Read as a single part with true as the last argument; the method then returns true
			// for any non-null input.
			NRequestUtil < NR_parts_user_tank >.createAndInitParts(out this.m_user_tank , i_Data ,"user_tank", true);

			return true;
		}		
		
		/// <summary>
		/// ユーザ戦車
		/// </summary>
		public NR_parts_user_tank user_tank 
		{
			get { return this.m_user_tank; }

		}
	};

	public void start(long user_tank_id, long user_character_id, string skill_id, callbackIsDone i_callback = null)
	{
		System.Collections.Hashtable requestBodyJson = new System.Collections.Hashtable();

		// The two ids go in as boxed longs and skill_id as a string, for example (10, 20, "s")
		// gives "user_tank_id" → 10L, "user_character_id" → 20L and "skill_id" → "s".
		requestBodyJson.Add("user_tank_id",user_tank_id);
		requestBodyJson.Add("user_character_id",user_character_id);
		requestBodyJson.Add("skill_id",skill_id);
		m_CallBackIsDone = i_callback;
		this._request("skill/resurrect_sp",requestBodyJson);
	}

	protected override void _isDoneFunction()
	{
		// Does nothing when start was called without a callback.
		if(this.m_CallBackIsDone != null){
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}
}
