/*
 * Holds one dungeon-detail master record: its IDs, ID lists, counts, levels, flags and file names.
 * The record is filled from a key-value dictionary and can be flattened into one comma-separated
 * line. Every value is kept in memory in a transformed form: strings as Base64 of their UTF-8
 * bytes, and integers XORed with a per-field constant, bit-inverted, or both. Each field is
 * reached through a private _value property that encodes on write and decodes on read. initialize
 * pulls each key through the inherited _parse and stores it back through that setter,
 * getCombinationData reads the same properties in the same order, and the getter-only public
 * properties expose the decoded values.
 */
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;

/// <summary>
/// The attribute covers the whole class, so a serializer that captures fields sees the masked
/// integers and Base64 strings, not the decoded values. The class derives from NR_Base_parts, which
/// supplies the _parse overloads used by initialize.
/// </summary>
[System.SerializableAttribute]
public class NR_parts_mst_dungeon_detail : NR_Base_parts
{
    /// <summary>
    /// Masked storage for rank, declared without an initializer, so it starts at 0 in masked form
    /// and rank does not necessarily read 0 before initialize runs.
    /// </summary>
    private int rank_masked;
    /// <summary>
    /// Starts at -1, which the bitwise-NOT accessor is_lock_value turns into 0, so is_lock reads 0
    /// until initialize writes it.
    /// </summary>
    private int is_lock_masked = -1;
    /// <summary>
    /// This initializer and those on the following masked integers are already in masked form; each
    /// field uses its own key and scheme, so they are only meaningful when read through their
    /// matching _value accessor.
    /// </summary>
    private int unlock_hr_masked = 531607093;
    /// <summary>
    /// Decoded by bitwise NOT alone, so this starting -1 reads back as 0.
    /// </summary>
    private int encount_rate_masked = -1;
    private int enemy_lv_min_masked = -103425536;
    private int enemy_lv_max_masked = -278520949;
    private int recommend_lv_min_masked = 996113094;
    /// <summary>
    /// NOT-only field like is_lock_masked, so recommend_lv_max reads 0 until initialize sets it.
    /// </summary>
    private int recommend_lv_max_masked = -1;
    private int treasure_num_masked = -1046577801;
    private int deposit_treasure_num_masked = 138207486;
    private int deposit_num_masked = 532421697;
    private int machine_num_masked = -374016618;
    private int deposit_machine_num_masked = 1020736088;
    /// <summary>
    /// NOT-only field, so not_tank reads 0 until initialize sets it.
    /// </summary>
    private int not_tank_masked = -1;
    /// <summary>
    /// Starts as the Base64 of a fixed default date string, so regist_date reads that text rather
    /// than null before initialize runs; it is the only string field given an initial value, and
    /// the others start null and read back as null.
    /// </summary>
    private string regist_date_encoded =System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("1000-1-1"));
    /// <summary>
    /// Decodes the stored Base64 to UTF-8 text on every read and encodes on every write, with null
    /// passing through unchanged both ways. Because this setter is the only writer of the encoded
    /// field, FromBase64String always receives text it produced. Example: writing "ab" stores
    /// "YWI=", and reading turns "YWI=" back into "ab".
    /// </summary>
    private string dungeon_detail_id_value {get { return null == dungeon_detail_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(dungeon_detail_id_encoded)); } set { dungeon_detail_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    /// <summary>
    /// Holds only the Base64 form; assigning plain text here directly would make the getter above
    /// throw when it tries to decode it.
    /// </summary>
    private String dungeon_detail_id_encoded;
    /// <summary>
    /// Forwards both ways to dungeon_detail_id_value, so writes through it are encoded the same
    /// way; every other m_ property below forwards to its _value property in the same manner.
    /// </summary>
    private string m_dungeon_detail_id { get { return dungeon_detail_id_value; } set { dungeon_detail_id_value = value; } }
    /// <summary>
    /// ダンジョン詳細ID
    /// </summary>
    public string dungeon_detail_id { get { return dungeon_detail_id_value; } }
    /// <summary>
    /// Same Base64 round trip as dungeon_detail_id_value, backed by dungeon_id_encoded.
    /// </summary>
    private string dungeon_id_value {get { return null == dungeon_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(dungeon_id_encoded)); } set { dungeon_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String dungeon_id_encoded;
    private string m_dungeon_id { get { return dungeon_id_value; } set { dungeon_id_value = value; } }
    /// <summary>
    /// ダンジョンID
    /// </summary>
    public string dungeon_id { get { return dungeon_id_value; } }
    /// <summary>
    /// Same Base64 round trip, backed by map_id_encoded.
    /// </summary>
    private string map_id_value {get { return null == map_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(map_id_encoded)); } set { map_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String map_id_encoded;
    private string m_map_id { get { return map_id_value; } set { map_id_value = value; } }
    /// <summary>
    /// ダンジョンMAPID
    /// </summary>
    public string map_id { get { return map_id_value; } }
    /// <summary>
    /// Plain XOR mask: the setter XORs the value with the key and the getter XORs again, which
    /// cancels because x ^ k ^ k == x. Example with a small key k = 6: storing 5 keeps 5 ^ 6 = 3,
    /// and reading gives 3 ^ 6 = 5. Any int, negatives included, round-trips with no overflow.
    /// </summary>
    private int rank_value { get { return -580461256 ^ rank_masked; } set { rank_masked = -580461256 ^ value; } }
    private int m_rank { get { return rank_value; } set { rank_value = value; } }
    /// <summary>
    /// 危険度
    /// </summary>
    public int rank { get { return rank_value; } }
    /// <summary>
    /// Bitwise-NOT mask: storing v keeps ~v, and reading applies ~ again to recover v. Example:
    /// storing 1 keeps -2, and reading ~(-2) gives 1.
    /// </summary>
    private int is_lock_value { get { return ~is_lock_masked; } set { is_lock_masked = ~value; } }
    private int m_is_lock { get { return is_lock_value; } set { is_lock_value = value; } }
    /// <summary>
    /// ロックされているか
    /// </summary>
    public int is_lock { get { return is_lock_value; } }
    /// <summary>
    /// Combined mask: the setter stores k ^ ~value and the getter computes ~(k ^ masked), which
    /// cancels to ~~value == value. Example with k = 6 and value 3: ~3 is -4, stored is 6 ^ -4 =
    /// -6, and reading gives ~(6 ^ -6) = ~(-4) = 3.
    /// </summary>
    private int unlock_hr_value { get { return ~(-531607094 ^ unlock_hr_masked); } set { unlock_hr_masked = -531607094 ^ ~value; } }
    private int m_unlock_hr { get { return unlock_hr_value; } set { unlock_hr_value = value; } }
    /// <summary>
    /// 解放HR
    /// </summary>
    public int unlock_hr { get { return unlock_hr_value; } }
    /// <summary>
    /// Same Base64 round trip; initialize reads this key with the false flag, like the other unlock
    /// IDs.
    /// </summary>
    private string unlock_quest_id_value {get { return null == unlock_quest_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(unlock_quest_id_encoded)); } set { unlock_quest_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String unlock_quest_id_encoded;
    private string m_unlock_quest_id { get { return unlock_quest_id_value; } set { unlock_quest_id_value = value; } }
    /// <summary>
    /// 解放クエストID
    /// </summary>
    public string unlock_quest_id { get { return unlock_quest_id_value; } }
    /// <summary>
    /// Same Base64 round trip, backed by unlock_wanted_id_encoded.
    /// </summary>
    private string unlock_wanted_id_value {get { return null == unlock_wanted_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(unlock_wanted_id_encoded)); } set { unlock_wanted_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String unlock_wanted_id_encoded;
    private string m_unlock_wanted_id { get { return unlock_wanted_id_value; } set { unlock_wanted_id_value = value; } }
    /// <summary>
    /// 解放指名手配ID
    /// </summary>
    public string unlock_wanted_id { get { return unlock_wanted_id_value; } }
    /// <summary>
    /// Same Base64 round trip, backed by unlock_talk_id_encoded.
    /// </summary>
    private string unlock_talk_id_value {get { return null == unlock_talk_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(unlock_talk_id_encoded)); } set { unlock_talk_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String unlock_talk_id_encoded;
    private string m_unlock_talk_id { get { return unlock_talk_id_value; } set { unlock_talk_id_value = value; } }
    /// <summary>
    /// 解放トークID
    /// </summary>
    public string unlock_talk_id { get { return unlock_talk_id_value; } }
    /// <summary>
    /// Like rank_masked, declared without an initializer, so room_num does not necessarily read 0
    /// before initialize runs.
    /// </summary>
    private int room_num_masked;
    /// <summary>
    /// Plain XOR; the key appears in both the getter and the setter, and the two must stay
    /// identical or every stored room count reads back wrong.
    /// </summary>
    private int room_num_value { get { return -1233998731 ^ room_num_masked; } set { room_num_masked = -1233998731 ^ value; } }
    private int m_room_num { get { return room_num_value; } set { room_num_value = value; } }
    /// <summary>
    /// 部屋数
    /// </summary>
    public int room_num { get { return room_num_value; } }
    /// <summary>
    /// Same Base64 round trip, backed by room_id_encoded.
    /// </summary>
    private string room_id_value {get { return null == room_id_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(room_id_encoded)); } set { room_id_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String room_id_encoded;
    private string m_room_id { get { return room_id_value; } set { room_id_value = value; } }
    /// <summary>
    /// 部屋ID
    /// </summary>
    public string room_id { get { return room_id_value; } }
    /// <summary>
    /// Same Base64 round trip, backed by room_pattern_encoded.
    /// </summary>
    private string room_pattern_value {get { return null == room_pattern_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(room_pattern_encoded)); } set { room_pattern_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String room_pattern_encoded;
    private string m_room_pattern { get { return room_pattern_value; } set { room_pattern_value = value; } }
    /// <summary>
    /// 部屋配置
    /// </summary>
    public string room_pattern { get { return room_pattern_value; } }
    /// <summary>
    /// The whole list is kept as one string; this class never splits it, and getCombinationData
    /// writes it out as-is.
    /// </summary>
    private string encount_id_list_value {get { return null == encount_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(encount_id_list_encoded)); } set { encount_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String encount_id_list_encoded;
    private string m_encount_id_list { get { return encount_id_list_value; } set { encount_id_list_value = value; } }
    /// <summary>
    /// エンカントIDリスト
    /// </summary>
    public string encount_id_list { get { return encount_id_list_value; } }
    /// <summary>
    /// NOT-only mask, decoded the same way as is_lock_value.
    /// </summary>
    private int encount_rate_value { get { return ~encount_rate_masked; } set { encount_rate_masked = ~value; } }
    private int m_encount_rate { get { return encount_rate_value; } set { encount_rate_value = value; } }
    /// <summary>
    /// エンカント率
    /// </summary>
    public int encount_rate { get { return encount_rate_value; } }
    /// <summary>
    /// Plain XOR with its own key, same scheme as rank_value.
    /// </summary>
    private int enemy_lv_min_value { get { return -103425536 ^ enemy_lv_min_masked; } set { enemy_lv_min_masked = -103425536 ^ value; } }
    private int m_enemy_lv_min { get { return enemy_lv_min_value; } set { enemy_lv_min_value = value; } }
    /// <summary>
    /// 出現レベル最小
    /// </summary>
    public int enemy_lv_min { get { return enemy_lv_min_value; } }
    /// <summary>
    /// Plain XOR with its own key; nothing here checks that the decoded maximum is at least
    /// enemy_lv_min.
    /// </summary>
    private int enemy_lv_max_value { get { return -278520949 ^ enemy_lv_max_masked; } set { enemy_lv_max_masked = -278520949 ^ value; } }
    private int m_enemy_lv_max { get { return enemy_lv_max_value; } set { enemy_lv_max_value = value; } }
    /// <summary>
    /// 出現レベル最大
    /// </summary>
    public int enemy_lv_max { get { return enemy_lv_max_value; } }
    /// <summary>
    /// Plain XOR with its own key.
    /// </summary>
    private int recommend_lv_min_value { get { return 996113094 ^ recommend_lv_min_masked; } set { recommend_lv_min_masked = 996113094 ^ value; } }
    private int m_recommend_lv_min { get { return recommend_lv_min_value; } set { recommend_lv_min_value = value; } }
    /// <summary>
    /// 推奨レベル最小
    /// </summary>
    public int recommend_lv_min { get { return recommend_lv_min_value; } }
    /// <summary>
    /// NOT-only mask; as with the enemy levels, no ordering against recommend_lv_min is enforced.
    /// </summary>
    private int recommend_lv_max_value { get { return ~recommend_lv_max_masked; } set { recommend_lv_max_masked = ~value; } }
    private int m_recommend_lv_max { get { return recommend_lv_max_value; } set { recommend_lv_max_value = value; } }
    /// <summary>
    /// 推奨レベル最大
    /// </summary>
    public int recommend_lv_max { get { return recommend_lv_max_value; } }
    /// <summary>
    /// Declared without an initializer, so exit_num does not necessarily read 0 before initialize
    /// runs.
    /// </summary>
    private int exit_num_masked;
    /// <summary>
    /// Combined XOR-and-NOT mask, same scheme as unlock_hr_value with a different key.
    /// </summary>
    private int exit_num_value { get { return ~(1252555309 ^ exit_num_masked); } set { exit_num_masked = 1252555309 ^ ~value; } }
    private int m_exit_num { get { return exit_num_value; } set { exit_num_value = value; } }
    /// <summary>
    /// 出口数
    /// </summary>
    public int exit_num { get { return exit_num_value; } }
    /// <summary>
    /// Combined XOR-and-NOT mask with its own key.
    /// </summary>
    private int treasure_num_value { get { return ~(1046577800 ^ treasure_num_masked); } set { treasure_num_masked = 1046577800 ^ ~value; } }
    private int m_treasure_num { get { return treasure_num_value; } set { treasure_num_value = value; } }
    /// <summary>
    /// 宝箱設置数
    /// </summary>
    public int treasure_num { get { return treasure_num_value; } }
    /// <summary>
    /// Treasure IDs are kept as one Base64-encoded string; nothing here ties its contents to
    /// treasure_num.
    /// </summary>
    private string treasure_id_list_value {get { return null == treasure_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(treasure_id_list_encoded)); } set { treasure_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String treasure_id_list_encoded;
    private string m_treasure_id_list { get { return treasure_id_list_value; } set { treasure_id_list_value = value; } }
    /// <summary>
    /// 宝箱IDリスト
    /// </summary>
    public string treasure_id_list { get { return treasure_id_list_value; } }
    /// <summary>
    /// Combined XOR-and-NOT mask with its own key.
    /// </summary>
    private int deposit_treasure_num_value { get { return ~(-138207487 ^ deposit_treasure_num_masked); } set { deposit_treasure_num_masked = -138207487 ^ ~value; } }
    private int m_deposit_treasure_num { get { return deposit_treasure_num_value; } set { deposit_treasure_num_value = value; } }
    /// <summary>
    /// 宝箱預け数
    /// </summary>
    public int deposit_treasure_num { get { return deposit_treasure_num_value; } }
    private string deposit_treasure_id_list_value {get { return null == deposit_treasure_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(deposit_treasure_id_list_encoded)); } set { deposit_treasure_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String deposit_treasure_id_list_encoded;
    private string m_deposit_treasure_id_list { get { return deposit_treasure_id_list_value; } set { deposit_treasure_id_list_value = value; } }
    /// <summary>
    /// 宝箱預けIDリスト
    /// </summary>
    public string deposit_treasure_id_list { get { return deposit_treasure_id_list_value; } }
    /// <summary>
    /// Combined XOR-and-NOT mask with its own key.
    /// </summary>
    private int deposit_num_value { get { return ~(-532421698 ^ deposit_num_masked); } set { deposit_num_masked = -532421698 ^ ~value; } }
    private int m_deposit_num { get { return deposit_num_value; } set { deposit_num_value = value; } }
    /// <summary>
    /// 預け数
    /// </summary>
    public int deposit_num { get { return deposit_num_value; } }
    private string deposit_id_list_value {get { return null == deposit_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(deposit_id_list_encoded)); } set { deposit_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String deposit_id_list_encoded;
    private string m_deposit_id_list { get { return deposit_id_list_value; } set { deposit_id_list_value = value; } }
    /// <summary>
    /// 預けIDリスト
    /// </summary>
    public string deposit_id_list { get { return deposit_id_list_value; } }
    /// <summary>
    /// Plain XOR with its own key.
    /// </summary>
    private int machine_num_value { get { return -374016618 ^ machine_num_masked; } set { machine_num_masked = -374016618 ^ value; } }
    private int m_machine_num { get { return machine_num_value; } set { machine_num_value = value; } }
    /// <summary>
    /// メカ設置数
    /// </summary>
    public int machine_num { get { return machine_num_value; } }
    /// <summary>
    /// Machine IDs are kept as one string, independent of machine_num.
    /// </summary>
    private string machine_id_list_value {get { return null == machine_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(machine_id_list_encoded)); } set { machine_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String machine_id_list_encoded;
    private string m_machine_id_list { get { return machine_id_list_value; } set { machine_id_list_value = value; } }
    /// <summary>
    /// メカIDリスト
    /// </summary>
    public string machine_id_list { get { return machine_id_list_value; } }
    /// <summary>
    /// Plain XOR with its own key.
    /// </summary>
    private int deposit_machine_num_value { get { return 1020736088 ^ deposit_machine_num_masked; } set { deposit_machine_num_masked = 1020736088 ^ value; } }
    private int m_deposit_machine_num { get { return deposit_machine_num_value; } set { deposit_machine_num_value = value; } }
    /// <summary>
    /// メカ預け数
    /// </summary>
    public int deposit_machine_num { get { return deposit_machine_num_value; } }
    private string deposit_machine_id_list_value {get { return null == deposit_machine_id_list_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(deposit_machine_id_list_encoded)); } set { deposit_machine_id_list_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String deposit_machine_id_list_encoded;
    private string m_deposit_machine_id_list { get { return deposit_machine_id_list_value; } set { deposit_machine_id_list_value = value; } }
    /// <summary>
    /// メカ預けIDリスト
    /// </summary>
    public string deposit_machine_id_list { get { return deposit_machine_id_list_value; } }
    /// <summary>
    /// NOT-only mask; the summary gives 0 and 1 as its meanings, but any int is stored and returned
    /// unchanged.
    /// </summary>
    private int not_tank_value { get { return ~not_tank_masked; } set { not_tank_masked = ~value; } }
    private int m_not_tank { get { return not_tank_value; } set { not_tank_value = value; } }
    /// <summary>
    /// クエスト: タンク以外全滅不可 0：不可／1：可
    /// </summary>
    public int not_tank { get { return not_tank_value; } }
    /// <summary>
    /// Same Base64 round trip; initialize reads this key with the false flag.
    /// </summary>
    private string bgm_file_value {get { return null == bgm_file_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(bgm_file_encoded)); } set { bgm_file_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private String bgm_file_encoded;
    private string m_bgm_file { get { return bgm_file_value; } set { bgm_file_value = value; } }
    /// <summary>
    /// BGMファイル
    /// </summary>
    public string bgm_file { get { return bgm_file_value; } }
    /// <summary>
    /// Same Base64 round trip over regist_date_encoded, the field declared with its own initial
    /// value above.
    /// </summary>
    private string regist_date_value {get { return null == regist_date_encoded ? null : System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(regist_date_encoded)); } set { regist_date_encoded = (null == value)? null:System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)); } }
    private string m_regist_date { get { return regist_date_value; } set { regist_date_value = value; } }
    /// <summary>
    /// 登録日付
    /// </summary>
    public string regist_date { get { return regist_date_value; } }
    /// <summary>
    /// Returns false on a null dictionary or at the first key whose _parse fails, and true only
    /// after all 32 keys have parsed. Each step copies the current decoded value into a local,
    /// because a property cannot be passed by ref; _parse updates the local, and the setter
    /// re-encodes it. A failure partway leaves earlier fields updated and later fields unchanged,
    /// so after false the object can hold a mix of new and old values.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if(null == i_Data) { return false; }
        string _dungeon_detail_id = dungeon_detail_id_value;
        // The string overload takes an extra flag, whose handling lives in _parse. This method
        // passes true for dungeon_detail_id, dungeon_id, map_id, room_id, room_pattern and
        // regist_date, and false for the unlock IDs, ID lists and bgm_file.
        if(!_parse(ref _dungeon_detail_id, i_Data, "dungeon_detail_id", true)) { return false; }
        dungeon_detail_id_value = _dungeon_detail_id;
        string _dungeon_id = dungeon_id_value;
        if(!_parse(ref _dungeon_id, i_Data, "dungeon_id", true)) { return false; }
        dungeon_id_value = _dungeon_id;
        string _map_id = map_id_value;
        if(!_parse(ref _map_id, i_Data, "map_id", true)) { return false; }
        map_id_value = _map_id;
        int _rank = rank_value;
        // Integer keys use the overload without a flag; because the local starts as the current
        // decoded value, whatever _parse leaves in it is written back through the masking setter.
        if(!_parse(ref _rank, i_Data, "rank")) { return false; }
        rank_value = _rank;
        int _is_lock = is_lock_value;
        if(!_parse(ref _is_lock, i_Data, "is_lock")) { return false; }
        is_lock_value = _is_lock;
        int _unlock_hr = unlock_hr_value;
        if(!_parse(ref _unlock_hr, i_Data, "unlock_hr")) { return false; }
        unlock_hr_value = _unlock_hr;
        string _unlock_quest_id = unlock_quest_id_value;
        // The unlock quest, wanted and talk IDs are all parsed with the false flag.
        if(!_parse(ref _unlock_quest_id, i_Data, "unlock_quest_id", false)) { return false; }
        unlock_quest_id_value = _unlock_quest_id;
        string _unlock_wanted_id = unlock_wanted_id_value;
        if(!_parse(ref _unlock_wanted_id, i_Data, "unlock_wanted_id", false)) { return false; }
        unlock_wanted_id_value = _unlock_wanted_id;
        string _unlock_talk_id = unlock_talk_id_value;
        if(!_parse(ref _unlock_talk_id, i_Data, "unlock_talk_id", false)) { return false; }
        unlock_talk_id_value = _unlock_talk_id;
        int _room_num = room_num_value;
        // As with every integer here, the value is re-masked on store, so the masked field changes
        // even when the decoded number is unchanged.
        if(!_parse(ref _room_num, i_Data, "room_num")) { return false; }
        room_num_value = _room_num;
        string _room_id = room_id_value;
        if(!_parse(ref _room_id, i_Data, "room_id", true)) { return false; }
        room_id_value = _room_id;
        string _room_pattern = room_pattern_value;
        if(!_parse(ref _room_pattern, i_Data, "room_pattern", true)) { return false; }
        room_pattern_value = _room_pattern;
        string _encount_id_list = encount_id_list_value;
        if(!_parse(ref _encount_id_list, i_Data, "encount_id_list", false)) { return false; }
        encount_id_list_value = _encount_id_list;
        int _encount_rate = encount_rate_value;
        if(!_parse(ref _encount_rate, i_Data, "encount_rate")) { return false; }
        encount_rate_value = _encount_rate;
        int _enemy_lv_min = enemy_lv_min_value;
        if(!_parse(ref _enemy_lv_min, i_Data, "enemy_lv_min")) { return false; }
        enemy_lv_min_value = _enemy_lv_min;
        int _enemy_lv_max = enemy_lv_max_value;
        if(!_parse(ref _enemy_lv_max, i_Data, "enemy_lv_max")) { return false; }
        enemy_lv_max_value = _enemy_lv_max;
        int _recommend_lv_min = recommend_lv_min_value;
        if(!_parse(ref _recommend_lv_min, i_Data, "recommend_lv_min")) { return false; }
        recommend_lv_min_value = _recommend_lv_min;
        int _recommend_lv_max = recommend_lv_max_value;
        if(!_parse(ref _recommend_lv_max, i_Data, "recommend_lv_max")) { return false; }
        recommend_lv_max_value = _recommend_lv_max;
        int _exit_num = exit_num_value;
        if(!_parse(ref _exit_num, i_Data, "exit_num")) { return false; }
        exit_num_value = _exit_num;
        int _treasure_num = treasure_num_value;
        if(!_parse(ref _treasure_num, i_Data, "treasure_num")) { return false; }
        treasure_num_value = _treasure_num;
        string _treasure_id_list = treasure_id_list_value;
        // The ID lists (encounter, treasure, deposit, machine) each pass false and are stored as
        // single strings.
        if(!_parse(ref _treasure_id_list, i_Data, "treasure_id_list", false)) { return false; }
        treasure_id_list_value = _treasure_id_list;
        int _deposit_treasure_num = deposit_treasure_num_value;
        if(!_parse(ref _deposit_treasure_num, i_Data, "deposit_treasure_num")) { return false; }
        deposit_treasure_num_value = _deposit_treasure_num;
        string _deposit_treasure_id_list = deposit_treasure_id_list_value;
        if(!_parse(ref _deposit_treasure_id_list, i_Data, "deposit_treasure_id_list", false)) { return false; }
        deposit_treasure_id_list_value = _deposit_treasure_id_list;
        int _deposit_num = deposit_num_value;
        if(!_parse(ref _deposit_num, i_Data, "deposit_num")) { return false; }
        deposit_num_value = _deposit_num;
        string _deposit_id_list = deposit_id_list_value;
        if(!_parse(ref _deposit_id_list, i_Data, "deposit_id_list", false)) { return false; }
        deposit_id_list_value = _deposit_id_list;
        int _machine_num = machine_num_value;
        if(!_parse(ref _machine_num, i_Data, "machine_num")) { return false; }
        machine_num_value = _machine_num;
        string _machine_id_list = machine_id_list_value;
        if(!_parse(ref _machine_id_list, i_Data, "machine_id_list", false)) { return false; }
        machine_id_list_value = _machine_id_list;
        int _deposit_machine_num = deposit_machine_num_value;
        if(!_parse(ref _deposit_machine_num, i_Data, "deposit_machine_num")) { return false; }
        deposit_machine_num_value = _deposit_machine_num;
        string _deposit_machine_id_list = deposit_machine_id_list_value;
        if(!_parse(ref _deposit_machine_id_list, i_Data, "deposit_machine_id_list", false)) { return false; }
        deposit_machine_id_list_value = _deposit_machine_id_list;
        int _not_tank = not_tank_value;
        if(!_parse(ref _not_tank, i_Data, "not_tank")) { return false; }
        not_tank_value = _not_tank;
        string _bgm_file = bgm_file_value;
        if(!_parse(ref _bgm_file, i_Data, "bgm_file", false)) { return false; }
        bgm_file_value = _bgm_file;
        string _regist_date = regist_date_value;
        // Parsed last; if it fails, every other field has already been overwritten.
        if(!_parse(ref _regist_date, i_Data, "regist_date", true)) { return false; }
        regist_date_value = _regist_date;
        return true;
    }
    /// <summary>
    /// Builds one record line from the decoded value of each of the 32 fields, in the same order
    /// initialize parses them, with commas between fields and a semicolon at the end. A null string
    /// appends nothing, so an absent ID appears as two adjacent commas. Example: first three IDs
    /// "d1", null and "m1" give a line starting "d1,,m1,". Values are not escaped, so a comma or
    /// semicolon inside a string reads like a separator.
    /// </summary>
    public string getCombinationData()
    {
        StringBuilder sb = new StringBuilder();
        // Integers go through StringBuilder.Append(int) as their decoded decimal form, never the
        // masked storage. A new field must be added at the same position here and in initialize so
        // the column order keeps matching the parse order.
        return sb
            .Append(dungeon_detail_id_value)
            .Append(',')
            .Append(dungeon_id_value)
            .Append(',')
            .Append(map_id_value)
            .Append(',')
            .Append(rank_value)
            .Append(',')
            .Append(is_lock_value)
            .Append(',')
            .Append(unlock_hr_value)
            .Append(',')
            .Append(unlock_quest_id_value)
            .Append(',')
            .Append(unlock_wanted_id_value)
            .Append(',')
            .Append(unlock_talk_id_value)
            .Append(',')
            .Append(room_num_value)
            .Append(',')
            .Append(room_id_value)
            .Append(',')
            .Append(room_pattern_value)
            .Append(',')
            .Append(encount_id_list_value)
            .Append(',')
            .Append(encount_rate_value)
            .Append(',')
            .Append(enemy_lv_min_value)
            .Append(',')
            .Append(enemy_lv_max_value)
            .Append(',')
            .Append(recommend_lv_min_value)
            .Append(',')
            .Append(recommend_lv_max_value)
            .Append(',')
            .Append(exit_num_value)
            .Append(',')
            .Append(treasure_num_value)
            .Append(',')
            .Append(treasure_id_list_value)
            .Append(',')
            .Append(deposit_treasure_num_value)
            .Append(',')
            .Append(deposit_treasure_id_list_value)
            .Append(',')
            .Append(deposit_num_value)
            .Append(',')
            .Append(deposit_id_list_value)
            .Append(',')
            .Append(machine_num_value)
            .Append(',')
            .Append(machine_id_list_value)
            .Append(',')
            .Append(deposit_machine_num_value)
            .Append(',')
            .Append(deposit_machine_id_list_value)
            .Append(',')
            .Append(not_tank_value)
            .Append(',')
            .Append(bgm_file_value)
            .Append(',')
            .Append(regist_date_value)
            .Append(';')
            .ToString();
    }
}
