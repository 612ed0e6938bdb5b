/*
 * Fetches history records for one gacha_id from "gacha/get_gacha_history" into a single
 * gacha_history array of NR_parts_user_gacha_history parts. start adds gacha_id to the post data,
 * saves the callback and calls _request. A parse override then places a new ResponseData in
 * m_ResponseData, which _isDoneFunction passes to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NReq_gacha_get_gacha_history : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_gacha_get_gacha_history()
	{
		// Clears the inherited m_bEnableRetryRequest flag for every instance.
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
			// Because m_ResponseData is assigned before initialize runs, the new object remains in
			// the field even when this exception is thrown.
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

	public	void	start( System.String	gacha_id  , callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// gacha_id is sent as a string, unchanged. A null value is accepted by Hashtable.
		l_postData.Add( "gacha_id" , gacha_id );

		this.m_CallBackIsDone = i_callback;

		this._request( "gacha/get_gacha_history" , l_postData );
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
		private NR_parts_user_gacha_history[]		m_gacha_history;
		public NR_parts_user_gacha_history[] gacha_history { get { return this.m_gacha_history; } }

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

			// Read from the "gacha_history" key and passed true, the same as the header.
			NRequestUtil< NR_parts_user_gacha_history >.createAndInitPartsArray(
				out this.m_gacha_history ,
				i_Data , "gacha_history" , true
				);
			;
			return true;
		}
	}
}
