/*
 * Sends the hunteroffice/get_monster request without parameters and hands the parsed reply to an
 * optional callback. Either parse override replaces m_ResponseData with a new ResponseData built
 * from the reply dictionary, and _isDoneFunction passes whatever that field then holds to the
 * callback stored by start. The reply is read as the common header plus a user_enemy array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_get_monster : NRequestBase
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
		// Null until a parse override runs, because only _parseResponse and _parseResponseHeader
		// assign the field.
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_hunteroffice_get_monster() : base()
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
			// Reached only when initialize returns false, which in this class happens only for a
			// null dictionary.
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
			// A header failure goes to _error instead of being thrown, and the newly created
			// object stays in m_ResponseData.
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		NReq_hunteroffice_get_monster.callbackIsDone i_callback = null
	)
	{
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		// The callback is stored before sending, and calling start again replaces the earlier
		// callback.
		_request( "hunteroffice/get_monster", parameters );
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
			// user_enemy passes false as the last argument, while the header passes true.
			NRequestUtil<NR_parts_user_enemy>.createAndInitPartsArray(out m_user_enemy, i_Data, "user_enemy", false);
			return true;
		}
	}
}
