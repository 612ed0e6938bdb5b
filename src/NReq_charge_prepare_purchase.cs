/*
 * Sends charge/prepare_purchase for an mt_id and reads one long, transaction_id, from the reply.
 * start records the callback and posts the id. _parseResponse throws when initialize fails, and
 * _parseResponseHeader reports failure through _error. _isDoneFunction then passes the built
 * ResponseData to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_charge_prepare_purchase : NRequestBase
{
	public NReq_charge_prepare_purchase()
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
		/// <summary>
		/// Kept as a long, matching the long transaction_id parameter that the complete_purchase
		/// request sends.
		/// </summary>
		private long		m_transaction_id;

		public ResponseData(){}
		
		public long transaction_id
		{
			get
			{
				return m_transaction_id;
			}
		}

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// A false return here fails initialize, so _parseResponse throws and no partial
			// ResponseData is accepted.
			if(_parse(ref m_transaction_id, i_Data, "transaction_id") == false)
			{
				return false;
			}
			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// The single parameter goes in under the key mt_id; the callback is stored before the request
	/// is issued.
	/// </summary>
	public void start(string mt_id, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("mt_id", mt_id);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("charge/prepare_purchase", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
