/*
 * Sends battle/end_battle with a battle token, integer results and seven JSON strings. The reply
 * is unpacked into rental tank gold, drop, dig and level-up lists, updated user collections and a
 * final character_level_max. initialize reads two ints with _parse, the only steps besides a null
 * check that can make it return false. Every other part is built without checking the result.
 * start stores the callback and calls the base _request. Each parse override then builds a new
 * ResponseData that _isDoneFunction passes to the callback.
 */
using System.Collections;
using System.Collections.Generic;

public class NReq_battle_end_battle : NRequestBase
{
    // クラス宣言
    // --NCRES_battle_end_battleのレスポンスデータ
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// This is a value-type field with no initializer, so it reads 0 until _parse sets it;
        /// m_character_level_max works the same way.
        /// </summary>
        private int m_rental_tank_gold;		//대여전차 유지금액
        private NR_parts_drop_item[] m_drop_item = null;		//드롭 아이템 정보
        private NR_parts_item[] m_dig_item = null;		//아이템 정보
        private NR_parts_up_character[] m_up_character = null;		//업데이트 캐릭터 정보
        private NR_parts_user_param m_user_param = null;		//유저데이터
        private NR_parts_user_team[] m_user_team = null;		//보유 팀 정보
        private NR_parts_user_character_param[] m_user_character_param = null;		//보유 캐릭터 스테이터스
        private NR_parts_user_character_weapon[] m_user_character_weapon = null;		//보유 캐릭터 무기
        private NR_parts_user_character_armor[] m_user_character_armor = null;		//보유 캐릭터 방어구
        private NR_parts_user_tool[] m_user_tool = null;		//보유 물품 정보
        private NR_parts_user_tank[] m_user_tank = null;		//보유 전차 기본 정보
        private NR_parts_user_tank_base[] m_user_tank_base = null;		//보유 전차 본체 정보
        private NR_parts_user_tank_parts[] m_user_tank_parts = null;		//보유 전차 파츠 정보
        private NR_parts_user_tank_other[] m_user_tank_other = null;		//보유 전차 소유 인원 정보
        private NR_parts_user_tank_shell[] m_user_tank_shell = null;		//보유 전차 포탄 정보
        private NR_parts_user_tank_decal[] m_user_tank_decal = null;		//보유 전차 데칼 정보
        private NR_parts_user_get_item[] m_user_get_item = null;		//보유 획득 아이템 정보
        private NR_parts_user_wanted[] m_user_wanted = null;		//보유 수배 정보
        /// <summary>
        /// This is the last value initialize reads.
        /// </summary>
        private int m_character_level_max;		//특전 캐릭터 최대 레벨마스터

        // ゲッター＆セッター
        public int rental_tank_gold { get { return m_rental_tank_gold; } }
        public NR_parts_drop_item[] drop_item { get { return m_drop_item; } }
        public NR_parts_item[] dig_item { get { return m_dig_item; } }
        public NR_parts_up_character[] up_character { get { return m_up_character; } }
        public NR_parts_user_param user_param { get { return m_user_param; } }
        public NR_parts_user_team[] user_team { get { return m_user_team; } }
        public NR_parts_user_character_param[] user_character_param { get { return m_user_character_param; } }
        public NR_parts_user_character_weapon[] user_character_weapon { get { return m_user_character_weapon; } }
        public NR_parts_user_character_armor[] user_character_armor { get { return m_user_character_armor; } }
        public NR_parts_user_tool[] user_tool { get { return m_user_tool; } }
        public NR_parts_user_tank[] user_tank { get { return m_user_tank; } }
        public NR_parts_user_tank_base[] user_tank_base { get { return m_user_tank_base; } }
        public NR_parts_user_tank_parts[] user_tank_parts { get { return m_user_tank_parts; } }
        public NR_parts_user_tank_other[] user_tank_other { get { return m_user_tank_other; } }
        public NR_parts_user_tank_shell[] user_tank_shell { get { return m_user_tank_shell; } }
        public NR_parts_user_tank_decal[] user_tank_decal { get { return m_user_tank_decal; } }
        public NR_parts_user_get_item[] user_get_item { get { return m_user_get_item; } }
        public NR_parts_user_wanted[] user_wanted { get { return m_user_wanted; } }
        public int character_level_max { get { return m_character_level_max; } }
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
            // This is read first after the header, using the int overload of _parse, which takes
            // no flag. If it fails, initialize returns false before any array below is built, so
            // they all stay null.
            if (_parse(ref this.m_rental_tank_gold, i_Data, "rental_tank_gold") == false)
            { return false; }
            NRequestUtil<NR_parts_drop_item>.createAndInitPartsArray(out this.m_drop_item, i_Data, "drop_item", false);
            // dig_item is read under its own key but uses the general NR_parts_item type rather
            // than a user_ part.
            NRequestUtil<NR_parts_item>.createAndInitPartsArray(out this.m_dig_item, i_Data, "dig_item", false);
            NRequestUtil<NR_parts_up_character>.createAndInitPartsArray(out this.m_up_character, i_Data, "up_character", false);
            NRequestUtil<NR_parts_user_param>.createAndInitParts(out this.m_user_param, i_Data, "user_param", false);
            NRequestUtil<NR_parts_user_team>.createAndInitPartsArray(out this.m_user_team, i_Data, "user_team", false);
            NRequestUtil<NR_parts_user_character_param>.createAndInitPartsArray(out this.m_user_character_param, i_Data, "user_character_param", false);
            NRequestUtil<NR_parts_user_character_weapon>.createAndInitPartsArray(out this.m_user_character_weapon, i_Data, "user_character_weapon", false);
            NRequestUtil<NR_parts_user_character_armor>.createAndInitPartsArray(out this.m_user_character_armor, i_Data, "user_character_armor", false);
            NRequestUtil<NR_parts_user_tool>.createAndInitPartsArray(out this.m_user_tool, i_Data, "user_tool", false);
            NRequestUtil<NR_parts_user_tank>.createAndInitPartsArray(out this.m_user_tank, i_Data, "user_tank", false);
            NRequestUtil<NR_parts_user_tank_base>.createAndInitPartsArray(out this.m_user_tank_base, i_Data, "user_tank_base", false);
            NRequestUtil<NR_parts_user_tank_parts>.createAndInitPartsArray(out this.m_user_tank_parts, i_Data, "user_tank_parts", false);
            NRequestUtil<NR_parts_user_tank_other>.createAndInitPartsArray(out this.m_user_tank_other, i_Data, "user_tank_other", false);
            NRequestUtil<NR_parts_user_tank_shell>.createAndInitPartsArray(out this.m_user_tank_shell, i_Data, "user_tank_shell", false);
            NRequestUtil<NR_parts_user_tank_decal>.createAndInitPartsArray(out this.m_user_tank_decal, i_Data, "user_tank_decal", false);
            NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out this.m_user_get_item, i_Data, "user_get_item", false);
            NRequestUtil<NR_parts_user_wanted>.createAndInitPartsArray(out this.m_user_wanted, i_Data, "user_wanted", false);
            // This is checked last, so when it fails every part above is already filled, yet
            // initialize still returns false and _parseResponse throws.
            if (_parse(ref this.m_character_level_max, i_Data, "character_level_max") == false)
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

    public NReq_battle_end_battle()
    {
        this.m_bEnableRetryRequest = false;
    }
    //通信成功確認後、詳細なレスポンスデータのパース
    protected override void _parseResponse(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_battle_end_battle.ResponseData();
        // Either int parse failing, or a null i_Data, ends here as an exception carrying the class
        // name.
        if (m_ResponseData.initialize(i_Data) == false)
        {
            throw new System.Exception(this.GetType().Name + " レスポンスデータ初期化失敗");
        }
    }
    // 共通レスポンスデータのパース
    protected override void _parseResponseHeader(uint i_RequestID, Dictionary<object, object> i_Data)
    {
        m_ResponseData = new NReq_battle_end_battle.ResponseData();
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
    public void start(string battle_token, int result, int get_gold, int get_exp, int critical_num, string result_enemy_json, string result_character_json, string result_tank_json, string result_tank_shell_json, string result_tank_parts_json, string result_tool_json, string delete_tank_other_json, NReq_battle_end_battle.callbackIsDone i_callback = null)
    {
        // The table gets twelve entries. The JSON strings go in as raw text, and this class
        // neither builds nor validates them.
        Hashtable p = new Hashtable();

        p.Add( "battle_token" , battle_token);
        // result and the counts below are boxed ints, so a get_gold of 1500 is stored as Int32
        // 1500.
        p.Add( "result" , result);
        p.Add( "get_gold" , get_gold);
        p.Add( "get_exp" , get_exp);
        p.Add( "critical_num" , critical_num);
        p.Add( "result_enemy_json" , result_enemy_json);
        p.Add( "result_character_json" , result_character_json);
        p.Add( "result_tank_json" , result_tank_json);
        p.Add( "result_tank_shell_json" , result_tank_shell_json);
        p.Add( "result_tank_parts_json" , result_tank_parts_json);
        p.Add( "result_tool_json" , result_tool_json);
        p.Add( "delete_tank_other_json" , delete_tank_other_json);

        // The callback is stored before the request is issued.
        this.m_CallBackIsDone = i_callback;

        // The endpoint path is fixed, and the same instance reuses m_CallBackIsDone if start is
        // called again.
        base._request("battle/end_battle", p);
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
