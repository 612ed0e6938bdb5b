/*
 * Sends "organizechar/delete_character" with a single character id. It parses the reply into
 * arrays of character, param, skill, weapon, armor and team parts, and no field names the removed
 * character. start saves the callback and issues the request, a parse override rebuilds
 * m_ResponseData, and _isDoneFunction hands that object to the saved callback when one was given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_delete_character : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_delete_character.ResponseData i_responseData);
	private NReq_organizechar_delete_character.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_delete_character.ResponseData m_ResponseData;

	public NReq_organizechar_delete_character()
	{
		// Keeps m_bEnableRetryRequest false for this request type from construction on.
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Rebuilt for each reply. An exception is thrown only when i_Data is null, since this
		// initialize has no other false return.
		this.m_ResponseData = new NReq_organizechar_delete_character.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_delete_character.ResponseData();
		// A header failure goes through _error rather than an exception.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	/// <summary>
	/// Returns null until one of the parse overrides has run, and afterwards returns the most
	/// recently built object.
	/// </summary>
	public NReq_organizechar_delete_character.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public void start(long user_character_id, NReq_organizechar_delete_character.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		// The long id is boxed into the Hashtable under a key matching the parameter name.
		hashtable.Add("user_character_id", user_character_id);
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/delete_character", hashtable);
	}

	protected override void _isDoneFunction()
	{
		// Without a callback, the parsed data is still kept in m_ResponseData for getResponseData.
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

		private NR_parts_user_team[] m_user_team;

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
			// The header is read first, then six arrays in a fixed order.
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			// The trailing flag is true for the character, param and skill arrays.
			NRequestUtil<NR_parts_user_character>.createAndInitPartsArray(out this.m_user_character, i_Data, "user_character", true);
			NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray(out this.m_user_character_param, i_Data, "user_character_param", true);
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", true);
			// The trailing flag is false for weapon, armor and team.
			NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", false);
			NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", false);
			NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out this.m_user_team, i_Data, "user_team", false);
			return true;
		}
	}
}
