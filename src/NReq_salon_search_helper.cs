/*
 * Sends filter, sort, order, level range, target type and paging values to salon/search_helper and
 * hands the parsed reply to an optional callback. start fills an eight-entry table, stores the
 * callback and calls the inherited _request. The parse overrides build m_ResponseData, which
 * _isDoneFunction passes on. ResponseData holds a total and an array of user summaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
	雇うことのできる人を探します
*/

public class NReq_salon_search_helper : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_salon_search_helper() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// A false from initialize becomes an Exception that names the class.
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
	/// All eight values are sent as given, with no check here that min_level is at most max_level.
	/// For example, start(0, 0, 0, 1, 50, 0, 0, 20) sends min_level 1, max_level 50, offset 0 and
	/// limit 20.
	/// </summary>
	public void start(int filter_type, int sort_type, int order_type, int min_level, int max_level, int target_type, int offset, int limit, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("filter_type", filter_type);
        obj.Add("sort_type", sort_type);
        obj.Add("order_type", order_type);
        obj.Add("min_level", min_level);
        obj.Add("max_level", max_level);
        obj.Add("target_type", target_type);
        obj.Add("offset", offset);
        obj.Add("limit", limit);
        
		m_CallBackIsDone = i_callback;

        _request("salon/search_helper", obj);
	}

    /// <summary>
    /// Calls the stored callback with m_ResponseData when one was given.
    /// </summary>
    protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}

    public class ResponseData : NR_Base_response_parts
    {
	    private int                     m_total;
	    public int total	{ get{ return m_total; }}
	
	    private NR_parts_user_summary[] m_user_summary;
	    public NR_parts_user_summary[] user_summary	{ get{ return m_user_summary; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Returns false for null input or a failed total parse; in that case user_summary is not
		/// read and stays null.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            if( _parse( ref m_total, i_Data, "total") == false) return false;

            NRequestUtil< NR_parts_user_summary >.createAndInitPartsArray( out m_user_summary, i_Data, "user_summary", true);

			return true;
		}
    }
}
