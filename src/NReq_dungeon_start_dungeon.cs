/*
 * Sends dungeon/start_dungeon with a map id and dungeon detail id, and reads back a header plus an
 * array of user object detail parts. start saves the callback and issues _request. The parse
 * overrides rebuild m_ResponseData, and _isDoneFunction forwards it to the callback if one was
 * supplied.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NReq_dungeon_start_dungeon : NRequestBase
{
	public NReq_dungeon_start_dungeon()
	{
		m_bEnableRetryRequest = false;
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	callbackIsDone	m_CallBackIsDone;
	ResponseData m_ResponseData;
	
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();

		// A false return, which here happens only for null data, is raised as an exception naming
		// this class.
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
		
		_request("dungeon/start_dungeon", hash);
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

		/// <summary>
		/// Array from the user_object_detail key, returned by reference through the read-only
		/// property below.
		/// </summary>
		NR_parts_user_object_detail[] m_user_object_detail;

		public NR_parts_user_object_detail[] user_object_detail
		{
			get
			{
				return m_user_object_detail;
			}
		}
		
		public ResponseData()
		{
		}
		
		//	データ初期化
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			if(i_Data == null)
				return false;

			
			//	共通パラメータ
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header",true);
			
			
				//	配置戦車詳細情報一覧
				NRequestUtil<NR_parts_user_object_detail>.createAndInitPartsArray(out m_user_object_detail, i_Data, "user_object_detail",true);


			return true;
			
		}
		
	}
}
