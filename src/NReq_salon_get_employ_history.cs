/*
 * Requests salon/get_employ_history with an empty parameter table and hands the parsed reply to an
 * optional callback. start stores the callback and calls the inherited _request. The parse
 * overrides place a new ResponseData in m_ResponseData, and _isDoneFunction passes it on.
 * ResponseData holds two counts and an array of history entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
    雇用の自分の実績を取得
    
*/

public class NReq_salon_get_employ_history : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Stays null until a parse override runs; each override replaces it with a fresh object.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_salon_get_employ_history() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// Throws when initialize returns false, which happens for null input or a failed parse of
    /// either count.
    /// </summary>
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
	/// Sends no parameters, but an empty Hashtable is still passed so that _request receives a
	/// table, as it does in the other requests.
	/// </summary>
	public void start(callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        
		m_CallBackIsDone = i_callback;

        _request("salon/get_employ_history", obj);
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
	    private int                                         m_employed_count;
	    public int employed_count	{ get{ return m_employed_count; }}

        /// <summary>
        /// 助っ人として、雇用し応援に行った勝利数
        /// </summary>
	    private int                                         m_helped_win_count;
	    public int helped_win_count	{ get{ return m_helped_win_count; }}

	    private NR_parts_user_employed_history_extended[]   m_user_employed_history_extended;
	    public NR_parts_user_employed_history_extended[] user_employed_history_extended	{ get{ return m_user_employed_history_extended; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Returns false for a null dictionary or when _parse fails for employed_count or
		/// helped_win_count. In the second case the history array is never read and stays null.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            if( _parse( ref m_employed_count, i_Data, "employed_count") == false) return false;

            if( _parse( ref m_helped_win_count, i_Data, "helped_win_count") == false) return false;

            NRequestUtil< NR_parts_user_employed_history_extended >.createAndInitPartsArray( out m_user_employed_history_extended, i_Data, "user_employed_history_extended", true);

			return true;
		}
    }
}
