/*
 * Sends user/reset_operator with an operator id and the long id of a held tool, and parses the
 * reply into the common header, one user_detail record and an array of user_tool records. start
 * builds the Hashtable and calls the inherited _request. The parse overrides rebuild
 * m_ResponseData, and _isDoneFunction hands it to the callback that start stored. Retry is
 * disabled in the constructor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>Title    : NReq_user_reset_operator</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/04/21</para>
/// <para>History  : 2016/04/21 ：新規作成</para>
/// </summary>
public class NReq_user_reset_operator : NRequestBase
{
    /// <summary>
    /// レスポンスデータ.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// Set only by initialize; the inherited initializeHeader cannot reach these private
        /// fields, so a header-only parse leaves both null.
        /// </summary>
        private NR_parts_user_detail m_user_detail;             //!< ユーザー詳細情報
        private NR_parts_user_tool[] m_user_tool;               //!< ユーザー情報

        /// <summary>
        /// テーブル [user_detail] のレコード情報
        /// </summary>
        public NR_parts_user_detail user_detail
        {
            get { return m_user_detail; }
        }


        /// <summary>
        /// テーブル [user_tool] のレコード情報
        /// </summary>
        public NR_parts_user_tool[] user_tool
        {
            get { return m_user_tool; }
        }


        /// <summary>
        /// データ初期化.
        /// </summary>
        public override bool initialize(Dictionary<object, object> i_Data)
        {
            if (i_Data == null)
            {
                return false;
            }

            NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
            NRequestUtil<NR_parts_user_detail>.createAndInitParts(out m_user_detail, i_Data, "user_detail");
            // This array call leaves out the trailing bool that NReq_user_check passes as false.
            NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out m_user_tool, i_Data, "user_tool");

            return true;
        }
    }


    /// <summary>
    /// コールバック関数のデリゲート定義
    /// </summary>
    public delegate void callbackIsDone( ResponseData i_responseData );


    private callbackIsDone m_CallBackIsDone = null;
    private ResponseData m_ResponseData;


    /// <summary>
    /// リクエストAPI設定.
    /// </summary>
    public NReq_user_reset_operator()
    {
        // リトライ確認は、このリクエストは_fatalErrorの対象としています。
        // ポップアップを表示させる処理の追加は、利用者側に委ねます。
        m_bEnableRetryRequest = false;
    }


    protected override void _parseResponse( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // initialize returns false only for a null dictionary; that case is thrown, whereas a
        // header failure below goes through _error.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            // レスポンスデータ初期化失敗
            throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
        }
    }


    protected override void _parseResponseHeader( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        if (m_ResponseData.initializeHeader(i_Data) == false)
        {
            // 共通レスポンスデータ初期化失敗
            _error(GetType().Name + " 共通レスポンスデータ初期化失敗");
        }
    }


    public ResponseData getResponseData()
    {
        return m_ResponseData;
    }


    /// <summary>
    /// 引数リストの取得
    /// (リセットされたキャラ情報取得)
    /// POST
    /// </summary>
    /// <param name="operator_id">掛け合わせ親のイメージファイル名</param>
    /// <param name="user_tool_id">交配ツールの保有id</param>
    /// <param name="i_callback">完了時callback</param>
    public void start( string operator_id, long user_tool_id, callbackIsDone i_callback = null )
    {

        Hashtable request = new Hashtable();

        request.Add("operator_id", operator_id);
        // user_tool_id goes in as a boxed long, the only value in this request that is not a
        // string.
        request.Add("user_tool_id", user_tool_id);

                                                           // A later start on the same object replaces this
                                                           // callback.
                                                           m_CallBackIsDone = i_callback;
              _request( "user/reset_operator", request );
    }


    protected override void _isDoneFunction()
    {
        // Skipped when no callback was given; getResponseData returns the same instance.
        if( m_CallBackIsDone != null )
        {
            m_CallBackIsDone( m_ResponseData );
        }
    }
}
