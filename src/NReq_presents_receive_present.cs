/*
 * Sends a presents/receive_present request for one present and hands the parsed reply to an
 * optional callback. start puts the present id, type and offset into a Hashtable, stores the
 * callback and passes the table to the inherited _request. The parse overrides are hooks from
 * NRequestBase: each builds a new ResponseData from the reply dictionary and stores it in
 * m_ResponseData. _isDoneFunction later passes that same object to the callback. ResponseData
 * reads the header, the total and this_type_total counts, and a series of present and inventory
 * parts named by key in initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
    プレゼント一覧から受け取り（取得済み）
    
    プレゼント一覧を取得で、is_receivedがtrueになる
*/

public class NReq_presents_receive_present : NRequestBase
{
	/// <summary>
	/// Signature of the completion callback; it receives the object held in m_ResponseData, which
	/// is null if no parse override has run.
	/// </summary>
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Written only by the two parse overrides, and each replaces it with a fresh object, so
	/// whichever override runs last decides what getResponseData and the callback see.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_presents_receive_present() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// Full parse of the reply. initialize returns false for a null dictionary or a failed total or
    /// this_type_total parse, and this method turns that into a thrown Exception whose message
    /// starts with the class name.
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
    /// Header-only parse. Unlike _parseResponse, it reports failure through the inherited _error
    /// instead of throwing, and m_ResponseData keeps the new object even when initializeHeader
    /// fails.
    /// </summary>
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
	{
		m_ResponseData = new ResponseData();
		if(m_ResponseData.initializeHeader(i_Data) == false)
		{
		    _error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
		}
	}
	
	/// <summary>
	/// Returns the last parsed object, or null before any parse, so a caller that reads it instead
	/// of using the callback must check for null.
	/// </summary>
	public ResponseData getResponseData()
	{
		return m_ResponseData;
	}

	/// <summary>
	/// Example: start(5, 1, 0) sends the table {user_present_id: 5 (boxed long), type: 1, offset:
	/// 0} to presents/receive_present. Without a callback the request is still sent, and the result
	/// can only be read through getResponseData.
	/// </summary>
	public void start(long user_present_id, int type, int offset, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("user_present_id", user_present_id);
        obj.Add("type", type);
        obj.Add("offset", offset);
        
		// The callback is stored before _request is called, and a second start on the same object
		// replaces the earlier callback.
		m_CallBackIsDone = i_callback;

        _request("presents/receive_present", obj);
	}

    /// <summary>
    /// Calls the stored callback, if there is one, with m_ResponseData; nothing is called when
    /// start was given null.
    /// </summary>
    protected override void _isDoneFunction()
	{
		if(m_CallBackIsDone != null)
		{
			m_CallBackIsDone( m_ResponseData );
		}
	}

    /// <summary>
    /// Read-only view of the reply: every field is written only inside initialize, and a reference
    /// field not reached before an early return stays null.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
	    private int                         m_total;
	    public int total	{ get{ return m_total; }}
	
	    private NR_parts_user_present[]     m_user_present;
	    public NR_parts_user_present[] user_present	{ get{ return m_user_present; }}
	
	    private NR_parts_presents_by_type[] m_presents_by_type;
	    public NR_parts_presents_by_type[] presents_by_type	{ get{ return m_presents_by_type; }}
	
	    private int                         m_this_type_total;
	    public int this_type_total	{ get{ return m_this_type_total; }}
	
	    private NR_parts_user_param         m_user_param;
	    public NR_parts_user_param user_param	{ get{ return m_user_param; }}
	
	    private NR_parts_user_character_weapon[] m_user_character_weapon;
	    public NR_parts_user_character_weapon[] user_character_weapon	{ get{ return m_user_character_weapon; }}
	
	    private NR_parts_user_character_armor[] m_user_character_armor;
	    public NR_parts_user_character_armor[] user_character_armor	{ get{ return m_user_character_armor; }}
	
	    private NR_parts_user_tool[]        m_user_tool;
	    public NR_parts_user_tool[] user_tool	{ get{ return m_user_tool; }}
	
	    private NR_parts_user_tank[]        m_user_tank;
	    public NR_parts_user_tank[] user_tank	{ get{ return m_user_tank; }}
	
	    private NR_parts_user_tank_base[]   m_user_tank_base;
	    public NR_parts_user_tank_base[] user_tank_base	{ get{ return m_user_tank_base; }}
	
	    private NR_parts_user_tank_parts[]  m_user_tank_parts;
	    public NR_parts_user_tank_parts[] user_tank_parts	{ get{ return m_user_tank_parts; }}
	
	    private NR_parts_user_tank_other[]  m_user_tank_other;
	    public NR_parts_user_tank_other[] user_tank_other	{ get{ return m_user_tank_other; }}
	
	    private NR_parts_user_tank_shell[]  m_user_tank_shell;
	    public NR_parts_user_tank_shell[] user_tank_shell	{ get{ return m_user_tank_shell; }}
	
	    private NR_parts_user_tank_decal    m_user_tank_decal;
	    public NR_parts_user_tank_decal user_tank_decal	{ get{ return m_user_tank_decal; }}
	
	    private NR_parts_user_get_item[]    m_user_get_item;
	    public NR_parts_user_get_item[] user_get_item	{ get{ return m_user_get_item; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// Returns false only for a null dictionary or when _parse fails for total or
		/// this_type_total. The results of the createAndInitParts calls are not checked here, and
		/// reading stops at the first false.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            // m_header is inherited from NR_Base_response_parts and is read first, so it is
            // already set when either of the count checks below returns early.
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            if( _parse( ref m_total, i_Data, "total") == false) return false;

            // The trailing flag is true for header, user_present and presents_by_type and false
            // for every key from user_param on; what the flag does is decided inside NRequestUtil.
            NRequestUtil< NR_parts_user_present >.createAndInitPartsArray( out m_user_present, i_Data, "user_present", true);

            NRequestUtil< NR_parts_presents_by_type >.createAndInitPartsArray( out m_presents_by_type, i_Data, "presents_by_type", true);

            if( _parse( ref m_this_type_total, i_Data, "this_type_total") == false) return false;

            // user_param and user_tank_decal are read as single objects; the other inventory keys
            // are read as arrays.
            NRequestUtil< NR_parts_user_param >.createAndInitParts( out m_user_param, i_Data, "user_param", false);

            NRequestUtil< NR_parts_user_character_weapon >.createAndInitPartsArray( out m_user_character_weapon, i_Data, "user_character_weapon", false);

            NRequestUtil< NR_parts_user_character_armor >.createAndInitPartsArray( out m_user_character_armor, i_Data, "user_character_armor", false);

            NRequestUtil< NR_parts_user_tool >.createAndInitPartsArray( out m_user_tool, i_Data, "user_tool", false);

            NRequestUtil< NR_parts_user_tank >.createAndInitPartsArray( out m_user_tank, i_Data, "user_tank", false);

            NRequestUtil< NR_parts_user_tank_base >.createAndInitPartsArray( out m_user_tank_base, i_Data, "user_tank_base", false);

            NRequestUtil< NR_parts_user_tank_parts >.createAndInitPartsArray( out m_user_tank_parts, i_Data, "user_tank_parts", false);

            NRequestUtil< NR_parts_user_tank_other >.createAndInitPartsArray( out m_user_tank_other, i_Data, "user_tank_other", false);

            NRequestUtil< NR_parts_user_tank_shell >.createAndInitPartsArray( out m_user_tank_shell, i_Data, "user_tank_shell", false);

            NRequestUtil< NR_parts_user_tank_decal >.createAndInitParts( out m_user_tank_decal, i_Data, "user_tank_decal", false);

            NRequestUtil< NR_parts_user_get_item >.createAndInitPartsArray( out m_user_get_item, i_Data, "user_get_item", false);

			return true;
		}
    }
}
