/*
 * Holds one row of tool item master data, filled from a key-value dictionary and exposed through
 * read-only properties, some of which are aliases of one another. initialize must run first: until
 * it succeeds every backing field keeps its default, so strings stay null and numbers stay zero.
 * Each field is parsed by one call to the inherited _parse overloads. getCombinationData later
 * writes the same fields back out as one comma-separated record in the same order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// アイテムマスタデータアイテム解析用
/// </summary>
[Serializable]
public class NR_parts_mst_tool : NR_Base_parts, IItemPropertyMaster
{
    /// <summary> アイテムID.</summary>
    private string m_tool_id;
    public string tool_id{get{return m_tool_id;}}
    /// <summary>
    /// Alias that returns the same value as tool_id, so the two can never differ.
    /// </summary>
    public string item_id {get{return tool_id;}}

    /// <summary> アイテム名.</summary>
    private string m_name;
    public string name{get{return m_name;}}

    /// <summary>
    /// Not stored: the icon is looked up from the current type and kind on every read, so it
    /// follows whatever initialize parsed for those two fields.
    /// </summary>
    public string icon{ get{ return MLIcon.GetToolIcon(type , kind); } }

    /// <summary> アイテム種別ID.</summary>
    private int m_type;
    public int type{get{return m_type;}}

    /// <summary>
    /// 種類
    /// </summary>
    private int m_kind;
    public int kind{get{return m_kind;}}

    /// <summary>
    /// レアリティ
    /// </summary>
    private int m_rarity;
    public int rarity { get{ return m_rarity; } }

    /// <summary>
    /// Constant 7 for every instance; it is not read from the data, and initialize never changes
    /// it.
    /// </summary>
    public int table_type { get { return 7; } }

    /// <summary>
    /// 使用後消滅フラグ
    /// </summary>
    private int m_is_disposable;
    public int is_disposable{get{return m_is_disposable;}}

    /// <summary> 購入価格.</summary>
    private int m_price;
    public int price{get{return m_price;}}
    /// <summary>
    /// Returns the same purchase price as price; the data has no separate gold value.
    /// </summary>
    public int gold_price { get { return m_price; } }

    /// <summary> 売却価格.</summary>
    private int m_sale_price;
    public int sale_price{get{return m_sale_price;}}

    /// <summary> MT契約額 チケット系の場合はnullのまま</summary>
    private int? m_mt;
    public int? mt{get{return m_mt;}}
    /// <summary>
    /// Collapses the nullable contract amount to a plain int. A null mt, as for tickets per the
    /// field note, yields 0, while an mt of 1200 yields 1200. Use mt itself when a missing value
    /// must be told apart from a real zero.
    /// </summary>
    public int mt_price { get{ return m_mt == null ? 0 : m_mt.Value; } }

    /// <summary> 装備所持出来る性別条件 </summary>
    private int m_condition_gender;
    public int condition_gender { get { return m_condition_gender; } }

    /// <summary> 装備所持出来るクラス条件 無指定時は空</summary>
    private string m_condition_class;
    public string condition_class{get{return m_condition_class;}}

    /// <summary> 1スロットあたり所持出来る数</summary>
    private int m_pile;
    public int pile{get{return m_pile;}}

    /// <summary> 消費SP(消耗品)</summary>
    private int m_consumption;
    public int consumption{get{return m_consumption;}}

    /// <summary> 選択肢１</summary>
    private int m_target_1;
    public int target_1{get{return m_target_1;}}

    /// <summary> 選択肢２</summary>
    private int m_target_2;
    public int target_2{get{return m_target_2;}}

    /// <summary> 選択肢３</summary>
    private int m_target_3;
    public int target_3{get{return m_target_3;}}

    /// <summary> 使用可能フラグ</summary>
    private int m_store_use_flag;
    public int store_use_flag{get{return m_store_use_flag;}}

    /// <summary> 使用可能フラグ</summary>
    private int m_map_use_flag;
    public int map_use_flag{get{return m_map_use_flag;}}

    /// <summary> 使用可能フラグ</summary>
    private int m_battle_use_flag;
    public int battle_use_flag{get{return m_battle_use_flag;}}

    /// <summary> 使用時に発動するtool_effectのID(master_effectsに対応)</summary>
    private string m_tool_effect_id;
    public string tool_effect_id{get{return m_tool_effect_id;}}

    /// <summary> 添付章数値(使用効果表示用にスクリプト内で設定)</summary>
    private string m_val;
    public string val{get{return m_val;}}

    /// <summary> 使用時SE</summary>
    private string m_use_se;
    public string use_se{get{return m_use_se;}}

    /// <summary>hit時SE</summary>
    private string m_hit_se;
    public string hit_se { get{ return m_hit_se; } }

    /// <summary> 使用時エフェクトセット</summary>
    private string m_use_effect;
    public string use_effect{get{return m_use_effect;}}

    /// <summary> hit時エフェクトセット</summary>
    private string m_hit_effect;
    public string hit_effect{get{return m_hit_effect;}}

    /// <summary>Bookで使用している</summary>
    private string m_description;
    public string description{get{return m_description;}}

    /// <summary>battle画面で使用している</summary>
    private string m_battle_description;
    public string battle_description{get{return m_battle_description;}}

    /// <summary>ItemListで表示している</summary>
    private string m_use_description;
    public string use_description{get{return m_use_description;}}

    /// <summary>モデル</summary>
    private string m_model;
    public string model{get{return m_model;}}

    private bool m_is_visible;
    public bool is_visible { get { return m_is_visible; } }


    /// <summary>
    /// Fills the fields from one data row and reports success. Fields are read one at a time in
    /// declaration order. The first _parse that returns false ends the method with false, so fields
    /// after that point are never read and keep whatever value they had before the call.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A missing row fails at once, before any field is touched.
        if(i_Data == null) return false;

        if(!_parse(ref m_tool_id, i_Data, "tool_id", true)) return false;

        if(!_parse(ref m_name, i_Data, "name", true)) return false;

        if(!_parse(ref m_type, i_Data, "type")) return false;

        if(!_parse(ref m_kind, i_Data, "kind")) return false;

        if(!_parse(ref m_rarity, i_Data, "rarity")) return false;

        if(!_parse(ref m_is_disposable, i_Data, "is_disposable")) return false;

        if(!_parse(ref m_price, i_Data, "price")) return false;

        if(!_parse(ref m_sale_price, i_Data, "sale_price")) return false;

        // The field is an int?, so by ref matching this call binds to the nullable overload of
        // _parse, and the value may remain null.
        if(!_parse(ref m_mt, i_Data, "mt")) return false;

        if(!_parse(ref m_condition_gender, i_Data, "condition_gender")) return false;
        if(!_parse(ref m_condition_class, i_Data, "condition_class", false)) return false;

        if(!_parse(ref m_pile, i_Data, "pile")) return false;

        if(!_parse(ref m_consumption, i_Data, "consumption")) return false;

        if(!_parse(ref m_target_1, i_Data, "target_1")) return false;

        if(!_parse(ref m_target_2, i_Data, "target_2")) return false;

        if(!_parse(ref m_target_3, i_Data, "target_3")) return false;

        if(!_parse(ref m_store_use_flag, i_Data, "store_use_flag")) return false;

        if(!_parse(ref m_map_use_flag, i_Data, "map_use_flag")) return false;

        if(!_parse(ref m_battle_use_flag, i_Data, "battle_use_flag")) return false;

        if(!_parse(ref m_tool_effect_id, i_Data, "tool_effect_id", false)) return false;

        if(!_parse(ref m_val, i_Data, "val", false)) return false;

        if(!_parse(ref m_use_se, i_Data, "use_se", false)) return false;

        if(!_parse(ref m_hit_se, i_Data, "hit_se", false)) return false;

        if(!_parse(ref m_use_effect, i_Data, "use_effect", false)) return false;

        if(!_parse(ref m_hit_effect, i_Data, "hit_effect", false)) return false;

        if(!_parse(ref m_description, i_Data, "description", true)) return false;

        if(!_parse(ref m_battle_description, i_Data, "battle_description", false)) return false;

        if(!_parse(ref m_use_description, i_Data, "use_description", false)) return false;

        if(!_parse(ref m_model, i_Data, "model", false)) return false;
        // Read through the bool overload of _parse, because this field is a bool rather than an
        // int flag like the *_use_flag fields.
        if (!_parse(ref m_is_visible, i_Data, "is_visible")) return false;

        // Reached only when every field above parsed without failure.
        return true;
    }


    /// <summary>
    /// Serialises the parsed fields into one record. The values are joined by commas in the order
    /// initialize reads them and ended by a semicolon, with no quoting or escaping.
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        // StringBuilder.Append writes nothing for a null string or a null int?, so an unset mt or
        // condition_class leaves an empty slot such as ",," and the field count stays the same.
        // The bool is written as True or False, so a record can end in ",True;".
        return sb.Append(
            m_tool_id).Append(",").Append(
            m_name).Append(",").Append(
            m_type).Append(",").Append(
            m_kind).Append(",").Append(
            m_rarity).Append(",").Append(
            m_is_disposable).Append(",").Append(
            m_price).Append(",").Append(
            m_sale_price).Append(",").Append(
            m_mt).Append(",").Append(
            m_condition_gender).Append(",").Append(
            m_condition_class).Append(",").Append(
            m_pile).Append(",").Append(
            m_consumption).Append(",").Append(
            m_target_1).Append(",").Append(
            m_target_2).Append(",").Append(
            m_target_3).Append(",").Append(
            m_store_use_flag).Append(",").Append(
            m_map_use_flag).Append(",").Append(
            m_battle_use_flag).Append(",").Append(
            m_tool_effect_id).Append(",").Append(
            m_val).Append(",").Append(
            m_use_se).Append(",").Append(
            m_hit_se).Append(",").Append(
            m_use_effect).Append(",").Append(
            m_hit_effect).Append(",").Append(
            m_description).Append(",").Append(
            m_battle_description).Append(",").Append(
            m_use_description).Append(",").Append(
            m_model).Append(",").Append(
                m_is_visible).Append(
            ";").ToString();
    }
}
