/*
 * Sends the organizetank/rename_tank request with a tank id and a new name, then parses the reply
 * into the header and the updated user_tank part. start builds a two-entry Hashtable, stores the
 * callback and calls _request. A parse override creates m_ResponseData, and _isDoneFunction hands
 * it to the callback.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizetank_rename_tank : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		NR_parts_user_tank	m_user_tank	= null;

		/// <summary>
		/// Only a null dictionary makes this return false. The unchecked createAndInitParts calls
		/// leave the result at true otherwise.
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
	
	public NReq_organizetank_rename_tank() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// Throws on a failed initialize, while the header-only path below reports through _error.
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
	/// Replaces m_ResponseData with a header-only object, so user_tank is null afterwards.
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
	/// name goes into the table as given. A null name is stored as a null value, because Hashtable
	/// accepts null values.
	/// </summary>
	public void	start(	long	user_tank_id	,string	name	
			,callbackIsDone i_callback	= null	)
	{
		Hashtable	data	= new Hashtable();
		
			data.Add("user_tank_id"	, user_tank_id	);
			data.Add("name"	, name	);
		
		
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizetank/rename_tank", data);
		}
	}


	/// <summary>
	/// The callback receives m_ResponseData, or null if neither parse override has set it yet.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
