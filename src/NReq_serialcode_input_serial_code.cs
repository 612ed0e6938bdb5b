/*
 * Submits a serial code string to serialcode/input_serial_code and hands the parsed reply to an
 * optional callback. start stores the callback and sends the code through the inherited _request.
 * The parse overrides build m_ResponseData, and _isDoneFunction forwards it. ResponseData holds
 * the header and one serial_code part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
	シリアルコードを入力したあと、パラメータを取得します
*/

public class NReq_serialcode_input_serial_code : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse override runs, and replaced by each one.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_serialcode_input_serial_code() {
		m_bEnableRetryRequest = false;
	}

    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initialize(i_Data) == false)
		{
		    throw new Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initializeHeader(i_Data) == false)
		{
		    _error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}

	/// <summary>
	/// The string goes into the table unchanged. Hashtable accepts a null value, so a null code is
	/// not rejected here.
	/// </summary>
	public void start(string serial_code, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("serial_code", serial_code);
        
		m_CallBackIsDone = i_callback;

        _request("serialcode/input_serial_code", obj);
	}

    protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}

    public class ResponseData : NR_Base_response_parts
    {
	    private NR_parts_serial_code    m_serial_code;
	    public NR_parts_serial_code serial_code	{ get{ return m_serial_code; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Only a null dictionary makes this return false; the result of reading the serial_code
		/// part is not checked.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            NRequestUtil< NR_parts_serial_code >.createAndInitParts( out m_serial_code, i_Data, "serial_code", true);

			return true;
		}
    }
}
