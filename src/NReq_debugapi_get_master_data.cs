/*
 * Sends debugapi/get_master_data with one name and parses an encount_detail array out of the
 * reply. start stores the callback and posts the name. The parse overrides rebuild m_ResponseData
 * each time, and _isDoneFunction delivers it to the callback. The encount_detail array is read
 * with the helper's flag set to false.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_debugapi_get_master_data : NRequestBase
{
	public NReq_debugapi_get_master_data()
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
		private NR_parts_mst_encount_detail[]		m_encount_detail;

		public ResponseData(){}
		
		public NR_parts_mst_encount_detail[] encount_detail
		{
			get
			{
				return m_encount_detail;
			}
		}

		/// <summary>
		/// Returns false only when i_Data is null. Any result of the array helper still leads to
		/// true.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// This passes false as the final argument, where the battle request passes true for
			// encount_enemy.
			NRequestUtil<NR_parts_mst_encount_detail>.createAndInitPartsArray(out m_encount_detail, i_Data, "encount_detail", false);			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// name is added as given; a null name is stored as a null value.
	/// </summary>
	public void start(string name, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("name", name);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("debugapi/get_master_data", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
