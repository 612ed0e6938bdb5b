/*
 * Holds five kinds of player record parsed from a server response dictionary, with every value
 * kept in memory only in masked form. Each numeric field stores its value through a bitwise
 * complement, an XOR with a constant, or both. Each string field stores its UTF-8 bytes as Base64.
 * Private m_ properties apply the transform in both directions, and public read-only properties
 * expose the decoded value. Each class's initialize walks its keys in a fixed order, passing the
 * decoded value by ref to the inherited _parse and writing the result back through the encoding
 * setter. getCombinationData then joins the decoded values, in that same order, into one
 * comma-separated record ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/* --------------------------------
 * プレイヤーデータ_パーツ
 * -------------------------------- */
[Serializable]
public class NR_parts_user_detail : NR_Base_parts
{
    /// <summary>ユーザーID（符号化）</summary>
    private long enc_user_id;
    /// <summary>ユーザーID</summary>
    private long m_user_id {
        // Complementing twice restores the value, so 42 is stored as -43 and ~(-43) gives 42
        // again. A backing field still at its default 0 reads back as -1.
        get { return ~ enc_user_id; }
        // The setter must apply the same transform as the getter, or every later read returns a
        // different number from the one stored.
        set { enc_user_id = ~ value; }
    }
    public long user_id
    {
        // This getter decodes the backing field directly instead of going through m_user_id. Any
        // change to the masking has to be made in both places.
        get { return ~ enc_user_id; }
    }

    /// <summary>コメント（バイト64エンコード）</summary>
    private string enc_comment = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Empty));
    /// <summary>コメント</summary>
    private string m_comment
    {
        // Every read runs Convert.FromBase64String, so the backing string must stay valid Base64
        // or null; null passes straight through in both directions. enc_comment starts as the
        // encoding of an empty string, so this getter returns an empty string rather than null
        // before initialize runs.
        get { return enc_comment != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_comment)) : null; }
        // Only UTF-8 round-trips here. Text decoded from the bytes comes back exactly as the
        // string that was set.
        set { enc_comment = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string comment
    {
        get { return m_comment; }
    }

    /// <summary>アピールコメント（バイト64エンコード）</summary>
    private string enc_appeal_comment = Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Empty));
    /// <summary>アピールコメント</summary>
    private string m_appeal_comment
    {
        // Uses the same Base64 scheme and non-null starting value as comment, so the getter
        // returns an empty string before initialization.
        get { return enc_appeal_comment != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_appeal_comment)) : null; }
        set { enc_appeal_comment = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string appeal_comment
    {
        get { return m_appeal_comment; }
    }

    /// <summary>オペレーターID（バイト64エンコード）</summary>
    private string enc_operator_id;
    /// <summary>オペレーターID</summary>
    private string m_operator_id
    {
        // Unlike comment, this backing field starts null, so the getter returns null until a value
        // is set.
        get { return enc_operator_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_operator_id)) : null; }
        set { enc_operator_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string operator_id
    {
        get { return m_operator_id; }
    }

    /// <summary>タイトルID（バイト64エンコード）</summary>
    private string enc_title_id;
    /// <summary>タイトルID</summary>
    private string m_title_id
    {
        // Starts null like operator_id, so title_id reads null before initialization.
        get { return enc_title_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_title_id)) : null; }
        set { enc_title_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string title_id
    {
        get { return m_title_id; }
    }

    /// <summary>ユーザーチームID（符号化）</summary>
    private long enc_user_team_id = 1789446906L;
    /// <summary>ユーザーチームID</summary>
    private long m_user_team_id
    {
        // The setter stores k ^ ~v with k = -1789446907, and the getter undoes it as ~(k ^ enc).
        // The initial backing value 1789446906 is the complement of k, so k ^ enc is -1 and the
        // getter returns 0 before any value is set.
        get { return ~ (-1789446907L ^ enc_user_team_id); }
        // Encode and decode must use the same constant. Changing one side alone scrambles every
        // stored team ID.
        set { enc_user_team_id = -1789446907L ^ ~ value; }
    }
    public long user_team_id
    {
        get { return m_user_team_id; }
    }

    /// <summary>ヘルパーユーザID（符号化）</summary>
    private long enc_helper_user_id = -112375873L;
    /// <summary>ヘルパーユーザID</summary>
    private long m_helper_user_id
    {
        // Same complement-plus-XOR scheme. The starting backing value -112375873 is the complement
        // of 112375872, so the XOR gives -1 and the outer complement yields 0.
        get { return ~ (112375872L ^ enc_helper_user_id); }
        set { enc_helper_user_id = 112375872L ^ ~ value; }
    }
    public long helper_user_id
    {
        get { return m_helper_user_id; }
    }

    /// <summary>チュートリアル進行状況（符号化）</summary>
    private int enc_tutorial_progress = 3804770;
    /// <summary>チュートリアル進行状況</summary>
    private int m_tutorial_progress
    {
        // A plain XOR mask, where the same constant both encodes and decodes. The backing field
        // starts at the constant itself, so the getter yields 0 initially. A progress of 3 would
        // be stored as 3804769, and 3804770 ^ 3804769 gives 3 back.
        get { return 3804770 ^ enc_tutorial_progress; }
        set { enc_tutorial_progress = 3804770 ^ value; }
    }
    public int tutorial_progress
    {
        get { return m_tutorial_progress; }
    }

    /// <summary>チュートリアルクエストID（バイト64エンコード）</summary>
    private string enc_tutorial_quest_id;
    /// <summary>チュートリアルクエストID</summary>
    private string m_tutorial_quest_id
    {
        get { return enc_tutorial_quest_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_tutorial_quest_id)) : null; }
        set { enc_tutorial_quest_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string tutorial_quest_id
    {
        get { return m_tutorial_quest_id; }
    }

    /// <summary>倉庫上限数（符号化）</summary>
    private int enc_store_max;
    /// <summary>倉庫上限数</summary>
    private int m_store_max
    {
        // store_max, team_max, character_max and develop_max all use a plain complement with a
        // zero backing field, so each reads as -1 until initialize sets it.
        get { return ~ enc_store_max; }
        set { enc_store_max = ~ value; }
    }
    public int store_max
    {
        // Duplicates the decode in m_store_max rather than calling it, so both must change
        // together.
        get { return ~ enc_store_max; }
    }

    /// <summary>チーム上限数（符号化）</summary>
    private int enc_team_max;
    /// <summary>チーム上限数</summary>
    private int m_team_max
    {
        get { return ~ enc_team_max; }
        set { enc_team_max = ~ value; }
    }
    public int team_max
    {
        // Duplicates the complement used by m_team_max.
        get { return ~ enc_team_max; }
    }

    /// <summary>キャラクター上限数（符号化）</summary>
    private int enc_character_max;
    /// <summary>キャラクター上限数</summary>
    private int m_character_max
    {
        get { return ~ enc_character_max; }
        set { enc_character_max = ~ value; }
    }
    public int character_max
    {
        // Duplicates the complement used by m_character_max.
        get { return ~ enc_character_max; }
    }

    /// <summary>育成上限数（符号化）</summary>
    private int enc_develop_max;
    /// <summary>育成上限数</summary>
    private int m_develop_max
    {
        get { return ~ enc_develop_max; }
        set { enc_develop_max = ~ value; }
    }
    public int develop_max
    {
        // Duplicates the complement used by m_develop_max.
        get { return ~ enc_develop_max; }
    }

    /// <summary>分解上限数（符号化）</summary>
    private int enc_dismantle_max;
    /// <summary>分解上限数</summary>
    private int m_dismantle_max
    {
        // XOR-only mask. Because the backing field starts at 0, the getter returns 1190079815
        // itself until a value is stored.
        get { return 1190079815 ^ enc_dismantle_max; }
        set { enc_dismantle_max = 1190079815 ^ value; }
    }
    public int dismantle_max
    {
        // Repeats the XOR constant from m_dismantle_max, so a new constant must be written in both
        // getters and the setter.
        get { return 1190079815 ^ enc_dismantle_max; }
    }

    /// <summary>フレンド上限数（符号化）</summary>
    private int enc_friend_max;
    /// <summary>フレンド上限数</summary>
    private int m_friend_max
    {
        // Complement plus XOR. With the backing field at 0, the getter returns ~(-543104142),
        // which is 543104141, until a value is stored.
        get { return ~ (-543104142 ^ enc_friend_max); }
        set { enc_friend_max = -543104142 ^ ~ value; }
    }
    public int friend_max
    {
        get { return m_friend_max; }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="i_Data">サーバーAPIレスポンス</param>
    /// <returns>機能するかどうか</returns>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null response fails at once and leaves every field unchanged.
        if (i_Data == null)
        {
            return false;
        }

        #region 変数宣言
        // Work variables hold decoded values, so _parse only ever sees plain numbers and strings,
        // never the masked backing form.
        long work_user_id;
        string work_comment;
        string work_appeal_comment;
        string work_operator_id;
        string work_title_id;
        long work_user_team_id;
        long work_helper_user_id;
        int work_tutorial_progress;
        string work_tutorial_quest_id;
        int work_store_max;
        int work_team_max;
        int work_character_max;
        int work_develop_max;
        int work_dismantle_max;
        int work_friend_max;
        #endregion

        #region 各データ取得
        // ユーザーID
        work_user_id = this.m_user_id;
        // Each work variable is seeded with the current decoded value before the call, and
        // whatever _parse leaves in it through ref is written back. On false the method returns at
        // once. Fields parsed earlier keep their new values, while this field and all later ones
        // keep their old ones.
        if (this._parse(ref work_user_id, i_Data, "user_id") == false) {
            return false;
        }
        // ユーザーID
        this.m_user_id = work_user_id;

        // コメント
        work_comment = this.m_comment;
        // String fields pass a fourth argument to _parse. comment and appeal_comment pass true,
        // operator_id, title_id and tutorial_quest_id pass false, and numeric fields pass none.
        if (this._parse(ref work_comment, i_Data, "comment", true) == false) {
            return false;
        }
        // コメント
        this.m_comment = work_comment;

        // アピールコメント
        work_appeal_comment = this.m_appeal_comment;
        if (this._parse(ref work_appeal_comment, i_Data, "appeal_comment", true) == false) {
            return false;
        }
        // アピールコメント
        this.m_appeal_comment = work_appeal_comment;

        // オペレーターID
        work_operator_id = this.m_operator_id;
        // Passes false where comment passed true. Keep each field's argument as it is when adding
        // or moving keys.
        if (this._parse(ref work_operator_id, i_Data, "operator_id", false) == false) {
            return false;
        }
        // オペレーターID
        this.m_operator_id = work_operator_id;

        // タイトルID
        work_title_id = this.m_title_id;
        if (this._parse(ref work_title_id, i_Data, "title_id", false) == false) {
            return false;
        }
        // タイトルID
        this.m_title_id = work_title_id;

        // ユーザーチームID
        work_user_team_id = this.m_user_team_id;
        // The setter below re-masks the parsed team ID with its own XOR constant, so the ref
        // variable never holds the encoded value.
        if (this._parse(ref work_user_team_id, i_Data, "user_team_id") == false) {
            return false;
        }
        // ユーザーチームID
        this.m_user_team_id = work_user_team_id;

        // ヘルパーユーザID
        work_helper_user_id = this.m_helper_user_id;
        if (this._parse(ref work_helper_user_id, i_Data, "helper_user_id") == false) {
            return false;
        }
        // ヘルパーユーザID
        this.m_helper_user_id = work_helper_user_id;

        // チュートリアル進行状況
        work_tutorial_progress = this.m_tutorial_progress;
        // The tutorial progress goes through the same seed, parse and write-back step as every
        // other field.
        if (this._parse(ref work_tutorial_progress, i_Data, "tutorial_progress") == false) {
            return false;
        }
        // チュートリアル進行状況
        this.m_tutorial_progress = work_tutorial_progress;

        // チュートリアルクエストID
        work_tutorial_quest_id = this.m_tutorial_quest_id;
        if (this._parse(ref work_tutorial_quest_id, i_Data, "tutorial_quest_id", false) == false) {
            return false;
        }
        // チュートリアルクエストID
        this.m_tutorial_quest_id = work_tutorial_quest_id;

        // 倉庫上限数
        work_store_max = this.m_store_max;
        // The four complement-masked limits follow, each read and stored in the same way.
        if (this._parse(ref work_store_max, i_Data, "store_max") == false) {
            return false;
        }
        // 倉庫上限数
        this.m_store_max = work_store_max;

        // チーム上限数
        work_team_max = this.m_team_max;
        if (this._parse(ref work_team_max, i_Data, "team_max") == false) {
            return false;
        }
        // チーム上限数
        this.m_team_max = work_team_max;

        // キャラクター上限数
        work_character_max = this.m_character_max;
        if (this._parse(ref work_character_max, i_Data, "character_max") == false) {
            return false;
        }
        // キャラクター上限数
        this.m_character_max = work_character_max;

        // 育成上限数
        work_develop_max = this.m_develop_max;
        if (this._parse(ref work_develop_max, i_Data, "develop_max") == false) {
            return false;
        }
        // 育成上限数
        this.m_develop_max = work_develop_max;

        // 分解上限数
        work_dismantle_max = this.m_dismantle_max;
        // dismantle_max is read back through its XOR getter for seeding. Before initialization
        // that seed is the constant itself, not 0.
        if (this._parse(ref work_dismantle_max, i_Data, "dismantle_max") == false) {
            return false;
        }
        // 分解上限数
        this.m_dismantle_max = work_dismantle_max;

        // フレンド上限数
        work_friend_max = this.m_friend_max;
        // friend_max is the last key, so a failure here leaves every other field already updated.
        if (this._parse(ref work_friend_max, i_Data, "friend_max") == false) {
            return false;
        }
        // フレンド上限数
        this.m_friend_max = work_friend_max;
        #endregion

        // Reached only when every key has parsed. The key order above matches the field order
        // getCombinationData writes.
        return true;
    }

    #region セーブデータ用処理
    /// <summary>
    /// Builds one record from the decoded values, never the masked ones, in the same order
    /// initialize reads them. Fields are separated by commas and the record is closed by a
    /// semicolon. A null string field appends nothing, leaving an empty slot between two commas.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder tmp = new StringBuilder();

        // 各項目連結
        tmp.Append(this.m_user_id);
        // Numbers are appended through StringBuilder.Append, which formats them as decimal text.
        tmp.Append(",");
        tmp.Append(this.m_comment);
        tmp.Append(",");
        tmp.Append(this.m_appeal_comment);
        tmp.Append(",");
        tmp.Append(this.m_operator_id);
        tmp.Append(",");
        tmp.Append(this.m_title_id);
        tmp.Append(",");
        tmp.Append(this.m_user_team_id);
        tmp.Append(",");
        tmp.Append(this.m_helper_user_id);
        tmp.Append(",");
        tmp.Append(this.m_tutorial_progress);
        tmp.Append(",");
        tmp.Append(this.m_tutorial_quest_id);
        tmp.Append(",");
        tmp.Append(this.m_store_max);
        tmp.Append(",");
        tmp.Append(this.m_team_max);
        tmp.Append(",");
        tmp.Append(this.m_character_max);
        tmp.Append(",");
        tmp.Append(this.m_develop_max);
        tmp.Append(",");
        tmp.Append(this.m_dismantle_max);
        tmp.Append(",");
        tmp.Append(this.m_friend_max);
        // The trailing semicolon marks the end of this record, so several records can be appended
        // one after another.
        tmp.Append(";");

        return tmp.ToString();
    }
    #endregion
}

/// <summary>
/// Holds one develop record with the same pattern: masked fields, a key-by-key initialize and a
/// comma-joined record.
/// </summary>
[Serializable]
public class NR_parts_user_develop : NR_Base_parts
{
    /// <summary>ユーザー育成ID（符号化）</summary>
    private long enc_user_develop_id;
    /// <summary>ユーザー育成ID</summary>
    private long m_user_develop_id {
        // XOR-only mask on a long. The backing field starts at 0, so the getter returns
        // -1669583230 until a value is set.
        get { return -1669583230L ^ enc_user_develop_id; }
        set { enc_user_develop_id = -1669583230L ^ value; }
    }
    public long user_develop_id
    {
        get { return m_user_develop_id; }
    }

    /// <summary>ユーザーID（符号化）</summary>
    private long enc_user_id;
    /// <summary>ユーザーID</summary>
    private long m_user_id {
        // This class masks user_id with its own constant, so an encoded value cannot be copied
        // from another class. Copy the decoded value instead.
        get { return ~ (1731821055L ^ enc_user_id); }
        set { enc_user_id = 1731821055L ^ ~ value; }
    }
    public long user_id
    {
        get { return m_user_id; }
    }

    /// <summary>番号（符号化）</summary>
    private int enc_no;
    /// <summary>番号</summary>
    private int m_no {
        get { return 645385239 ^ enc_no; }
        set { enc_no = 645385239 ^ value; }
    }
    public int no
    {
        // Decodes directly with the same constant as m_no, so the two must stay in step.
        get { return 645385239 ^ enc_no; }
    }

    /// <summary>育成種別（符号化）</summary>
    private int enc_develop_type = -1;
    /// <summary>育成種別</summary>
    private int m_develop_type
    {
        // enc_develop_type starts at -1, whose complement is 0, so develop_type reads 0 before
        // initialization.
        get { return ~ enc_develop_type; }
        set { enc_develop_type = ~ value; }
    }
    public int develop_type
    {
        get { return ~ enc_develop_type; }
    }

    /// <summary>アイテムID（バイト64エンコード）</summary>
    private string enc_item_id;
    /// <summary>アイテムID</summary>
    private string m_item_id {
        // Backing string starts null, so item_id reads null until set.
        get { return enc_item_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id)) : null; }
        set { enc_item_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string item_id
    {
        get { return m_item_id; }
    }

    /// <summary>アイテム数（符号化）</summary>
    private int enc_item_num;
    /// <summary>アイテム数</summary>
    private int m_item_num
    {
        // A plain complement with a zero backing field, so item_num reads -1 until initialize
        // stores a count.
        get { return ~ enc_item_num; }
        set { enc_item_num = ~ value; }
    }
    public int item_num
    {
        get { return ~ enc_item_num; }
    }

    /// <summary>完了日時（バイト64エンコード）</summary>
    private string enc_complete_date;
    /// <summary>完了日時</summary>
    private string m_complete_date
    {
        // complete_date is kept as a Base64-wrapped string, not parsed into a date type, so
        // callers get back exactly the text _parse produced.
        get { return enc_complete_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_complete_date)) : null; }
        set { enc_complete_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string complete_date
    {
        get { return m_complete_date; }
    }

    /// <summary>状態（符号化）</summary>
    private int enc_status = -1146013616;
    /// <summary>状態</summary>
    private int m_status {
        // enc_status starts equal to the XOR key, so status reads 0 initially.
        get { return -1146013616 ^ enc_status; }
        set { enc_status = -1146013616 ^ value; }
    }
    public int status
    {
        get { return m_status; }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="i_Data">サーバーAPIレスポンス</param>
    /// <returns>機能するかどうか</returns>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null response fails without touching any field.
        if (i_Data == null)
        {
            return false;
        }

        #region 変数宣言
        long work_user_develop_id;
        long work_user_id;
        int work_no;
        int work_develop_type;
        string work_item_id;
        int work_item_num;
        string work_complete_date;
        int work_status;
        #endregion

        #region 各データ取得
        // ユーザー育成ID
        work_user_develop_id = this.m_user_develop_id;
        // On any failed key the method returns false. Earlier fields keep their new values and the
        // rest keep their old ones.
        if (this._parse(ref work_user_develop_id, i_Data, "user_develop_id") == false) {
            return false;
        }
        // ユーザー育成ID
        this.m_user_develop_id = work_user_develop_id;

        // ユーザーID
        work_user_id = this.m_user_id;
        if (this._parse(ref work_user_id, i_Data, "user_id") == false) {
            return false;
        }
        // ユーザーID
        this.m_user_id = work_user_id;

        // 番号
        work_no = this.m_no;
        if (this._parse(ref work_no, i_Data, "no") == false) {
            return false;
        }
        // 番号
        this.m_no = work_no;

        // 育成種別
        work_develop_type = this.m_develop_type;
        if (this._parse(ref work_develop_type, i_Data, "develop_type") == false) {
            return false;
        }
        // 育成種別
        this.m_develop_type = work_develop_type;

        // アイテムID
        work_item_id = this.m_item_id;
        // item_id and complete_date pass true as the fourth _parse argument, matching comment in
        // the detail class.
        if (this._parse(ref work_item_id, i_Data, "item_id", true) == false) {
            return false;
        }
        // アイテムID
        this.m_item_id = work_item_id;

        // アイテム数
        work_item_num = this.m_item_num;
        if (this._parse(ref work_item_num, i_Data, "item_num") == false) {
            return false;
        }
        // アイテム数
        this.m_item_num = work_item_num;

        // 完了日時
        work_complete_date = this.m_complete_date;
        if (this._parse(ref work_complete_date, i_Data, "complete_date", true) == false) {
            return false;
        }
        // 完了日時
        this.m_complete_date = work_complete_date;

        // 状態
        work_status = this.m_status;
        if (this._parse(ref work_status, i_Data, "status") == false) {
            return false;
        }
        // 状態
        this.m_status = work_status;
        #endregion

        // True only after all eight keys have parsed.
        return true;
    }

    #region セーブデータ用処理
    /// <summary>
    /// Writes user_develop_id, user_id, no, develop_type, item_id, item_num, complete_date and
    /// status, in initialize's order, ending with a semicolon.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder tmp = new StringBuilder();

        // 各項目連結
        tmp.Append(this.m_user_develop_id);
        tmp.Append(",");
        tmp.Append(this.m_user_id);
        tmp.Append(",");
        tmp.Append(this.m_no);
        tmp.Append(",");
        tmp.Append(this.m_develop_type);
        tmp.Append(",");
        tmp.Append(this.m_item_id);
        tmp.Append(",");
        tmp.Append(this.m_item_num);
        tmp.Append(",");
        tmp.Append(this.m_complete_date);
        tmp.Append(",");
        tmp.Append(this.m_status);
        tmp.Append(";");

        return tmp.ToString();
    }
    #endregion
}

/// <summary>
/// Holds one dismantle record. It matches the develop record without develop_type, but uses its own
/// masking constants.
/// </summary>
[Serializable]
public class NR_parts_user_dismantle : NR_Base_parts
{
    /// <summary>ユーザー分解ID（符号化）</summary>
    private long enc_user_dismantle_id;
    /// <summary>ユーザー分解ID</summary>
    private long m_user_dismantle_id
    {
        // A plain complement on a long, so a zero backing field reads -1.
        get { return ~ enc_user_dismantle_id; }
        set { enc_user_dismantle_id = ~ value; }
    }
    public long user_dismantle_id
    {
        get { return ~ enc_user_dismantle_id; }
    }

    /// <summary>ユーザーID（符号化）</summary>
    private long enc_user_id;
    /// <summary>ユーザーID</summary>
    private long m_user_id {
        // Complement plus XOR. Decoding is ~(k ^ enc), mirroring the setter's k ^ ~v.
        get { return ~ (-1783520233L ^ enc_user_id); }
        set { enc_user_id = -1783520233L ^ ~ value; }
    }
    public long user_id
    {
        get { return m_user_id; }
    }

    /// <summary>番号（符号化）</summary>
    private int enc_no;
    /// <summary>番号</summary>
    private int m_no {
        // XOR-only mask with a constant different from the develop class's no.
        get { return 1968622849 ^ enc_no; }
        set { enc_no = 1968622849 ^ value; }
    }
    public int no
    {
        get { return 1968622849 ^ enc_no; }
    }

    /// <summary>アイテムID（バイト64エンコード）</summary>
    private string enc_item_id;
    /// <summary>アイテムID</summary>
    private string m_item_id {
        get { return enc_item_id != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_item_id)) : null; }
        set { enc_item_id = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string item_id
    {
        get { return m_item_id; }
    }

    /// <summary>アイテム数（符号化）</summary>
    private int enc_item_num;
    /// <summary>アイテム数</summary>
    private int m_item_num
    {
        // Here item_num is XOR-masked, while the develop class complements it. Encoded counts are
        // therefore not interchangeable between the two classes.
        get { return 461631441 ^ enc_item_num; }
        set { enc_item_num = 461631441 ^ value; }
    }
    public int item_num
    {
        get { return 461631441 ^ enc_item_num; }
    }

    /// <summary>完了日時（バイト64エンコード）</summary>
    private string enc_complete_date;
    /// <summary>完了日時</summary>
    private string m_complete_date
    {
        get { return enc_complete_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_complete_date)) : null; }
        set { enc_complete_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string complete_date
    {
        get { return m_complete_date; }
    }

    /// <summary>状態（符号化）</summary>
    private int enc_status = -1;
    /// <summary>状態</summary>
    private int m_status {
        // enc_status starts at -1, so the complement makes status read 0 before initialization.
        get { return ~ enc_status; }
        set { enc_status = ~ value; }
    }
    public int status
    {
        get { return ~ enc_status; }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="i_Data">サーバーAPIレスポンス</param>
    /// <returns>機能するかどうか</returns>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null response fails with no field changed.
        if (i_Data == null)
        {
            return false;
        }

        #region 変数宣言
        long work_user_dismantle_id;
        long work_user_id;
        int work_no;
        string work_item_id;
        int work_item_num;
        string work_complete_date;
        int work_status;
        #endregion

        #region 各データ取得
        // ユーザー分解ID
        work_user_dismantle_id = this.m_user_dismantle_id;
        // The same seed, parse and write-back step as the other classes, returning false at the
        // first failed key.
        if (this._parse(ref work_user_dismantle_id, i_Data, "user_dismantle_id") == false) {
            return false;
        }
        // ユーザー分解ID
        this.m_user_dismantle_id = work_user_dismantle_id;

        // ユーザーID
        work_user_id = this.m_user_id;
        if (this._parse(ref work_user_id, i_Data, "user_id") == false) {
            return false;
        }
        // ユーザーID
        this.m_user_id = work_user_id;

        // 番号
        work_no = this.m_no;
        if (this._parse(ref work_no, i_Data, "no") == false) {
            return false;
        }
        // 番号
        this.m_no = work_no;

        // アイテムID
        work_item_id = this.m_item_id;
        // The string keys item_id and complete_date pass true to _parse.
        if (this._parse(ref work_item_id, i_Data, "item_id", true) == false) {
            return false;
        }
        // アイテムID
        this.m_item_id = work_item_id;

        // アイテム数
        work_item_num = this.m_item_num;
        if (this._parse(ref work_item_num, i_Data, "item_num") == false) {
            return false;
        }
        // アイテム数
        this.m_item_num = work_item_num;

        // 完了日時
        work_complete_date = this.m_complete_date;
        if (this._parse(ref work_complete_date, i_Data, "complete_date", true) == false) {
            return false;
        }
        // 完了日時
        this.m_complete_date = work_complete_date;

        // 状態
        work_status = this.m_status;
        if (this._parse(ref work_status, i_Data, "status") == false) {
            return false;
        }
        // 状態
        this.m_status = work_status;
        #endregion

        return true;
    }

    #region セーブデータ用処理
    /// <summary>
    /// Writes user_dismantle_id, user_id, no, item_id, item_num, complete_date and status,
    /// comma-separated and closed with a semicolon.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder tmp = new StringBuilder();

        // 各項目連結
        tmp.Append(this.m_user_dismantle_id);
        tmp.Append(",");
        tmp.Append(this.m_user_id);
        tmp.Append(",");
        tmp.Append(this.m_no);
        tmp.Append(",");
        tmp.Append(this.m_item_id);
        tmp.Append(",");
        tmp.Append(this.m_item_num);
        tmp.Append(",");
        tmp.Append(this.m_complete_date);
        tmp.Append(",");
        tmp.Append(this.m_status);
        tmp.Append(";");

        return tmp.ToString();
    }
    #endregion
}

/// <summary>
/// Holds one dismissal record: its own ID, the owning user ID, the dismissed user ID and a date
/// string.
/// </summary>
[Serializable]
public class NR_parts_user_dismissal : NR_Base_parts
{
    /// <summary>ユーザー退職ID（符号化）</summary>
    private long enc_user_dismissal_id;

    /// <summary>ユーザー退職ID</summary>
    private long m_user_dismissal_id
    {
        // Complement plus XOR. A stored 7 becomes k ^ ~7, and ~(k ^ that) returns 7.
        get { return ~ (-1592931799L ^ enc_user_dismissal_id); }
        set { enc_user_dismissal_id = -1592931799L ^ ~ value; }
    }
    public long user_dismissal_id
    {
        get { return m_user_dismissal_id; }
    }

    /// <summary>ユーザーID（符号化）</summary>
    private long enc_user_id;
    /// <summary>ユーザーID</summary>
    private long m_user_id {
        // XOR-only mask. The public getter below repeats the same constant.
        get { return 966082808L ^ enc_user_id; }
        set { enc_user_id = 966082808L ^ value; }
    }
    public long user_id
    {
        get { return 966082808L ^ enc_user_id; }
    }

    /// <summary>退職ユーザーID（符号化）</summary>
    private long enc_dismissal_user_id;
    /// <summary>退職ユーザーID</summary>
    private long m_dismissal_user_id
    {
        // A plain complement. The zero backing field reads -1 until set.
        get { return ~ enc_dismissal_user_id; }
        set { enc_dismissal_user_id = ~ value; }
    }
    public long dismissal_user_id
    {
        get { return ~ enc_dismissal_user_id; }
    }

    /// <summary>退職日（バイト64エンコード）</summary>
    private string enc_dismissal_date;
    /// <summary>退職日</summary>
    private string m_dismissal_date
    {
        // Starts null, so dismissal_date reads null until initialize stores a value.
        get { return enc_dismissal_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_dismissal_date)) : null; }
        set { enc_dismissal_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }

    public string dismissal_date
    {
        get { return m_dismissal_date; }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="i_Data">サーバーAPIレスポンス</param>
    /// <returns>機能するかどうか</returns>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null response fails immediately.
        if (i_Data == null)
        {
            return false;
        }

        #region 変数宣言
        long work_user_dismissal_id;
        long work_user_id;
        long work_dismissal_user_id;
        string work_dismissal_date;
        #endregion

        #region 各データ取得
        // ユーザー退職ID
        work_user_dismissal_id = this.m_user_dismissal_id;
        // Fields are parsed in the order the record is written, each failure returning false with
        // the earlier fields already updated.
        if (this._parse(ref work_user_dismissal_id, i_Data, "user_dismissal_id") == false) {
            return false;
        }
        // ユーザー退職ID
        this.m_user_dismissal_id = work_user_dismissal_id;

        // ユーザーID
        work_user_id = this.m_user_id;
        if (this._parse(ref work_user_id, i_Data, "user_id") == false) {
            return false;
        }
        // ユーザーID
        this.m_user_id = work_user_id;

        // 退職ユーザーID
        work_dismissal_user_id = this.m_dismissal_user_id;
        if (this._parse(ref work_dismissal_user_id, i_Data, "dismissal_user_id") == false) {
            return false;
        }
        // 退職ユーザーID
        this.m_dismissal_user_id = work_dismissal_user_id;

        // 退職日
        work_dismissal_date = this.m_dismissal_date;
        // dismissal_date passes true to _parse, while the history class passes false for its own
        // dismissal_date.
        if (this._parse(ref work_dismissal_date, i_Data, "dismissal_date", true) == false) {
            return false;
        }
        // 退職日
        this.m_dismissal_date = work_dismissal_date;
        #endregion

        return true;
    }

    #region セーブデータ用処理
    /// <summary>
    /// Writes four fields, the last being the decoded date string, which contributes nothing when
    /// null.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder tmp = new StringBuilder();

        // 各項目連結
        tmp.Append(this.m_user_dismissal_id);
        tmp.Append(",");
        tmp.Append(this.m_user_id);
        tmp.Append(",");
        tmp.Append(this.m_dismissal_user_id);
        tmp.Append(",");
        tmp.Append(this.m_dismissal_date);
        tmp.Append(";");

        return tmp.ToString();
    }
    #endregion
}

/// <summary>
/// Holds one employment history entry: IDs, the employed user's name, a friend flag and two date
/// strings.
/// </summary>
[Serializable]
public class NR_parts_user_employed_history : NR_Base_parts
{
    /// <summary>ユーザー雇用履歴ID（符号化）</summary>
    private long enc_user_employed_history_id;

    /// <summary>ユーザー雇用履歴ID</summary>
    private long m_user_employed_history_id
    {
        // XOR-only mask on a long. The same constant both encodes and decodes.
        get { return -1974592755L ^ enc_user_employed_history_id; }
        set { enc_user_employed_history_id = -1974592755L ^ value; }
    }
    public long user_employed_history_id
    {
        get { return m_user_employed_history_id; }
    }

    /// <summary>ユーザーID（符号化）</summary>
    private long enc_user_id;
    /// <summary>ユーザーID</summary>
    private long m_user_id {
        // XOR-only mask, with the public getter below repeating the constant.
        get { return 1234337895L ^ enc_user_id; }
        set { enc_user_id = 1234337895L ^ value; }
    }
    public long user_id
    {
        get { return 1234337895L ^ enc_user_id; }
    }

    /// <summary>雇用ユーザーID（符号化）</summary>
    private long enc_employed_user_id;

    /// <summary>雇用ユーザーID</summary>
    private long m_employed_user_id
    {
        // Complement plus XOR, so the zero backing field reads ~1860933663 until set.
        get { return ~ (1860933663L ^ enc_employed_user_id); }
        set { enc_employed_user_id = 1860933663L ^ ~ value; }
    }
    public long employed_user_id
    {
        get { return m_employed_user_id; }
    }

    /// <summary>雇用ユーザー名（バイト64エンコード）</summary>
    private string enc_employed_user_name;
    /// <summary>雇用ユーザー名</summary>
    private string m_employed_user_name
    {
        // The name is kept Base64-wrapped like the other strings. Null stays null, and any text
        // round-trips through UTF-8.
        get { return enc_employed_user_name != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_employed_user_name)) : null; }
        set { enc_employed_user_name = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string employed_user_name
    {
        get { return m_employed_user_name; }
    }

    /// <summary>フレンドフラグ（符号化）</summary>
    private int enc_is_friend;
    /// <summary>フレンドフラグ</summary>
    private int m_is_friend
    {
        // is_friend is an int under an XOR mask. No check limits it to 0 or 1, so any integer
        // _parse produces is stored.
        get { return 1621292584 ^ enc_is_friend; }
        set { enc_is_friend = 1621292584 ^ value; }
    }
    public int is_friend
    {
        get { return 1621292584 ^ enc_is_friend; }
    }

    /// <summary>雇用日（バイト64エンコード）</summary>
    private string enc_employ_date;
    /// <summary>雇用日</summary>
    private string m_employ_date
    {
        get { return enc_employ_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_employ_date)) : null; }
        // Starts null, so employ_date reads null until set.
        set { enc_employ_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }

    public string employ_date
    {
        get { return m_employ_date; }
    }

    /// <summary>退職日（バイト64エンコード）</summary>
    private string enc_dismissal_date;
    /// <summary>退職日</summary>
    private string m_dismissal_date
    {
        // A separate Base64 field from employ_date, also starting null.
        get { return enc_dismissal_date != null ? Encoding.UTF8.GetString(Convert.FromBase64String(enc_dismissal_date)) : null; }
        set { enc_dismissal_date = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }

    public string dismissal_date
    {
        get { return m_dismissal_date; }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    /// <param name="i_Data">サーバーAPIレスポンス</param>
    /// <returns>機能するかどうか</returns>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null response fails before any field changes.
        if (i_Data == null)
        {
            return false;
        }

        #region 変数宣言
        long work_user_employed_history_id;
        long work_user_id;
        long work_employed_user_id;
        string work_employed_user_name;
        int work_is_friend;
        string work_employ_date;
        string work_dismissal_date;
        #endregion

        #region 各データ取得
        // ユーザー雇用履歴ID
        work_user_employed_history_id = this.m_user_employed_history_id;
        // The first key parsed. A failure here leaves the whole object as it was.
        if (this._parse(ref work_user_employed_history_id, i_Data, "user_employed_history_id") == false) {
            return false;
        }
        // ユーザー雇用履歴ID
        this.m_user_employed_history_id = work_user_employed_history_id;

        // ユーザーID
        work_user_id = this.m_user_id;
        if (this._parse(ref work_user_id, i_Data, "user_id") == false) {
            return false;
        }
        // ユーザーID
        this.m_user_id = work_user_id;

        // 雇用ユーザーID
        work_employed_user_id = this.m_employed_user_id;
        if (this._parse(ref work_employed_user_id, i_Data, "employed_user_id") == false) {
            return false;
        }
        // 雇用ユーザーID
        this.m_employed_user_id = work_employed_user_id;

        // 雇用ユーザー名
        work_employed_user_name = this.m_employed_user_name;
        // employed_user_name and employ_date pass true to _parse, and dismissal_date passes false.
        if (this._parse(ref work_employed_user_name, i_Data, "employed_user_name", true) == false) {
            return false;
        }
        // 雇用ユーザー名
        this.m_employed_user_name = work_employed_user_name;

        // フレンドフラグ
        work_is_friend = this.m_is_friend;
        if (this._parse(ref work_is_friend, i_Data, "is_friend") == false) {
            return false;
        }
        // フレンドフラグ
        this.m_is_friend = work_is_friend;

        // 雇用日
        work_employ_date = this.m_employ_date;
        if (this._parse(ref work_employ_date, i_Data, "employ_date", true) == false) {
            return false;
        }
        // 雇用日
        this.m_employ_date = work_employ_date;

        // 退職日
        work_dismissal_date = this.m_dismissal_date;
        // dismissal_date is the last key. Reaching it means every earlier field has already been
        // updated.
        if (this._parse(ref work_dismissal_date, i_Data, "dismissal_date", false) == false) {
            return false;
        }
        // 退職日
        this.m_dismissal_date = work_dismissal_date;
        #endregion

        return true;
    }

    #region セーブデータ用処理
    /// <summary>
    /// Writes seven fields in initialize's order. A null dismissal_date leaves the slot before the
    /// semicolon empty.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder tmp = new StringBuilder();

        // 各項目連結
        tmp.Append(this.m_user_employed_history_id);
        tmp.Append(",");
        tmp.Append(this.m_user_id);
        tmp.Append(",");
        tmp.Append(this.m_employed_user_id);
        tmp.Append(",");
        tmp.Append(this.m_employed_user_name);
        tmp.Append(",");
        tmp.Append(this.m_is_friend);
        tmp.Append(",");
        tmp.Append(this.m_employ_date);
        tmp.Append(",");
        tmp.Append(this.m_dismissal_date);
        tmp.Append(";");

        return tmp.ToString();
    }
    #endregion
}
