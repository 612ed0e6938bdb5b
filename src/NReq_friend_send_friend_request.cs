/*
 * Sends a friend_user_id to "friend/send_friend_request" and reads back user_friend and
 * user_summary arrays plus a nullable user_friend_id. start puts the id into the post data, saves
 * the callback and calls _request. Either parse override stores a new ResponseData in
 * m_ResponseData, and _isDoneFunction forwards that object to the callback when one was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンド依頼
/// </summary>
public class NReq_friend_send_friend_request : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_send_friend_request()
	{
		// Retrying is switched off through the inherited flag when the object is built.
		this.m_bEnableRetryRequest = false;
		;
	}

	protected override	void	_parseResponse( uint i_RequestID , Dictionary<System.Object,System.Object> i_Data )
	{
		// レスポンスデータ作成
		this.m_ResponseData = new ResponseData();
		// 初期化できんかったら通信失敗とする
		if( ! this.m_ResponseData.initialize( i_Data ) )
		{
			throw new Exception( this.GetType().Name + " レスポンスデータ初期化失敗" );
		}
		;
	}

	protected override	void	_parseResponseHeader( uint i_RequestID , Dictionary<System.Object,System.Object> i_Data )
	{
		// レスポンスデータ作成
		this.m_ResponseData = new ResponseData();
		// 初期化できんかったら通信失敗とする
		if( ! this.m_ResponseData.initializeHeader( i_Data ) )
		{
			// A header failure is reported through _error and leaves the header-only ResponseData
			// in place.
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
		;
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public	void	start( System.Int64	friend_user_id  , callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// For example, start(500) posts {"friend_user_id": 500} with no callback, so
		// _isDoneFunction does nothing and the result must be read through getResponseData.
		l_postData.Add( "friend_user_id" , friend_user_id );

		this.m_CallBackIsDone = i_callback;

		this._request( "friend/send_friend_request" , l_postData );
	}

	protected override void _isDoneFunction()
	{
		if( this.m_CallBackIsDone != null )
		{
			this.m_CallBackIsDone( this.m_ResponseData );
		}
	}

	public class ResponseData : NR_Base_response_parts
	{
		private NR_parts_user_friend[]		m_user_friend;
		public NR_parts_user_friend[] user_friend { get { return this.m_user_friend; } }

		private NR_parts_user_summary[]		m_user_summary;
		public NR_parts_user_summary[] user_summary { get { return this.m_user_summary; } }

		/// <summary>
		/// Nullable so it can stay unset. Only _parse in initialize writes it.
		/// </summary>
		private System.Int64?		m_user_friend_id;
		public System.Int64? user_friend_id { get { return this.m_user_friend_id; } }

		public ResponseData()
		{
		}

		public override bool initialize( Dictionary<System.Object,System.Object> i_Data )
		{
			if( i_Data == null )
			{
				return false;
			}

			NRequestUtil< NR_parts_header >.createAndInitParts(
				out this.m_header ,
				i_Data , "header" , true
				);

			NRequestUtil< NR_parts_user_friend >.createAndInitPartsArray(
				out this.m_user_friend ,
				i_Data , "user_friend" , true
				);

			NRequestUtil< NR_parts_user_summary >.createAndInitPartsArray(
				out this.m_user_summary ,
				i_Data , "user_summary" , true
				);

			// A failed read of user_friend_id makes initialize return false, and _parseResponse
			// then throws. m_ResponseData still points at this object, with its header and both
			// arrays already filled.
			if( ! _parse( ref this.m_user_friend_id , i_Data , "user_friend_id" ) )
			{
				return false;
			}
			;
			return true;
		}
	}
}
