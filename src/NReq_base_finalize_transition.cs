/*
 * Sends base/finalize_transition with a device id, a transition code and a password, and reads a
 * header plus one user part from the reply. start copies the three strings into the parameter
 * table and stores the callback before calling the base _request. Both parse overrides build a new
 * ResponseData, and _isDoneFunction passes it to the callback when one is set.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_base_finalize_transition : NRequestBase
{
    // クラス宣言
    // --NCRES_base_finalize_transitionのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        private NR_parts_user m_user = null;		//유저데이터

        // ゲッター＆セッター
        public NR_parts_user user { get { return m_user; } }
        public ResponseData()
        {
        }
        // 引数付きコンストラクタは使わない想定
        // 継承先の独自初期化処理
        public override bool initialize(Dictionary<object, object> i_Data)
        {
            //□存在していない場合帰る
            if (i_Data == null)
            {
                return false;
            }

            //□共通部分初期化
            NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header", true);
            // Unlike most parts in these requests, user is built with the same true flag as the
            // header, yet initialize still returns true without checking the outcome.
            NRequestUtil<NR_parts_user>.createAndInitParts(out this.m_user, i_Data, "user", true);
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_base_finalize_transition()
    {
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_finalize_transition.ResponseData();
        // This throws only for a null i_Data, since nothing else in initialize can return false.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_finalize_transition.ResponseData();
        if (m_ResponseData.initializeHeader(i_Data) == false)
        {
            // 共通レスポンスデータのパースに失敗したら即通信エラーリトライ
            _error(this.GetType().Name + " 共通レスポンスデータ初期化失敗");
        }
    }
    // レスポンスデータの取得
    public ResponseData getResponseData()
    {
        return m_ResponseData;
    }

    // 通信開始
    public void start(string device_id, string transition_code, string password, NReq_base_finalize_transition.callbackIsDone i_callback = null)
    {
        Hashtable p = new Hashtable();

        // The strings go in exactly as given; Hashtable accepts null values, only null keys are
        // rejected.
        p.Add( "device_id" , device_id);
        p.Add( "transition_code" , transition_code);
        p.Add( "password" , password);

        this.m_CallBackIsDone = i_callback;

        // The endpoint path is fixed; the three keys above make up the whole parameter set.
        base._request("base/finalize_transition", p);
    }

    // リクエスト終了
    protected override void _isDoneFunction()
    {
        if (this.m_CallBackIsDone != null)
        {
            this.m_CallBackIsDone(this.m_ResponseData);
        }
    }
}
