/*
 * Sends a shop/add_bullet purchase for one tank part, with a count and a gold value, and hands the
 * parsed reply to an optional callback. start fills the table, stores the callback and calls the
 * inherited _request. The parse overrides build m_ResponseData, and _isDoneFunction passes it on.
 * ResponseData holds the user_param part and a single user_tank_parts part.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
	弾を一つ購入します
*/

public class NReq_shop_add_bullet : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse override runs; each override replaces it.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_shop_add_bullet() {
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
	/// Example: start(77, 1, 100) sends {user_tank_parts_id: 77 (boxed long), num: 1, gold: 100}.
	/// The values are not validated here.
	/// </summary>
	public void start(long user_tank_parts_id, int num, int gold, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("user_tank_parts_id", user_tank_parts_id);
        obj.Add("num", num);
        obj.Add("gold", gold);
        
		m_CallBackIsDone = i_callback;

        _request("shop/add_bullet", obj);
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
	    private NR_parts_user_param             m_user_param;
	    public NR_parts_user_param user_param	{ get{ return m_user_param; }}
	
	    /// <summary>
	    /// Read as a single part, whereas shop/add_bullet_all reads user_tank_parts as an array.
	    /// </summary>
	    private NR_parts_user_tank_parts        m_user_tank_parts;
	    public NR_parts_user_tank_parts user_tank_parts	{ get{ return m_user_tank_parts; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Returns false only for a null dictionary; the three part reads are not checked.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            NRequestUtil< NR_parts_user_param >.createAndInitParts( out m_user_param, i_Data, "user_param", true);

            NRequestUtil< NR_parts_user_tank_parts >.createAndInitParts( out m_user_tank_parts, i_Data, "user_tank_parts", true);

			return true;
		}
    }
}
