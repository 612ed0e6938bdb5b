/*
 * Requests the salon employ ranking reward data, with no parameters, and hands the parsed reply to
 * an optional callback. start stores the callback and calls the inherited _request with an empty
 * table. The parse overrides fill m_ResponseData, and _isDoneFunction forwards it. ResponseData
 * holds the ranking term and an array of reward entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
    雇用ランキング最後に取得した順位の報酬を確認
    
*/

public class NReq_salon_get_employ_ranking_reward : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse override has run; each override replaces it.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_salon_get_employ_ranking_reward() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// initialize returns false only for a null dictionary, so that is the only case that makes
    /// this method throw.
    /// </summary>
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initialize(i_Data) == false)
		{
		    throw new Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
		}
	}
    /// <summary>
    /// Failure goes to _error instead of an exception, and m_ResponseData still holds the new
    /// object.
    /// </summary>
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

	public void start(callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        
		m_CallBackIsDone = i_callback;

        _request("salon/get_employ_ranking_reward", obj);
	}

    /// <summary>
    /// The callback receives m_ResponseData as it stands, which is null if nothing was parsed.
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
	    private NR_parts_mst_employ_ranking_term        m_employ_ranking_term;
	    public NR_parts_mst_employ_ranking_term employ_ranking_term	{ get{ return m_employ_ranking_term; }}
	
	    private NR_parts_mst_employ_ranking_reward[]    m_employ_ranking_reward;
	    public NR_parts_mst_employ_ranking_reward[] employ_ranking_reward	{ get{ return m_employ_ranking_reward; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Reads header, employ_ranking_term and the employ_ranking_reward array, all with the
		/// trailing flag true, and does not check their results.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            NRequestUtil< NR_parts_mst_employ_ranking_term >.createAndInitParts( out m_employ_ranking_term, i_Data, "employ_ranking_term", true);

            NRequestUtil< NR_parts_mst_employ_ranking_reward >.createAndInitPartsArray( out m_employ_ranking_reward, i_Data, "employ_ranking_reward", true);

			return true;
		}
    }
}
