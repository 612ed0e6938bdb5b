/*
 * Sends the organizechar/update_character_param request, which carries one character id and ten
 * integer stat values, and holds the reply as a header plus one user_character_param part. start
 * packs its arguments into a Hashtable, stores the optional callback and calls the inherited
 * _request. The _parseResponse or _parseResponseHeader override then builds m_ResponseData, and
 * _isDoneFunction passes that object to the stored callback. The callback and the parsed reply are
 * the only state on the instance, and both are replaced each time it is used again.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizechar_update_character_param : NRequestBase
{
	/// <summary>
	/// Signature of the completion callback; it receives the same ResponseData that getResponseData
	/// returns.
	/// </summary>
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		NR_parts_user_character_param		m_user_character_param		= null;

		/// <summary>
		/// Returns false only when i_Data is null. The results of the createAndInitParts calls
		/// aren't checked, so any non-null dictionary gives true unless one of those calls throws.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			NRequestUtil<NR_parts_user_character_param>.createAndInitParts(out m_user_character_param, i_Data, "user_character_param", true);
			
			return true;
		}
		
				
		public NR_parts_user_character_param	user_character_param	{ get { return m_user_character_param	; } }
		
	}
	
	public NReq_organizechar_update_character_param() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A failed full parse throws instead of going through _error, so the exception reaches
	/// whatever invoked this override. m_ResponseData already points at the new, partly filled
	/// object when that happens.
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
	/// Creates a fresh ResponseData with only the header filled in, which discards any object from
	/// an earlier parse. On failure it reports through _error and does not throw.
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
	/// Each value is stored under a key equal to its parameter name and is sent as given, since
	/// nothing here checks ranges.
	/// </summary>
	public void	start(	long	user_character_id	,int	hp_max	,int	hit	,int	offense	,int	avoidance	,int	defense	,int	speed	,int	perception	,int	combat	,int	operation	,int	lucky	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("user_character_id"	, user_character_id	);
			data.Add("hp_max"	, hp_max	);
			data.Add("hit"	, hit	);
			data.Add("offense"	, offense	);
			data.Add("avoidance"	, avoidance	);
			data.Add("defense"	, defense	);
			data.Add("speed"	, speed	);
			data.Add("perception"	, perception	);
			data.Add("combat"	, combat	);
			data.Add("operation"	, operation	);
			data.Add("lucky"	, lucky	);
		
		
		// This overwrites any callback from an earlier start on the same instance. Passing null
		// means the reply is parsed but nobody is notified.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizechar/update_character_param", data);
		}
	}


	/// <summary>
	/// Does nothing when no callback was given. Otherwise the callback receives m_ResponseData,
	/// which is still null if no parse override has run yet.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
