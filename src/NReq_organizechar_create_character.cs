/*
 * Sends "organizechar/create_character" with a name, a class and appearance values. It parses the
 * reply into a ResponseData carrying the new character's id plus arrays of character, param,
 * skill, weapon, armor and team parts. start stores the callback and issues the request, one of
 * the parse overrides fills m_ResponseData, and _isDoneFunction passes it on. Its initialize fails
 * not only on a null dictionary but also when add_user_character_id cannot be parsed, and that
 * failure surfaces as an exception from _parseResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_create_character : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_create_character.ResponseData i_responseData);
	private NReq_organizechar_create_character.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_create_character.ResponseData m_ResponseData;

	public NReq_organizechar_create_character()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_create_character.ResponseData();
		// initialize returns false on a null i_Data or on a failed add_user_character_id parse,
		// and both cases end here as an exception.
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_create_character.ResponseData();
		// The header-only object replaces whatever _parseResponse stored, so the later of the two
		// parse calls decides what getResponseData returns.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_create_character.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// hair_color is a string while the other appearance values are ints. Each value goes into the
	/// table under the same name as its parameter.
	/// </summary>
	public void start(string name, int character_class, int gender, int body, int body_color, int face, int hair, string hair_color, NReq_organizechar_create_character.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("name", name);
		hashtable.Add("character_class", character_class);
		hashtable.Add("gender", gender);
		hashtable.Add("body", body);
		hashtable.Add("body_color", body_color);
		hashtable.Add("face", face);
		hashtable.Add("hair", hair);
		hashtable.Add("hair_color", hair_color);
		// The callback is kept before the request is sent and is replaced on each start call.
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/create_character", hashtable);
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
		/// This is the only scalar read from the reply, and whether its parse succeeds gates the
		/// rest of initialize.
		/// </summary>
		private int m_add_user_character_id;

		private NR_parts_user_character[] m_user_character;

		private NR_parts_user_character_param[] m_user_character_param;

		private NR_parts_user_character_skill[] m_user_character_skill;

		private NR_parts_user_character_weapon[] m_user_character_weapon;

		private NR_parts_user_character_armor[] m_user_character_armor;

		private NR_parts_user_team[] m_user_team;

		public int add_user_character_id
		{
			get
			{
				return this.m_add_user_character_id;
			}
		}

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

		public NR_parts_user_team[] user_team
		{
			get
			{
				return this.m_user_team;
			}
		}

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			// The header is created before the id check, so a reply that fails on
			// add_user_character_id still leaves m_header set.
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			// Returning false here skips every array read below, so none of them is created for
			// that reply.
			if (!base._parse(ref this.m_add_user_character_id, i_Data, "add_user_character_id"))
			{
				return false;
			}
			NRequestUtil<NR_parts_user_character>.createAndInitPartsArray(out this.m_user_character, i_Data, "user_character", true);
			NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray(out this.m_user_character_param, i_Data, "user_character_param", true);
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", true);
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", true);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", true);
			// user_team is the only array in this method read with the trailing flag false; the
			// five before it use true.
			NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out this.m_user_team, i_Data, "user_team", false);
			return true;
		}
	}
}
