/*
 * Wraps the "organizechar/acquire_character_skill" call. start packs the character id, skill id
 * and skill point into a Hashtable and hands it to _request. The parse overrides turn the reply
 * dictionary into a nested ResponseData, which holds the header, a single user_character_param
 * part and a user_character_skill array. _isDoneFunction later passes that stored object to the
 * callback saved by start.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_acquire_character_skill : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_acquire_character_skill.ResponseData i_responseData);
	private NReq_organizechar_acquire_character_skill.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_acquire_character_skill.ResponseData m_ResponseData;

	/// <summary>
	/// Clears the inherited m_bEnableRetryRequest flag for every instance of this request type,
	/// from construction on.
	/// </summary>
	public NReq_organizechar_acquire_character_skill()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A fresh ResponseData replaces any earlier one, so a reused instance never mixes parts
		// from two replies.
		this.m_ResponseData = new NReq_organizechar_acquire_character_skill.ResponseData();
		// initialize here returns false only when i_Data is null, and that case becomes an
		// exception rather than an _error call.
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_acquire_character_skill.ResponseData();
		// Unlike _parseResponse, a failure here is reported through _error, and the header-only
		// object stays in m_ResponseData.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_acquire_character_skill.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	public void start(long user_character_id, string skill_id, int skill_point, NReq_organizechar_acquire_character_skill.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("user_character_id", user_character_id);
		hashtable.Add("skill_id", skill_id);
		hashtable.Add("skill_point", skill_point);
		// Stored before _request is called; a second start on the same instance overwrites the
		// earlier callback.
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/acquire_character_skill", hashtable);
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
		private NR_parts_user_character_param m_user_character_param;

		private NR_parts_user_character_skill[] m_user_character_skill;

		public NR_parts_user_character_param user_character_param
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

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_character_param>.createAndInitParts(out this.m_user_character_param, i_Data, "user_character_param", true);
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", true);
			return true;
		}
	}
}
