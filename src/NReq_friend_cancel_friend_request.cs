/*
 * Calls friend/cancel_friend_request with a friend user id and parses the reply into the friend
 * list and user summary arrays. start keeps the callback and invokes _request. The parse overrides
 * install a fresh ResponseData, and _isDoneFunction gives it to the callback if one was set.
 * Unlike the accept request, no new_user_friend array is read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NReq_friend_cancel_friend_request : NRequestBase
{
	public NReq_friend_cancel_friend_request()
	{
		m_bEnableRetryRequest = false;
	}
	public delegate void callbackIsDone(ResponseData i_responseData);
	
	callbackIsDone	m_CallBackIsDone;
	ResponseData m_ResponseData;
	
	protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();

		// Throws rather than calling _error, so a bad body surfaces as an exception while a bad
		// header goes through _error.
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
		long friend_user_id,// key=friend_user_idの値
		callbackIsDone	i_callback = null)
	{
		Hashtable hash = new Hashtable();
		hash.Add("friend_user_id",friend_user_id);

		// Replaces any callback from an earlier start on this instance.
		m_CallBackIsDone = i_callback;
		
		_request("friend/cancel_friend_request", hash);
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

		NR_parts_user_friend[] m_user_friend;

		public NR_parts_user_friend[] user_friend
		{
			get
			{
				return m_user_friend;
			}
		}
				NR_parts_user_summary[] m_user_summary;

		public NR_parts_user_summary[] user_summary
		{
			get
			{
				return m_user_summary;
			}
		}
		
		public ResponseData()
		{
		}
		
		//	データ初期化
		public override bool initialize(Dictionary<object, object> i_Data)
		{
			// Null input is the only false case; the friend and summary array calls pass true but
			// are not checked.
			if(i_Data == null)
				return false;

			
			//	共通パラメータ
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header",true);
			
			
				//	友達一覧
				NRequestUtil<NR_parts_user_friend>.createAndInitPartsArray(out m_user_friend, i_Data, "user_friend",true);

				//	フレンド概要
				NRequestUtil<NR_parts_user_summary>.createAndInitPartsArray(out m_user_summary, i_Data, "user_summary",true);


			return true;
			
		}
		
	}
}
