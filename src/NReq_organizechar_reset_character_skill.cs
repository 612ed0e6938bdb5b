/*
 * Sends "organizechar/reset_character_skill" with a character id and a user_tool_id. It parses the
 * reply into a header, one user_character_param part, a user_character_skill array and one
 * user_tool part. The callback given to start is stored, and _isDoneFunction passes it whichever
 * ResponseData the parse overrides stored last.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_organizechar_reset_character_skill : NRequestBase
{
	public delegate void callbackIsDone(NReq_organizechar_reset_character_skill.ResponseData i_responseData);
	private NReq_organizechar_reset_character_skill.callbackIsDone m_CallBackIsDone;

	private NReq_organizechar_reset_character_skill.ResponseData m_ResponseData;

	public NReq_organizechar_reset_character_skill()
	{
		this.m_bEnableRetryRequest = false;
	}

	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// Overwrites any previous result. A null i_Data is the only input that makes initialize
		// fail, and it throws here.
		this.m_ResponseData = new NReq_organizechar_reset_character_skill.ResponseData();
		if (!this.m_ResponseData.initialize(i_Data))
		{
			throw new Exception(base.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		this.m_ResponseData = new NReq_organizechar_reset_character_skill.ResponseData();
		// Failure is routed through _error rather than thrown.
		if (!this.m_ResponseData.initializeHeader(i_Data))
		{
			this._error(base.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public NReq_organizechar_reset_character_skill.ResponseData getResponseData()
	{
		return this.m_ResponseData;
	}

	/// <summary>
	/// Both ids are boxed longs, and the table holds exactly these two keys.
	/// </summary>
	public void start(long user_character_id, long user_tool_id, NReq_organizechar_reset_character_skill.callbackIsDone i_callback = null)
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("user_character_id", user_character_id);
		hashtable.Add("user_tool_id", user_tool_id);
		this.m_CallBackIsDone = i_callback;
		this._request("organizechar/reset_character_skill", hashtable);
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
		/// The param part is a single object here, while the skill list is an array.
		/// </summary>
		private NR_parts_user_character_param m_user_character_param;

		private NR_parts_user_character_skill[] m_user_character_skill;

		private NR_parts_user_tool m_user_tool;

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
			// Four reads with flag true, in header, param, skill, tool order. initialize does not
			// branch on them, so it returns true for any non-null i_Data.
			NRequestUtil<NR_parts_header>.createAndInitParts(out this.m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_character_param>.createAndInitParts(out this.m_user_character_param, i_Data, "user_character_param", true);
			NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", true);
			NRequestUtil<NR_parts_user_tool>.createAndInitParts(out this.m_user_tool, i_Data, "user_tool", true);
			return true;
		}
	}
}
