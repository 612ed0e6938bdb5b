/*
 * Sends battle/end_continue with only a battle token. Its ResponseData adds no parts of its own,
 * so the callback receives an object whose only content is the inherited header. start stores the
 * callback and calls the base _request. The parse overrides build a new ResponseData, and
 * _isDoneFunction forwards it when a callback is set.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_battle_end_continue : NRequestBase
{
    // クラス宣言
    // --NCRES_battle_end_continueのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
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
            // With no parts of its own, this returns true for any non-null i_Data.
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_battle_end_continue()
    {
        // The inherited retry flag starts off here as in the other request classes.
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_battle_end_continue.ResponseData();
        // Only a null i_Data can make this throw.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_battle_end_continue.ResponseData();
        // A header failure is reported through _error, and the new object stays in m_ResponseData.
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
    public void start(string battle_token, NReq_battle_end_continue.callbackIsDone i_callback = null)
    {
        Hashtable p = new Hashtable();

        // battle_token is the only parameter, stored as given, and null is accepted as a value.
        p.Add( "battle_token" , battle_token);

        this.m_CallBackIsDone = i_callback;

        base._request("battle/end_continue", p);
    }

    // リクエスト終了
    protected override void _isDoneFunction()
    {
        if (this.m_CallBackIsDone != null)
        {
            // The argument is whatever the last parse override stored, or null if none ran.
            this.m_CallBackIsDone(this.m_ResponseData);
        }
    }
}
