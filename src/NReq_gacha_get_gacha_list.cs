/*
 * Lists gachas of a given gacha_type through "gacha/get_gacha_list". The reply is parsed into
 * arrays of gacha master parts, gacha prices and gacha discount info. start posts the type and
 * saves the callback, a parse override stores a new ResponseData in m_ResponseData, and
 * _isDoneFunction passes it to the callback if one was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ガチャ一覧取得
/// </summary>
public class NReq_gacha_get_gacha_list : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_gacha_get_gacha_list()
	{
		// The inherited retry flag is set to false before any request is made.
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
			// Thrown only when initialize gets a null dictionary, after m_ResponseData already
			// holds the new empty object.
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
			// Reported through _error, so the header-only ResponseData with null arrays stays
			// readable through getResponseData.
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
		;
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public	void	start( System.Int32	gacha_type  , callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// For example, start(1) posts {"gacha_type": 1}, boxed as an Int32.
		l_postData.Add( "gacha_type" , gacha_type );

		this.m_CallBackIsDone = i_callback;

		this._request( "gacha/get_gacha_list" , l_postData );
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
		/// <summary>
		/// Here gacha is an array, while the lineup request reads a single NR_parts_mst_gacha from
		/// a key of the same name.
		/// </summary>
		private NR_parts_mst_gacha[]		m_gacha;
		public NR_parts_mst_gacha[] gacha { get { return this.m_gacha; } }

		private NR_parts_mst_gacha_price[]		m_gacha_price;
		public NR_parts_mst_gacha_price[] gacha_price { get { return this.m_gacha_price; } }

		private NR_parts_gacha_discount_info[]		m_gacha_discount_info;
		public NR_parts_gacha_discount_info[] gacha_discount_info { get { return this.m_gacha_discount_info; } }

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

			NRequestUtil< NR_parts_mst_gacha >.createAndInitPartsArray(
				out this.m_gacha ,
				i_Data , "gacha" , true
				);

			NRequestUtil< NR_parts_mst_gacha_price >.createAndInitPartsArray(
				out this.m_gacha_price ,
				i_Data , "gacha_price" , true
				);

			// gacha_discount_info is the only part in this response passed false as its last
			// argument.
			NRequestUtil< NR_parts_gacha_discount_info >.createAndInitPartsArray(
				out this.m_gacha_discount_info ,
				i_Data , "gacha_discount_info" , false
				);
			;
			// Only the null check above can make this method return false.
			return true;
		}
	}
}
