/*
 * Sends the organizetank/equip_tank request, which describes a whole tank loadout, and parses the
 * reply into a tank, its shells and three lists of equipped items. start puts ten long ids and
 * five strings into a Hashtable, keeps the callback and hands the table to the inherited _request.
 * One of the two parse overrides fills m_ResponseData, and _isDoneFunction later gives that object
 * to the callback. The same two fields hold the callback and the reply across calls, so a new
 * start replaces both.
 */
using System.Collections.Generic;
using System;


using System.Collections;

public class NReq_organizetank_equip_tank : NRequestBase
{
	public delegate void callbackIsDone(ResponseData i_responseData);
	
		callbackIsDone	m_CallBackIsDone	= null;
	ResponseData	m_ResponseData		= null;
	
	public class ResponseData : NR_Base_response_parts
	{
		

		/// <summary>
		/// Filled from the "user_tank" key. The four array fields below are each filled from a list
		/// in the reply.
		/// </summary>
		NR_parts_user_tank		m_user_tank		= null;
		NR_parts_user_tank_shell[]		m_user_tank_shell		= null;
		/// <summary>
		/// The field and reply key are named user_base, while the element type is
		/// NR_parts_user_tank_base.
		/// </summary>
		NR_parts_user_tank_base[]		m_user_base		= null;
		NR_parts_user_tank_parts[]		m_user_parts		= null;
		NR_parts_user_tank_other[]		m_user_other		= null;

		/// <summary>
		/// Null input is the only case that returns false, because the six createAndInitParts calls
		/// have no result that is checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(null == i_Data)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);

			// The last argument is true for user_tank and user_tank_shell but false for the three
			// lists after them. Changing that flag changes how NRequestUtil treats those keys.
			NRequestUtil<NR_parts_user_tank>.createAndInitParts(out m_user_tank, i_Data, "user_tank", true);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell", true);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_base, i_Data, "user_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_parts, i_Data, "user_parts", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_other, i_Data, "user_other", false);
			
			return true;
		}
		
				
		public NR_parts_user_tank		user_tank		{ get { return m_user_tank	; } }
		public NR_parts_user_tank_shell[]		user_tank_shell		{ get { return m_user_tank_shell	; } }
		public NR_parts_user_tank_base[]		user_base		{ get { return m_user_base	; } }
		public NR_parts_user_tank_parts[]		user_parts		{ get { return m_user_parts	; } }
		public NR_parts_user_tank_other[]		user_other		{ get { return m_user_other	; } }
		
	}
	
	public NReq_organizetank_equip_tank() : base()
	{
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// A failed initialize turns into an exception here. m_ResponseData keeps the new, partly built
	/// object.
	/// </summary>
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(false == m_ResponseData.initialize(i_Data))
		{
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	/// <summary>
	/// Only the common header is parsed here, into a new ResponseData that replaces any earlier
	/// one. The tank fields stay null, and a failure is passed to _error instead of thrown.
	/// </summary>
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(false == m_ResponseData.initializeHeader(i_Data))
		{
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");//パースに失敗しています
		}
	}
	
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	
	

	/// <summary>
	/// Chassis and turret each take three weapon ids, user_chassis_weapon_id_1 to _3 and
	/// user_turret_weapon_id_1 to _3. The five string parameters are id lists and shell data in
	/// whatever text form the caller has already built.
	/// </summary>
	public void	start(	long	user_tank_id	,long	user_chassis_id	,long	user_chassis_weapon_id_1	,long	user_chassis_weapon_id_2	,long	user_chassis_weapon_id_3	,long	user_turret_id	,long	user_turret_weapon_id_1
			,long	user_turret_weapon_id_2	,long	user_turret_weapon_id_3	,long	user_wheel_id	,string	user_cunit_id_list	,string	user_engine_id_list	,string	user_accessory_id_list	,string	user_other_id_list	,string	user_shell_json	
			,callbackIsDone i_callback	= null	)
	{
		// This is a Hashtable, so a null string argument is stored as a null value and not
		// rejected. Each key is distinct, so Add cannot throw for a duplicate.
		Hashtable	data	= new Hashtable();
		
			data.Add("user_tank_id"	, user_tank_id	);
			data.Add("user_chassis_id"	, user_chassis_id	);
			data.Add("user_chassis_weapon_id_1"	, user_chassis_weapon_id_1	);
			data.Add("user_chassis_weapon_id_2"	, user_chassis_weapon_id_2	);
			data.Add("user_chassis_weapon_id_3"	, user_chassis_weapon_id_3	);
			data.Add("user_turret_id"	, user_turret_id	);
			data.Add("user_turret_weapon_id_1"	, user_turret_weapon_id_1	);
			data.Add("user_turret_weapon_id_2"	, user_turret_weapon_id_2	);
			data.Add("user_turret_weapon_id_3"	, user_turret_weapon_id_3	);
			data.Add("user_wheel_id"	, user_wheel_id	);
			// The list strings and user_shell_json pass through unchanged; start does no
			// splitting, joining or JSON encoding.
			data.Add("user_cunit_id_list"	, user_cunit_id_list	);
			data.Add("user_engine_id_list"	, user_engine_id_list	);
			data.Add("user_accessory_id_list"	, user_accessory_id_list	);
			data.Add("user_other_id_list"	, user_other_id_list	);
			data.Add("user_shell_json"	, user_shell_json	);
		
		
		// The callback is stored before _request, so it is already set when the completion hook
		// looks for it.
		m_CallBackIsDone	= i_callback	;
		
		{
			_request("organizetank/equip_tank", data);
		}
	}


	/// <summary>
	/// The callback is skipped when it is null. Otherwise it gets m_ResponseData, which stays null
	/// until one of the parse overrides has run.
	/// </summary>
	protected override void _isDoneFunction()
	{
		if(null != m_CallBackIsDone)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
