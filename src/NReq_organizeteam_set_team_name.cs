/*
 * Sends the organizeteam/set_team_name request with a team id and a new name, and parses the reply
 * into the header and the updated user_team. start builds a two-entry Hashtable, stores the
 * callback and calls _request. A parse override creates m_ResponseData, and _isDoneFunction passes
 * it to the callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizeteam_set_team_name : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		NR_parts_user_team	m_user_team	= null;

		/// <summary>
		/// Returns false only for null i_Data. Any other input yields true unless a
		/// createAndInitParts call throws.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			NRequestUtil<NR_parts_user_team>.createAndInitParts(out m_user_team, i_Data, "user_team", true);
			
			return true;
		}
		
				
		public NR_parts_user_team	user_team	{ get { return m_user_team	; } }
		
	}
	
	public NReq_organizeteam_set_team_name() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// An initialize failure is turned into an exception.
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
	/// This creates a header-only reply, so user_team is null afterwards. A parse failure is passed
	/// to _error.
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
	/// team_name is sent unchanged, and a null string becomes a null value in the Hashtable.
	/// </summary>
	public void	start(	long	user_team_id	,string	team_name	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("user_team_id"	, user_team_id	);
			data.Add("team_name"	, team_name	);
		
		
		// This replaces the callback from any earlier start on the same instance.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizeteam/set_team_name", data);
		}
	}


	/// <summary>
	/// m_ResponseData is handed over as is, including null if no parse has run.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
