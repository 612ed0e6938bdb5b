/*
 * Sends "organizechar/check_character_skill" with an empty parameter table. It parses the reply
 * into a ResponseData that holds the header and a user_character_skill array, and _isDoneFunction
 * hands that object to the callback kept from start.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_check_character_skill : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_check_character_skill.ResponseData i_responseData);
	private NReq_organizechar_check_character_skill.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_check_character_skill.ResponseData m_ResponseData;

	public NReq_organizechar_check_character_skill()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Each parse allocates a new object. initialize fails only on a null i_Data, which throws
		// with the class name in the message.
		this.m_ResponseData = new NReq_organizechar_check_character_skill.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_check_character_skill.ResponseData();
		// On failure this calls _error instead of throwing, and the header-only object remains
		// what getResponseData returns.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_check_character_skill.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// The request carries no arguments, but an empty Hashtable is still passed to _request.
	/// </summary>
	public void start(NReq_organizechar_check_character_skill.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/check_character_skill", hashtable);
	}

	protected override void _isDoneFunction()
	{
		// A null callback, which is the default for start, leaves the result reachable only
		// through getResponseData.
		if (this.m_CallBackIsDone != null)
		{
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}

	public class ResponseData : NR_Base_response_parts
	{
		private NR_parts_user_character_skill[] m_user_character_skill;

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
			// This array is read with the trailing flag false, while the header uses true.
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", false);
			return true;
		}
	}
}
