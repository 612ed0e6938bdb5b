/*
 * Sends "organizechar/equip_character" with a character id, twelve equipment slot ids and a
 * thumbnail string. It parses the reply into a single user_character part plus weapon and armor
 * arrays. start builds the table and calls _request, the parse overrides store a new ResponseData,
 * and _isDoneFunction forwards it to the callback saved by start.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_equip_character : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_equip_character.ResponseData i_responseData);
	private NReq_organizechar_equip_character.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_equip_character.ResponseData m_ResponseData;

	public NReq_organizechar_equip_character()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Replaces any earlier result. Only a null i_Data makes initialize fail, which throws
		// here.
		this.m_ResponseData = new NReq_organizechar_equip_character.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_equip_character.ResponseData();
		// On header failure, _error is called and the new, header-only object stays stored.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_equip_character.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// All slot ids are longs passed by position, so swapping two of them compiles without
	/// complaint and sends the wrong slot values.
	/// </summary>
	public void start(long user_character_id, long user_weapon_id_1, long user_weapon_id_2, long user_weapon_id_3, long user_head_id, long user_upper_body_id, long user_lower_body_id, long user_hand_id, long user_foot_id, long user_face_accessory_id, long user_upper_accessory_id, long user_lower_accessory_id, long user_other_id, string thumbnail, NReq_organizechar_equip_character.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		// Each key literal is distinct. Hashtable.Add throws ArgumentException on a repeated key,
		// so a copied line with an unchanged key would fail at runtime.
		hashtable.Add("user_character_id", user_character_id);
		hashtable.Add("user_weapon_id_1", user_weapon_id_1);
		hashtable.Add("user_weapon_id_2", user_weapon_id_2);
		hashtable.Add("user_weapon_id_3", user_weapon_id_3);
		hashtable.Add("user_head_id", user_head_id);
		hashtable.Add("user_upper_body_id", user_upper_body_id);
		hashtable.Add("user_lower_body_id", user_lower_body_id);
		hashtable.Add("user_hand_id", user_hand_id);
		hashtable.Add("user_foot_id", user_foot_id);
		hashtable.Add("user_face_accessory_id", user_face_accessory_id);
		hashtable.Add("user_upper_accessory_id", user_upper_accessory_id);
		hashtable.Add("user_lower_accessory_id", user_lower_accessory_id);
		hashtable.Add("user_other_id", user_other_id);
		// The thumbnail string is sent in the same table as the ids.
		hashtable.Add("thumbnail", thumbnail);
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/equip_character", hashtable);
	}

	protected override void _isDoneFunction()
	{
		if (this.m_CallBackIsDone != null)
		{
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}

	public class ResponseData : NR_Base_response_parts
	{
		/// <summary>
		/// This is a single object, unlike the weapon and armor lists that follow.
		/// </summary>
		private NR_parts_user_character m_user_character;

		private NR_parts_user_character_weapon[] m_user_character_weapon;

		private NR_parts_user_character_armor[] m_user_character_armor;

		public NR_parts_user_character user_character
		{
			get
			{
				return this.m_user_character;
			}
		}

		public NR_parts_user_character_weapon[] user_character_weapon
		{
			get
			{
				return this.m_user_character_weapon;
			}
		}

		public NR_parts_user_character_armor[] user_character_armor
		{
			get
			{
				return this.m_user_character_armor;
			}
		}

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			// user_character is read with the trailing flag true, and the two arrays after it use
			// false.
			NRequestUtil<NR_parts_user_character>.createAndInitParts(out this.m_user_character, i_Data, "user_character", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", false);
			return true;
		}
	}
}
