/*
 * Sends hunteroffice/get_wanted with an empty parameter table and returns the parsed reply through
 * an optional callback. The parse overrides replace m_ResponseData with a ResponseData built from
 * the reply dictionary, and _isDoneFunction hands it to the callback kept by start. The reply is
 * read as the header plus wanted, user_wanted and user_enemy arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_get_wanted : NRequestBase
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
	public NReq_hunteroffice_get_wanted() : base()
	{
		// Applies to every request this instance sends, because start never changes the flag.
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
			// Only a null dictionary makes initialize return false here, so reaching this throw
			// means i_Data was null.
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
		NReq_hunteroffice_get_wanted.callbackIsDone i_callback = null
	)
	{
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		// A repeated start call overwrites m_CallBackIsDone, so later completions use only the
		// newest callback.
		_request( "hunteroffice/get_wanted", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			// The delegate receives the stored object reference itself, the same one
			// getResponseData returns.
			m_CallBackIsDone( m_ResponseData );
		}
	}
	

	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public new class ResponseData : NR_Base_response_parts
	{
		NR_parts_mst_wanted[] m_wanted;
		public NR_parts_mst_wanted[] wanted
		{
			get { return m_wanted; }
		}
		NR_parts_user_wanted[] m_user_wanted;
		public NR_parts_user_wanted[] user_wanted
		{
			get { return m_user_wanted; }
		}
		NR_parts_user_enemy[] m_user_enemy;
		public NR_parts_user_enemy[] user_enemy
		{
			get { return m_user_enemy; }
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
			NRequestUtil<NR_parts_mst_wanted>.createAndInitPartsArray(out m_wanted, i_Data, "wanted", true);
			NRequestUtil<NR_parts_user_wanted>.createAndInitPartsArray(out m_user_wanted, i_Data, "user_wanted", true);
			// All four parts pass true as the last argument. get_monster reads the same user_enemy
			// key with false.
			NRequestUtil<NR_parts_user_enemy>.createAndInitPartsArray(out m_user_enemy, i_Data, "user_enemy", true);
			return true;
		}
	}
}
