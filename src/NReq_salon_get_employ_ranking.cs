/*
 * Requests one page of the salon employ ranking, given an offset and a limit, and hands the parsed
 * reply to an optional callback. start fills the parameter table, stores the callback and calls
 * the inherited _request. The parse overrides build m_ResponseData, and _isDoneFunction passes it
 * to the callback. ResponseData holds a rank part, a total, the ranking rows and the ranking term.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
    雇用ランキングを取得
    
*/

public class NReq_salon_get_employ_ranking : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse override runs; the last override to run decides its contents.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_salon_get_employ_ranking() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// An Exception is thrown when initialize returns false, that is, for null input or a failed
    /// total parse.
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
	/// Example: start(20, 10) sends {offset: 20, limit: 10}. Both values are passed as given, with
	/// no range check here.
	/// </summary>
	public void start(int offset, int limit, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("offset", offset);
        obj.Add("limit", limit);
        
		m_CallBackIsDone = i_callback;

        _request("salon/get_employ_ranking", obj);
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
	    private NR_parts_ranking_employ             m_rank;
	    public NR_parts_ranking_employ rank	{ get{ return m_rank; }}
	
	    private int                                 m_total;
	    public int total	{ get{ return m_total; }}
	
	    private NR_parts_ranking_employ_extended[]  m_ranking_employ_extended;
	    public NR_parts_ranking_employ_extended[] ranking_employ_extended	{ get{ return m_ranking_employ_extended; }}

        private NR_parts_mst_employ_ranking_term    m_employ_ranking_term;
	    public NR_parts_mst_employ_ranking_term employ_ranking_term	{ get{ return m_employ_ranking_term; }}
	
	
		public ResponseData()
		{
		}
	
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			// Returns false for null input or a failed total parse. rank is read before total, so
			// it may already be set when that return happens.
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            // rank and employ_ranking_term pass false as the trailing flag, while header and
            // ranking_employ_extended pass true.
            NRequestUtil< NR_parts_ranking_employ >.createAndInitParts( out m_rank, i_Data, "rank", false);

            if( _parse( ref m_total, i_Data, "total") == false) return false;

            NRequestUtil< NR_parts_ranking_employ_extended >.createAndInitPartsArray( out m_ranking_employ_extended, i_Data, "ranking_employ_extended", true);

            NRequestUtil< NR_parts_mst_employ_ranking_term >.createAndInitParts( out m_employ_ranking_term, i_Data, "employ_ranking_term", false);
            
			return true;
		}
    }
}
