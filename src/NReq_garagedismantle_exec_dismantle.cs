/*
 * Sends "garagedismantle/exec_dismantle" with an item type, a long item id, a gold amount and a
 * number. It parses the reply into a ResponseData with user_dismantle, user_param, user_team and
 * eight other part arrays. start stores the callback and calls _request, a parse override replaces
 * m_ResponseData, and _isDoneFunction passes it to the callback. Unlike complete_dismantle, this
 * reply has no item_json, so initialize can fail only on a null dictionary.
 */
using System;
using System.Collections.Generic;
using System.Collections;

// --------------------------------------------------------------
// ガレージ→分解
// --------------------------------------------------------------
public class NReq_garagedismantle_exec_dismantle : NRequestBase
{

	/// <summary>
	/// Replaced by each start, and null skips the completion call.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;

	/// <summary>
	/// Null until a parse override runs, then a new object after each one.
	/// </summary>
	private ResponseData m_ResponseData = null;


	//-----------------------------------------------------------------------------------
	// コンストラクタ
	//-----------------------------------------------------------------------------------
	public NReq_garagedismantle_exec_dismantle()
	{
		// Clears the inherited retry flag at construction.
		m_bEnableRetryRequest = false;
	}


	//-----------------------------------------------------------------------------------
	// レスポンス解析
	//-----------------------------------------------------------------------------------
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data )
	{
		m_ResponseData = new ResponseData();
			
		// Because initialize only returns false for a null dictionary, this throw happens only in
		// that case.
		if( !m_ResponseData.initialize( i_Data ) )
		{
			throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}				
	}
	
	
	// ヘッダーだけ解析
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
			
		// On this path all eleven arrays and user_param stay null, since only the header is
		// initialised.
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
		
		// Null before the first parse, otherwise the last object built.
		return m_ResponseData;
	}


	//-----------------------------------------------------------------------------------
	//! リクエスト開始
	//-----------------------------------------------------------------------------------
	public void start( int no, int user_item_type, long user_item_id, int gold, callbackIsDone i_callback = null)
	{
		// Four entries go in under fixed keys. For example, start(1, 4, 1000L, 50) sends no = 1,
		// user_item_type = 4, user_item_id = 1000 and gold = 50.
		Hashtable l_body = new Hashtable();
		l_body.Add("no", no);
		l_body.Add("user_item_type", user_item_type);
		// user_item_id is a long, so it is stored boxed as Int64 while the other three values are
		// boxed as Int32.
		l_body.Add("user_item_id", user_item_id);
		l_body.Add("gold", gold);


		// コールバック
		m_CallBackIsDone = i_callback;

		// The callback was saved just above, so it is set before the request goes out.
		_request("garagedismantle/exec_dismantle", l_body );
	}


	//-----------------------------------------------------------------------------------
	// 終了時呼ばれる関数
	//-----------------------------------------------------------------------------------
	protected override void _isDoneFunction()
	{
		// Passes m_ResponseData as is, which can be header-only.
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
		/// The fields here follow their own order, with the tank arrays before user_tool.
		/// initialize fills them in this same order.
		/// </summary>
		private NR_parts_user_dismantle[] m_user_dismantle;
		private NR_parts_user_param m_user_param;
		private NR_parts_user_character_weapon[] m_user_character_weapon;
		private NR_parts_user_character_armor[] m_user_character_armor;
		private NR_parts_user_tank_base[] m_user_tank_base;
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		private NR_parts_user_tank_shell[] m_user_tank_shell;
		private NR_parts_user_tank_other[] m_user_tank_other;
		private NR_parts_user_tool[] m_user_tool;
		private NR_parts_user_tank[] m_user_tank;
		/// <summary>
		/// user_team appears only in this response among these dismantle and develop requests.
		/// </summary>
		private NR_parts_user_team[] m_user_team;

		public ResponseData()
		{
		}

		public NR_parts_user_dismantle[] user_dismantle { get { return m_user_dismantle; } }
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_character_weapon[] user_character_weapon { get { return m_user_character_weapon; } }
		public NR_parts_user_character_armor[] user_character_armor { get { return m_user_character_armor; } }
		public NR_parts_user_tank_base[] user_tank_base { get { return m_user_tank_base; } }
		public NR_parts_user_tank_parts[] user_tank_parts { get { return m_user_tank_parts; } }
		public NR_parts_user_tank_shell[] user_tank_shell { get { return m_user_tank_shell; } }
		public NR_parts_user_tank_other[] user_tank_other { get { return m_user_tank_other; } }
		public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
		public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }
		public NR_parts_user_team[] user_team { get { return m_user_team; } }

		/// <summary>
		/// With no _parse step, any non-null dictionary leads to a true return after all twelve
		/// createAndInitParts calls.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if( i_Data == null )
			{
				return false;
			}

			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// True is passed as the last argument only for header, user_dismantle and user_param.
			// The nine calls after user_param pass false.
			NRequestUtil<NR_parts_user_dismantle>.createAndInitPartsArray(out m_user_dismantle, i_Data, "user_dismantle", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_tank_base, i_Data, "user_tank_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_tank_parts, i_Data, "user_tank_parts", false);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_tank_other, i_Data, "user_tank_other", false);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", false);
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out m_user_tank, i_Data, "user_tank", false);
			NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out m_user_team, i_Data, "user_team", false);
			// The result does not depend on the part calls, so this is reached for every non-null
			// input.
			return true;
		}
	}


	// コールバック型
	public delegate void callbackIsDone(ResponseData i_responseData);

}
