/*
 * Sends "garagedevelop/exec_develop" with nine body values: no, develop_type, three tool id and
 * count pairs, and gold. It parses the reply into a ResponseData holding user_develop, user_param
 * and user_tool. start stores the callback and calls _request, a parse override replaces
 * m_ResponseData, and _isDoneFunction hands that object to the callback.
 */
using System;
using System.Collections.Generic;
using System.Collections;

// --------------------------------------------------------------
// ガレージ→開発
// --------------------------------------------------------------
public class NReq_garagedevelop_exec_develop : NRequestBase
{

	/// <summary>
	/// Overwritten on every start call, and null means no callback is made when the request
	/// finishes.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;

	/// <summary>
	/// Stays null until a parse override assigns a fresh object.
	/// </summary>
	private ResponseData m_ResponseData = null;


	//-----------------------------------------------------------------------------------
	// コンストラクタ
	//-----------------------------------------------------------------------------------
	public NReq_garagedevelop_exec_develop()
	{
		// The inherited retry flag is cleared here, once per instance.
		m_bEnableRetryRequest = false;
	}


	//-----------------------------------------------------------------------------------
	// レスポンス解析
	//-----------------------------------------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData = new ResponseData();
			
		// Throws when initialize returns false, which here happens only for a null dictionary.
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}				
	}
	
	
	// ヘッダーだけ解析
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
			
		// The header-only path leaves user_develop, user_param and user_tool null, because only
		// the inherited initializeHeader runs.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}


	//-----------------------------------------------------------------------------------
	//! レスポンスデータ取得
	//-----------------------------------------------------------------------------------
	public ResponseData getResponseData()
	{
		
		// Gives the last parsed object, or null before any parse.
		return m_ResponseData;
	}


	//-----------------------------------------------------------------------------------
	//! リクエスト開始
	//-----------------------------------------------------------------------------------
	public void start( int no, int develop_type, string tool_id_1, int user_tool_num_1, string tool_id_2, int user_tool_num_2, string tool_id_3, int user_tool_num_3, int gold, callbackIsDone i_callback = null)
	{
		// Hashtable accepts a null value, so a null tool_id string is sent under its key without
		// an exception. Keys must stay distinct, because Add throws on a duplicate.
		Hashtable l_body = new Hashtable();
		l_body.Add("no", no);
		l_body.Add("develop_type", develop_type);
		l_body.Add("tool_id_1", tool_id_1);
		l_body.Add("user_tool_num_1", user_tool_num_1);
		l_body.Add("tool_id_2", tool_id_2);
		l_body.Add("user_tool_num_2", user_tool_num_2);
		l_body.Add("tool_id_3", tool_id_3);
		l_body.Add("user_tool_num_3", user_tool_num_3);
		l_body.Add("gold", gold);


		// コールバック
		m_CallBackIsDone = i_callback;

		// The callback was set just above, so it is in place for _isDoneFunction.
		_request("garagedevelop/exec_develop", l_body );
	}


	//-----------------------------------------------------------------------------------
	// 終了時呼ばれる関数
	//-----------------------------------------------------------------------------------
	protected override void _isDoneFunction()
	{
		// The callback receives whichever object the last parse produced, header-only or full.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}


	//-----------------------------------------------------------------------------------
	// レスポンスデータ
	//-----------------------------------------------------------------------------------
	public class ResponseData : NR_Base_response_parts
	{
		private NR_parts_user_develop[] m_user_develop;
		private NR_parts_user_param m_user_param;
		private NR_parts_user_tool[] m_user_tool;

		public ResponseData()
		{
		}

		public NR_parts_user_develop[] user_develop { get { return m_user_develop; } }
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }

		/// <summary>
		/// There is no _parse step, so after the null check this method always returns true. Each
		/// of the four calls passes true as its last argument.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if( i_Data == null )
			{
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_develop>.createAndInitPartsArray(out m_user_develop, i_Data, "user_develop", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", true);
			return true;
		}
	}


	// コールバック型
	public delegate void callbackIsDone(ResponseData i_responseData);

}
