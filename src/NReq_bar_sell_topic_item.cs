/*
 * Sends bar/sell_topic_item with a string of tool ids and a gold amount, and unpacks the reply
 * into a user parameter part and a user tool array next to the header. start builds the table,
 * stores the callback and calls the base _request. The parse overrides each create a new
 * ResponseData, and _isDoneFunction passes the latest one to the callback when one is set.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_bar_sell_topic_item : NRequestBase
{
    // クラス宣言
    // --NCRES_bar_sell_topic_itemのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        private NR_parts_user_param m_user_param = null;		//유저데이터
        private NR_parts_user_tool[] m_user_tool = null;		//물품정보

        // ゲッター＆セッター
        public NR_parts_user_param user_param { get { return m_user_param; } }
        public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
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
            NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", false);
            // The user_tool list is read with the array builder; a null i_Data is the only case
            // where initialize reports false.
            NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out this.m_user_tool, i_Data, "user_tool", false);
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_bar_sell_topic_item()
    {
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_bar_sell_topic_item.ResponseData();
        // A false result here means i_Data was null, and it surfaces as an exception rather than
        // through _error.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_bar_sell_topic_item.ResponseData();
        // This path keeps the freshly built object in m_ResponseData even when the header fails,
        // and signals through _error.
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
    public void start(string user_tool_ids, int gold, NReq_bar_sell_topic_item.callbackIsDone i_callback = null)
    {
        Hashtable p = new Hashtable();

        // user_tool_ids is one string, so several ids must be combined by the caller before start;
        // this class passes it through unchecked.
        p.Add( "user_tool_ids" , user_tool_ids);
        p.Add("gold", gold);

        // The callback set here overwrites any callback left from an earlier start on the same
        // instance.
        this.m_CallBackIsDone = i_callback;

        base._request("bar/sell_topic_item", p);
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
