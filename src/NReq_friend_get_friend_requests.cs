/*
 * Posts an empty request to "friend/get_friend_requests" and reads back user_friend and
 * user_summary arrays, the same two arrays that NReq_friend_get_friend parses. start stores the
 * optional callback and sends the Hashtable through _request. Either parse override then stores a
 * fresh ResponseData in m_ResponseData, and _isDoneFunction forwards that object to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンド依頼
/// </summary>
public class NReq_friend_get_friend_requests : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_get_friend_requests()
	{
		this.m_bEnableRetryRequest = false;
		;
	}

	/// <summary>
	/// m_ResponseData is assigned only by the two parse overrides, each with a new object.
	/// getResponseData therefore returns whatever the latest parse produced.
	/// </summary>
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
		// This endpoint takes no parameters, so the posted Hashtable stays empty.
		Hashtable	l_postData = new Hashtable();

		this.m_CallBackIsDone = i_callback;

		this._request( "friend/get_friend_requests" , l_postData );
	}

	protected override void _isDoneFunction()
	{
		if( this.m_CallBackIsDone != null )
		{
			// m_ResponseData starts as null, so the callback receives null if neither parse
			// override has run.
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
			// Only a null dictionary makes this return false. Once that check passes, the method
			// fills the header and both arrays and returns true.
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
