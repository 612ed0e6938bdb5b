/*
 * Sends hunteroffice/get_target with no parameters and forwards the parsed reply to an optional
 * callback. start records the callback and then calls _request. _parseResponseHeader and
 * _parseResponse each build a fresh ResponseData from the reply dictionary, and _isDoneFunction
 * passes the current one on. The reply is read as the header plus target and user_target arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レスポンスデータ取得＆コールバック呼び出し
/// </summary>
public class NReq_hunteroffice_get_target : NRequestBase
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
		// Lets a caller that passed no callback to start read the result afterwards.
		return m_ResponseData;
	}

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_hunteroffice_get_target() : base()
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
			// Reports the failure and returns normally, leaving m_ResponseData set to the object
			// just created.
			_error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}

	/// <summary>
	/// リクエストを投げる
	/// </summary>
	public void start(
		NReq_hunteroffice_get_target.callbackIsDone i_callback = null
	)
	{
		Hashtable parameters	= new Hashtable();
		// コールバック
		m_CallBackIsDone	= i_callback;
		// The callback is assigned before _request is called, so it is already set when the
		// request goes out.
		_request( "hunteroffice/get_target", parameters );
	}

	/// <summary>
	/// 通信完了関数
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			// Receives null if neither parse override has assigned m_ResponseData.
			m_CallBackIsDone( m_ResponseData );
		}
	}
	

	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public new class ResponseData : NR_Base_response_parts
	{
		NR_parts_mst_target[] m_target;
		public NR_parts_mst_target[] target
		{
			get { return m_target; }
		}
		NR_parts_user_target[] m_user_target;
		public NR_parts_user_target[] user_target
		{
			get { return m_user_target; }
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
			NRequestUtil<NR_parts_mst_target>.createAndInitPartsArray(out m_target, i_Data, "target", true);
			NRequestUtil<NR_parts_user_target>.createAndInitPartsArray(out m_user_target, i_Data, "user_target", true);
			// Reached whenever i_Data is non-null, since nothing after the null check can make
			// this method return false. All three parts pass true as the last argument.
			return true;
		}
	}
}
