/*
 * Requests the lineup for one gacha_id from "gacha/get_gacha_lineup". The reply holds a single
 * gacha part, a single gacha_detail part, and five arrays of NR_parts_mst_gacha_item read from the
 * keys rarity_c, rarity_uc, rarity_r, rarity_sr and rarity_ur. start sends gacha_id and saves the
 * callback, either parse override puts a new ResponseData in m_ResponseData, and _isDoneFunction
 * forwards it to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NReq_gacha_get_gacha_lineup : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_gacha_get_gacha_lineup()
	{
		// Retrying is turned off through the inherited flag.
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
			// The only failing case of initialize here is a null dictionary, which ends in this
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
			// The header-only path goes through _error. gacha, gacha_detail and all five rarity
			// arrays stay null, since only initialize sets them.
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

		// The same gacha_id key and string type are used as in the history request.
		l_postData.Add( "gacha_id" , gacha_id );

		this.m_CallBackIsDone = i_callback;

		this._request( "gacha/get_gacha_lineup" , l_postData );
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
		private NR_parts_mst_gacha		m_gacha;
		public NR_parts_mst_gacha gacha { get { return this.m_gacha; } }

		/// <summary>
		/// The five rarity arrays share one element type and differ only in the response key they
		/// are read from.
		/// </summary>
		private NR_parts_mst_gacha_item[]		m_rarity_c;
		public NR_parts_mst_gacha_item[] rarity_c { get { return this.m_rarity_c; } }

		private NR_parts_mst_gacha_item[]		m_rarity_uc;
		public NR_parts_mst_gacha_item[] rarity_uc { get { return this.m_rarity_uc; } }

		private NR_parts_mst_gacha_item[]		m_rarity_r;
		public NR_parts_mst_gacha_item[] rarity_r { get { return this.m_rarity_r; } }

		private NR_parts_mst_gacha_item[]		m_rarity_sr;
		public NR_parts_mst_gacha_item[] rarity_sr { get { return this.m_rarity_sr; } }

		private NR_parts_mst_gacha_item[]		m_rarity_ur;
		public NR_parts_mst_gacha_item[] rarity_ur { get { return this.m_rarity_ur; } }

		private NR_parts_mst_gacha_detail		m_gacha_detail;
		public NR_parts_mst_gacha_detail gacha_detail { get { return this.m_gacha_detail; } }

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

			NRequestUtil< NR_parts_mst_gacha >.createAndInitParts(
				out this.m_gacha ,
				i_Data , "gacha" , true
				);

			// All five rarity arrays are passed false as the last argument, while header, gacha
			// and gacha_detail pass true.
			NRequestUtil< NR_parts_mst_gacha_item >.createAndInitPartsArray(
				out this.m_rarity_c ,
				i_Data , "rarity_c" , false
				);

			NRequestUtil< NR_parts_mst_gacha_item >.createAndInitPartsArray(
				out this.m_rarity_uc ,
				i_Data , "rarity_uc" , false
				);

			NRequestUtil< NR_parts_mst_gacha_item >.createAndInitPartsArray(
				out this.m_rarity_r ,
				i_Data , "rarity_r" , false
				);

			NRequestUtil< NR_parts_mst_gacha_item >.createAndInitPartsArray(
				out this.m_rarity_sr ,
				i_Data , "rarity_sr" , false
				);

			NRequestUtil< NR_parts_mst_gacha_item >.createAndInitPartsArray(
				out this.m_rarity_ur ,
				i_Data , "rarity_ur" , false
				);

			// gacha_detail is read last, after every rarity array.
			NRequestUtil< NR_parts_mst_gacha_detail >.createAndInitParts(
				out this.m_gacha_detail ,
				i_Data , "gacha_detail" , true
				);
			;
			// Reaching this line returns true regardless of what the helper calls found for each
			// key.
			return true;
		}
	}
}
