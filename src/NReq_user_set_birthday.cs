/*
 * Sends user/set_birthday with one birthday string and parses the reply into the common header
 * plus one user record. start puts the string into a Hashtable and calls the inherited _request.
 * _parseResponse or _parseResponseHeader then replaces m_ResponseData, and _isDoneFunction passes
 * it to the callback kept by start. Retry is disabled in the constructor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>Title    : NReq_user_set_birthday</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/05/09</para>
/// <para>History  : 2016/05/09 ：新規作成</para>
/// </summary>
public class NReq_user_set_birthday : NRequestBase
{
    /// <summary>
    /// レスポンスデータ.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// Only initialize sets this; after a header-only parse it stays null, because the
        /// inherited initializeHeader cannot write it.
        /// </summary>
        private NR_parts_user m_user;           //!< ユーザ情報

        /// <summary>
        /// テーブル [user] のレコード情報
        /// </summary>
        public NR_parts_user user
        {
            get { return m_user; }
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
            NRequestUtil<NR_parts_user>.createAndInitParts(out m_user, i_Data, "user");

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
    public NReq_user_set_birthday()
    {
        // リトライ確認は、このリクエストは_fatalErrorの対象としています。
        // ポップアップを表示させる処理の追加は、利用者側に委ねます。
        m_bEnableRetryRequest = false;
    }


    protected override void _parseResponse( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // A null reply dictionary makes initialize return false, which is raised as an exception
        // instead of being routed to _error.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            // レスポンスデータ初期化失敗
            throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
        }
    }


    protected override void _parseResponseHeader( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // Header failures are reported through _error, and the new instance then holds no user
        // record.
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
    /// (ユーザの誕生日情報更新)
    /// POST
    /// </summary>
    /// <param name="birthday">誕生日(01{月2桁}{ゼロ埋め需要}{日2桁}{ゼロ埋め需要})</param>
    /// <param name="i_callback">完了時callback</param>
    public void start( string birthday, callbackIsDone i_callback = null )
    {

        Hashtable request = new Hashtable();

        // The birthday string is sent exactly as passed; no format check is made here.
        request.Add("birthday", birthday);

                                                           // Replaces any callback from an earlier start on
                                                           // this object.
                                                           m_CallBackIsDone = i_callback;
              _request( "user/set_birthday", request );
    }


    protected override void _isDoneFunction()
    {
        // Without a callback, the result can be reached only through getResponseData.
        if( m_CallBackIsDone != null )
        {
            m_CallBackIsDone( m_ResponseData );
        }
    }
}
