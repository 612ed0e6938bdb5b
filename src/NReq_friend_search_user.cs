/*
 * Looks up a user by a string player_id through "friend/search_user". The reply holds one
 * user_summary part and a nullable searched_user_status number. start sends player_id and saves
 * the callback, the parse overrides fill m_ResponseData, and _isDoneFunction passes it on. Unlike
 * the list requests, parsing here can fail on a field as well as on a null dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドIDを元にユーザを調べる
/// </summary>
public class NReq_friend_search_user : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_search_user()
	{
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
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
		;
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public	void	start( System.String	player_id  , callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// player_id is added as given. A null string is stored as a null value, which Hashtable
		// allows for values.
		l_postData.Add( "player_id" , player_id );

		this.m_CallBackIsDone = i_callback;

		this._request( "friend/search_user" , l_postData );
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
		private NR_parts_user_summary		m_user_summary;
		public NR_parts_user_summary user_summary { get { return this.m_user_summary; } }

		/// <summary>
		/// Starts as null and is written only through the ref argument of _parse in initialize.
		/// </summary>
		private System.Int32?		m_searched_user_status;
		public System.Int32? searched_user_status { get { return this.m_searched_user_status; } }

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

			// Passed false as the last argument, unlike the header.
			NRequestUtil< NR_parts_user_summary >.createAndInitParts(
				out this.m_user_summary ,
				i_Data , "user_summary" , false
				);

			// If _parse reports failure, initialize returns false and _parseResponse turns that
			// into an exception, even though the header and user_summary were already built.
			if( ! _parse( ref this.m_searched_user_status , i_Data , "searched_user_status" ) )
			{
				return false;
			}
			;
			return true;
		}
	}
}
