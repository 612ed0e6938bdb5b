/*
 * Holds three master-data record types that each load one row from a key-to-value dictionary and
 * expose its columns as read-only public properties. Every column lives only in a private *_enc
 * field in transformed form: integers are bit-complemented, XORed with a constant, or both, and
 * strings are kept as Base64 of their UTF-8 bytes, with null kept as null. The public getters and
 * the private m_ properties all go through a private *_value property that applies or undoes that
 * transform, and apart from field initializers nothing else reads or writes the *_enc fields.
 * initialize fills the columns in a fixed order through the inherited _parse helper and stops at
 * the first failure. getCombinationData joins the decoded columns into one comma-separated string
 * that ends in a semicolon.
 */
using System.Collections.Generic;
using System;


// ================================
// ダイグアイテムマスタ
// ================================
[System.Serializable]
public class NR_parts_mst_dig_item : NR_Base_parts
{
    /// <summary>
    /// Private read-write view of dig_item_id. Like every m_ property in these classes, it forwards
    /// to the matching *_value property, so any assignment passes through the same transform that
    /// initialize uses.
    /// </summary>
    int m_dig_item_id
    {
        get
        {
            return dig_item_id_value;
        }
        set
        {
            dig_item_id_value = value;
        }
    }
    /// <summary>
    /// Read-only for callers. Before any value is stored, dig_item_id_enc is 0, which decodes as ~0
    /// = -1, not 0.
    /// </summary>
    public int dig_item_id
    {
        get
        {
            return dig_item_id_value;
        }
    }
    int m_no
    {
        get
        {
            return no_value;
        }
        set
        {
            no_value = value;
        }
    }
    /// <summary>
    /// no_enc starts at 0, so before initialize this decodes to the XOR constant itself rather than
    /// 0.
    /// </summary>
    public int no
    {
        get
        {
            return no_value;
        }
    }
    int m_rate
    {
        get
        {
            return rate_value;
        }
        set
        {
            rate_value = value;
        }
    }
    /// <summary>
    /// Also starts as ~0 = -1 until a value is stored.
    /// </summary>
    public int rate
    {
        get
        {
            return rate_value;
        }
    }
    string m_item_id
    {
        get
        {
            return item_id_value;
        }
        set
        {
            item_id_value = value;
        }
    }
    /// <summary>
    /// Null until the column is stored, because item_id_enc has no initializer and the getter keeps
    /// null as null.
    /// </summary>
    public string item_id
    {
        get
        {
            return item_id_value;
        }
    }
    int m_num
    {
        get
        {
            return num_value;
        }
        set
        {
            num_value = value;
        }
    }
    public int num
    {
        get
        {
            return num_value;
        }
    }

    /// <summary>
    /// Returns false on a null dictionary. For each column in turn, it seeds a local with the
    /// current decoded value, lets _parse update that local by ref from the named key, and stores
    /// it back through the *_value setter only when _parse returns true. A failure returns false at
    /// once, so columns parsed earlier keep their new values and later columns keep their old ones.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }

        // Seeding the local with the current value means that, if _parse leaves it unchanged, the
        // store-back re-encodes the same number and the field does not change.
        int digItemId = dig_item_id_value;
        if (! _parse(ref digItemId, i_Data, "dig_item_id"))
        {
            return false;
        }
        dig_item_id_value = digItemId;
        
        int no = no_value;
        if (! _parse(ref no, i_Data, "no"))
        {
            return false;
        }
        no_value = no;
        
        int rate = rate_value;
        if (! _parse(ref rate, i_Data, "rate"))
        {
            return false;
        }
        rate_value = rate;
        
        string itemId = item_id_value;
        if (! _parse(ref itemId, i_Data, "item_id",true))
        {
            return false;
        }
        item_id_value = itemId;
        
        int num = num_value;
        if (! _parse(ref num, i_Data, "num"))
        {
            return false;
        }
        num_value = num;
        
        return true;
    }

    /// <summary>
    /// Joins the five decoded columns in the order they are declared, separated by commas, with a
    /// semicolon at the end. For example, dig_item_id 3, no 1, rate 50, item_id "A1" and num 2 give
    /// "3,1,50,A1,2;". A null item_id appends nothing, which leaves two commas side by side.
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        return sb
            .Append(dig_item_id_value)
            .Append(",")
            .Append(no_value)
            .Append(",")
            .Append(rate_value)
            .Append(",")
            .Append(item_id_value)
            .Append(",")
            .Append(num_value)
            .Append(";")
            .ToString();
    }
    // Property
    int dig_item_id_value
    {
        // Complement is its own inverse (~~v == v), so the setter and getter round-trip any int. A
        // stored 5 is held as -6 and read back as 5.
        get
        {
            return ~dig_item_id_enc;
        }
        set
        {
            dig_item_id_enc = ~value;
        }
    }
    int no_value
    {
        // XOR with the same constant in get and set cancels out: C ^ (C ^ v) == v for every int,
        // and no overflow can occur.
        get
        {
            return -702067916 ^ no_enc;
        }
        set
        {
            no_enc = -702067916 ^ value;
        }
    }
    /// <summary>
    /// Same complement round-trip as dig_item_id_value.
    /// </summary>
    int rate_value
    {
        get
        {
            return ~rate_enc;
        }
        set
        {
            rate_enc = ~value;
        }
    }
    string item_id_value
    {
        // The setter stores the UTF-8 bytes as Base64, so "ab" is held as "YWI=", and the getter
        // reverses both steps. The null checks on each side keep null as null instead of handing
        // null to the conversion calls, which would throw.
        get
        {
            return item_id_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_enc)) : null;
        }
        set {
            item_id_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int num_value
    {
        // Complement round-trip. An unset num_enc of 0 reads as -1.
        get
        {
            return ~num_enc;
        }
        set
        {
            num_enc = ~value;
        }
    }
    /// <summary>
    /// These five fields are the record's only state, so they are what a field-based serializer
    /// sees for this [Serializable] class. With no initializers, the complemented columns read -1
    /// before initialize.
    /// </summary>
    int dig_item_id_enc;
    int no_enc;
    int rate_enc;
    string item_id_enc;
    int num_enc;
}



// ================================
// 分解マスタ
// ================================
[System.Serializable]
public class NR_parts_mst_dismantle : NR_Base_parts
{
    /// <summary>
    /// Private read-write view that forwards to dismantle_id_value. The public dismantle_id below
    /// exposes the same decoded value read-only.
    /// </summary>
    int m_dismantle_id
    {
        get
        {
            return dismantle_id_value;
        }
        set
        {
            dismantle_id_value = value;
        }
    }
    /// <summary>
    /// dismantle_id_enc starts at 0, so before initialize this reads back as the XOR constant, not
    /// 0.
    /// </summary>
    public int dismantle_id
    {
        get
        {
            return dismantle_id_value;
        }
    }
    string m_dismantle_item_id
    {
        get
        {
            return dismantle_item_id_value;
        }
        set
        {
            dismantle_item_id_value = value;
        }
    }
    /// <summary>
    /// Null until stored, since dismantle_item_id_enc starts null.
    /// </summary>
    public string dismantle_item_id
    {
        get
        {
            return dismantle_item_id_value;
        }
    }
    string m_item_id_1
    {
        get
        {
            return item_id_1_value;
        }
        set
        {
            item_id_1_value = value;
        }
    }
    public string item_id_1
    {
        get
        {
            return item_id_1_value;
        }
    }
    int m_item_num_1
    {
        get
        {
            return item_num_1_value;
        }
        set
        {
            item_num_1_value = value;
        }
    }
    /// <summary>
    /// Reads 0 before initialize, because item_num_1_enc is initialized to -1 and ~(-1) = 0.
    /// </summary>
    public int item_num_1
    {
        get
        {
            return item_num_1_value;
        }
    }
    string m_item_id_2
    {
        get
        {
            return item_id_2_value;
        }
        set
        {
            item_id_2_value = value;
        }
    }
    public string item_id_2
    {
        get
        {
            return item_id_2_value;
        }
    }
    int m_item_num_2
    {
        get
        {
            return item_num_2_value;
        }
        set
        {
            item_num_2_value = value;
        }
    }
    /// <summary>
    /// Also reads 0 before initialize. The initializer of item_num_2_enc is matched to the two-step
    /// transform in item_num_2_value.
    /// </summary>
    public int item_num_2
    {
        get
        {
            return item_num_2_value;
        }
    }
    string m_item_id_3
    {
        get
        {
            return item_id_3_value;
        }
        set
        {
            item_id_3_value = value;
        }
    }
    public string item_id_3
    {
        get
        {
            return item_id_3_value;
        }
    }
    int m_item_num_3
    {
        get
        {
            return item_num_3_value;
        }
        set
        {
            item_num_3_value = value;
        }
    }
    public int item_num_3
    {
        get
        {
            return item_num_3_value;
        }
    }
    string m_item_id_4
    {
        get
        {
            return item_id_4_value;
        }
        set
        {
            item_id_4_value = value;
        }
    }
    public string item_id_4
    {
        get
        {
            return item_id_4_value;
        }
    }
    int m_item_num_4
    {
        get
        {
            return item_num_4_value;
        }
        set
        {
            item_num_4_value = value;
        }
    }
    /// <summary>
    /// Reads 0 before initialize, because item_num_4_enc starts equal to the XOR constant used by
    /// its getter.
    /// </summary>
    public int item_num_4
    {
        get
        {
            return item_num_4_value;
        }
    }
    string m_item_id_5
    {
        get
        {
            return item_id_5_value;
        }
        set
        {
            item_id_5_value = value;
        }
    }
    public string item_id_5
    {
        get
        {
            return item_id_5_value;
        }
    }
    int m_item_num_5
    {
        get
        {
            return item_num_5_value;
        }
        set
        {
            item_num_5_value = value;
        }
    }
    public int item_num_5
    {
        get
        {
            return item_num_5_value;
        }
    }
    /// <summary>
    /// Reads twelve columns in a fixed order: dismantle_id, dismantle_item_id, then five slots,
    /// each with item_id_n before item_num_n. It uses the same seed, parse and store-back steps as
    /// the other records, so a failure part-way leaves earlier columns updated and returns false.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }

        int dismantleId = dismantle_id_value;
        if (! _parse(ref dismantleId, i_Data, "dismantle_id"))
        {
            return false;
        }
        dismantle_id_value = dismantleId;
        
        string dismantleItemId = dismantle_item_id_value;
        if (! _parse(ref dismantleItemId, i_Data, "dismantle_item_id",true))
        {
            return false;
        }
        dismantle_item_id_value = dismantleItemId;
        
        string itemId1 = item_id_1_value;
        if (! _parse(ref itemId1, i_Data, "item_id_1",false))
        {
            return false;
        }
        item_id_1_value = itemId1;
        
        int itemNum1 = item_num_1_value;
        if (! _parse(ref itemNum1, i_Data, "item_num_1"))
        {
            return false;
        }
        item_num_1_value = itemNum1;
        
        string itemId2 = item_id_2_value;
        if (! _parse(ref itemId2, i_Data, "item_id_2",false))
        {
            return false;
        }
        item_id_2_value = itemId2;
        
        int itemNum2 = item_num_2_value;
        if (! _parse(ref itemNum2, i_Data, "item_num_2"))
        {
            return false;
        }
        item_num_2_value = itemNum2;
        
        string itemId3 = item_id_3_value;
        if (! _parse(ref itemId3, i_Data, "item_id_3",false))
        {
            return false;
        }
        item_id_3_value = itemId3;
        
        int itemNum3 = item_num_3_value;
        if (! _parse(ref itemNum3, i_Data, "item_num_3"))
        {
            return false;
        }
        item_num_3_value = itemNum3;
        
        string itemId4 = item_id_4_value;
        if (! _parse(ref itemId4, i_Data, "item_id_4",false))
        {
            return false;
        }
        item_id_4_value = itemId4;
        
        int itemNum4 = item_num_4_value;
        if (! _parse(ref itemNum4, i_Data, "item_num_4"))
        {
            return false;
        }
        item_num_4_value = itemNum4;
        
        string itemId5 = item_id_5_value;
        if (! _parse(ref itemId5, i_Data, "item_id_5",false))
        {
            return false;
        }
        item_id_5_value = itemId5;
        
        int itemNum5 = item_num_5_value;
        if (! _parse(ref itemNum5, i_Data, "item_num_5"))
        {
            return false;
        }
        item_num_5_value = itemNum5;
        
        return true;
    }

    /// <summary>
    /// Writes the twelve decoded columns in the same order initialize reads them. For example, id
    /// 10, dismantle item "ORE" and two filled slots ("A", 2) and ("B", 1), with the rest left at
    /// their defaults, give "10,ORE,A,2,B,1,,0,,0,,0;". The null ids append nothing and the default
    /// counts print 0.
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        return sb
            .Append(dismantle_id_value)
            .Append(",")
            .Append(dismantle_item_id_value)
            .Append(",")
            .Append(item_id_1_value)
            .Append(",")
            .Append(item_num_1_value)
            .Append(",")
            .Append(item_id_2_value)
            .Append(",")
            .Append(item_num_2_value)
            .Append(",")
            .Append(item_id_3_value)
            .Append(",")
            .Append(item_num_3_value)
            .Append(",")
            .Append(item_id_4_value)
            .Append(",")
            .Append(item_num_4_value)
            .Append(",")
            .Append(item_id_5_value)
            .Append(",")
            .Append(item_num_5_value)
            .Append(";")
            .ToString();
    }
    // Property
    int dismantle_id_value
    {
        // XOR round-trip: the setter stores C ^ v, and the getter's C ^ (C ^ v) returns v.
        get
        {
            return 1737705784 ^ dismantle_id_enc;
        }
        set
        {
            dismantle_id_enc = 1737705784 ^ value;
        }
    }
    string dismantle_item_id_value
    {
        get
        {
            return dismantle_item_id_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (dismantle_item_id_enc)) : null;
        }
        set {
            dismantle_item_id_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    string item_id_1_value
    {
        // The UTF-8 plus Base64 round-trip used by every string column here, with null preserved
        // on both sides.
        get
        {
            return item_id_1_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_1_enc)) : null;
        }
        set {
            item_id_1_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int item_num_1_value
    {
        // Complement round-trip. The -1 initializer of item_num_1_enc makes the default decode to
        // 0.
        get
        {
            return ~item_num_1_enc;
        }
        set
        {
            item_num_1_enc = ~value;
        }
    }
    string item_id_2_value
    {
        get
        {
            return item_id_2_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_2_enc)) : null;
        }
        set {
            item_id_2_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int item_num_2_value
    {
        // Combines both transforms. The setter stores C ^ ~v, and the getter returns ~(C ^ enc),
        // so the XORs cancel and then the complements cancel. The initializer 1306633879 is ~C, so
        // the default decodes as ~(C ^ ~C) = ~(-1) = 0.
        get
        {
            return ~(-1306633880 ^ item_num_2_enc);
        }
        set
        {
            item_num_2_enc = -1306633880 ^ ~value;
        }
    }
    string item_id_3_value
    {
        get
        {
            return item_id_3_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_3_enc)) : null;
        }
        set {
            item_id_3_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int item_num_3_value
    {
        // Plain complement, like item_num_1 and item_num_5.
        get
        {
            return ~item_num_3_enc;
        }
        set
        {
            item_num_3_enc = ~value;
        }
    }
    string item_id_4_value
    {
        get
        {
            return item_id_4_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_4_enc)) : null;
        }
        set {
            item_id_4_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int item_num_4_value
    {
        // XOR only. Since item_num_4_enc starts equal to C, the default decodes as C ^ C = 0.
        get
        {
            return -937611179 ^ item_num_4_enc;
        }
        set
        {
            item_num_4_enc = -937611179 ^ value;
        }
    }
    string item_id_5_value
    {
        get
        {
            return item_id_5_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (item_id_5_enc)) : null;
        }
        set {
            item_id_5_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int item_num_5_value
    {
        // Complement round-trip. The -1 initializer makes the default 0.
        get
        {
            return ~item_num_5_enc;
        }
        set
        {
            item_num_5_enc = ~value;
        }
    }
    /// <summary>
    /// Each item_num_n initializer makes its column read 0 before initialize, whatever transform
    /// that column uses. The id and string fields have no initializer, so dismantle_id reads the
    /// XOR constant and the strings read null.
    /// </summary>
    int dismantle_id_enc;
    string dismantle_item_id_enc;
    string item_id_1_enc;
    string item_id_2_enc;
    string item_id_3_enc;
    string item_id_4_enc;
    string item_id_5_enc;
    int item_num_1_enc = -1;
    int item_num_2_enc = 1306633879;
    int item_num_3_enc = -1;
    int item_num_4_enc = -937611179;
    int item_num_5_enc = -1;
}



// ================================
// ダンジョンマスタ
// ================================
[System.Serializable]
public class NR_parts_mst_dungeon : NR_Base_parts
{
    /// <summary>
    /// Private read-write view that forwards to dungeon_id_value, like the other m_ properties in
    /// this class.
    /// </summary>
    string m_dungeon_id
    {
        get
        {
            return dungeon_id_value;
        }
        set
        {
            dungeon_id_value = value;
        }
    }
    public string dungeon_id
    {
        get
        {
            return dungeon_id_value;
        }
    }
    string m_map_id
    {
        get
        {
            return map_id_value;
        }
        set
        {
            map_id_value = value;
        }
    }
    public string map_id
    {
        get
        {
            return map_id_value;
        }
    }
    string m_position_id
    {
        get
        {
            return position_id_value;
        }
        set
        {
            position_id_value = value;
        }
    }
    /// <summary>
    /// Null until initialize stores a value, since position_id_enc starts null.
    /// </summary>
    public string position_id
    {
        get
        {
            return position_id_value;
        }
    }
    string m_name
    {
        get
        {
            return name_value;
        }
        set
        {
            name_value = value;
        }
    }
    public string name
    {
        get
        {
            return name_value;
        }
    }
    int m_is_valid
    {
        get
        {
            return is_valid_value;
        }
        set
        {
            is_valid_value = value;
        }
    }
    /// <summary>
    /// Reads 1 before initialize, because is_valid_enc starts at -2 and ~(-2) = 1.
    /// </summary>
    public int is_valid
    {
        get
        {
            return is_valid_value;
        }
    }

    /// <summary>
    /// Reads five columns in order: the dungeon id, map id, position id and name strings, then the
    /// is_valid integer. It uses the same per-column seed, parse and store-back steps, and returns
    /// false on the first failed column while keeping the columns already stored.
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }

        string dungeonId = dungeon_id_value;
        if (! _parse(ref dungeonId, i_Data, "dungeon_id",true))
        {
            return false;
        }
        dungeon_id_value = dungeonId;
        
        string mapId = map_id_value;
        if (! _parse(ref mapId, i_Data, "map_id",true))
        {
            return false;
        }
        map_id_value = mapId;
        
        string positionId = position_id_value;
        if (! _parse(ref positionId, i_Data, "position_id",false))
        {
            return false;
        }
        position_id_value = positionId;
        
        string name = name_value;
        if (! _parse(ref name, i_Data, "name",true))
        {
            return false;
        }
        name_value = name;
        
        int isValid = is_valid_value;
        if (! _parse(ref isValid, i_Data, "is_valid"))
        {
            return false;
        }
        is_valid_value = isValid;
        
        return true;
    }

    /// <summary>
    /// Joins the five decoded columns with commas and ends with a semicolon. For example, "D1",
    /// "M1", a null position, "Cave" and 1 give "D1,M1,,Cave,1;".
    /// </summary>
    public string getCombinationData()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        return sb
            .Append(dungeon_id_value)
            .Append(",")
            .Append(map_id_value)
            .Append(",")
            .Append(position_id_value)
            .Append(",")
            .Append(name_value)
            .Append(",")
            .Append(is_valid_value)
            .Append(";")
            .ToString();
    }
    // Property
    string dungeon_id_value
    {
        // Each string column here round-trips through UTF-8 bytes and Base64 and keeps null as
        // null.
        get
        {
            return dungeon_id_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (dungeon_id_enc)) : null;
        }
        set {
            dungeon_id_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    string map_id_value
    {
        get
        {
            return map_id_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (map_id_enc)) : null;
        }
        set {
            map_id_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    string position_id_value
    {
        get
        {
            return position_id_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (position_id_enc)) : null;
        }
        set {
            position_id_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    string name_value
    {
        get
        {
            return name_enc != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (name_enc)) : null;
        }
        set {
            name_enc = value != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (value)) : null;
        }
    }
    int is_valid_value
    {
        // Complement round-trip. A stored 0 is held as -1 and a stored 1 as -2.
        get
        {
            return ~is_valid_enc;
        }
        set
        {
            is_valid_enc = ~value;
        }
    }
    /// <summary>
    /// The record's only state. The string fields start null, and the -2 initializer gives is_valid
    /// a default of 1 rather than 0.
    /// </summary>
    string dungeon_id_enc;
    string map_id_enc;
    string position_id_enc;
    string name_enc;
    int is_valid_enc = -2;
}
