/*
 * Sends "organizechar/set_character_voice" with a character id and fifteen voice id strings, then
 * parses the reply into a header and one user_character part. start stores the callback and calls
 * _request, the parse overrides replace m_ResponseData, and _isDoneFunction forwards it to the
 * stored callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_set_character_voice : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_set_character_voice.ResponseData i_responseData);
	private NReq_organizechar_set_character_voice.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_set_character_voice.ResponseData m_ResponseData;

	public NReq_organizechar_set_character_voice()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A new object is created per reply, and only a null i_Data makes initialize fail and
		// throw here.
		this.m_ResponseData = new NReq_organizechar_set_character_voice.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_set_character_voice.ResponseData();
		// A failing header parse calls _error and keeps the header-only object.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_set_character_voice.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// Fifteen string parameters of the same type follow the id. Passing them in the wrong order
	/// still compiles, so call sites must keep this exact order.
	/// </summary>
	public void start(long user_character_id, string attack_hand_voice_id_1, string attack_hand_voice_id_2, string attack_shoot_voice_id_1, string attack_shoot_voice_id_2, string attack_rice_voice_id_1, string attack_rice_voice_id_2, string skill_voice_id_1, string skill_voice_id_2, string damage_voice_id_1, string damage_voice_id_2, string lose_voice_id_1, string lose_voice_id_2, string win_voice_id_1, string win_voice_id_2, string level_up_voice_id, NReq_organizechar_set_character_voice.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		// Each value is stored under a key identical to its parameter name: seven _1/_2 pairs and
		// a lone level_up_voice_id.
		hashtable.Add("user_character_id", user_character_id);
		hashtable.Add("attack_hand_voice_id_1", attack_hand_voice_id_1);
		hashtable.Add("attack_hand_voice_id_2", attack_hand_voice_id_2);
		hashtable.Add("attack_shoot_voice_id_1", attack_shoot_voice_id_1);
		hashtable.Add("attack_shoot_voice_id_2", attack_shoot_voice_id_2);
		hashtable.Add("attack_rice_voice_id_1", attack_rice_voice_id_1);
		hashtable.Add("attack_rice_voice_id_2", attack_rice_voice_id_2);
		hashtable.Add("skill_voice_id_1", skill_voice_id_1);
		hashtable.Add("skill_voice_id_2", skill_voice_id_2);
		hashtable.Add("damage_voice_id_1", damage_voice_id_1);
		hashtable.Add("damage_voice_id_2", damage_voice_id_2);
		hashtable.Add("lose_voice_id_1", lose_voice_id_1);
		hashtable.Add("lose_voice_id_2", lose_voice_id_2);
		hashtable.Add("win_voice_id_1", win_voice_id_1);
		hashtable.Add("win_voice_id_2", win_voice_id_2);
		hashtable.Add("level_up_voice_id", level_up_voice_id);
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/set_character_voice", hashtable);
	}

	protected override void _isDoneFunction()
	{
		// No callback means the response is only reachable through getResponseData.
		if (this.m_CallBackIsDone != null)
		{
			this.m_CallBackIsDone(this.m_ResponseData);
		}
	}

	public class ResponseData : NR_Base_response_parts
	{
		private NR_parts_user_character m_user_character;

		public NR_parts_user_character user_character
		{
			get
			{
				return this.m_user_character;
			}
		}

		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null)
			{
				return false;
			}
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			// The reply's user_character is read as a single part, not an array.
			NRequestUtil<NR_parts_user_character>.createAndInitParts(out this.m_user_character, i_Data, "user_character", true);
			return true;
		}
	}
}
