/*
 * Issues the parameterless charge/check_birth request and reads one integer, is_set, from the
 * reply. start stores the callback and sends an empty table. _parseResponse throws if the reply
 * cannot be initialized, while _parseResponseHeader reports failure through _error.
 * _isDoneFunction then gives the stored ResponseData to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_charge_check_birth : NRequestBase
{
	public NReq_charge_check_birth()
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
		private int		m_is_set;

		public ResponseData(){}
		
		public int is_set
		{
			get
			{
				return m_is_set;
			}
		}

		/// <summary>
		/// Succeeds only when i_Data is non-null and the is_set field parses.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// This numeric _parse takes no fourth argument. A false return makes initialize fail,
			// which makes _parseResponse throw.
			if(_parse(ref m_is_set, i_Data, "is_set") == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public void start(callbackIsDone i_callback = null)
	{
		// The table stays empty but is still created, so _request receives a non-null object even
		// with no parameters.
		Hashtable hash  =  new Hashtable();
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("charge/check_birth", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
