/*
 * Each wrapper starts one server request object and gives it a completion handler. When the
 * request object invokes that handler, it stores the response's fields in the global data (master
 * data through Global.param.master, player data through Global.param.user) and then calls
 * doneCallback if one was given. Arguments pass to start unchanged, and the setters run before the
 * callback, so a callback can read the refreshed data. No wrapper returns a value, so completion
 * is reported only through doneCallback, and whether or when it fires depends on the request
 * object.
 */
using System;

public static partial class NReqWRAP
{
    /// <summary>
    /// Refreshes the master employ-ranking reward list from res.employ_ranking_reward.
    /// </summary>
    public static void salon_get_employ_ranking_reward(Action doneCallback)
    {
        NReq_salon_get_employ_ranking_reward _NReq = new NReq_salon_get_employ_ranking_reward();
        _NReq.start((NReq_salon_get_employ_ranking_reward.ResponseData res) =>
        {
            Global.param.master.SetMstEmployRankingRewardList(res.employ_ranking_reward);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// The filter, sort, order, level range, target and paging values go to the request as given;
    /// only res.user_summary is stored, through SetUserSummaryList.
    /// </summary>
    public static void salon_search_helper(int filter_type, int sort_type, int order_type, int min_level, int max_level, int target_type, int offset, int limit, Action doneCallback)
    {
        NReq_salon_search_helper _NReq = new NReq_salon_search_helper();
        _NReq.start(filter_type, sort_type, order_type, min_level, max_level, target_type, offset, limit, (NReq_salon_search_helper.ResponseData res) =>
        {
            Global.param.user.SetUserSummaryList(res.user_summary);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Sends the code and stores nothing from the response; the callback is the only sign that it
    /// finished.
    /// </summary>
    public static void serialcode_input_serial_code(string serial_code, Action doneCallback)
    {
        NReq_serialcode_input_serial_code _NReq = new NReq_serialcode_input_serial_code();
        _NReq.start(serial_code, (NReq_serialcode_input_serial_code.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores both res.user_param and res.user_tank_parts, so player values and the part's record
    /// are refreshed together before the callback.
    /// </summary>
    public static void shop_add_bullet(long user_tank_parts_id, int num, int gold, Action doneCallback)
    {
        NReq_shop_add_bullet _NReq = new NReq_shop_add_bullet();
        _NReq.start(user_tank_parts_id, num, gold, (NReq_shop_add_bullet.ResponseData res) =>
        {
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTankParts(res.user_tank_parts);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Unlike shop_add_bullet, this stores only res.user_param; no tank data is refreshed.
    /// </summary>
    public static void shop_add_bullet_all(long user_tank_id, int gold, Action doneCallback)
    {
        NReq_shop_add_bullet_all _NReq = new NReq_shop_add_bullet_all();
        _NReq.start(user_tank_id, gold, (NReq_shop_add_bullet_all.ResponseData res) =>
        {
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores the rental tank master list and the user's tank list, both taken from the same
    /// response.
    /// </summary>
    public static void shop_get_rental_tank(Action doneCallback)
    {
        NReq_shop_get_rental_tank _NReq = new NReq_shop_get_rental_tank();
        _NReq.start((NReq_shop_get_rental_tank.ResponseData res) =>
        {
            Global.param.master.SetMstRentalTankList(res.rental_tank);
            Global.param.user.SetUserTankListAllData(res.user_tank);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// type and camp_id go to the request unchanged; the shop item master list is refreshed from
    /// res.shop_item.
    /// </summary>
    public static void shop_get_shop_item(int type, string camp_id, Action doneCallback)
    {
        NReq_shop_get_shop_item _NReq = new NReq_shop_get_shop_item();
        _NReq.start(type, camp_id, (NReq_shop_get_shop_item.ResponseData res) =>
        {
            Global.param.master.SetMstShopItemList(res.shop_item);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores the single returned tank through SetUserTank.
    /// </summary>
    public static void shop_rental_tank(string rental_tank_id, Action doneCallback)
    {
        NReq_shop_rental_tank _NReq = new NReq_shop_rental_tank();
        _NReq.start(rental_tank_id, (NReq_shop_rental_tank.ResponseData res) =>
        {
            Global.param.user.SetUserTank(res.user_tank);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Item ids go as strings, with the shell and tool ids named as JSON; only res.user_param is
    /// stored afterwards.
    /// </summary>
    public static void shop_sell_item(string user_character_weapon_id_list, string user_character_armor_id_list, string user_tank_base_id_list, string user_tank_parts_id_list, string user_tank_other_id_list, string user_tank_shell_id_json, string user_tool_id_json, int gold, Action doneCallback)
    {
        NReq_shop_sell_item _NReq = new NReq_shop_sell_item();
        _NReq.start(user_character_weapon_id_list, user_character_armor_id_list, user_tank_base_id_list, user_tank_parts_id_list, user_tank_other_id_list, user_tank_shell_id_json, user_tool_id_json, gold, (NReq_shop_sell_item.ResponseData res) =>
        {
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Refreshes the affected tank from res.user_tank once the request completes.
    /// </summary>
    public static void skill_resurrect_sp(long user_tank_id, long user_character_id, string skill_id, Action doneCallback)
    {
        NReq_skill_resurrect_sp _NReq = new NReq_skill_resurrect_sp();
        _NReq.start(user_tank_id, user_character_id, skill_id, (NReq_skill_resurrect_sp.ResponseData res) =>
        {
            Global.param.user.SetUserTank(res.user_tank);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Takes the same id arguments as shop_sell_item minus gold; nothing is stored from the
    /// response.
    /// </summary>
    public static void store_delete_item(string user_character_weapon_id_list, string user_character_armor_id_list, string user_tank_base_id_list, string user_tank_parts_id_list, string user_tank_other_id_list, string user_tank_shell_id_json, string user_tool_id_json, Action doneCallback)
    {
        NReq_store_delete_item _NReq = new NReq_store_delete_item();
        _NReq.start(user_character_weapon_id_list, user_character_armor_id_list, user_tank_base_id_list, user_tank_parts_id_list, user_tank_other_id_list, user_tank_shell_id_json, user_tool_id_json, (NReq_store_delete_item.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Updates the character's parameters and the used tool's record, in that order.
    /// </summary>
    public static void store_increase_character_param(long user_character_id, long user_tool_id, Action doneCallback)
    {
        NReq_store_increase_character_param _NReq = new NReq_store_increase_character_param();
        _NReq.start(user_character_id, user_tool_id, (NReq_store_increase_character_param.ResponseData res) =>
        {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserTool(res.user_tool);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Takes one id per item kind plus is_protect; all seven returned item records are stored, in
    /// the same order as the id arguments.
    /// </summary>
    public static void store_protect_item(long user_character_weapon_id, long user_character_armor_id, long user_tank_base_id, long user_tank_parts_id, long user_tank_other_id, long user_tank_shell_id, long user_tool_id, int is_protect, Action doneCallback)
    {
        NReq_store_protect_item _NReq = new NReq_store_protect_item();
        _NReq.start(user_character_weapon_id, user_character_armor_id, user_tank_base_id, user_tank_parts_id, user_tank_other_id, user_tank_shell_id, user_tool_id, is_protect, (NReq_store_protect_item.ResponseData res) =>
        {
            Global.param.user.SetUserCharacterWeapon(res.user_character_weapon);
            Global.param.user.SetUserCharacterArmor(res.user_character_armor);
            Global.param.user.SetUserTankBase(res.user_tank_base);
            Global.param.user.SetUserTankParts(res.user_tank_parts);
            Global.param.user.SetUserTankOther(res.user_tank_other);
            Global.param.user.SetUserTankShell(res.user_tank_shell);
            Global.param.user.SetUserTool(res.user_tool);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores player params first, then the tool record.
    /// </summary>
    public static void store_use_boost_tool(long user_tool_id, Action doneCallback)
    {
        NReq_store_use_boost_tool _NReq = new NReq_store_use_boost_tool();
        _NReq.start(user_tool_id, (NReq_store_use_boost_tool.ResponseData res) =>
        {
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTool(res.user_tool);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// details is sent as given and nothing is stored.
    /// </summary>
    public static void system_cr(string details, Action doneCallback)
    {
        NReq_system_cr _NReq = new NReq_system_cr();
        _NReq.start(details, (NReq_system_cr.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores the same four lists as talk_get_talk: guest and talk master data first, then the
    /// user's guest and talk lists.
    /// </summary>
    public static void talk_exec_talk(string guest_id, string talk_id, Action doneCallback)
    {
        NReq_talk_exec_talk _NReq = new NReq_talk_exec_talk();
        _NReq.start(guest_id, talk_id, (NReq_talk_exec_talk.ResponseData res) =>
        {
            Global.param.master.SetMstGuestList(res.guest);
            Global.param.master.SetMstTalkList(res.talk);
            Global.param.user.SetUserGuestList(res.user_guest);
            Global.param.user.SetUserTalkList(res.user_talk);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores guest and talk master data, then the user's guest and talk lists.
    /// </summary>
    public static void talk_get_talk(Action doneCallback)
    {
        NReq_talk_get_talk _NReq = new NReq_talk_get_talk();
        _NReq.start((NReq_talk_get_talk.ResponseData res) =>
        {
            Global.param.master.SetMstGuestList(res.guest);
            Global.param.master.SetMstTalkList(res.talk);
            Global.param.user.SetUserGuestList(res.user_guest);
            Global.param.user.SetUserTalkList(res.user_talk);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// The thumbnail string and character id are sent unchanged; nothing is stored.
    /// </summary>
    public static void thumbnailapi_save_image(string thumbnail, int user_character_id, Action doneCallback)
    {
        NReq_thumbnailapi_save_image _NReq = new NReq_thumbnailapi_save_image();
        _NReq.start(thumbnail, user_character_id, (NReq_thumbnailapi_save_image.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Nothing is stored; only the callback runs.
    /// </summary>
    public static void title_check_title(Action doneCallback)
    {
        NReq_title_check_title _NReq = new NReq_title_check_title();
        _NReq.start((NReq_title_check_title.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Refreshes the user's title list from res.user_title.
    /// </summary>
    public static void title_get_title(Action doneCallback)
    {
        NReq_title_get_title _NReq = new NReq_title_get_title();
        _NReq.start((NReq_title_get_title.ResponseData res) =>
        {
            Global.param.user.SetUserTitleList(res.user_title);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores the returned user detail rather than a title list.
    /// </summary>
    public static void title_set_title(string title_id, Action doneCallback)
    {
        NReq_title_set_title _NReq = new NReq_title_set_title();
        _NReq.start(title_id, (NReq_title_set_title.ResponseData res) =>
        {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores player params and then the obtained-item list.
    /// </summary>
    public static void tutorial_complete_tutorial(Action doneCallback)
    {
        NReq_tutorial_complete_tutorial _NReq = new NReq_tutorial_complete_tutorial();
        _NReq.start((NReq_tutorial_complete_tutorial.ResponseData res) =>
        {
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Sends tutorial_progress as given and stores the returned user detail.
    /// </summary>
    public static void tutorial_update_tutorial(int tutorial_progress, Action doneCallback)
    {
        NReq_tutorial_update_tutorial _NReq = new NReq_tutorial_update_tutorial();
        _NReq.start(tutorial_progress, (NReq_tutorial_update_tutorial.ResponseData res) =>
        {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Stores res.user_transition through SetUserChange.
    /// </summary>
    public static void user_begin_transition(Action doneCallback)
    {
        NReq_user_begin_transition _NReq = new NReq_user_begin_transition();
        _NReq.start((NReq_user_begin_transition.ResponseData res) =>
        {
            Global.param.user.SetUserChange(res.user_transition);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Nine id-list strings go to the request; five response lists are stored, in this order:
    /// obtained items, quests, titles, enemies, friends.
    /// </summary>
    public static void user_check(string map_id_list, string dungeon_detail_id_list, string shop_item_id_list, string user_character_skill_id_list, string user_get_item_id_list, string user_quest_id_list, string user_title_id_list, string user_enemy_id_list, string user_friend_id_list, Action doneCallback)
    {
        NReq_user_check _NReq = new NReq_user_check();
        _NReq.start(map_id_list, dungeon_detail_id_list, shop_item_id_list, user_character_skill_id_list, user_get_item_id_list, user_quest_id_list, user_title_id_list, user_enemy_id_list, user_friend_id_list, (NReq_user_check.ResponseData res) =>
        {
            Global.param.user.SetUserGetItemList(res.user_get_item);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.user.SetUserTitleList(res.user_title);
            Global.param.user.SetUserEnemyList(res.user_enemy);
            Global.param.user.SetUserFriendList(res.user_friend);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Sends operator_id and user_tool_id, then stores the returned user detail.
    /// </summary>
    public static void user_reset_operator(string operator_id, long user_tool_id, Action doneCallback)
    {
        NReq_user_reset_operator _NReq = new NReq_user_reset_operator();
        _NReq.start(operator_id, user_tool_id, (NReq_user_reset_operator.ResponseData res) =>
        {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// birthday is sent as given and nothing is stored.
    /// </summary>
    public static void user_set_birthday(string birthday, Action doneCallback)
    {
        NReq_user_set_birthday _NReq = new NReq_user_set_birthday();
        _NReq.start(birthday, (NReq_user_set_birthday.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Both comment strings are sent, and the returned user detail is stored.
    /// </summary>
    public static void user_set_comment(string comment, string appeal_comment, Action doneCallback)
    {
        NReq_user_set_comment _NReq = new NReq_user_set_comment();
        _NReq.start(comment, appeal_comment, (NReq_user_set_comment.ResponseData res) =>
        {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// Sends operator_id and stores the returned user detail.
    /// </summary>
    public static void user_set_operator(string operator_id, Action doneCallback)
    {
        NReq_user_set_operator _NReq = new NReq_user_set_operator();
        _NReq.start(operator_id, (NReq_user_set_operator.ResponseData res) =>
        {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// The two flags and device_token are sent as given; nothing is stored.
    /// </summary>
    public static void user_set_push(int is_push_friend, int is_push_event, string device_token, Action doneCallback)
    {
        NReq_user_set_push _NReq = new NReq_user_set_push();
        _NReq.start(is_push_friend, is_push_event, device_token, (NReq_user_set_push.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }

    /// <summary>
    /// name is sent as given and nothing is stored; the callback alone reports completion.
    /// </summary>
    public static void user_set_user_name(string name, Action doneCallback)
    {
        NReq_user_set_user_name _NReq = new NReq_user_set_user_name();
        _NReq.start(name, (NReq_user_set_user_name.ResponseData res) =>
        {
            if (doneCallback != null) doneCallback();
        }
        );
    }
}
