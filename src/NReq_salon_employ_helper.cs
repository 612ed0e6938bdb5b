/*
 * Sends a salon/employ_helper request that names one helper by user id, and hands the parsed reply
 * to an optional callback. start builds a one-entry parameter table, stores the callback and calls
 * the inherited _request. The parse overrides put a new ResponseData into m_ResponseData, which
 * _isDoneFunction then hands to the callback. ResponseData reads the header plus character,
 * parameter, skill, equipment, detail and team parts, all with the trailing flag set to true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
/*
	助っ人を雇います
*/

public class NReq_salon_employ_helper : NRequestBase
{
	public delegate void callbackIsDone( ResponseData i_responseData );
	private	callbackIsDone	m_CallBackIsDone;
	/// <summary>
	/// Null until a parse override runs; each override replaces it, so callers always see the most
	/// recent parse.
	/// </summary>
	private ResponseData m_ResponseData;
	

	// Request から結果を受け取っていない場合は、エラーダイアログを出さないよう設定する.
	public NReq_salon_employ_helper() {
		m_bEnableRetryRequest = false;
	}

    /// <summary>
    /// A false from initialize, which here happens only for a null dictionary, becomes an Exception
    /// carrying the class name.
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
    /// Reports a failed header parse through _error rather than throwing; the new ResponseData is
    /// kept either way.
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

	/// <summary>
	/// Example: start(12345) sends {helper_user_id: 12345} as a boxed long. The callback is
	/// optional, and a later start replaces it.
	/// </summary>
	public void start(long helper_user_id, callbackIsDone i_callback = null)
	{
        var obj = new Hashtable();

        obj.Add("helper_user_id", helper_user_id);
        
		m_CallBackIsDone = i_callback;

        _request("salon/employ_helper", obj);
	}

    /// <summary>
    /// Invokes the stored callback with m_ResponseData; the call is skipped when none was given.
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
	    private NR_parts_user_character         m_user_character;
	    public NR_parts_user_character user_character	{ get{ return m_user_character; }}
	
	    private NR_parts_user_character_param       m_user_character_param;
	    public NR_parts_user_character_param user_character_param	{ get{ return m_user_character_param; }}
	
	    private NR_parts_user_character_skill[]     m_user_character_skill;
	    public NR_parts_user_character_skill[] user_character_skill	{ get{ return m_user_character_skill; }}
	
	    private NR_parts_user_character_weapon[]     m_user_character_weapon;
	    public NR_parts_user_character_weapon[] user_character_weapon	{ get{ return m_user_character_weapon; }}
	
	    private NR_parts_user_character_armor[]     m_user_character_armor;
	    public NR_parts_user_character_armor[] user_character_armor	{ get{ return m_user_character_armor; }}
	
	    private NR_parts_user_detail            m_user_detail;
	    public NR_parts_user_detail user_detail	{ get{ return m_user_detail; }}
	
	    private NR_parts_user_team[]            m_user_team;
	    public NR_parts_user_team[] user_team	{ get{ return m_user_team; }}
	
	
		public ResponseData()
		{
		}
	
		/// <summary>
		/// There is no _parse call here, so null input is the only case that returns false; the
		/// results of the createAndInitParts calls are not checked.
		/// </summary>
		public override bool initialize( Dictionary< object, object > i_Data )
		{
			if( i_Data == null ) return false;
			
            NRequestUtil< NR_parts_header >.createAndInitParts( out m_header, i_Data, "header", true);

            // user_character, user_character_param and user_detail are read as single parts; the
            // skill, weapon, armor and team keys are read as arrays.
            NRequestUtil< NR_parts_user_character >.createAndInitParts( out m_user_character, i_Data, "user_character", true);

            NRequestUtil< NR_parts_user_character_param >.createAndInitParts( out m_user_character_param, i_Data, "user_character_param", true);

            NRequestUtil< NR_parts_user_character_skill >.createAndInitPartsArray( out m_user_character_skill, i_Data, "user_character_skill", true);

            NRequestUtil< NR_parts_user_character_weapon >.createAndInitPartsArray( out m_user_character_weapon, i_Data, "user_character_weapon", true);

            NRequestUtil< NR_parts_user_character_armor >.createAndInitPartsArray( out m_user_character_armor, i_Data, "user_character_armor", true);

            NRequestUtil< NR_parts_user_detail >.createAndInitParts( out m_user_detail, i_Data, "user_detail", true);

            NRequestUtil< NR_parts_user_team >.createAndInitPartsArray( out m_user_team, i_Data, "user_team", true);

			return true;
		}
    }
}
