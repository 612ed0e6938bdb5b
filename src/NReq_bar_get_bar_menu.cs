/*
 * Sends the bar/get_bar_menu request with no parameters, and turns the reply into a ResponseData
 * holding a header and an array of bar menu parts. start stores the callback and issues the
 * request. The parse overrides build m_ResponseData, and _isDoneFunction hands it to the callback
 * if one was given. Retries are switched off in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class NReq_bar_get_bar_menu : NRequestBase
{
	private
	callbackIsDone							m_CallBackIsDone = null;
	private
	ResponseData							m_ResponseData = null;

	public NReq_bar_get_bar_menu() : base() { m_bEnableRetryRequest = false; }

	protected override void
	_parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initialize(i_Data)) {
			throw new Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void
	_parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if (!m_ResponseData.initializeHeader(i_Data)) {
			_error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}

	public
	ResponseData
	getResponseData()
	{
		return m_ResponseData;
	}

	public
	void
	start(callbackIsDone i_callback = null)
	{
		// The parameter table stays empty, so the endpoint path alone selects the request.
		Hashtable requestParams = new Hashtable();

		m_CallBackIsDone = i_callback;
		_request("bar/get_bar_menu", requestParams);
	}

	protected override void
	_isDoneFunction()
	{
		// With no callback, the result is still available through getResponseData.
		if (m_CallBackIsDone != null) {
			m_CallBackIsDone(m_ResponseData);
		}
	}

	public
	new
	class
	ResponseData : NR_Base_response_parts
	{
		private
		NR_parts_mst_bar_menu[]					m_bar_menu = null;

		public
		NR_parts_mst_bar_menu[]					bar_menu		{get{return m_bar_menu;}}

		public ResponseData() : base() {}
		public
		override
		bool
		initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null) {
				return false;
			}
			// As in the other response types, the results of createAndInitParts and
			// createAndInitPartsArray are not checked, so any non-null dictionary yields true.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_mst_bar_menu>.createAndInitPartsArray(out m_bar_menu, i_Data, "bar_menu", true);
			return true;
		}
	}
	public
	delegate
	void
	callbackIsDone(ResponseData i_responseData);
}
