/*
 * Fetches the "mypage/top" data with no parameters and hands the parsed result to an optional
 * callback. start records the callback and calls _request with an empty table. The parse overrides
 * store a ResponseData that getResponseData returns and _isDoneFunction passes on. ResponseData
 * reads many parts in a fixed order. Three integer counts are read through _parse, and a failure
 * there stops initialize, so the later parts stay unset and _parseResponse throws.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// マイページトップ画面
/// </summary>
public class NReq_mypage_top : NRequestBase 
{
	//----------------------------------------
	/// <summary>
	/// 終了時のコールバック
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	
	
	//----------------------------------------
	private callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Replaced by each parse hook and null until one runs.
	/// </summary>
	private ResponseData	m_ResponseData;
	
	
	//---------------------------------------- Access & I/F
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public NReq_mypage_top()
	{
		//リクエストのリトライは了承を取るまでは不使用
		m_bEnableRetryRequest = false;
	}
	
	
	/// <summary>
	/// レスポンスデータのパース処理
	/// </summary>
	protected override void _parseResponse( uint i_RequestID , Dictionary<object , object> i_Data )
	{
		//---------------------
		m_ResponseData = new ResponseData();
		// Throws on a null i_Data and also when any of the three _parse calls in initialize
		// reports false.
		if( m_ResponseData.initialize( i_Data ) == false )
		{
			//レスポンスデータ初期化失敗
			throw new System.Exception( GetType ().Name + " レスポンスデータ初期化失敗" );
		}
	}
	
	/// <summary>
	/// 共通レスポンスデータのパース処理
	/// </summary>
	protected override void _parseResponseHeader( uint i_RequestID , Dictionary<object , object> i_Data )
	{
		//---------------------
		m_ResponseData = new ResponseData();
		if( m_ResponseData.initializeHeader( i_Data ) == false )
		{
			//共通レスポンスデータ初期化失敗
			_error( GetType ().Name + " 共通レスポンスデータ初期化失敗" );
		}
	}
	
	/// <summary>
	/// レスポンスデータの取得
	/// </summary>
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	
	
	//----------------------------------------
	/// <summary>
	/// リクエストの実行
	/// </summary>
	public void start( callbackIsDone i_callback = null )
	{
		//---------------------
		Hashtable param = new Hashtable();
		
		//コールバックの登録
		m_CallBackIsDone = i_callback;
		
		//リクエスト開始
		_request( "mypage/top" , param );
	}
	
	/// <summary>
	/// Runs the registered callback with m_ResponseData, which can be null if no parse hook ran.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if( m_CallBackIsDone != null )
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}
	
	
	//----------------------------------------
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class ResponseData : NR_Base_response_parts
	{
		/// <summary>
		/// Part fields are filled by initialize in the order read there; the three int counts keep
		/// their default 0 if initialize returns before reaching them.
		/// </summary>
		private NR_parts_user_login_bonus_history[]	m_user_login_bonus_history;
		private NR_parts_mst_login_bonus[] m_login_bonus;
		private NR_parts_helper_notice m_helper_notice;
		private int m_uncheck_friend_num;
		private int m_uncheck_mail_num;
		private int m_uncheck_present_num;
		private NR_parts_user_param m_user_param;
		private NR_parts_user_tank[] m_user_tank;
		private NR_parts_user_tank_base[] m_user_tank_base;
		private NR_parts_user_tank_parts[] m_user_tank_parts;
		private NR_parts_user_tank_other[] m_user_tank_other;
		private NR_parts_user_team[] m_user_team;
		private NR_parts_user_doping m_user_doping;
		private NR_parts_sys_information[] m_sys_information;
		private NR_parts_sys_banner[] m_sys_banner;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ResponseData()
		{
		}

		/// <summary>
		/// Each property returns its field unchanged, so any part not yet read shows as null, or 0
		/// for the counts.
		/// </summary>
		public NR_parts_user_login_bonus_history[] user_login_bonus_history { get { return m_user_login_bonus_history; } }
		public NR_parts_mst_login_bonus[]	login_bonus { get { return m_login_bonus; } }
		public NR_parts_helper_notice helper_notice { get { return m_helper_notice; } }
		public int uncheck_friend_num { get { return m_uncheck_friend_num; } }
		public int uncheck_mail_num { get { return m_uncheck_mail_num; } }
		public int uncheck_present_num { get { return m_uncheck_present_num; } }
		public NR_parts_user_param user_param { get { return m_user_param; } }
		public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }
		public NR_parts_user_tank_base[] user_tank_base { get { return m_user_tank_base; } }
		public NR_parts_user_tank_parts[] user_tank_parts { get { return m_user_tank_parts; } }
		public NR_parts_user_tank_other[] user_tank_other { get { return m_user_tank_other; } }
		public NR_parts_user_team[] user_team { get { return m_user_team; } }
		public NR_parts_user_doping user_doping { get { return m_user_doping; } }
		public NR_parts_sys_information[] sys_information { get { return m_sys_information; } }
		public NR_parts_sys_banner[] sys_banner { get { return m_sys_banner; } }

		/// <summary>
		/// 初期化
		/// </summary>
		public override bool initialize( Dictionary<object , object> i_Data )
		{
			//---------------------
			if( i_Data == null )
			{
				// Nothing is read; every field keeps its default.
				return false;
			}

			//レスポンスデータの取得
			NRequestUtil<NR_parts_header>.createAndInitParts( out m_header , i_Data , "header" , true );

			// The login bonus, helper notice and most later parts use the false flag; only the
			// header and user_param use true.
			NRequestUtil<NR_parts_user_login_bonus_history>.createAndInitPartsArray( out m_user_login_bonus_history , i_Data , "user_login_bonus_history" , false );

			NRequestUtil<NR_parts_mst_login_bonus>.createAndInitPartsArray( out m_login_bonus , i_Data , "login_bonus" , false );

			NRequestUtil<NR_parts_helper_notice>.createAndInitParts( out m_helper_notice , i_Data , "helper_notice" , false );

			// Each count must parse or initialize returns false at once. If "uncheck_mail_num"
			// fails, m_uncheck_friend_num is already set, m_uncheck_present_num stays 0,
			// user_param and every part after it stay null, and the caller throws.
			if( _parse( ref m_uncheck_friend_num , i_Data , "uncheck_friend_num" ) == false ) { return false; }

			if( _parse( ref m_uncheck_mail_num , i_Data , "uncheck_mail_num" ) == false ) { return false; }

			if( _parse( ref m_uncheck_present_num , i_Data , "uncheck_present_num" ) == false ) { return false; }

			// Read with the true flag, like the header.
			NRequestUtil<NR_parts_user_param>.createAndInitParts( out m_user_param , i_Data , "user_param" , true );

			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray( out m_user_tank , i_Data , "user_tank" , false );

			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray( out m_user_tank_base , i_Data , "user_tank_base" , false );

			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray( out m_user_tank_parts , i_Data , "user_tank_parts" , false );

			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray( out m_user_tank_other , i_Data , "user_tank_other" , false );
			
			// user_team is read as an array here, whereas the ride_tank request reads a single
			// part under the same key.
			NRequestUtil<NR_parts_user_team>.createAndInitPartsArray( out m_user_team , i_Data , "user_team" , false );
			
			NRequestUtil<NR_parts_user_doping>.createAndInitParts( out m_user_doping , i_Data , "user_doping" , false );
			
			NRequestUtil<NR_parts_sys_information>.createAndInitPartsArray( out m_sys_information , i_Data , "sys_information" , false );
			
			NRequestUtil<NR_parts_sys_banner>.createAndInitPartsArray( out m_sys_banner , i_Data , "sys_banner" , false );

			//処理終了
			return true;
		}
	}
}
