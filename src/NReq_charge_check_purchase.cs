/*
 * Sends charge/check_purchase for one mt_id and reads back two integers, is_limit and age_type.
 * start records the callback and posts the id. The parse overrides build a fresh ResponseData, and
 * _isDoneFunction passes it on to the callback. The callback receives null if no parse override
 * has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_charge_check_purchase : NRequestBase
{
	public NReq_charge_check_purchase()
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
		private int		m_is_limit;
		private int		m_age_type;

		public ResponseData(){}
		
		public int is_limit
		{
			get
			{
				return m_is_limit;
			}
		}

		public int age_type
		{
			get
			{
				return m_age_type;
			}
		}

		/// <summary>
		/// Fields are read in a fixed order, and the first failed _parse returns false right away.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			if(_parse(ref m_is_limit, i_Data, "is_limit") == false)
			{
				return false;
			}
			// Because of that order, when is_limit fails to parse, age_type is never read and
			// keeps its default of 0.
			if(_parse(ref m_age_type, i_Data, "age_type") == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// mt_id is the only parameter; a null value is added as a null entry rather than rejected.
	/// </summary>
	public void start(string mt_id, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("mt_id", mt_id);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("charge/check_purchase", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
