/*
 * Sends dungeon/buy_machine_item with a machine id, an item id and a price, and parses a reply
 * carrying a hit item, user parameters and eleven arrays of user-owned records. start stores the
 * callback and issues the request. Each parse override builds a new ResponseData, and
 * _isDoneFunction hands it to the callback. After the null check, initialize only calls part
 * helpers and ignores their results, so it reports success for any non-null dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_dungeon_buy_machine_item : NRequestBase
{
	public NReq_dungeon_buy_machine_item()
	{
		m_bEnableRetryRequest = false;
	}
	
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;

	// Response parse
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initialize(i_Data) == false)
		{
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initializeHeader(i_Data) == false)
		{
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	public ResponseData getResponseData(){ return m_ResponseData; }
	
	/// <summary>
	/// Holds one single part for hit_item, one for user_param, and eleven arrays, each read from
	/// the reply key of the same name without the m_ prefix.
	/// </summary>
	public class ResponseData: NR_Base_response_parts
	{
		private NR_parts_item		m_hit_item;
		private NR_parts_user_param		m_user_param;
		private NR_parts_user_character_weapon[]		m_user_character_weapon;
		private NR_parts_user_character_armor[]		m_user_character_armor;
		private NR_parts_user_tool[]		m_user_tool;
		private NR_parts_user_tank[]		m_user_tank;
		private NR_parts_user_tank_base[]		m_user_tank_base;
		private NR_parts_user_tank_parts[]		m_user_tank_parts;
		private NR_parts_user_tank_other[]		m_user_tank_other;
		private NR_parts_user_tank_shell[]		m_user_tank_shell;
		private NR_parts_user_tank_decal[]		m_user_tank_decal;
		private NR_parts_user_get_item[]		m_user_get_item;

		public ResponseData(){}
		
		public NR_parts_item hit_item
		{
			get
			{
				return m_hit_item;
			}
		}

		public NR_parts_user_param user_param
		{
			get
			{
				return m_user_param;
			}
		}

		public NR_parts_user_character_weapon[] user_character_weapon
		{
			get
			{
				return m_user_character_weapon;
			}
		}

		public NR_parts_user_character_armor[] user_character_armor
		{
			get
			{
				return m_user_character_armor;
			}
		}

		public NR_parts_user_tool[] user_tool
		{
			get
			{
				return m_user_tool;
			}
		}

		public NR_parts_user_tank[] user_tank
		{
			get
			{
				return m_user_tank;
			}
		}

		public NR_parts_user_tank_base[] user_tank_base
		{
			get
			{
				return m_user_tank_base;
			}
		}

		public NR_parts_user_tank_parts[] user_tank_parts
		{
			get
			{
				return m_user_tank_parts;
			}
		}

		public NR_parts_user_tank_other[] user_tank_other
		{
			get
			{
				return m_user_tank_other;
			}
		}

		public NR_parts_user_tank_shell[] user_tank_shell
		{
			get
			{
				return m_user_tank_shell;
			}
		}

		public NR_parts_user_tank_decal[] user_tank_decal
		{
			get
			{
				return m_user_tank_decal;
			}
		}

		public NR_parts_user_get_item[] user_get_item
		{
			get
			{
				return m_user_get_item;
			}
		}

		/// <summary>
		/// Returns false only for null input. None of the thirteen helper calls can make it fail,
		/// because none of their results is checked.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			// The header is read first, with true as the flag, as in every request shown here.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			// hit_item is the only single part read with the flag false; user_param on the next
			// line uses true.
			NRequestUtil<NR_parts_item>.createAndInitParts(out m_hit_item, i_Data, "hit_item", false);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", true);
			// All eleven array reads from here on pass false, unlike the mt array in the charge
			// request, which passes true.
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool", false);
			NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out m_user_tank, i_Data, "user_tank", false);
			NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out m_user_tank_base, i_Data, "user_tank_base", false);
			NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out m_user_tank_parts, i_Data, "user_tank_parts", false);
			NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out m_user_tank_other, i_Data, "user_tank_other", false);
			NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out m_user_tank_shell, i_Data, "user_tank_shell", false);
			NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out m_user_tank_decal, i_Data, "user_tank_decal", false);
			// The final array read is followed directly by return true on the same line, so
			// reaching this line always yields success.
			NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item", false);			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// Three values are sent: the two ids as strings and price as a boxed int.
	/// </summary>
	public void start(string machine_id, string machine_item_id, int price, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("machine_id", machine_id);
		hash.Add("machine_item_id", machine_item_id);
		hash.Add("price", price);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		_request("dungeon/buy_machine_item", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			// The callback gets the same object that getResponseData returns at this moment.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
