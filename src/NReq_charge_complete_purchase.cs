/*
 * Posts charge/complete_purchase with a transaction id, a receipt and a signature. It parses the
 * reply's user_param part plus adjust_token, price and is_first_month into a ResponseData. start
 * stores the callback before issuing the request. Each parse override builds a new ResponseData,
 * and _isDoneFunction hands it to the callback. Only the three scalar fields can make initialize
 * report failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_charge_complete_purchase : NRequestBase
{
	public NReq_charge_complete_purchase()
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
		private string		m_adjust_token;
		private int		m_price;
		private int		m_is_first_month;

		public ResponseData(){}
		
		public NR_parts_user_param user_param
		{
			get
			{
				return m_user_param;
			}
		}

		public string adjust_token
		{
			get
			{
				return m_adjust_token;
			}
		}

		public int price
		{
			get
			{
				return m_price;
			}
		}

		public int is_first_month
		{
			get
			{
				return m_is_first_month;
			}
		}

		/// <summary>
		/// Returns false for null data or on the first scalar field that fails; the header and
		/// user_param helpers are not checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			// adjust_token is parsed with false as the last argument, where the string fields in
			// the other requests pass true. A false return still aborts initialize.
			if(_parse(ref m_adjust_token, i_Data, "adjust_token", false) == false)
			{
				return false;
			}
			if(_parse(ref m_price, i_Data, "price") == false)
			{
				return false;
			}
			// If price fails, this line is never reached and is_first_month stays 0.
			if(_parse(ref m_is_first_month, i_Data, "is_first_month") == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// transaction_id is boxed as a long; the receipt and signature strings are added unchanged.
	/// </summary>
	public void start(long transaction_id, string receipt, string signature, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("transaction_id", transaction_id);
		hash.Add("receipt", receipt);
		hash.Add("signature", signature);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("charge/complete_purchase", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
