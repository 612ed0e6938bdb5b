/*
 * Sends the organizeteam/add_frame request, which has no parameters, and parses the reply into
 * user detail, user parameters and the full team list. start sends an empty Hashtable through
 * _request after storing the callback. A parse override builds m_ResponseData, and _isDoneFunction
 * delivers it to the callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizeteam_add_frame : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		NR_parts_user_detail	m_user_detail	= null;
		NR_parts_user_param	m_user_param	= null;
		/// <summary>
		/// This is an array, so the reply carries every team in one list and not a single team.
		/// </summary>
		NR_parts_user_team[]	m_user_team	= null;

		/// <summary>
		/// Only null i_Data fails. After that the method returns true whatever the three
		/// createAndInitParts calls produce, unless one throws.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			// The flag argument is true for all three parts in this reply.
			NRequestUtil<NR_parts_user_detail>.createAndInitParts(out m_user_detail, i_Data, "user_detail", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out m_user_team, i_Data, "user_team", true);
			
			return true;
		}
		
				
		public NR_parts_user_detail	user_detail	{ get { return m_user_detail	; } }
		public NR_parts_user_param	user_param	{ get { return m_user_param	; } }
		public NR_parts_user_team[]	user_team	{ get { return m_user_team	; } }
		
	}
	
	public NReq_organizeteam_add_frame() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A false result from initialize becomes an exception naming this class.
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
	/// Replaces the reply with a header-only object, so user_detail, user_param and user_team
	/// become null. Failures go to _error.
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
	/// There is nothing to send except the callback, and an empty table is still passed to
	/// _request.
	/// </summary>
	public void	start(	
			callbackIsDone i_callback	= null	)
	{
		// The table stays empty and exists only because _request takes one.
		Hashtable	data	= new Hashtable();
		
		
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizeteam/add_frame", data);
		}
	}


	/// <summary>
	/// Does nothing without a callback; otherwise it passes m_ResponseData, which may still be
	/// null.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
