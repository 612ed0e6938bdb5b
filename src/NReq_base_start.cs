/*
 * Sends base/start with no parameters and reads the common header plus a resource_url string from
 * the reply. start stores the callback and calls the base _request with an empty table. The parse
 * overrides replace m_ResponseData with a new object, and _isDoneFunction passes it to the
 * callback if one was given.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_base_start : NRequestBase
{
    // クラス宣言
    // --NCRES_base_startのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        private string m_resource_url = null;		//리소스 URL

        // ゲッター＆セッター
        public string resource_url { get { return m_resource_url; } }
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
            // resource_url uses the true flag, the same one the header uses, and a failed parse
            // makes initialize return false, so _parseResponse throws.
            if (_parse(ref this.m_resource_url, i_Data, "resource_url", true) == false)
            { return false; }
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_base_start()
    {
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_start.ResponseData();
        // This throws when i_Data is null or the resource_url parse fails.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_start.ResponseData();
        // A failed header parse calls _error instead of throwing, and the new object stays stored.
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
    public void start(NReq_base_start.callbackIsDone i_callback = null)
    {
        // The table is sent empty; this endpoint takes no inputs.
        Hashtable p = new Hashtable();


        this.m_CallBackIsDone = i_callback;

        base._request("base/start", p);
    }

    // リクエスト終了
    protected override void _isDoneFunction()
    {
        if (this.m_CallBackIsDone != null)
        {
            // The callback can receive null if no parse override has run.
            this.m_CallBackIsDone(this.m_ResponseData);
        }
    }
}
