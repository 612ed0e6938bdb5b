/*
 * Sends the organizetank/unlock_tank_decal request with a decal id and a user tool id, and parses
 * the reply into two arrays: tank decals and tools. start puts both values in a Hashtable, stores
 * the callback and calls _request. A parse override then sets m_ResponseData, which
 * _isDoneFunction hands to the callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizetank_unlock_tank_decal : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		/// <summary>
		/// Unlike the other tank replies, this one holds arrays instead of a single user_tank part.
		/// </summary>
		NR_parts_user_tank_decal[]		m_user_tank_decal		= null;
		NR_parts_user_tool[]		m_user_tool		= null;

		/// <summary>
		/// Null input returns false. Any other dictionary returns true, because the array helpers'
		/// results aren't checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			// The flag is true for user_tank_decal and false for user_tool on the next line, so
			// NRequestUtil handles the two keys differently.
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out m_user_tank_decal, i_Data, "user_tank_decal", true);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", false);
			
			return true;
		}
		
				
		public NR_parts_user_tank_decal[]		user_tank_decal		{ get { return m_user_tank_decal	; } }
		public NR_parts_user_tool[]		user_tool		{ get { return m_user_tool	; } }
		
	}
	
	public NReq_organizetank_unlock_tank_decal() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// An initialize failure is raised as an exception. A header-only failure goes to _error
	/// instead.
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
	/// The new object holds only the header, so both arrays read as null after this path.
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
	/// tank_decal_id is a string here, while user_tool_id is a long. Both are sent as given.
	/// </summary>
	public void	start(	string	tank_decal_id	,long	user_tool_id	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("tank_decal_id"	, tank_decal_id	);
			data.Add("user_tool_id"	, user_tool_id	);
		
		
		// Storing the callback replaces the one from any earlier start on this instance.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizetank/unlock_tank_decal", data);
		}
	}


	/// <summary>
	/// The callback receives the current m_ResponseData, which is null if no parse has happened.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
