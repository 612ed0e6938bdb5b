/*
 * Requests charge/get_mt without parameters and parses the reply's mt entry into an array of
 * NR_parts_mst_metal_ticket. start saves the callback and sends an empty table. The parse
 * overrides replace m_ResponseData on each reply, and _isDoneFunction forwards the current object
 * to the callback when one was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_charge_get_mt : NRequestBase
{
	public NReq_charge_get_mt()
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
		private NR_parts_mst_metal_ticket[]		m_mt;

		public ResponseData(){}
		
		public NR_parts_mst_metal_ticket[] mt
		{
			get
			{
				return m_mt;
			}
		}

		/// <summary>
		/// Returns false only for null input. Otherwise it returns true whatever the two helpers
		/// produce, because their results are not inspected.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// The array helper is called with true for mt, as it is for encount_enemy in the
			// battle request.
			NRequestUtil<NR_parts_mst_metal_ticket>.createAndInitPartsArray(out m_mt, i_Data, "mt", true);			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	public void start(callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("charge/get_mt", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			// Callers that pass no callback must read the result through getResponseData instead.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
