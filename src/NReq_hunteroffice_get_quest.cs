/*
 * Sends hunteroffice/get_quest with a single dungeon_id parameter and passes the parsed reply to
 * an optional callback. start stores the callback and sends the request. The parse overrides
 * rebuild m_ResponseData from the reply dictionary, and _isDoneFunction hands that field to the
 * callback. The reply is read as the header plus quest, user_quest and dungeon_quest arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_get_quest : NRequestBase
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
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_hunteroffice_get_quest() : base()
	{
		// Runs at construction, so the inherited flag is already false for every request this
		// object sends.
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
			// The message begins with the runtime type name, for example
			// "NReq_hunteroffice_get_quest レスポンスデータ初期化失敗".
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// 共通レスポンスデータの解析
	/// </summary>
	protected override void _parseResponseHeader( uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData	= new ResponseData();
		if( ! m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		String dungeon_id,
		NReq_hunteroffice_get_quest.callbackIsDone i_callback = null
	)
	{
		Hashtable parameters	= new Hashtable();
		// The table is new on every call, so Add cannot hit a duplicate key. dungeon_id goes in
		// unchanged, and Hashtable accepts a null string as a value.
		parameters.Add( "dungeon_id", dungeon_id );
		// コールバック
		m_CallBackIsDone	= i_callback;
		_request( "hunteroffice/get_quest", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			// Skipped when start received no callback. The result then stays readable through
			// getResponseData.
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
		NR_parts_dungeon_quest[] m_dungeon_quest;
		public NR_parts_dungeon_quest[] dungeon_quest
		{
			get { return m_dungeon_quest; }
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
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_mst_quest>.createAndInitPartsArray(out m_quest, i_Data, "quest", true);
			NRequestUtil<NR_parts_user_quest>.createAndInitPartsArray(out m_user_quest, i_Data, "user_quest", true);
			// dungeon_quest is the only part here read with false as the last argument. The
			// header, quest and user_quest pass true.
			NRequestUtil<NR_parts_dungeon_quest>.createAndInitPartsArray(out m_dungeon_quest, i_Data, "dungeon_quest", false);
			return true;
		}
	}
}
