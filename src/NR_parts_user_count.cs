[System.Serializable]
public class NR_parts_user_count : NR_Base_parts
{
    private long encoded_user_id = 0L;
    private int encoded_character_create_count = -1;
    private int encoded_character_die_count = -1;
    private int encoded_rank_die_count = 1326149240;
    private int encoded_win_monster_battle_count = 280572947;
    private int encoded_lose_monster_battle_count = -1;
    private int encoded_win_wanted_battle_count = 53847123;
    private int encoded_lose_wanted_battle_count = -1979961420;
    private int encoded_battle_critical_count = -1258902622;
    private int encoded_treasure_count = -1;
    private int encoded_treasure_item_count = -1311945908;
    private int encoded_deposit_count = 433253793;
    private int encoded_deposit_item_count = 1575478351;
    private int encoded_sale_item_count = -605666974;
    private int encoded_throw_item_count = 1244783919;
    private int encoded_enhance_count = -1;
    private int encoded_enhance_equip_skill_count = -1841628155;
    private int encoded_develop_count = -1;
    private int encoded_dismantle_count = -888086262;
    private int encoded_transplant_count = -1;
    private int encoded_quest_complete_count = -1649199696;
    private int encoded_target_complete_count = -1;
    private int encoded_wanted_complete_count = 1812797465;
    private int encoded_odaijin_pine_count = 286537277;
    private int encoded_odaijin_bamboo_count = 1694109711;
    private int encoded_odaijin_plum_count = -65820413;
    private int encoded_bar_menu_count = -1311246187;
    private int encoded_rental_tank_count = -286229860;
    private int encoded_have_tank_count = -102578984;
    private int encoded_machine_buy_count = 1037733341;
    private int encoded_machine_hit_count = -1;
    private int encoded_buy_shop_item_count = -1;
    private int encoded_send_friend_count = 2059419000;
    private int encoded_employ_count = -1;
    private int encoded_employed_count = -1282478981;
    private int encoded_helped_win_count = -328939384;
    private int encoded_turn_gacha_count = 245466997;
    private int encoded_gacha_ur_item_count = 1989993848;
    private int encoded_gacha_sr_item_count = -1635110921;
    private int encoded_gacha_r_item_count = -1189719241;
    private int encoded_gacha_uc_item_count = -20779458;
    private int encoded_gacha_c_item_count = -441504331;
    private int encoded_total_mt = 29447364;
    private long encoded_total_gold = -1596179603L;
    private long encoded_total_hpt = -1L;
    private int encoded_total_recovery_pt = -1;
    private int encoded_total_voice_ticket = -1;
    private int encoded_max_mt = 137929402;
    private int encoded_max_gold = 680003913;
    private int encoded_max_hpt = -1;
    private int encoded_max_recovery_pt = -1;
    private int encoded_max_voice_ticket = -198444918;
    private int encoded_max_ranking_rank = -1;

    private long decoded_user_id {
        get {
            return ~encoded_user_id;
        }
        set {
            encoded_user_id = ~value;
        }
    }
    private long m_user_id {
        get {
            return decoded_user_id;
        }
        set {
            decoded_user_id = value;
        }
    }
    public long user_id { get { return decoded_user_id; } }

    private int decoded_character_create_count {
        get {
            return ~encoded_character_create_count;
        }
        set {
            encoded_character_create_count = ~value;
        }
    }
    private int m_character_create_count {
        get {
            return decoded_character_create_count;
        }
        set {
            decoded_character_create_count = value;
        }
    }
    public int character_create_count { get { return decoded_character_create_count; } }

    private int decoded_character_die_count {
        get {
            return ~encoded_character_die_count;
        }
        set {
            encoded_character_die_count = ~value;
        }
    }
    private int m_character_die_count {
        get {
            return decoded_character_die_count;
        }
        set {
            decoded_character_die_count = value;
        }
    }
    public int character_die_count { get { return decoded_character_die_count; } }

    private int decoded_rank_die_count {
        get {
            return ~(-1326149241 ^ encoded_rank_die_count);
        }
        set {
            encoded_rank_die_count = -1326149241 ^ ~value;
        }
    }
    private int m_rank_die_count {
        get {
            return decoded_rank_die_count;
        }
        set {
            decoded_rank_die_count = value;
        }
    }
    public int rank_die_count { get { return decoded_rank_die_count; } }

    private int decoded_win_monster_battle_count {
        get {
            return 280572947 ^ encoded_win_monster_battle_count;
        }
        set {
            encoded_win_monster_battle_count = 280572947 ^ value;
        }
    }
    private int m_win_monster_battle_count {
        get {
            return decoded_win_monster_battle_count;
        }
        set {
            decoded_win_monster_battle_count = value;
        }
    }
    public int win_monster_battle_count { get { return decoded_win_monster_battle_count; } }

    private int decoded_lose_monster_battle_count {
        get {
            return ~encoded_lose_monster_battle_count;
        }
        set {
            encoded_lose_monster_battle_count = ~value;
        }
    }
    private int m_lose_monster_battle_count {
        get {
            return decoded_lose_monster_battle_count;
        }
        set {
            decoded_lose_monster_battle_count = value;
        }
    }
    public int lose_monster_battle_count { get { return decoded_lose_monster_battle_count; } }

    private int decoded_win_wanted_battle_count {
        get {
            return ~(-53847124 ^ encoded_win_wanted_battle_count);
        }
        set {
            encoded_win_wanted_battle_count = -53847124 ^ ~value;
        }
    }
    private int m_win_wanted_battle_count {
        get {
            return decoded_win_wanted_battle_count;
        }
        set {
            decoded_win_wanted_battle_count = value;
        }
    }
    public int win_wanted_battle_count { get { return decoded_win_wanted_battle_count; } }

    private int decoded_lose_wanted_battle_count {
        get {
            return -1979961420 ^ encoded_lose_wanted_battle_count;
        }
        set {
            encoded_lose_wanted_battle_count = -1979961420 ^ value;
        }
    }
    private int m_lose_wanted_battle_count {
        get {
            return decoded_lose_wanted_battle_count;
        }
        set {
            decoded_lose_wanted_battle_count = value;
        }
    }
    public int lose_wanted_battle_count { get { return decoded_lose_wanted_battle_count; } }

    private int decoded_battle_critical_count {
        get {
            return -1258902622 ^ encoded_battle_critical_count;
        }
        set {
            encoded_battle_critical_count = -1258902622 ^ value;
        }
    }
    private int m_battle_critical_count {
        get {
            return decoded_battle_critical_count;
        }
        set {
            decoded_battle_critical_count = value;
        }
    }
    public int battle_critical_count { get { return decoded_battle_critical_count; } }

    private int decoded_treasure_count {
        get {
            return ~encoded_treasure_count;
        }
        set {
            encoded_treasure_count = ~value;
        }
    }
    private int m_treasure_count {
        get {
            return decoded_treasure_count;
        }
        set {
            decoded_treasure_count = value;
        }
    }
    public int treasure_count { get { return decoded_treasure_count; } }

    private int decoded_treasure_item_count {
        get {
            return -1311945908 ^ encoded_treasure_item_count;
        }
        set {
            encoded_treasure_item_count = -1311945908 ^ value;
        }
    }
    private int m_treasure_item_count {
        get {
            return decoded_treasure_item_count;
        }
        set {
            decoded_treasure_item_count = value;
        }
    }
    public int treasure_item_count { get { return decoded_treasure_item_count; } }

    private int decoded_deposit_count {
        get {
            return ~(-433253794 ^ encoded_deposit_count);
        }
        set {
            encoded_deposit_count = -433253794 ^ ~value;
        }
    }
    private int m_deposit_count {
        get {
            return decoded_deposit_count;
        }
        set {
            decoded_deposit_count = value;
        }
    }
    public int deposit_count { get { return decoded_deposit_count; } }

    private int decoded_deposit_item_count {
        get {
            return ~(-1575478352 ^ encoded_deposit_item_count);
        }
        set {
            encoded_deposit_item_count = -1575478352 ^ ~value;
        }
    }
    private int m_deposit_item_count {
        get {
            return decoded_deposit_item_count;
        }
        set {
            decoded_deposit_item_count = value;
        }
    }
    public int deposit_item_count { get { return decoded_deposit_item_count; } }

    private int decoded_sale_item_count {
        get {
            return ~(605666973 ^ encoded_sale_item_count);
        }
        set {
            encoded_sale_item_count = 605666973 ^ ~value;
        }
    }
    private int m_sale_item_count {
        get {
            return decoded_sale_item_count;
        }
        set {
            decoded_sale_item_count = value;
        }
    }
    public int sale_item_count { get { return decoded_sale_item_count; } }

    private int decoded_throw_item_count {
        get {
            return ~(-1244783920 ^ encoded_throw_item_count);
        }
        set {
            encoded_throw_item_count = -1244783920 ^ ~value;
        }
    }
    private int m_throw_item_count {
        get {
            return decoded_throw_item_count;
        }
        set {
            decoded_throw_item_count = value;
        }
    }
    public int throw_item_count { get { return decoded_throw_item_count; } }

    private int decoded_enhance_count {
        get {
            return ~encoded_enhance_count;
        }
        set {
            encoded_enhance_count = ~value;
        }
    }
    private int m_enhance_count {
        get {
            return decoded_enhance_count;
        }
        set {
            decoded_enhance_count = value;
        }
    }
    public int enhance_count { get { return decoded_enhance_count; } }

    private int decoded_enhance_equip_skill_count {
        get {
            return ~(1841628154 ^ encoded_enhance_equip_skill_count);
        }
        set {
            encoded_enhance_equip_skill_count = 1841628154 ^ ~value;
        }
    }
    private int m_enhance_equip_skill_count {
        get {
            return decoded_enhance_equip_skill_count;
        }
        set {
            decoded_enhance_equip_skill_count = value;
        }
    }
    public int enhance_equip_skill_count { get { return decoded_enhance_equip_skill_count; } }

    private int decoded_develop_count {
        get {
            return ~encoded_develop_count;
        }
        set {
            encoded_develop_count = ~value;
        }
    }
    private int m_develop_count {
        get {
            return decoded_develop_count;
        }
        set {
            decoded_develop_count = value;
        }
    }
    public int develop_count { get { return decoded_develop_count; } }

    private int decoded_dismantle_count {
        get {
            return ~(888086261 ^ encoded_dismantle_count);
        }
        set {
            encoded_dismantle_count = 888086261 ^ ~value;
        }
    }
    private int m_dismantle_count {
        get {
            return decoded_dismantle_count;
        }
        set {
            decoded_dismantle_count = value;
        }
    }
    public int dismantle_count { get { return decoded_dismantle_count; } }

    private int decoded_transplant_count {
        get {
            return ~encoded_transplant_count;
        }
        set {
            encoded_transplant_count = ~value;
        }
    }
    private int m_transplant_count {
        get {
            return decoded_transplant_count;
        }
        set {
            decoded_transplant_count = value;
        }
    }
    public int transplant_count { get { return decoded_transplant_count; } }

    private int decoded_quest_complete_count {
        get {
            return ~(1649199695 ^ encoded_quest_complete_count);
        }
        set {
            encoded_quest_complete_count = 1649199695 ^ ~value;
        }
    }
    private int m_quest_complete_count {
        get {
            return decoded_quest_complete_count;
        }
        set {
            decoded_quest_complete_count = value;
        }
    }
    public int quest_complete_count { get { return decoded_quest_complete_count; } }

    private int decoded_target_complete_count {
        get {
            return ~encoded_target_complete_count;
        }
        set {
            encoded_target_complete_count = ~value;
        }
    }
    private int m_target_complete_count {
        get {
            return decoded_target_complete_count;
        }
        set {
            decoded_target_complete_count = value;
        }
    }
    public int target_complete_count { get { return decoded_target_complete_count; } }

    private int decoded_wanted_complete_count {
        get {
            return ~(-1812797466 ^ encoded_wanted_complete_count);
        }
        set {
            encoded_wanted_complete_count = -1812797466 ^ ~value;
        }
    }
    private int m_wanted_complete_count {
        get {
            return decoded_wanted_complete_count;
        }
        set {
            decoded_wanted_complete_count = value;
        }
    }
    public int wanted_complete_count { get { return decoded_wanted_complete_count; } }

    private int decoded_odaijin_pine_count {
        get {
            return ~(-286537278 ^ encoded_odaijin_pine_count);
        }
        set {
            encoded_odaijin_pine_count = -286537278 ^ ~value;
        }
    }
    private int m_odaijin_pine_count {
        get {
            return decoded_odaijin_pine_count;
        }
        set {
            decoded_odaijin_pine_count = value;
        }
    }
    public int odaijin_pine_count { get { return decoded_odaijin_pine_count; } }

    private int decoded_odaijin_bamboo_count {
        get {
            return 1694109711 ^ encoded_odaijin_bamboo_count;
        }
        set {
            encoded_odaijin_bamboo_count = 1694109711 ^ value;
        }
    }
    private int m_odaijin_bamboo_count {
        get {
            return decoded_odaijin_bamboo_count;
        }
        set {
            decoded_odaijin_bamboo_count = value;
        }
    }
    public int odaijin_bamboo_count { get { return decoded_odaijin_bamboo_count; } }

    private int decoded_odaijin_plum_count {
        get {
            return ~(65820412 ^ encoded_odaijin_plum_count);
        }
        set {
            encoded_odaijin_plum_count = 65820412 ^ ~value;
        }
    }
    private int m_odaijin_plum_count {
        get {
            return decoded_odaijin_plum_count;
        }
        set {
            decoded_odaijin_plum_count = value;
        }
    }
    public int odaijin_plum_count { get { return decoded_odaijin_plum_count; } }

    private int decoded_bar_menu_count {
        get {
            return ~(1311246186 ^ encoded_bar_menu_count);
        }
        set {
            encoded_bar_menu_count = 1311246186 ^ ~value;
        }
    }
    private int m_bar_menu_count {
        get {
            return decoded_bar_menu_count;
        }
        set {
            decoded_bar_menu_count = value;
        }
    }
    public int bar_menu_count { get { return decoded_bar_menu_count; } }

    private int decoded_rental_tank_count {
        get {
            return -286229860 ^ encoded_rental_tank_count;
        }
        set {
            encoded_rental_tank_count = -286229860 ^ value;
        }
    }
    private int m_rental_tank_count {
        get {
            return decoded_rental_tank_count;
        }
        set {
            decoded_rental_tank_count = value;
        }
    }
    public int rental_tank_count { get { return decoded_rental_tank_count; } }

    private int decoded_have_tank_count {
        get {
            return -102578984 ^ encoded_have_tank_count;
        }
        set {
            encoded_have_tank_count = -102578984 ^ value;
        }
    }
    private int m_have_tank_count {
        get {
            return decoded_have_tank_count;
        }
        set {
            decoded_have_tank_count = value;
        }
    }
    public int have_tank_count { get { return decoded_have_tank_count; } }

    private int decoded_machine_buy_count {
        get {
            return ~(-1037733342 ^ encoded_machine_buy_count);
        }
        set {
            encoded_machine_buy_count = -1037733342 ^ ~value;
        }
    }
    private int m_machine_buy_count {
        get {
            return decoded_machine_buy_count;
        }
        set {
            decoded_machine_buy_count = value;
        }
    }
    public int machine_buy_count { get { return decoded_machine_buy_count; } }

    private int decoded_machine_hit_count {
        get {
            return ~encoded_machine_hit_count;
        }
        set {
            encoded_machine_hit_count = ~value;
        }
    }
    private int m_machine_hit_count {
        get {
            return decoded_machine_hit_count;
        }
        set {
            decoded_machine_hit_count = value;
        }
    }
    public int machine_hit_count { get { return decoded_machine_hit_count; } }

    private int decoded_buy_shop_item_count {
        get {
            return ~encoded_buy_shop_item_count;
        }
        set {
            encoded_buy_shop_item_count = ~value;
        }
    }
    private int m_buy_shop_item_count {
        get {
            return decoded_buy_shop_item_count;
        }
        set {
            decoded_buy_shop_item_count = value;
        }
    }
    public int buy_shop_item_count { get { return decoded_buy_shop_item_count; } }

    private int decoded_send_friend_count {
        get {
            return ~(-2059419001 ^ encoded_send_friend_count);
        }
        set {
            encoded_send_friend_count = -2059419001 ^ ~value;
        }
    }
    private int m_send_friend_count {
        get {
            return decoded_send_friend_count;
        }
        set {
            decoded_send_friend_count = value;
        }
    }
    public int send_friend_count { get { return decoded_send_friend_count; } }

    private int decoded_employ_count {
        get {
            return ~encoded_employ_count;
        }
        set {
            encoded_employ_count = ~value;
        }
    }
    private int m_employ_count {
        get {
            return decoded_employ_count;
        }
        set {
            decoded_employ_count = value;
        }
    }
    public int employ_count { get { return decoded_employ_count; } }

    private int decoded_employed_count {
        get {
            return ~(1282478980 ^ encoded_employed_count);
        }
        set {
            encoded_employed_count = 1282478980 ^ ~value;
        }
    }
    private int m_employed_count {
        get {
            return decoded_employed_count;
        }
        set {
            decoded_employed_count = value;
        }
    }
    public int employed_count { get { return decoded_employed_count; } }

    private int decoded_helped_win_count {
        get {
            return -328939384 ^ encoded_helped_win_count;
        }
        set {
            encoded_helped_win_count = -328939384 ^ value;
        }
    }
    private int m_helped_win_count {
        get {
            return decoded_helped_win_count;
        }
        set {
            decoded_helped_win_count = value;
        }
    }
    public int helped_win_count { get { return decoded_helped_win_count; } }

    private int decoded_turn_gacha_count {
        get {
            return 245466997 ^ encoded_turn_gacha_count;
        }
        set {
            encoded_turn_gacha_count = 245466997 ^ value;
        }
    }
    private int m_turn_gacha_count {
        get {
            return decoded_turn_gacha_count;
        }
        set {
            decoded_turn_gacha_count = value;
        }
    }
    public int turn_gacha_count { get { return decoded_turn_gacha_count; } }

    private int decoded_gacha_ur_item_count {
        get {
            return ~(-1989993849 ^ encoded_gacha_ur_item_count);
        }
        set {
            encoded_gacha_ur_item_count = -1989993849 ^ ~value;
        }
    }
    private int m_gacha_ur_item_count {
        get {
            return decoded_gacha_ur_item_count;
        }
        set {
            decoded_gacha_ur_item_count = value;
        }
    }
    public int gacha_ur_item_count { get { return decoded_gacha_ur_item_count; } }

    private int decoded_gacha_sr_item_count {
        get {
            return ~(1635110920 ^ encoded_gacha_sr_item_count);
        }
        set {
            encoded_gacha_sr_item_count = 1635110920 ^ ~value;
        }
    }
    private int m_gacha_sr_item_count {
        get {
            return decoded_gacha_sr_item_count;
        }
        set {
            decoded_gacha_sr_item_count = value;
        }
    }
    public int gacha_sr_item_count { get { return decoded_gacha_sr_item_count; } }

    private int decoded_gacha_r_item_count {
        get {
            return -1189719241 ^ encoded_gacha_r_item_count;
        }
        set {
            encoded_gacha_r_item_count = -1189719241 ^ value;
        }
    }
    private int m_gacha_r_item_count {
        get {
            return decoded_gacha_r_item_count;
        }
        set {
            decoded_gacha_r_item_count = value;
        }
    }
    public int gacha_r_item_count { get { return decoded_gacha_r_item_count; } }

    private int decoded_gacha_uc_item_count {
        get {
            return -20779458 ^ encoded_gacha_uc_item_count;
        }
        set {
            encoded_gacha_uc_item_count = -20779458 ^ value;
        }
    }
    private int m_gacha_uc_item_count {
        get {
            return decoded_gacha_uc_item_count;
        }
        set {
            decoded_gacha_uc_item_count = value;
        }
    }
    public int gacha_uc_item_count { get { return decoded_gacha_uc_item_count; } }

    private int decoded_gacha_c_item_count {
        get {
            return ~(441504330 ^ encoded_gacha_c_item_count);
        }
        set {
            encoded_gacha_c_item_count = 441504330 ^ ~value;
        }
    }
    private int m_gacha_c_item_count {
        get {
            return decoded_gacha_c_item_count;
        }
        set {
            decoded_gacha_c_item_count = value;
        }
    }
    public int gacha_c_item_count { get { return decoded_gacha_c_item_count; } }

    private int decoded_total_mt {
        get {
            return ~(-29447365 ^ encoded_total_mt);
        }
        set {
            encoded_total_mt = -29447365 ^ ~value;
        }
    }
    private int m_total_mt {
        get {
            return decoded_total_mt;
        }
        set {
            decoded_total_mt = value;
        }
    }
    public int total_mt { get { return decoded_total_mt; } }

    private long decoded_total_gold {
        get {
            return ~(1596179602L ^ encoded_total_gold);
        }
        set {
            encoded_total_gold = 1596179602L ^ ~value;
        }
    }
    private long m_total_gold {
        get {
            return decoded_total_gold;
        }
        set {
            decoded_total_gold = value;
        }
    }
    public long total_gold { get { return decoded_total_gold; } }

    private long decoded_total_hpt {
        get {
            return ~encoded_total_hpt;
        }
        set {
            encoded_total_hpt = ~value;
        }
    }
    private long m_total_hpt {
        get {
            return decoded_total_hpt;
        }
        set {
            decoded_total_hpt = value;
        }
    }
    public long total_hpt { get { return decoded_total_hpt; } }

    private int decoded_total_recovery_pt {
        get {
            return ~encoded_total_recovery_pt;
        }
        set {
            encoded_total_recovery_pt = ~value;
        }
    }
    private int m_total_recovery_pt {
        get {
            return decoded_total_recovery_pt;
        }
        set {
            decoded_total_recovery_pt = value;
        }
    }
    public int total_recovery_pt { get { return decoded_total_recovery_pt; } }

    private int decoded_total_voice_ticket {
        get {
            return ~encoded_total_voice_ticket;
        }
        set {
            encoded_total_voice_ticket = ~value;
        }
    }
    private int m_total_voice_ticket {
        get {
            return decoded_total_voice_ticket;
        }
        set {
            decoded_total_voice_ticket = value;
        }
    }
    public int total_voice_ticket { get { return decoded_total_voice_ticket; } }

    private int decoded_max_mt {
        get {
            return 137929402 ^ encoded_max_mt;
        }
        set {
            encoded_max_mt = 137929402 ^ value;
        }
    }
    private int m_max_mt {
        get {
            return decoded_max_mt;
        }
        set {
            decoded_max_mt = value;
        }
    }
    public int max_mt { get { return decoded_max_mt; } }

    private int decoded_max_gold {
        get {
            return ~(-680003914 ^ encoded_max_gold);
        }
        set {
            encoded_max_gold = -680003914 ^ ~value;
        }
    }
    private int m_max_gold {
        get {
            return decoded_max_gold;
        }
        set {
            decoded_max_gold = value;
        }
    }
    public int max_gold { get { return decoded_max_gold; } }

    private int decoded_max_hpt {
        get {
            return ~encoded_max_hpt;
        }
        set {
            encoded_max_hpt = ~value;
        }
    }
    private int m_max_hpt {
        get {
            return decoded_max_hpt;
        }
        set {
            decoded_max_hpt = value;
        }
    }
    public int max_hpt { get { return decoded_max_hpt; } }

    private int decoded_max_recovery_pt {
        get {
            return ~encoded_max_recovery_pt;
        }
        set {
            encoded_max_recovery_pt = ~value;
        }
    }
    private int m_max_recovery_pt {
        get {
            return decoded_max_recovery_pt;
        }
        set {
            decoded_max_recovery_pt = value;
        }
    }
    public int max_recovery_pt { get { return decoded_max_recovery_pt; } }

    private int decoded_max_voice_ticket {
        get {
            return ~(198444917 ^ encoded_max_voice_ticket);
        }
        set {
            encoded_max_voice_ticket = 198444917 ^ ~value;
        }
    }
    private int m_max_voice_ticket {
        get {
            return decoded_max_voice_ticket;
        }
        set {
            decoded_max_voice_ticket = value;
        }
    }
    public int max_voice_ticket { get { return decoded_max_voice_ticket; } }

    private int decoded_max_ranking_rank {
        get {
            return ~encoded_max_ranking_rank;
        }
        set {
            encoded_max_ranking_rank = ~value;
        }
    }
    private int m_max_ranking_rank {
        get {
            return decoded_max_ranking_rank;
        }
        set {
            decoded_max_ranking_rank = value;
        }
    }
    public int max_ranking_rank { get { return decoded_max_ranking_rank; } }

    public override bool initialize(System.Collections.Generic.Dictionary<object, object> i_Data)
    {
        if (i_Data == null)
        {
            return false;
        }
        long long_user_id = decoded_user_id;
        if (!_parse(ref long_user_id, i_Data, "user_id"))
        {
            return false;
        }
        decoded_user_id = long_user_id;
        int int_character_create_count = decoded_character_create_count;
        if (!_parse(ref int_character_create_count, i_Data, "character_create_count"))
        {
            return false;
        }
        decoded_character_create_count = int_character_create_count;
        int int_character_die_count = decoded_character_die_count;
        if (!_parse(ref int_character_die_count, i_Data, "character_die_count"))
        {
            return false;
        }
        decoded_character_die_count = int_character_die_count;
        int int_rank_die_count = decoded_rank_die_count;
        if (!_parse(ref int_rank_die_count, i_Data, "rank_die_count"))
        {
            return false;
        }
        decoded_rank_die_count = int_rank_die_count;
        int int_win_monster_battle_count = decoded_win_monster_battle_count;
        if (!_parse(ref int_win_monster_battle_count, i_Data, "win_monster_battle_count"))
        {
            return false;
        }
        decoded_win_monster_battle_count = int_win_monster_battle_count;
        int int_lose_monster_battle_count = decoded_lose_monster_battle_count;
        if (!_parse(ref int_lose_monster_battle_count, i_Data, "lose_monster_battle_count"))
        {
            return false;
        }
        decoded_lose_monster_battle_count = int_lose_monster_battle_count;
        int int_win_wanted_battle_count = decoded_win_wanted_battle_count;
        if (!_parse(ref int_win_wanted_battle_count, i_Data, "win_wanted_battle_count"))
        {
            return false;
        }
        decoded_win_wanted_battle_count = int_win_wanted_battle_count;
        int int_lose_wanted_battle_count = decoded_lose_wanted_battle_count;
        if (!_parse(ref int_lose_wanted_battle_count, i_Data, "lose_wanted_battle_count"))
        {
            return false;
        }
        decoded_lose_wanted_battle_count = int_lose_wanted_battle_count;
        int int_battle_critical_count = decoded_battle_critical_count;
        if (!_parse(ref int_battle_critical_count, i_Data, "battle_critical_count"))
        {
            return false;
        }
        decoded_battle_critical_count = int_battle_critical_count;
        int int_treasure_count = decoded_treasure_count;
        if (!_parse(ref int_treasure_count, i_Data, "treasure_count"))
        {
            return false;
        }
        decoded_treasure_count = int_treasure_count;
        int int_treasure_item_count = decoded_treasure_item_count;
        if (!_parse(ref int_treasure_item_count, i_Data, "treasure_item_count"))
        {
            return false;
        }
        decoded_treasure_item_count = int_treasure_item_count;
        int int_deposit_count = decoded_deposit_count;
        if (!_parse(ref int_deposit_count, i_Data, "deposit_count"))
        {
            return false;
        }
        decoded_deposit_count = int_deposit_count;
        int int_deposit_item_count = decoded_deposit_item_count;
        if (!_parse(ref int_deposit_item_count, i_Data, "deposit_item_count"))
        {
            return false;
        }
        decoded_deposit_item_count = int_deposit_item_count;
        int int_sale_item_count = decoded_sale_item_count;
        if (!_parse(ref int_sale_item_count, i_Data, "sale_item_count"))
        {
            return false;
        }
        decoded_sale_item_count = int_sale_item_count;
        int int_throw_item_count = decoded_throw_item_count;
        if (!_parse(ref int_throw_item_count, i_Data, "throw_item_count"))
        {
            return false;
        }
        decoded_throw_item_count = int_throw_item_count;
        int int_enhance_count = decoded_enhance_count;
        if (!_parse(ref int_enhance_count, i_Data, "enhance_count"))
        {
            return false;
        }
        decoded_enhance_count = int_enhance_count;
        int int_enhance_equip_skill_count = decoded_enhance_equip_skill_count;
        if (!_parse(ref int_enhance_equip_skill_count, i_Data, "enhance_equip_skill_count"))
        {
            return false;
        }
        decoded_enhance_equip_skill_count = int_enhance_equip_skill_count;
        int int_develop_count = decoded_develop_count;
        if (!_parse(ref int_develop_count, i_Data, "develop_count"))
        {
            return false;
        }
        decoded_develop_count = int_develop_count;
        int int_dismantle_count = decoded_dismantle_count;
        if (!_parse(ref int_dismantle_count, i_Data, "dismantle_count"))
        {
            return false;
        }
        decoded_dismantle_count = int_dismantle_count;
        int int_transplant_count = decoded_transplant_count;
        if (!_parse(ref int_transplant_count, i_Data, "transplant_count"))
        {
            return false;
        }
        decoded_transplant_count = int_transplant_count;
        int int_quest_complete_count = decoded_quest_complete_count;
        if (!_parse(ref int_quest_complete_count, i_Data, "quest_complete_count"))
        {
            return false;
        }
        decoded_quest_complete_count = int_quest_complete_count;
        int int_target_complete_count = decoded_target_complete_count;
        if (!_parse(ref int_target_complete_count, i_Data, "target_complete_count"))
        {
            return false;
        }
        decoded_target_complete_count = int_target_complete_count;
        int int_wanted_complete_count = decoded_wanted_complete_count;
        if (!_parse(ref int_wanted_complete_count, i_Data, "wanted_complete_count"))
        {
            return false;
        }
        decoded_wanted_complete_count = int_wanted_complete_count;
        int int_odaijin_pine_count = decoded_odaijin_pine_count;
        if (!_parse(ref int_odaijin_pine_count, i_Data, "odaijin_pine_count"))
        {
            return false;
        }
        decoded_odaijin_pine_count = int_odaijin_pine_count;
        int int_odaijin_bamboo_count = decoded_odaijin_bamboo_count;
        if (!_parse(ref int_odaijin_bamboo_count, i_Data, "odaijin_bamboo_count"))
        {
            return false;
        }
        decoded_odaijin_bamboo_count = int_odaijin_bamboo_count;
        int int_odaijin_plum_count = decoded_odaijin_plum_count;
        if (!_parse(ref int_odaijin_plum_count, i_Data, "odaijin_plum_count"))
        {
            return false;
        }
        decoded_odaijin_plum_count = int_odaijin_plum_count;
        int int_bar_menu_count = decoded_bar_menu_count;
        if (!_parse(ref int_bar_menu_count, i_Data, "bar_menu_count"))
        {
            return false;
        }
        decoded_bar_menu_count = int_bar_menu_count;
        int int_rental_tank_count = decoded_rental_tank_count;
        if (!_parse(ref int_rental_tank_count, i_Data, "rental_tank_count"))
        {
            return false;
        }
        decoded_rental_tank_count = int_rental_tank_count;
        int int_have_tank_count = decoded_have_tank_count;
        if (!_parse(ref int_have_tank_count, i_Data, "have_tank_count"))
        {
            return false;
        }
        decoded_have_tank_count = int_have_tank_count;
        int int_machine_buy_count = decoded_machine_buy_count;
        if (!_parse(ref int_machine_buy_count, i_Data, "machine_buy_count"))
        {
            return false;
        }
        decoded_machine_buy_count = int_machine_buy_count;
        int int_machine_hit_count = decoded_machine_hit_count;
        if (!_parse(ref int_machine_hit_count, i_Data, "machine_hit_count"))
        {
            return false;
        }
        decoded_machine_hit_count = int_machine_hit_count;
        int int_buy_shop_item_count = decoded_buy_shop_item_count;
        if (!_parse(ref int_buy_shop_item_count, i_Data, "buy_shop_item_count"))
        {
            return false;
        }
        decoded_buy_shop_item_count = int_buy_shop_item_count;
        int int_send_friend_count = decoded_send_friend_count;
        if (!_parse(ref int_send_friend_count, i_Data, "send_friend_count"))
        {
            return false;
        }
        decoded_send_friend_count = int_send_friend_count;
        int int_employ_count = decoded_employ_count;
        if (!_parse(ref int_employ_count, i_Data, "employ_count"))
        {
            return false;
        }
        decoded_employ_count = int_employ_count;
        int int_employed_count = decoded_employed_count;
        if (!_parse(ref int_employed_count, i_Data, "employed_count"))
        {
            return false;
        }
        decoded_employed_count = int_employed_count;
        int int_helped_win_count = decoded_helped_win_count;
        if (!_parse(ref int_helped_win_count, i_Data, "helped_win_count"))
        {
            return false;
        }
        decoded_helped_win_count = int_helped_win_count;
        int int_turn_gacha_count = decoded_turn_gacha_count;
        if (!_parse(ref int_turn_gacha_count, i_Data, "turn_gacha_count"))
        {
            return false;
        }
        decoded_turn_gacha_count = int_turn_gacha_count;
        int int_gacha_ur_item_count = decoded_gacha_ur_item_count;
        if (!_parse(ref int_gacha_ur_item_count, i_Data, "gacha_ur_item_count"))
        {
            return false;
        }
        decoded_gacha_ur_item_count = int_gacha_ur_item_count;
        int int_gacha_sr_item_count = decoded_gacha_sr_item_count;
        if (!_parse(ref int_gacha_sr_item_count, i_Data, "gacha_sr_item_count"))
        {
            return false;
        }
        decoded_gacha_sr_item_count = int_gacha_sr_item_count;
        int int_gacha_r_item_count = decoded_gacha_r_item_count;
        if (!_parse(ref int_gacha_r_item_count, i_Data, "gacha_r_item_count"))
        {
            return false;
        }
        decoded_gacha_r_item_count = int_gacha_r_item_count;
        int int_gacha_uc_item_count = decoded_gacha_uc_item_count;
        if (!_parse(ref int_gacha_uc_item_count, i_Data, "gacha_uc_item_count"))
        {
            return false;
        }
        decoded_gacha_uc_item_count = int_gacha_uc_item_count;
        int int_gacha_c_item_count = decoded_gacha_c_item_count;
        if (!_parse(ref int_gacha_c_item_count, i_Data, "gacha_c_item_count"))
        {
            return false;
        }
        decoded_gacha_c_item_count = int_gacha_c_item_count;
        int int_total_mt = decoded_total_mt;
        if (!_parse(ref int_total_mt, i_Data, "total_mt"))
        {
            return false;
        }
        decoded_total_mt = int_total_mt;
        long long_total_gold = decoded_total_gold;
        if (!_parse(ref long_total_gold, i_Data, "total_gold"))
        {
            return false;
        }
        decoded_total_gold = long_total_gold;
        long long_total_hpt = decoded_total_hpt;
        if (!_parse(ref long_total_hpt, i_Data, "total_hpt"))
        {
            return false;
        }
        decoded_total_hpt = long_total_hpt;
        int int_total_recovery_pt = decoded_total_recovery_pt;
        if (!_parse(ref int_total_recovery_pt, i_Data, "total_recovery_pt"))
        {
            return false;
        }
        decoded_total_recovery_pt = int_total_recovery_pt;
        int int_total_voice_ticket = decoded_total_voice_ticket;
        if (!_parse(ref int_total_voice_ticket, i_Data, "total_voice_ticket"))
        {
            return false;
        }
        decoded_total_voice_ticket = int_total_voice_ticket;
        int int_max_mt = decoded_max_mt;
        if (!_parse(ref int_max_mt, i_Data, "max_mt"))
        {
            return false;
        }
        decoded_max_mt = int_max_mt;
        int int_max_gold = decoded_max_gold;
        if (!_parse(ref int_max_gold, i_Data, "max_gold"))
        {
            return false;
        }
        decoded_max_gold = int_max_gold;
        int int_max_hpt = decoded_max_hpt;
        if (!_parse(ref int_max_hpt, i_Data, "max_hpt"))
        {
            return false;
        }
        decoded_max_hpt = int_max_hpt;
        int int_max_recovery_pt = decoded_max_recovery_pt;
        if (!_parse(ref int_max_recovery_pt, i_Data, "max_recovery_pt"))
        {
            return false;
        }
        decoded_max_recovery_pt = int_max_recovery_pt;
        int int_max_voice_ticket = decoded_max_voice_ticket;
        if (!_parse(ref int_max_voice_ticket, i_Data, "max_voice_ticket"))
        {
            return false;
        }
        decoded_max_voice_ticket = int_max_voice_ticket;
        int int_max_ranking_rank = decoded_max_ranking_rank;
        if (!_parse(ref int_max_ranking_rank, i_Data, "max_ranking_rank"))
        {
            return false;
        }
        decoded_max_ranking_rank = int_max_ranking_rank;
        return true;
    }
    public string getCombinationData() {
        System.Text.StringBuilder combinationDataStringBuilder = new System.Text.StringBuilder();
        combinationDataStringBuilder.Append(user_id.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(character_create_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(character_die_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(rank_die_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(win_monster_battle_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(lose_monster_battle_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(win_wanted_battle_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(lose_wanted_battle_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(battle_critical_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(treasure_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(treasure_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(deposit_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(deposit_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(sale_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(throw_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(enhance_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(enhance_equip_skill_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(develop_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(dismantle_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(transplant_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(quest_complete_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(target_complete_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(wanted_complete_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(odaijin_pine_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(odaijin_bamboo_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(odaijin_plum_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(bar_menu_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(rental_tank_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(have_tank_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(machine_buy_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(machine_hit_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(buy_shop_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(send_friend_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(employ_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(employed_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(helped_win_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(turn_gacha_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(gacha_ur_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(gacha_sr_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(gacha_r_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(gacha_uc_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(gacha_c_item_count.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(total_mt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(total_gold.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(total_hpt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(total_recovery_pt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(total_voice_ticket.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_mt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_gold.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_hpt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_recovery_pt.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_voice_ticket.ToString());
        combinationDataStringBuilder.Append(",");
        combinationDataStringBuilder.Append(max_ranking_rank.ToString());
        combinationDataStringBuilder.Append(";");
        return combinationDataStringBuilder.ToString();
    }
}
