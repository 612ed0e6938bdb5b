/*
 * Sends the bar/get_odaijin request with an empty parameter table and turns the reply dictionary
 * into a ResponseData holding the common header and an odaijin array. start stores the callback
 * and hands the request to the base class. The protected overrides are the hooks NRequestBase
 * drives: each parse override builds a fresh ResponseData, and _isDoneFunction passes the stored
 * one to the callback. getResponseData returns null until a parse override has run.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_bar_get_odaijin : NRequestBase
{
    // クラス宣言
    public class ResponseData : NR_Base_response_parts
    {
        private NR_parts_mst_odaijin[] m_odaijin = null;		// Members.

        // ゲッター＆セッター
        public NR_parts_mst_odaijin[] odaijin { get { return m_odaijin; } }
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
            // initialize checks nothing these builders return, so it reports true for any non-null
            // i_Data.
            NRequestUtil<NR_parts_mst_odaijin>.createAndInitPartsArray(out this.m_odaijin, i_Data, "odaijin", true);
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_bar_get_odaijin()
    {
        // Every instance starts with the inherited retry flag turned off.
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_bar_get_odaijin.ResponseData();
        // With this initialize, a false result comes only from a null i_Data, and it becomes an
        // exception named after the runtime class.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        // This replaces any ResponseData an earlier parse built, so getResponseData reflects
        // whichever parse override ran last.
        m_ResponseData = new NReq_bar_get_odaijin.ResponseData();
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
    public void start(callbackIsDone i_callback = null)
    {
        // The endpoint takes no parameters, so the table is sent empty.
        Hashtable p = new Hashtable();


        // The callback is stored before the request is issued. With null, _isDoneFunction does
        // nothing and the result can only be read through getResponseData.
        this.m_CallBackIsDone = i_callback;

        base._request("bar/get_odaijin", p);
    }

    // リクエスト終了
    protected override void _isDoneFunction()
    {
        if (this.m_CallBackIsDone != null)
        {
            // The callback receives null if neither parse override has set m_ResponseData yet.
            this.m_CallBackIsDone(this.m_ResponseData);
        }
    }
}
