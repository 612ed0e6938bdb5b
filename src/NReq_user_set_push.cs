/*
 * Sends user/set_push with two int settings and a device token, then parses the reply into the
 * common header and one user_push record. start puts the three values in a Hashtable and calls the
 * inherited _request. Each parse override stores a fresh ResponseData in m_ResponseData, and
 * _isDoneFunction hands it to the callback that start kept. Retry is disabled in the constructor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>Title    : NReq_user_set_push</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/02/15</para>
/// <para>History  : 2016/02/15 ：新規作成</para>
/// </summary>
public class NReq_user_set_push : NRequestBase
{
    /// <summary>
    /// レスポンスデータ.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// Set only by initialize; the inherited initializeHeader cannot write this private field,
        /// so after a header-only parse it is null.
        /// </summary>
        private NR_parts_user_push m_user_push;                 //!< プッシュ通知用のデバイストークン

        /// <summary>
        /// テーブル [user_push] のレコード情報
        /// </summary>
        public NR_parts_user_push user_push
        {
            get { return m_user_push; }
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
            // The user_push record is read from the key of the same name, after the header.
            NRequestUtil<NR_parts_user_push>.createAndInitParts(out m_user_push, i_Data, "user_push");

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
    public NReq_user_set_push()
    {
        // リトライ確認は、このリクエストは_fatalErrorの対象としています。
        // ポップアップを表示させる処理の追加は、利用者側に委ねます。
        m_bEnableRetryRequest = false;
    }


    protected override void _parseResponse( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // initialize returns false only for a null dictionary, and that case is thrown rather than
        // reported through _error.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            // レスポンスデータ初期化失敗
            throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
        }
    }


    protected override void _parseResponseHeader( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // This failure path uses _error, leaving an instance in m_ResponseData that has only the
        // header.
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
    /// (フレンド招待通知フラグ)
    /// POST
    /// </summary>
    /// <param name="is_push_friend">0:OFF|1:ON（共通ID:9108）</param>
    /// <param name="is_push_event">0:OFF|1:ON（共通ID:9109）</param>
    /// <param name="device_token">プッシュ通知用のデバイストークン</param>
    /// <param name="i_callback">完了時callback</param>
    public void start( int is_push_friend, int is_push_event, string device_token, callbackIsDone i_callback = null )
    {

        Hashtable request = new Hashtable();

        // Both settings go in as boxed ints exactly as passed; nothing here limits them to the
        // values named in the parameter notes.
        request.Add("is_push_friend", is_push_friend);
        request.Add("is_push_event", is_push_event);
        request.Add("device_token", device_token);

                                                           // Each start replaces the callback from any earlier
                                                           // call on this object.
                                                           m_CallBackIsDone = i_callback;
              _request( "user/set_push", request );
    }


    protected override void _isDoneFunction()
    {
        // With no callback the reply can be read only through getResponseData.
        if( m_CallBackIsDone != null )
        {
            m_CallBackIsDone( m_ResponseData );
        }
    }
}
