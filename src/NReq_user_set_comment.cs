/*
 * Sends user/set_comment with a profile comment and a greeting string, then parses the reply into
 * the common header and one user_detail record. start places both strings in a Hashtable and calls
 * the inherited _request. Each parse override builds a fresh ResponseData in m_ResponseData, and
 * _isDoneFunction gives it to the callback that start stored. Retry is disabled in the
 * constructor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>Title    : NReq_user_set_comment</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/02/15</para>
/// <para>History  : 2016/02/15 ：新規作成</para>
/// </summary>
public class NReq_user_set_comment : NRequestBase
{
    /// <summary>
    /// レスポンスデータ.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// Filled only by initialize; the inherited initializeHeader has no access to this private
        /// field, so it stays null after a header-only parse.
        /// </summary>
        private NR_parts_user_detail m_user_detail;         //!< ユーザ詳細情報

        /// <summary>
        /// テーブル [user_detail] のレコード情報
        /// </summary>
        public NR_parts_user_detail user_detail
        {
            get { return m_user_detail; }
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
            // The user_detail record is read from the key of the same name, after the header.
            NRequestUtil<NR_parts_user_detail>.createAndInitParts(out m_user_detail, i_Data, "user_detail");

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
    public NReq_user_set_comment()
    {
        // リトライ確認は、このリクエストは_fatalErrorの対象としています。
        // ポップアップを表示させる処理の追加は、利用者側に委ねます。
        m_bEnableRetryRequest = false;
    }


    protected override void _parseResponse( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // initialize fails only when the dictionary is null; that failure is thrown rather than
        // sent to _error.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            // レスポンスデータ初期化失敗
            throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
        }
    }


    protected override void _parseResponseHeader( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // Failure here is passed to _error; the instance left in m_ResponseData has the header
        // part only.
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
    /// (ユーザの紹介文更新)
    /// POST
    /// </summary>
    /// <param name="comment">プロフィール紹介文</param>
    /// <param name="appeal_comment">挨拶文</param>
    /// <param name="i_callback">完了時callback</param>
    public void start( string comment, string appeal_comment, callbackIsDone i_callback = null )
    {

        Hashtable request = new Hashtable();

        // Both texts are sent unchanged; null values are accepted by the Hashtable.
        request.Add("comment", comment);
        request.Add("appeal_comment", appeal_comment);

                                                           // A second start on the same object replaces this
                                                           // callback.
                                                           m_CallBackIsDone = i_callback;
              _request( "user/set_comment", request );
    }


    protected override void _isDoneFunction()
    {
        // With no callback the parsed data is kept only for getResponseData.
        if( m_CallBackIsDone != null )
        {
            m_CallBackIsDone( m_ResponseData );
        }
    }
}
