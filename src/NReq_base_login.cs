/*
 * Sends base/login with a device id, an is_create int and a device token, and unpacks a large
 * reply: a token string, single user parts and many arrays of owned characters, tools, tanks and
 * related records. initialize reads the header first and then the token, and only a null i_Data or
 * a failed token parse makes it return false. _parseResponse then turns that false result into an
 * exception. The callback stored by start receives whatever m_ResponseData holds when
 * _isDoneFunction runs.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_base_login : NRequestBase
{
    // クラス宣言
    // --NCRES_base_loginのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// Filled by the inherited _parse. When that parse reports failure, initialize returns
        /// false at once.
        /// </summary>
        private string m_token = null;		//토큰
        private NR_parts_user m_user = null;		//유저정보
        private NR_parts_user_param m_user_param = null;		//유저데이터
        private NR_parts_user_detail m_user_detail = null;		//유저상세데이터
        private NR_parts_user_doping m_user_doping = null;		//덕후데이터
        private NR_parts_user_team[] m_user_team = null;		//팀데이터
        private NR_parts_user_character[] m_user_character = null;		//보유 캐릭터 정보
        private NR_parts_user_character_param[] m_user_character_param = null;		//보유 캐릭터 스테이터스
        private NR_parts_user_character_skill[] m_user_character_skill = null;		//보유 캐릭터 스킬
        private NR_parts_user_character_weapon[] m_user_character_weapon = null;		//보유 캐릭터 무기
        private NR_parts_user_character_armor[] m_user_character_armor = null;		//보유 캐릭터 방어구
        private NR_parts_user_tool[] m_user_tool = null;		//보유 물품 정보
        private NR_parts_user_tank[] m_user_tank = null;		//보유 전차 기본 정보
        private NR_parts_user_tank_base[] m_user_tank_base = null;		//보유 전차 본체 정보
        private NR_parts_user_tank_parts[] m_user_tank_parts = null;		//보유 전차 파츠 정보
        private NR_parts_user_tank_other[] m_user_tank_other = null;		//보유 전차 소유 인원 정보
        private NR_parts_user_tank_shell[] m_user_tank_shell = null;		//보유 전차 포탄 정보
        private NR_parts_user_tank_decal[] m_user_tank_decal = null;		//보유 전차 데칼 정보
        private NR_parts_user_voice_pack[] m_user_voice_pack = null;		//보유 보이스 팩 정보
        private NR_parts_user_get_item[] m_user_get_item = null;		//보유 획득 아이템 정보
        private NR_parts_user_wanted[] m_user_wanted = null;		//보유 수배 정보
        /// <summary>
        /// This is a single object, not an array, like user, user_param, user_detail and
        /// user_doping above.
        /// </summary>
        private NR_parts_user_push m_user_push = null;		//유저 푸시 정보

        // ゲッター＆セッター
        public string token { get { return m_token; } }
        public NR_parts_user user { get { return m_user; } }
        public NR_parts_user_param user_param { get { return m_user_param; } }
        public NR_parts_user_detail user_detail { get { return m_user_detail; } }
        public NR_parts_user_doping user_doping { get { return m_user_doping; } }
        public NR_parts_user_team[] user_team { get { return m_user_team; } }
        public NR_parts_user_character[] user_character { get { return m_user_character; } }
        public NR_parts_user_character_param[] user_character_param { get { return m_user_character_param; } }
        public NR_parts_user_character_skill[] user_character_skill { get { return m_user_character_skill; } }
        public NR_parts_user_character_weapon[] user_character_weapon { get { return m_user_character_weapon; } }
        public NR_parts_user_character_armor[] user_character_armor { get { return m_user_character_armor; } }
        public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
        public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }
        public NR_parts_user_tank_base[] user_tank_base { get { return m_user_tank_base; } }
        public NR_parts_user_tank_parts[] user_tank_parts { get { return m_user_tank_parts; } }
        public NR_parts_user_tank_other[] user_tank_other { get { return m_user_tank_other; } }
        public NR_parts_user_tank_shell[] user_tank_shell { get { return m_user_tank_shell; } }
        public NR_parts_user_tank_decal[] user_tank_decal { get { return m_user_tank_decal; } }
        public NR_parts_user_voice_pack[] user_voice_pack { get { return m_user_voice_pack; } }
        public NR_parts_user_get_item[] user_get_item { get { return m_user_get_item; } }
        public NR_parts_user_wanted[] user_wanted { get { return m_user_wanted; } }
        public NR_parts_user_push user_push { get { return m_user_push; } }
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
            // The token is read right after the header. When _parse fails, every part below is
            // skipped and keeps its null initial value on this new object, and _parseResponse then
            // throws.
            if (_parse(ref this.m_token, i_Data, "token", false) == false)
            { return false; }
            // Single objects use createAndInitParts and lists use createAndInitPartsArray. Each
            // key string equals the field name without m_, a pairing that holds for every part
            // here.
            NRequestUtil<NR_parts_user>.createAndInitParts(out this.m_user, i_Data, "user", false);
            NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", false);
            NRequestUtil<NR_parts_user_detail>.createAndInitParts(out this.m_user_detail, i_Data, "user_detail", false);
            NRequestUtil<NR_parts_user_doping>.createAndInitParts(out this.m_user_doping, i_Data, "user_doping", false);
            NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out this.m_user_team, i_Data, "user_team", false);
            NRequestUtil<NR_parts_user_character>.createAndInitPartsArray(out this.m_user_character, i_Data, "user_character", false);
            NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray(out this.m_user_character_param, i_Data, "user_character_param", false);
            NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out this.m_user_character_skill, i_Data, "user_character_skill", false);
            NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", false);
            NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", false);
            NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out this.m_user_tool, i_Data, "user_tool", false);
            NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out this.m_user_tank, i_Data, "user_tank", false);
            NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out this.m_user_tank_base, i_Data, "user_tank_base", false);
            NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out this.m_user_tank_parts, i_Data, "user_tank_parts", false);
            NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out this.m_user_tank_other, i_Data, "user_tank_other", false);
            NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out this.m_user_tank_shell, i_Data, "user_tank_shell", false);
            NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out this.m_user_tank_decal, i_Data, "user_tank_decal", false);
            NRequestUtil<NR_parts_user_voice_pack>.createAndInitPartsArray(out this.m_user_voice_pack, i_Data, "user_voice_pack", false);
            NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out this.m_user_get_item, i_Data, "user_get_item", false);
            NRequestUtil<NR_parts_user_wanted>.createAndInitPartsArray(out this.m_user_wanted, i_Data, "user_wanted", false);
            // user_push comes last and, unlike the user_ lists before it, is read as one object.
            NRequestUtil<NR_parts_user_push>.createAndInitParts(out this.m_user_push, i_Data, "user_push", false);
            return true;
        }
    }
    // コールバック型宣言
    public delegate void callbackIsDone(ResponseData i_responseData);

    // コールバック
    private callbackIsDone m_CallBackIsDone = null;
    // レスポンスデータ
    private ResponseData m_ResponseData = null;

    public NReq_base_login()
    {
        // The inherited retry flag starts off for this request too.
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_login.ResponseData();
        // This throws for a null i_Data or a failed token parse. Because the message uses
        // GetType().Name, it names the runtime class.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_base_login.ResponseData();
        // This builds its own new ResponseData, so the object the full parse makes later replaces
        // it, whatever the header result.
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
    public void start(string device_id, int is_create, string device_token, NReq_base_login.callbackIsDone i_callback = null)
    {
        Hashtable p = new Hashtable();

        p.Add( "device_id" , device_id);
        // is_create is sent as an int, not a bool, and passed through unchanged; for example 1 is
        // stored as Int32 1.
        p.Add( "is_create" , is_create);
        // device_token may be null, because Hashtable allows null values.
        p.Add( "device_token" , device_token);

        // The callback is stored before the request starts, so it is in place for _isDoneFunction.
        this.m_CallBackIsDone = i_callback;

        base._request("base/login", p);
    }

    // リクエスト終了
    protected override void _isDoneFunction()
    {
        if (this.m_CallBackIsDone != null)
        {
            // The callback gets the same object that getResponseData returns at this point.
            this.m_CallBackIsDone(this.m_ResponseData);
        }
    }
}
