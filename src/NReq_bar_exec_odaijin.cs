/*
 * Sends the bar/exec_odaijin request with an odaijin type and a gold amount, and turns the reply
 * into a ResponseData holding a header and user parameters. start stores the callback and issues
 * the request. The parse overrides build m_ResponseData from the reply, and _isDoneFunction passes
 * that object to the callback. Retries are switched off in the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
public class NReq_bar_exec_odaijin : NRequestBase
{
	private
	callbackIsDone							m_CallBackIsDone = null;
	private
	ResponseData							m_ResponseData = null;

	public NReq_bar_exec_odaijin() : base() { m_bEnableRetryRequest = false; }

	protected override void
	_parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		// In the full parse, a failed initialize throws an exception whose message names the
		// concrete class.
		if (!m_ResponseData.initialize(i_Data)) {
			throw new Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}

	protected override void
	_parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		// The header-only parse replaces any earlier m_ResponseData and reports failure through
		// _error rather than throwing.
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
	start(int odaijin_type, int gold, callbackIsDone i_callback = null)
	{
		Hashtable requestParams = new Hashtable();
		requestParams.Add("odaijin_type", odaijin_type);
		requestParams.Add("gold", gold);

		m_CallBackIsDone = i_callback;
		_request("bar/exec_odaijin", requestParams);
	}

	protected override void
	_isDoneFunction()
	{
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
		NR_parts_user_param						m_user_param = null;

		public
		NR_parts_user_param						user_param		{get{return m_user_param;}}

		public ResponseData() : base() {}
		public
		override
		bool
		initialize(Dictionary<object, object> i_Data)
		{
			if (i_Data == null) {
				return false;
			}
			// initialize ignores what createAndInitParts reports and returns true for any non-null
			// dictionary.
			NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
			NRequestUtil<NR_parts_user_param>.createAndInitParts(out m_user_param, i_Data, "user_param", false);
			return true;
		}
	}
	public
	delegate
	void
	callbackIsDone(ResponseData i_responseData);
}
