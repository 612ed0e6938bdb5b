/*
 * Sends the organizeteam/set_team request, which assigns a leader, two members and a helper, and
 * parses the reply into the header and a single user_team part. start writes ten values into a
 * Hashtable, stores the callback and calls _request. One of the parse overrides fills
 * m_ResponseData, and _isDoneFunction passes it to the callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizeteam_set_team : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		/// <summary>
		/// A single team, unlike the array that add_frame returns under the same "user_team" key.
		/// </summary>
		NR_parts_user_team	m_user_team	= null;

		/// <summary>
		/// Null input is the only case that returns false, because the createAndInitParts result is
		/// not checked.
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
	
	public NReq_organizeteam_set_team() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A failed initialize is thrown as an exception, with m_ResponseData left pointing at the
	/// partly built object.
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
	/// The fresh object holds only the header, so user_team reads null afterwards. Failures go to
	/// _error.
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
	/// The leader and the two members each take a character id and a tank id. The helper takes only
	/// a tank id plus helper_flag, an int that is sent as given.
	/// </summary>
	public void	start(	int	no	,long	leader_user_character_id	,long	leader_user_tank_id	,long	member1_user_character_id	,long	member1_user_tank_id	,long	member2_user_character_id
			,long	member2_user_tank_id	,int	helper_flag	,long	helper_user_tank_id	,string	thumbnail	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			// no is an int, while the other ids are long. The values are boxed as those types in
			// the table.
			data.Add("no"	, no	);
			data.Add("leader_user_character_id"	, leader_user_character_id	);
			data.Add("leader_user_tank_id"	, leader_user_tank_id	);
			data.Add("member1_user_character_id"	, member1_user_character_id	);
			data.Add("member1_user_tank_id"	, member1_user_tank_id	);
			data.Add("member2_user_character_id"	, member2_user_character_id	);
			data.Add("member2_user_tank_id"	, member2_user_tank_id	);
			data.Add("helper_flag"	, helper_flag	);
			data.Add("helper_user_tank_id"	, helper_user_tank_id	);
			data.Add("thumbnail"	, thumbnail	);
		
		
		// Set before _request and replaced on each start, so only the latest callback runs.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizeteam/set_team", data);
		}
	}


	/// <summary>
	/// Without a callback nothing happens. Otherwise the callback gets m_ResponseData, which is
	/// null if no parse has run.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
