/*
 * Posts battle/start_continue with a battle token and two integer values, then wraps the reply's
 * header and user_param parts in a ResponseData for the caller's callback. start saves the
 * callback and issues the request. Each parse override rebuilds m_ResponseData, and
 * _isDoneFunction delivers whatever object was built last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_battle_start_continue : NRequestBase
{
	public NReq_battle_start_continue()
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
		private NR_parts_user_param		m_user_param;

		public ResponseData(){}
		
		public NR_parts_user_param user_param
		{
			get
			{
				return m_user_param;
			}
		}

		/// <summary>
		/// Nothing is checked after the null test, so this returns true for any non-null
		/// dictionary. The throwing branch in _parseResponse is therefore reached here only when
		/// i_Data is null.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// mt and no_lp_num are sent as boxed ints alongside the token string.
	/// </summary>
	public void start(string battle_token, int mt, int no_lp_num, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("battle_token", battle_token);
		hash.Add("mt", mt);
		hash.Add("no_lp_num", no_lp_num);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("battle/start_continue", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
