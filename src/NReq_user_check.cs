/*
 * Sends the user/check request with nine caller-supplied id-list strings and turns the reply into
 * a ResponseData holding the common header and six per-table record arrays. start fills a
 * Hashtable, keeps the callback and hands the table to the inherited _request. _parseResponse or
 * _parseResponseHeader then replaces m_ResponseData with a fresh instance, and _isDoneFunction
 * passes whatever instance is stored to the callback. Retry is switched off in the constructor,
 * and getResponseData exposes the same stored instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <para>Title    : NReq_user_check</para>
/// <para>Version  : 1.0.0</para>
/// <para>Date     : 2016/04/21</para>
/// <para>History  : 2016/04/21 ：新規作成</para>
/// </summary>
public class NReq_user_check : NRequestBase
{
    /// <summary>
    /// レスポンスデータ.
    /// </summary>
    public class ResponseData : NR_Base_response_parts
    {
        /// <summary>
        /// These arrays are set only in initialize; the inherited initializeHeader cannot write
        /// private fields of this class, so after a header-only parse all six stay null.
        /// </summary>
        private NR_parts_user_character_skill[] m_user_character_skill;     //!< ユーザーキャラクタースキル情報
        private NR_parts_user_get_item[] m_user_get_item;                   //!< ユーザー取得アイテム(１種類のみ)
        private NR_parts_user_quest[] m_user_quest;                         //!< ユーザー二次クエスト開放情報
        private NR_parts_user_title[] m_user_title;                         //!< ユーザー称号情報
        private NR_parts_user_enemy[] m_user_enemy;
        private NR_parts_user_friend[] m_user_friend;

        /// <summary>
        /// テーブル [user_character_skill] のレコード情報
        /// </summary>
        public NR_parts_user_character_skill[] user_character_skill
        {
            get { return m_user_character_skill; }
        }


        /// <summary>
        /// テーブル [user_get_item] のレコード情報
        /// </summary>
        public NR_parts_user_get_item[] user_get_item
        {
            get { return m_user_get_item; }
        }


        /// <summary>
        /// テーブル [user_quest] のレコード情報
        /// </summary>
        public NR_parts_user_quest[] user_quest
        {
            get { return m_user_quest; }
        }


        /// <summary>
        /// テーブル [user_title] のレコード情報
        /// </summary>
        public NR_parts_user_title[] user_title
        {
            get { return m_user_title; }
        }


        /// <summary>
        /// テーブル [user_enemy] のレコード情報
        /// </summary>
        public NR_parts_user_enemy[] user_enemy
        {
            get { return m_user_enemy; }
        }


        /// <summary>
        /// テーブル [user_friend] のレコード情報
        /// </summary>
        public NR_parts_user_friend[] user_friend
        {
            get { return m_user_friend; }
        }


        /// <summary>
        /// データ初期化.
        /// </summary>
        public override bool initialize(Dictionary<object, object> i_Data)
        {
            if (i_Data == null)
            {
                // A null dictionary is the only case in which this method itself reports failure;
                // what happens for a missing key is decided inside the createAndInit helpers.
                return false;
            }

            // The header goes into the inherited m_header, then each table is read from the key of
            // the same name, every array call passing false as its last argument.
            NRequestUtil<NR_parts_header>.createAndInitParts(out m_header, i_Data, "header");
            NRequestUtil<NR_parts_user_character_skill>.createAndInitPartsArray(out m_user_character_skill, i_Data, "user_character_skill", false);
            NRequestUtil<NR_parts_user_get_item>.createAndInitPartsArray(out m_user_get_item, i_Data, "user_get_item", false);
            NRequestUtil<NR_parts_user_quest>.createAndInitPartsArray(out m_user_quest, i_Data, "user_quest", false);
            NRequestUtil<NR_parts_user_title>.createAndInitPartsArray(out m_user_title, i_Data, "user_title", false);
            NRequestUtil<NR_parts_user_enemy>.createAndInitPartsArray(out m_user_enemy, i_Data, "user_enemy", false);
            NRequestUtil<NR_parts_user_friend>.createAndInitPartsArray(out m_user_friend, i_Data, "user_friend", false);

            return true;
        }
    }


    /// <summary>
    /// コールバック関数のデリゲート定義
    /// </summary>
    public delegate void callbackIsDone( ResponseData i_responseData );


    /// <summary>
    /// Set by start and read by _isDoneFunction; while null, a parsed reply reaches no one.
    /// </summary>
    private callbackIsDone m_CallBackIsDone = null;
    private ResponseData m_ResponseData;


    /// <summary>
    /// リクエストAPI設定.
    /// </summary>
    public NReq_user_check()
    {
        // リトライ確認は、このリクエストは_fatalErrorの対象としています。
        // ポップアップを表示させる処理の追加は、利用者側に委ねます。
        m_bEnableRetryRequest = false;
    }


    protected override void _parseResponse( uint i_requestID, Dictionary<object, object> i_Data )
    {
        // A new ResponseData for each reply keeps tables from two replies from mixing; a false
        // return from initialize, which a null dictionary causes, becomes an exception here.
        m_ResponseData = new ResponseData();
        if (m_ResponseData.initialize(i_Data) == false)
        {
            // レスポンスデータ初期化失敗
            throw new System.Exception(GetType().Name + " レスポンスデータ初期化失敗");
        }
    }


    protected override void _parseResponseHeader( uint i_requestID, Dictionary<object, object> i_Data )
    {
        m_ResponseData = new ResponseData();
        // Unlike _parseResponse, a failure here goes to _error instead of throwing, and the stored
        // instance carries only the common header.
        if (m_ResponseData.initializeHeader(i_Data) == false)
        {
            // 共通レスポンスデータ初期化失敗
            _error(GetType().Name + " 共通レスポンスデータ初期化失敗");
        }
    }


    /// <summary>
    /// Returns the instance from the last parse, or null before any reply has been parsed on this
    /// object.
    /// </summary>
    public ResponseData getResponseData()
    {
        return m_ResponseData;
    }


    /// <summary>
    /// 引数リストの取得
    /// (テーブル単位で更新データの一括取得)
    /// POST
    /// </summary>
    /// <param name="map_id_list">マップ情報更新日時リスト</param>
    /// <param name="dungeon_detail_id_list">ダンジョン詳細情報更新日時リスト</param>
    /// <param name="shop_item_id_list">ショップアイテム情報更新日時リスト</param>
    /// <param name="user_character_skill_id_list">ユーザーキャラクタースキル情報更新日時リスト</param>
    /// <param name="user_get_item_id_list">ユーザー取得アイテム情報更新日時リスト(１種類のみ)</param>
    /// <param name="user_quest_id_list">ユーザー二次クエスト情報更新日時リスト</param>
    /// <param name="user_title_id_list">ユーザー称号情報更新日時リスト</param>
    /// <param name="i_callback">完了時callback</param>
    public void start( string map_id_list, string dungeon_detail_id_list, string shop_item_id_list, string user_character_skill_id_list, string user_get_item_id_list, string user_quest_id_list, string user_title_id_list, string user_enemy_id_list, string user_friend_id_list, callbackIsDone i_callback = null )
    {

        // Every key is a distinct literal, so Hashtable.Add never meets a duplicate key; null
        // strings are accepted as values.
        Hashtable request = new Hashtable();

        request.Add("map_id_list", map_id_list);
        request.Add("dungeon_detail_id_list", dungeon_detail_id_list);
        request.Add("shop_item_id_list", shop_item_id_list);
        request.Add("user_character_skill_id_list", user_character_skill_id_list);
        request.Add("user_get_item_id_list", user_get_item_id_list);
        request.Add("user_quest_id_list", user_quest_id_list);
        request.Add("user_title_id_list", user_title_id_list);
        request.Add("user_enemy_id_list", user_enemy_id_list);
        request.Add("user_friend_id_list", user_friend_id_list);

                                                           // Storing the callback replaces any earlier one, so
                                                           // calling start again before the first reply arrives
                                                           // leaves only the newer callback reachable.
                                                           m_CallBackIsDone = i_callback;
              _request( "user/check", request );
    }


    protected override void _isDoneFunction()
    {
        // A null callback is skipped; the callback gets whatever m_ResponseData holds, which is a
        // header-only instance if _parseResponseHeader ran last.
        if( m_CallBackIsDone != null )
        {
            m_CallBackIsDone( m_ResponseData );
        }
    }
}
