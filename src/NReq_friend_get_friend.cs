/*
 * Posts an empty request to "friend/get_friend" and turns the reply into arrays of user_friend and
 * user_summary parts. start saves an optional callback and calls the inherited _request. The
 * _parseResponse and _parseResponseHeader overrides each replace m_ResponseData with a new
 * ResponseData. _isDoneFunction then passes whatever m_ResponseData holds to the saved callback,
 * and getResponseData exposes the same object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NReq_friend_get_friend : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_get_friend()
	{
		// Clears the inherited retry flag on every new instance, before start can be called.
		this.m_bEnableRetryRequest = false;
		;
	}

	/// <summary>
	/// initialize returns false here only when i_Data is null, and that false becomes an exception
	/// carrying this class's name.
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
			// This failure goes through _error instead of an exception. m_ResponseData still holds
			// the header-only object, whose user_friend and user_summary stay null because only
			// initialize assigns them.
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

		// Overwrites any callback from an earlier start. With null, getResponseData is the only
		// way to read the result.
		this.m_CallBackIsDone = i_callback;

		this._request( "friend/get_friend" , l_postData );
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
