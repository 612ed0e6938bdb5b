/*
 * Sends labo/get_lp_recovery with no parameters and passes the parsed reply to an optional
 * callback. The parse overrides build m_ResponseData from the reply dictionary, and
 * _isDoneFunction forwards it to the callback that start stored. The reply is read as the header
 * plus a single mst_lp_recovery array, both read with true as the last helper argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_labo_get_lp_recovery : NRequestBase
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
		// Null until _parseResponse or _parseResponseHeader runs, because the field starts null
		// and only they assign it.
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_labo_get_lp_recovery() : base()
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
			// Reached only for a null dictionary, since that is the sole false return of
			// initialize here.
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
			// A failed header parse is reported and not thrown, leaving the fresh object in
			// m_ResponseData.
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		NReq_labo_get_lp_recovery.callbackIsDone i_callback = null
	)
	{
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		// The callback is stored before this call, and a later start replaces it.
		_request( "labo/get_lp_recovery", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			// Passes the same object that getResponseData returns.
			m_CallBackIsDone( m_ResponseData );
		}
	}
	

	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public new class ResponseData : NR_Base_response_parts
	{
		NR_parts_mst_lp_recovery[] m_mst_lp_recovery;
		public NR_parts_mst_lp_recovery[] mst_lp_recovery
		{
			get { return m_mst_lp_recovery; }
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
			NRequestUtil<NR_parts_mst_lp_recovery>.createAndInitPartsArray(out m_mst_lp_recovery, i_Data, "mst_lp_recovery", true);
			return true;
		}
	}
}
