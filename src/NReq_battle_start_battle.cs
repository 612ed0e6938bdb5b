/*
 * Sends a battle/start_battle request built from map, dungeon, area, wanted and tutorial values
 * plus a battle token, and turns the reply dictionary into a ResponseData. start stores the
 * caller's callback and calls _request. The overrides _parseResponse and _parseResponseHeader each
 * replace m_ResponseData with a newly built object, and _isDoneFunction hands that object to the
 * stored callback. A reused instance therefore only holds the result of the most recent parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class NReq_battle_start_battle : NRequestBase
{
	public NReq_battle_start_battle()
	{
		// Clears the base flag m_bEnableRetryRequest for this request type; every request class
		// shown here does the same in its constructor.
		m_bEnableRetryRequest = false;
	}
	
	/// <summary>
	/// Holds the callback supplied to start until _isDoneFunction invokes it; null means no one is
	/// notified.
	/// </summary>
	private callbackIsDone m_CallBackIsDone = null;
	private ResponseData m_ResponseData = null;

	// Response parse
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// A fresh object is built on every parse, so a failed parse never leaves old field values
		// mixed with new ones.
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initialize(i_Data) == false)
		{
			throw new Exception(GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
	
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// The header path reports failure through _error instead of throwing, unlike
		// _parseResponse.
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initializeHeader(i_Data) == false)
		{
			_error(GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	public ResponseData getResponseData(){ return m_ResponseData; }
	
	public class ResponseData: NR_Base_response_parts
	{
		private string		m_battle_token;
		private string		m_encount_id;
		private NR_parts_encount_enemy[]		m_encount_enemy;
		private NR_parts_mst_wanted[]		m_wanted;

		public ResponseData(){}
		
		public string battle_token
		{
			get
			{
				return m_battle_token;
			}
		}

		public string encount_id
		{
			get
			{
				return m_encount_id;
			}
		}

		public NR_parts_encount_enemy[] encount_enemy
		{
			get
			{
				return m_encount_enemy;
			}
		}

		public NR_parts_mst_wanted[] wanted
		{
			get
			{
				return m_wanted;
			}
		}

		/// <summary>
		/// Returns false only for null input or when one of the two _parse calls fails. The header
		/// and array helpers' results are not examined here, so they cannot make initialize return
		/// false.
		/// </summary>
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
			{
				return false;
			}
			
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			if(_parse(ref m_battle_token, i_Data, "battle_token", true) == false)
			{
				return false;
			}
			// Because the checks stop at the first failure, a bad battle_token leaves encount_id
			// and both arrays unset.
			if(_parse(ref m_encount_id, i_Data, "encount_id", true) == false)
			{
				return false;
			}
			NRequestUtil<NR_parts_encount_enemy>.createAndInitPartsArray(out m_encount_enemy, i_Data, "encount_enemy", true);
			NRequestUtil<NR_parts_mst_wanted>.createAndInitPartsArray(out m_wanted, i_Data, "wanted", false);			return true;
		}
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	/// <summary>
	/// Each argument is added under a key of the same name. Null strings are stored as null values,
	/// since Hashtable.Add only rejects null or duplicate keys, and tutorial_battle_no is boxed as
	/// an int.
	/// </summary>
	public void start(string map_id, string dungeon_detail_id, string area_id, string wanted_id, int tutorial_battle_no, string debug_encount_id, string battle_token, callbackIsDone i_callback = null)
	{
		Hashtable hash  =  new Hashtable();
		hash.Add("map_id", map_id);
		hash.Add("dungeon_detail_id", dungeon_detail_id);
		hash.Add("area_id", area_id);
		hash.Add("wanted_id", wanted_id);
		hash.Add("tutorial_battle_no", tutorial_battle_no);
		hash.Add("debug_encount_id", debug_encount_id);
		hash.Add("battle_token", battle_token);
		// Delegate preservation
		m_CallBackIsDone = i_callback;
		// The callback is saved before this call, so it is already in place if completion runs
		// during _request.
		_request("battle/start_battle", hash);
	}

	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			// This passes null if no parse override has run since construction.
			m_CallBackIsDone(m_ResponseData);
		}
	}
}
