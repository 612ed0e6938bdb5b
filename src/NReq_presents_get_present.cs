/*
 * Sends the presents/get_present request with a type and an offset, and parses the reply into two
 * counts and two arrays of present data. start fills a Hashtable, stores the callback and calls
 * _request. A parse override builds m_ResponseData, and _isDoneFunction passes it to the callback.
 * This is the only reply in this group whose initialize can fail after the null check, because its
 * two integer fields go through _parse.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_presents_get_present : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		/// <summary>
		/// Read from "total". It stays 0 if the parse never reaches it.
		/// </summary>
		int m_total;
		NR_parts_user_present[]		m_user_present		= null;
		NR_parts_presents_by_type[]		m_presents_by_type		= null;
		/// <summary>
		/// Read from "this_type_total", which is parsed last. It stays 0 if an earlier step returns
		/// false.
		/// </summary>
		int m_this_type_total;

		/// <summary>
		/// The steps run in order and stop at the first failing _parse. For example, if "total"
		/// can't be parsed, the method returns false before either array is built, so user_present
		/// and presents_by_type stay null and _parseResponse throws.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			if(false == _parse(ref m_total, i_Data, "total"))
			{
				return false;
			}

			NRequestUtil<NR_parts_user_present>.createAndInitPartsArray(out m_user_present, i_Data, "user_present", true);
			NRequestUtil<NR_parts_presents_by_type>.createAndInitPartsArray(out m_presents_by_type, i_Data, "presents_by_type", true);
			// This runs only after both arrays are filled, so a failure here leaves the arrays set
			// but this_type_total at 0.
			if(false == _parse(ref m_this_type_total, i_Data, "this_type_total"))
			{
				return false;
			}
			
			return true;
		}
		
				
		public int total { get { return m_total; } }
		public NR_parts_user_present[]		user_present		{ get { return m_user_present	; } }
		public NR_parts_presents_by_type[]		presents_by_type		{ get { return m_presents_by_type	; } }
		public int this_type_total { get { return m_this_type_total; } }
		
	}
	
	public NReq_presents_get_present() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A false result from any _parse step in initialize ends up as this exception.
	/// </summary>
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(false == m_ResponseData.initialize(i_Data))
		{
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	/// <summary>
	/// The header-only object has 0 for both counts and null for both arrays. Failures go to _error
	/// instead of being thrown.
	/// </summary>
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(false == m_ResponseData.initializeHeader(i_Data))
		{
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");//パースに失敗しています
		}
	}
	
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	
	

	/// <summary>
	/// type and offset are ints sent unchanged. The offset value comes from the caller, and start
	/// does no paging of its own.
	/// </summary>
	public void	start(	int	type	,int	offset	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("type"	, type	);
			data.Add("offset"	, offset	);
		
		
		// Each start replaces the stored callback.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("presents/get_present", data);
		}
	}


	/// <summary>
	/// The callback receives m_ResponseData, which is null when neither parse override has run.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
