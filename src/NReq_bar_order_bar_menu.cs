/*
 * Sends bar/order_bar_menu with a menu id and a gold amount, then unpacks the reply into doping,
 * user parameter and bar menu parts alongside the common header. start fills the parameter table
 * and stores the callback before delegating to the base request. Each parse override replaces
 * m_ResponseData with a new object, and _isDoneFunction hands that object to the callback if one
 * was given. A null i_Data in the full parse becomes an exception, while a failed header parse
 * goes to _error instead.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_bar_order_bar_menu : NRequestBase
{
    // クラス宣言
    // --NCRES_bar_order_bar_menuのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        private NR_parts_user_doping m_user_doping = null;		//덕후데이터를 업데이트하고 있습니까
        private NR_parts_user_param m_user_param = null;		//유저데이터
        private NR_parts_mst_bar_menu[] m_bar_menu = null;		//주문한 메뉴 정보

        // ゲッター＆セッター
        public NR_parts_user_doping user_doping { get { return m_user_doping; } }
        public NR_parts_user_param user_param { get { return m_user_param; } }
        public NR_parts_mst_bar_menu[] bar_menu { get { return m_bar_menu; } }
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
            // These three parts pass false as the last flag, unlike the header. As in every
            // builder call here, nothing they return affects the true result below.
            NRequestUtil<NR_parts_user_doping>.createAndInitParts(out this.m_user_doping, i_Data, "user_doping", false);
            NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", false);
            NRequestUtil<NR_parts_mst_bar_menu>.createAndInitPartsArray(out this.m_bar_menu, i_Data, "bar_menu", false);
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_bar_order_bar_menu()
    {
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_bar_order_bar_menu.ResponseData();
        // This fails only when i_Data is null. The message is the runtime class name followed by
        // the failure text.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_bar_order_bar_menu.ResponseData();
        // initializeHeader is inherited. When it fails, the new object still stays in
        // m_ResponseData and _error is called instead of throwing.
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
    public void start(string bar_menu_id, int gold, NReq_bar_order_bar_menu.callbackIsDone i_callback = null)
    {
        Hashtable p = new Hashtable();

        // The keys are the parameter names sent to the server. Hashtable.Add throws on a repeated
        // key, so each key may be added only once.
        p.Add( "bar_menu_id", bar_menu_id);
        // gold goes in as a boxed int, so for example 300 is stored as the Int32 value 300, not as
        // text.
        p.Add("gold", gold);

        this.m_CallBackIsDone = i_callback;

        base._request("bar/order_bar_menu", p);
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
