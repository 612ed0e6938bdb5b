/*
 * Sends the dungeon/end_dungeon call with a map id and a dungeon detail id, then builds a
 * ResponseData from the reply and hands it to an optional callback. start fills the parameter
 * table, stores the callback and calls _request. The overridden parse methods each replace
 * m_ResponseData, and _isDoneFunction passes whatever that field holds to the callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NReq_dungeon_end_dungeon : NRequestBase
{
	public NReq_dungeon_end_dungeon()
	{
		m_bEnableRetryRequest = false;
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	callbackIsDone	m_CallBackIsDone;
	ResponseData m_ResponseData;
	
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();

		// A false result, which this initialize gives only for null data, becomes an exception
		// that names this class.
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

	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}
	

	//	リクエスト送信(call to GameWebAPI)
	public void start(
		string map_id,string dungeon_detail_id,// key=map_idの値
		callbackIsDone	i_callback = null)
	{
		Hashtable hash = new Hashtable();
		hash.Add("map_id",map_id);
		hash.Add("dungeon_detail_id",dungeon_detail_id);

		m_CallBackIsDone = i_callback;
		
		_request("dungeon/end_dungeon", hash);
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
		public ResponseData()
		{
		}
		
		//	データ初期化
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			// Any non-null dictionary succeeds, since only the header part is read and its result
			// is not checked.
			if(i_Data == null)
				return false;

			
			//	共通パラメータ
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header",true);
			
			return true;
			
		}
		
	}
}
