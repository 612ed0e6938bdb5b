/*
 * Requests dungeon/get_dungeon for a map id and dungeon id, and parses the reply into a
 * ResponseData carrying a header and an array of user dungeon detail parts. start stores the
 * callback and calls _request. The parse overrides replace m_ResponseData, and _isDoneFunction
 * hands it to the callback when one was given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NReq_dungeon_get_dungeon : NRequestBase
{
	public NReq_dungeon_get_dungeon()
	{
		m_bEnableRetryRequest = false;
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	callbackIsDone	m_CallBackIsDone;
	ResponseData m_ResponseData;
	
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();

		if(!m_ResponseData.initialize(i_Data))
			throw new System.Exception(this.GetType().Name+" レスポンスデータ初期化失敗");
		
		return;
	}
	
	protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		
		m_ResponseData = new ResponseData();
		
		if(!m_ResponseData.initializeHeader(i_Data))
			_error(this.GetType().Name+" 共通レスポンスデータ初期化失敗");
		
		return;
	}

	/// <summary>
	/// Returns null until a parse method has run.
	/// </summary>
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	

	//	リクエスト送信(call to GameWebAPI)
	public void start(
		string map_id,string dungeon_id,// key=map_idの値
		callbackIsDone	i_callback = null)
	{
		// Unlike the other dungeon calls in this set, the second key is dungeon_id, not
		// dungeon_detail_id.
		Hashtable hash = new Hashtable();
		hash.Add("map_id",map_id);
		hash.Add("dungeon_id",dungeon_id);

		m_CallBackIsDone = i_callback;
		
		_request("dungeon/get_dungeon", hash);
	}
	
	protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone(m_ResponseData);
		}
	}

	/** param of response: 汎用レスポンスパーツ */
	public class ResponseData : NR_Base_response_parts
	{

		NR_parts_user_dungeon_detail[] m_user_dungeon_detail;

		public NR_parts_user_dungeon_detail[] user_dungeon_detail
		{
			get
			{
				return m_user_dungeon_detail;
			}
		}
		
		public ResponseData()
		{
		}
		
		//	データ初期化
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			// Null data is the only case that returns false; the header and detail array calls
			// pass true as their last argument, but their results are ignored.
			if(i_Data == null)
				return false;

			
			//	共通パラメータ
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header",true);
			
			
				//	ダンジョン詳細一覧
				NRequestUtil<NR_parts_user_dungeon_detail>.createAndInitPartsArray(out m_user_dungeon_detail, i_Data, "user_dungeon_detail",true);


			return true;
			
		}
		
	}
}
