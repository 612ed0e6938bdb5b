/*
 * Sends hunteroffice/get_receive_quest with an empty parameter table and delivers the parsed reply
 * through an optional callback. The parse overrides create m_ResponseData from the reply
 * dictionary, and _isDoneFunction forwards it to the callback that start stored. The reply is read
 * as the header plus quest and user_quest arrays, each passing true as the last helper argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_get_receive_quest : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );

	/// <summary>
	/// コールバック
	/// </summary>
	private callbackIsDone	m_CallBackIsDone	= null;

	/// <summary>
	/// レスポンスデータ生成
	/// </summary>
	private ResponseData m_ResponseData	= null;

	/// <summary>
	/// レスポンスデータを取得
	/// </summary>
	public ResponseData getResponseData()
	{
		// Returns the same object that is passed to the callback, or null before any parse.
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_hunteroffice_get_receive_quest() : base()
	{
		m_bEnableRetryRequest = false;
	}

	/// <summary>
	/// レスポンスデータの解析
	/// </summary>
	protected override void _parseResponse( uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData	= new ResponseData();
		if( ! m_ResponseData.initialize( i_Data ) )
		{
			// A failed body parse is thrown, while a failed header parse only calls _error.
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// 共通レスポンスデータの解析
	/// </summary>
	protected override void _parseResponseHeader( uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData	= new ResponseData();
		// Creates its own ResponseData, so a later _parseResponse call replaces this object rather
		// than adding to it.
		if( ! m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		NReq_hunteroffice_get_receive_quest.callbackIsDone i_callback = null
	)
	{
		// Stays empty because start takes no request arguments for this endpoint.
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		_request( "hunteroffice/get_receive_quest", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}
	

	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public new class ResponseData : NR_Base_response_parts
	{
		NR_parts_mst_quest[] m_quest;
		public NR_parts_mst_quest[] quest
		{
			get { return m_quest; }
		}
		NR_parts_user_quest[] m_user_quest;
		public NR_parts_user_quest[] user_quest
		{
			get { return m_user_quest; }
		}

		///////////////////////////////////////////
		/// レスポンスデータ
		/// </summary>
		/// <param name="i_Data">レスポンスデータ</param>
		/// <returns>処理の成否</returns>
		public override bool initialize( Dictionary<object, object> i_Data )
		{
			if( i_Data == null )
			{
				// A null dictionary is the only input that makes this method return false.
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_mst_quest>.createAndInitPartsArray(out m_quest, i_Data, "quest", true);
			NRequestUtil<NR_parts_user_quest>.createAndInitPartsArray(out m_user_quest, i_Data, "user_quest", true);
			return true;
		}
	}
}
