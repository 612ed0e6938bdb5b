/*
 * Sends the organizetank/set_tank_color request with a tank id, a color string and a decal id
 * string, then parses the reply into the header and the updated user_tank. start fills a
 * Hashtable, keeps the callback and calls the inherited _request. After a parse override has built
 * m_ResponseData, _isDoneFunction passes it to that callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizetank_set_tank_color : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		NR_parts_user_tank	m_user_tank	= null;

		/// <summary>
		/// Returns false only for null i_Data. Neither createAndInitParts result is checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			NRequestUtil<NR_parts_user_tank>.createAndInitParts(out m_user_tank, i_Data, "user_tank", true);
			
			return true;
		}
		
				
		public NR_parts_user_tank	user_tank	{ get { return m_user_tank	; } }
		
	}
	
	public NReq_organizetank_set_tank_color() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A failed parse becomes an exception and is not passed to _error. The partly built object
	/// stays in m_ResponseData.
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
	/// This builds a new header-only reply and drops any earlier one. Failures go to _error.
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
	/// color and tank_decal_id are both strings and are sent unchanged, so their format is up to
	/// the caller.
	/// </summary>
	public void	start(	long	user_tank_id	,string	color	,string	tank_decal_id	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("user_tank_id"	, user_tank_id	);
			data.Add("color"	, color	);
			data.Add("tank_decal_id"	, tank_decal_id	);
		
		
		// Each start replaces the stored callback, so only the latest one is called.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizetank/set_tank_color", data);
		}
	}


	/// <summary>
	/// When no callback was supplied, completion does nothing here.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
