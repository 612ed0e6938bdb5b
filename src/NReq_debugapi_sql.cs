/*
 * Posts debugapi/sql with a db string and an sql string and reads one integer, result, from the
 * reply. start records the callback and sends both strings unchanged. The parse overrides build
 * the ResponseData, and _isDoneFunction forwards it. A failed result parse makes _parseResponse
 * throw.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_debugapi_sql : NRequestBase
{
	public NReq_debugapi_sql()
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
		private int		m_result;

		public ResponseData(){}
		
		public int result
		{
			get
			{
				return m_result;
			}
		}

		/// <summary>
		/// Succeeds when i_Data is non-null and result parses. The header helper's outcome is not
		/// checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			if(_parse(ref m_result, i_Data, "result") == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// db and sql are added to the table as given, with no checks in this method.
	/// </summary>
	public void start(string db, string sql, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("db", db);
		hash.Add("sql", sql);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("debugapi/sql", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
