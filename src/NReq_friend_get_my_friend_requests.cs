/*
 * Sends an empty request to "friend/get_my_friend_requests" and parses the same user_friend and
 * user_summary arrays as the other friend requests here. The flow is the same: start saves the
 * callback and calls _request, a parse override builds a new ResponseData into m_ResponseData, and
 * _isDoneFunction hands that object to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NReq_friend_get_my_friend_requests : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_get_my_friend_requests()
	{
		// The inherited m_bEnableRetryRequest flag is set to false for each instance.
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
			// A null i_Data is the only case in which initialize fails here, and it ends in this
			// exception.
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
			// A failed header read is passed to _error rather than thrown, which differs from
			// _parseResponse.
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
		;
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public	void	start( callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// The callback is stored before _request is called, so it is already in place when the
		// request can complete.
		this.m_CallBackIsDone = i_callback;

		this._request( "friend/get_my_friend_requests" , l_postData );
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

		public ResponseData()
		{
		}

		public override bool initialize( Dictionary<System.Object,System.Object> i_Data )
		{
			// A null dictionary returns false without touching any part. Otherwise the header
			// comes first, then user_friend, then user_summary.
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
			;
			return true;
		}
	}
}
