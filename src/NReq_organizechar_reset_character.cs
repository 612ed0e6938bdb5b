/*
 * Sends "organizechar/reset_character" with a new name, appearance values, a thumbnail, the target
 * character id and a user_tool_id. It parses the reply into character, param, skill, weapon and
 * armor arrays plus one user_tool part. start saves the callback and calls _request, a parse
 * override stores a new ResponseData in m_ResponseData, and _isDoneFunction hands that object to
 * the callback if it is not null.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_reset_character : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_reset_character.ResponseData i_responseData);
	private NReq_organizechar_reset_character.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_reset_character.ResponseData m_ResponseData;

	public NReq_organizechar_reset_character()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Each reply gets a new object. initialize fails only for a null i_Data, and that case
		// throws with the class name in the message.
		this.m_ResponseData = new NReq_organizechar_reset_character.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_reset_character.ResponseData();
		// On failure this reports through _error and leaves the header-only object as the current
		// result.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_reset_character.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// There is no character_class parameter. The appearance values come first and the two ids
	/// last, matching the order in which the keys are added.
	/// </summary>
	public void start(string name, int gender, int body, int body_color, int face, int hair, string hair_color, string thumbnail, long user_character_id, long user_tool_id, NReq_organizechar_reset_character.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("name", name);
		hashtable.Add("gender", gender);
		hashtable.Add("body", body);
		hashtable.Add("body_color", body_color);
		hashtable.Add("face", face);
		hashtable.Add("hair", hair);
		hashtable.Add("hair_color", hair_color);
		hashtable.Add("thumbnail", thumbnail);
		hashtable.Add("user_character_id", user_character_id);
		// user_tool_id travels with the character id, and the reply's user_tool part is parsed
		// from the same response.
		hashtable.Add("user_tool_id", user_tool_id);
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/reset_character", hashtable);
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
		private NR_parts_user_character[] m_user_character;

		private NR_parts_user_character_param[] m_user_character_param;

		private NR_parts_user_character_skill[] m_user_character_skill;

		private NR_parts_user_character_weapon[] m_user_character_weapon;

		private NR_parts_user_character_armor[] m_user_character_armor;

		/// <summary>
		/// A single part rather than an array, so it is created with createAndInitParts instead of
		/// createAndInitPartsArray.
		/// </summary>
		private NR_parts_user_tool m_user_tool;

		public NR_parts_user_character[] user_character
		{
			get
			{
				return this.m_user_character;
			}
		}

		public NR_parts_user_character_param[] user_character_param
		{
			get
			{
				return this.m_user_character_param;
			}
		}

		public NR_parts_user_character_skill[] user_character_skill
		{
			get
			{
				return this.m_user_character_skill;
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

		public NR_parts_user_tool user_tool
		{
			get
			{
				return this.m_user_tool;
			}
		}

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			// All seven reads use flag true, and only a null i_Data makes this method return
			// false.
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_character>.createAndInitPartsArray(out this.m_user_character, i_Data, "user_character", true);
			NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray(out this.m_user_character_param, i_Data, "user_character_param", true);
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", true);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", true);
			NRequestUtil<NR_parts_user_tool>.createAndInitParts(out this.m_user_tool, i_Data, "user_tool", true);
			return true;
		}
	}
}
