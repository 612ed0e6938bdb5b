/*
 * Wraps one owned item of any table type for listing and sorting. A constructor runs init for
 * defaults and then SetData, which keeps the user and master property objects and copies skill,
 * porting and description details according to table_type. SetData also scans the user's
 * characters, tanks or tank bases to set is_equip. Most getters read straight through to the
 * wrapped properties, while table_prio and type_prio turn codes into ranks from two lookup tables
 * that SortItem compares in turn.
 */
using System.Collections.Generic;

public class UserItemParam
{
    /// <summary>
    /// Rank of each table type for table_prio; its values 0 to 6 are distinct, so equal table_prio
    /// means equal table type, and a table type missing here makes table_prio throw
    /// KeyNotFoundException.
    /// </summary>
    Dictionary<int, int> m_table_prio_list = new Dictionary<int, int>
    {
        { 1, 0 },
        { 2, 1 },
        { 4, 2 },
        { 6, 3 },
        { 3, 4 },
        { 7, 5 },
        { 5, 6 },
    };

    // 防具系の順番テーブル
    Dictionary<int, int> m_type_armor_prio_list = new Dictionary<int, int>
    {
        { 1, 0 },
        { 2, 10 },
        { 10, 11 },
        { 26, 12 },
        { 18, 13 },
        { 8, 20 },
        { 24, 21 },
        { 4, 30 },
        { 16, 40 },
        { 64, 50 },
        { 128, 60 },
        { 32, 70 },
        { 256, 80 },
    };

    // 共通パラメータ(User)
    IItemPropertyUser m_item_property_user = null;
    // 共通パラメータ(Master)
    IItemPropertyMaster m_item_property_master = null;

    // 所持数
    public int num { get; private set; }
    public long user_item_id { get { return m_item_property_user.user_item_id; } }
    public int is_protect { get { return m_item_property_user.is_protect; } }
    public int enhance_num {
        get {
            int enhance_num = m_item_property_user.GetEnhanceNumber();
            // A negative enhance number is shown as 0, e.g. -1 becomes 0.
            return (0 <= enhance_num) ? enhance_num : 0;
        }
    }
    public int skill_level { get; private set; }
    public string porting_id { get; private set; }
    public int porting_count { get; private set; }
    public string description { get; private set; }
    public int store_use_flag { get; private set; }
    public string skill_id_1 { get; private set; }
    public string skill_id_2 { get; private set; }
    public string skill_id_3 { get; private set; }
    public IItemPropertyUser item_property_user { get { return m_item_property_user; } }
    public string mst_id { get { return m_item_property_master.item_id; } }
    public string name { get { return m_item_property_user.GetNameForDisplay(); } }
    public string sort_name { get { return m_item_property_user.name; } }

    public bool is_new
    {
        get
        {
            var item = Global.param.user.GetUserGetItemDataByItemId(this.mst_id, false);
            // True only when a get-item record for this master id exists and is_check is 0; no
            // record gives false.
            return (item != null) && (item.is_check == 0);
        }
    }

    public int rarity { get { return m_item_property_user.rarity; } }
    public int type { get { return m_item_property_user.type; } }
    public int kind { get { return m_item_property_user.kind; } }
    public int is_disposable { get { return m_item_property_user.is_disposable; } }
    public int price {
        get {
            var price = m_item_property_user.gold_price;

            return price;
        }
    }
    public string icon { get { return m_item_property_master.icon; } }
    public bool throw_check { get; set; }

    // テーブル種別
    public int table_type { get { return m_item_property_master.table_type; } }
    public bool is_equip { get; private set; }

    // ショップテキストにつけるカテゴリ名
    public int category { get { return m_item_property_master.GetShopCategory(); } }

    // ソート用情報
    public int table_prio { get { return m_table_prio_list[table_type]; } }
    public int type_prio
    {
        get
        {
            // Armor types rank through the armor table, e.g. type 26 gets 12 and sorts between
            // type 10 (11) and type 18 (13); an armor type missing from it throws, while other
            // tables use the raw type.
            if (table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR)
            {
                return m_type_armor_prio_list[type];
            }
            else
            {
                return type;
            }
        }
    }

    public UserItemParam(IItemPropertyUser i_item_property)
    {
        // num stays at -1 from init unless the two-argument constructor supplies a count.
        init();
        SetData(i_item_property);
    }

    public UserItemParam(IItemPropertyUser i_item_property, int i_num)
    {
        init();
        SetData(i_item_property);
        num = i_num;
    }

    void init()
    {
        // Defaults for fields that only some table types fill in SetData.
        num = -1;
        store_use_flag = 0;
        throw_check = false;
        is_equip = false;
        skill_level = 0;
        skill_id_1 = string.Empty;
        skill_id_2 = string.Empty;
        skill_id_3 = string.Empty;
        porting_id = string.Empty;
        porting_count = 0;
    }

    // 武器、防具、アイテムの区別なく登録
    public void SetData(IItemPropertyUser i_item_property)
    {
        m_item_property_user = i_item_property;
        // The master property is always taken from the user property passed in.
        m_item_property_master = m_item_property_user.property_master;

        // 個別用パラメータ登録
        if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON)
        {
            NR_parts_user_character_weapon param = i_item_property as NR_parts_user_character_weapon;

            // Weapons take their description from the user record itself; every other table reads
            // it from master_data.
            description = param.description;
            skill_level = param.skill_level;
            skill_id_1 = param.master_data.skill_id_1;
            skill_id_2 = param.master_data.skill_id_2;
            skill_id_3 = param.master_data.skill_id_3;
            porting_id = param.porting_character_weapon_id;
            porting_count = param.porting_count;

            // is_equip becomes true at the first character wearing this weapon, and the scan stops
            // there.
            foreach (var character in Global.param.user.user_character_list)
            {
                if (AppUtility.IsEquipCharaWeapon(character.Value, param))
                { is_equip = true; break; }
            }
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.CHARACTER_ARMOR)
        {
            NR_parts_user_character_armor param = i_item_property as NR_parts_user_character_armor;

            skill_level = param.skill_level;
            skill_id_1 = param.master_data.skill_id_1;
            skill_id_2 = param.master_data.skill_id_2;
            skill_id_3 = param.master_data.skill_id_3;
            porting_id = param.porting_character_armor_id;
            porting_count = param.porting_count;
            description = param.master_data.description;

            foreach (var character in Global.param.user.user_character_list)
            {
                if (AppUtility.IsEquipCharaArmor(character.Value, param))
                { is_equip = true; break; }
            }
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_BASE)
        {
            NR_parts_user_tank_base param = i_item_property as NR_parts_user_tank_base;

            skill_level = param.skill_level;
            skill_id_1 = param.master_data.skill_id_1;
            skill_id_2 = param.master_data.skill_id_2;
            skill_id_3 = param.master_data.skill_id_3;
            description = param.master_data.description;

            foreach (var tank in Global.param.user.user_tank_list)
            {
                if (AppUtility.IsEquipTankBase(tank.Value, param, true))
                { is_equip = true; break; }
            }
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_PARTS)
        {
            NR_parts_user_tank_parts param = i_item_property as NR_parts_user_tank_parts;

            skill_level = param.skill_level;
            skill_id_1 = param.master_data.skill_id_1;
            skill_id_2 = param.master_data.skill_id_2;
            skill_id_3 = param.master_data.skill_id_3;
            porting_id = param.porting_tank_parts_id;
            porting_count = param.porting_count;
            description = param.master_data.description;

            foreach (var tank in Global.param.user.user_tank_list)
            {
                if (AppUtility.IsEquipTankParts(tank.Value, param))
                { is_equip = true; break; }
            }

            // 義足身体のチェック
            if (is_equip == false && param.fix_user_tank_base_id != 0)
            {
                foreach (var tank in Global.param.user.user_tank_base_list)
                {
                    if (AppUtility.IsEquipFixTankParts(tank.Value, param))
                    { is_equip = true; break; }
                }
            }
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_OTHER)
        {
            NR_parts_user_tank_other param = i_item_property as NR_parts_user_tank_other;

            description = param.master_data.description;

            foreach (var tank in Global.param.user.user_tank_list)
            {
                if (AppUtility.IsEquipTankOther(tank.Value, param))
                { is_equip = true; break; }
            }
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL)
        {
            NR_parts_user_tank_shell param = i_item_property as NR_parts_user_tank_shell;

            // Shells copy only their description and never run an equip check, so is_equip stays
            // false.
            description = param.master_data.description;
        }
        else if (m_item_property_user.table_type == (int)MLConstantEnum.TABLE_TYPE.TOOL)
        {
            NR_parts_user_tool param = i_item_property as NR_parts_user_tool;
            description = param.master_data.description;

            // store_use_flag is copied only for tools; all other types keep 0.
            store_use_flag = param.master_data.store_use_flag;
        }
    }

    /// <summary>
    /// Comparison for List.Sort: negative puts a first. Keys apply in order: master price, table
    /// rank, type rank, kind, sort name, master id, then count with the larger count first.
    /// </summary>
    public static int SortItem(UserItemParam a, UserItemParam b)
    {
        int rc;

        // ★ショップ用ソート
        rc = a.item_property_user.mt_price.CompareTo(b.item_property_user.mt_price);
        if (rc != 0) { return rc; }

        // ★テーブル順
        rc = a.table_prio.CompareTo(b.table_prio);
        if (rc != 0) { return rc; }

        // ★Type順
        if (a.type != b.type)
        {
            // Type rank is compared only when raw types differ, so armor types are ordered by
            // their table ranks.
            rc = a.type_prio.CompareTo(b.type_prio);
            if (rc != 0) { return rc; }
        }

        // Kind is skipped for weapons; checking only a suffices because equal table ranks mean
        // both items share a table type.
        if (a.table_type != (int)MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON)
        {
            // ★Kind順
            rc = a.kind.CompareTo(b.kind);
            if (rc != 0) { return rc; }
        }

        // ★表示名順(ひらがなの並びなので,50音順と同等)
        if (a.sort_name != b.sort_name)
        {
            // Display names are compared with string CompareTo before falling back to master ids.
            return a.sort_name.CompareTo(b.sort_name);
        }

        // ★種類順
        if (a.mst_id != b.mst_id)
        {
            // Items with the same master id end on count, e.g. counts 5 and 2 put the 5 first.
            return a.mst_id.CompareTo(b.mst_id);
        }

        // ★所持数順
        return b.num.CompareTo(a.num);
    }
}
