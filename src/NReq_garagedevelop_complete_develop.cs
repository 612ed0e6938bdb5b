/*
 * Sends the "garagedevelop/complete_develop" request with two integers and turns the reply into a
 * ResponseData object. start builds the body, stores the callback and passes the body to the
 * inherited _request. The base class then calls one of the two parse overrides, and
 * _isDoneFunction hands the stored object to the callback. Both parse methods write the same
 * m_ResponseData field, so whichever ran last decides what the callback and getResponseData see.
 */
using System;
using System.Collections.Generic;
using System.Collections;

// --------------------------------------------------------------
// 製造物を作成するリクエストです
// --------------------------------------------------------------
public class NReq_garagedevelop_complete_develop : NRequestBase
{

	/// <summary>
	/// Each start call replaces this, and it stays null when start gets no callback. In that case
	/// _isDoneFunction does nothing.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;

	/// <summary>
	/// Null until a parse override runs. Each parse assigns a new ResponseData rather than
	/// refilling the old one, so an earlier object held by a caller is not changed.
	/// </summary>
	private ResponseData m_ResponseData = null;


	//-----------------------------------------------------------------------------------
	// コンストラクタ
	//-----------------------------------------------------------------------------------
	public NReq_garagedevelop_complete_develop()
	{
		// Turns off the inherited retry flag in the constructor, so it is already false before
		// start can send anything.
		m_bEnableRetryRequest = false;
	}


	//-----------------------------------------------------------------------------------
	// レスポンス解析
	//-----------------------------------------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData = new ResponseData();
			
		// A failed full parse throws a System.Exception whose message starts with the concrete
		// type name. The header-only path below reports through _error instead of throwing.
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}				
	}
	
	
	// ヘッダーだけ解析
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
			
		// Only the inherited initializeHeader runs on this path. ResponseData's own private fields
		// are never touched, so item_id and every part array read as null afterwards.
		if( !m_ResponseData.initializeHeader( i_Data ) )
		{
			_error( GetType().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}


	//-----------------------------------------------------------------------------------
	//! レスポンスデータ取得
	//-----------------------------------------------------------------------------------
	public ResponseData getResponseData()
	{
		
		// Returns the object built by the most recent parse override, or null if neither has run
		// on this instance.
		return m_ResponseData;
	}


	//-----------------------------------------------------------------------------------
	//! リクエスト開始
	//-----------------------------------------------------------------------------------
	public void start( int no, int mt, callbackIsDone i_callback = null)
	{
		// The two arguments go in unchanged under the keys "no" and "mt". For example, start(3, 7)
		// yields a body of no = 3 and mt = 7.
		Hashtable l_body = new Hashtable();
		l_body.Add("no", no);
		l_body.Add("mt", mt);


		// コールバック
		m_CallBackIsDone = i_callback;

		// The callback is assigned before this call, so it is already in place whenever the base
		// class reaches _isDoneFunction.
		_request("garagedevelop/complete_develop", l_body );
	}


	//-----------------------------------------------------------------------------------
	// 終了時呼ばれる関数
	//-----------------------------------------------------------------------------------
	protected override void _isDoneFunction()
	{
		// Passes m_ResponseData as it stands. That can be a header-only object if
		// _parseResponseHeader was the last parse to run.
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}


	//-----------------------------------------------------------------------------------
	// レスポンスデータ
	//-----------------------------------------------------------------------------------
	public class ResponseData : NR_Base_response_parts
	{
		/// <summary>
		/// Assigned only through _parse in initialize, and it stays null when that call reports
		/// failure.
		/// </summary>
		private string m_item_id;
		private NR_parts_user_develop[] m_user_develop;
		private NR_parts_user_param m_user_param;
		private NR_parts_user_character_weapon[] m_user_character_weapon;
		private NR_parts_user_character_armor[] m_user_character_armor;
		private NR_parts_user_tool[] m_user_tool;
		private NR_parts_user_tank[] m_user_tank;
		private NR_parts_user_tank_base[] m_user_tank_base;
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		private NR_parts_user_tank_other[] m_user_tank_other;
		private NR_parts_user_tank_shell[] m_user_tank_shell;
		private NR_parts_user_tank_decal[] m_user_tank_decal;
		private NR_parts_user_get_item[] m_user_get_item;

		public ResponseData()
		{
		}

		public string item_id { get { return m_item_id; } }
		public NR_parts_user_develop[] user_develop { get { return m_user_develop; } }
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_character_weapon[] user_character_weapon { get { return m_user_character_weapon; } }
		public NR_parts_user_character_armor[] user_character_armor { get { return m_user_character_armor; } }
		public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
		public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }
		public NR_parts_user_tank_base[] user_tank_base { get { return m_user_tank_base; } }
		public NR_parts_user_tank_parts[] user_tank_parts { get { return m_user_tank_parts; } }
		public NR_parts_user_tank_other[] user_tank_other { get { return m_user_tank_other; } }
		public NR_parts_user_tank_shell[] user_tank_shell { get { return m_user_tank_shell; } }
		public NR_parts_user_tank_decal[] user_tank_decal { get { return m_user_tank_decal; } }
		public NR_parts_user_get_item[] user_get_item { get { return m_user_get_item; } }

		/// <summary>
		/// Fills the fields in a fixed order: header, then item_id, then the part arrays. It
		/// returns false for a null dictionary or when _parse reports failure for item_id. Past
		/// that check, the createAndInitParts calls do not affect the returned value.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if( i_Data == null )
			{
				return false;
			}

			// The header call comes before the item_id check, so it has already run even when
			// initialize then returns false.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			if( !_parse(ref m_item_id, i_Data, "item_id", true) )
			{
				return false;
			}
			// The last argument is true for header, user_develop and user_param. It is false for
			// each of the ten arrays that follow.
			NRequestUtil<NR_parts_user_develop>.createAndInitPartsArray(out m_user_develop, i_Data, "user_develop", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", false);
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out m_user_tank, i_Data, "user_tank", false);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_tank_base, i_Data, "user_tank_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_tank_parts, i_Data, "user_tank_parts", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_tank_other, i_Data, "user_tank_other", false);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell", false);
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out m_user_tank_decal, i_Data, "user_tank_decal", false);
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item", false);
			// Any key the parts calls could not match leaves its field as set by those calls. The
			// true result only reflects the null check and item_id.
			return true;
		}
	}


	// コールバック型
	public delegate void callbackIsDone(ResponseData i_responseData);

}
