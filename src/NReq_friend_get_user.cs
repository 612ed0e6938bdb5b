/*
 * Requests one user's data from "friend/get_user" by target_user_id and parses a large reply. The
 * reply holds a user_summary, a single character with its param record, arrays of character
 * skills, weapons and armor, a single user_tank, and arrays of tank base, parts, other and shell
 * records. start builds the post data and saves the callback, the parse overrides store a new
 * ResponseData in m_ResponseData, and _isDoneFunction hands it to the callback. getResponseData
 * returns the same object for callers that passed no callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユーザ情報取得
/// </summary>
public class NReq_friend_get_user : NRequestBase
{	
	public delegate void callbackIsDone( ResponseData i_responseData );

	private callbackIsDone		m_CallBackIsDone = null;
	private ResponseData		m_ResponseData	= null;

	public NReq_friend_get_user()
	{
		// The inherited retry flag is cleared for this request type.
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
			// The new ResponseData is stored before initialize runs, so it stays in m_ResponseData
			// even when this exception is thrown.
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
			// Only the header is read on this path. Every profile field keeps its default null,
			// since only initialize assigns them.
			this._error( this.GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
		;
	}

	public ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public	void	start( System.Int64	target_user_id  , callbackIsDone i_callback = null )
	{
		Hashtable	l_postData = new Hashtable();

		// For example, start(1001, cb) posts {"target_user_id": 1001}, boxed as an Int64, to
		// "friend/get_user" and keeps cb for _isDoneFunction.
		l_postData.Add( "target_user_id" , target_user_id );

		this.m_CallBackIsDone = i_callback;

		this._request( "friend/get_user" , l_postData );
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
		/// Unlike the friend list requests, user_summary is a single part here, not an array.
		/// </summary>
		private NR_parts_user_summary		m_user_summary;
		public NR_parts_user_summary user_summary { get { return this.m_user_summary; } }

		/// <summary>
		/// The character, its param record and the tank are single parts. Skills, weapons, armor
		/// and the four tank groups are arrays.
		/// </summary>
		private NR_parts_user_character		m_user_character;
		public NR_parts_user_character user_character { get { return this.m_user_character; } }

		private NR_parts_user_character_param		m_user_character_param;
		public NR_parts_user_character_param user_character_param { get { return this.m_user_character_param; } }

		private NR_parts_user_character_skill[]		m_user_character_skill;
		public NR_parts_user_character_skill[] user_character_skill { get { return this.m_user_character_skill; } }

		private NR_parts_user_character_weapon[]		m_user_character_weapon;
		public NR_parts_user_character_weapon[] user_character_weapon { get { return this.m_user_character_weapon; } }

		private NR_parts_user_character_armor[]		m_user_character_armor;
		public NR_parts_user_character_armor[] user_character_armor { get { return this.m_user_character_armor; } }

		private NR_parts_user_tank		m_user_tank;
		public NR_parts_user_tank user_tank { get { return this.m_user_tank; } }

		private NR_parts_user_tank_base[]		m_user_tank_base;
		public NR_parts_user_tank_base[] user_tank_base { get { return this.m_user_tank_base; } }

		private NR_parts_user_tank_parts[]		m_user_tank_parts;
		public NR_parts_user_tank_parts[] user_tank_parts { get { return this.m_user_tank_parts; } }

		private NR_parts_user_tank_other[]		m_user_tank_other;
		public NR_parts_user_tank_other[] user_tank_other { get { return this.m_user_tank_other; } }

		private NR_parts_user_tank_shell[]		m_user_tank_shell;
		public NR_parts_user_tank_shell[] user_tank_shell { get { return this.m_user_tank_shell; } }

		public ResponseData()
		{
		}

		/// <summary>
		/// Each part is read from the i_Data key that matches its field name, in a fixed order with
		/// the header first.
		/// </summary>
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

			NRequestUtil< NR_parts_user_summary >.createAndInitParts(
				out this.m_user_summary ,
				i_Data , "user_summary" , true
				);

			NRequestUtil< NR_parts_user_character >.createAndInitParts(
				out this.m_user_character ,
				i_Data , "user_character" , true
				);

			NRequestUtil< NR_parts_user_character_param >.createAndInitParts(
				out this.m_user_character_param ,
				i_Data , "user_character_param" , true
				);

			NRequestUtil< NR_parts_user_character_skill >.createAndInitPartsArray(
				out this.m_user_character_skill ,
				i_Data , "user_character_skill" , true
				);

			NRequestUtil< NR_parts_user_character_weapon >.createAndInitPartsArray(
				out this.m_user_character_weapon ,
				i_Data , "user_character_weapon" , true
				);

			NRequestUtil< NR_parts_user_character_armor >.createAndInitPartsArray(
				out this.m_user_character_armor ,
				i_Data , "user_character_armor" , true
				);

			// user_tank and user_tank_shell are the only parts here passed false as the last
			// argument. Every other part passes true.
			NRequestUtil< NR_parts_user_tank >.createAndInitParts(
				out this.m_user_tank ,
				i_Data , "user_tank" , false
				);

			NRequestUtil< NR_parts_user_tank_base >.createAndInitPartsArray(
				out this.m_user_tank_base ,
				i_Data , "user_tank_base" , true
				);

			NRequestUtil< NR_parts_user_tank_parts >.createAndInitPartsArray(
				out this.m_user_tank_parts ,
				i_Data , "user_tank_parts" , true
				);

			NRequestUtil< NR_parts_user_tank_other >.createAndInitPartsArray(
				out this.m_user_tank_other ,
				i_Data , "user_tank_other" , true
				);

			NRequestUtil< NR_parts_user_tank_shell >.createAndInitPartsArray(
				out this.m_user_tank_shell ,
				i_Data , "user_tank_shell" , false
				);
			;
			// The result depends only on the null check above, because no value from the helper
			// calls is inspected here.
			return true;
		}
	}
}
