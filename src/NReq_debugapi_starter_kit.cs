/*
 * Issues the parameterless debugapi/starter_kit request and reads one string, message, from the
 * reply. start stores the callback and sends an empty table. _parseResponse throws if message
 * fails to parse, while _parseResponseHeader reports failure through _error. _isDoneFunction
 * passes the resulting object to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_debugapi_starter_kit : NRequestBase
{
	public NReq_debugapi_starter_kit()
	{
		m_bEnableRetryRequest = false;
	}
	
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;

	// Response parse
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initialize(i_Data) == false)
		{
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initializeHeader(i_Data) == false)
		{
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	public ResponseData getResponseData(){ return m_ResponseData; }
	
	public class ResponseData: NR_Base_response_parts
	{
		private string		m_message;

		public ResponseData(){}
		
		public string message
		{
			get
			{
				return m_message;
			}
		}

		/// <summary>
		/// Returns false for null data or when message fails to parse; otherwise it returns true.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// This string _parse passes true as the fourth argument, like battle_token and
			// encount_id in the battle request.
			if(_parse(ref m_message, i_Data, "message", true) == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// The callback is the only input; the table sent stays empty.
	/// </summary>
	public void start(callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("debugapi/starter_kit", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
