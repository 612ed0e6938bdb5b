public static partial class NReqWRAP {
    /// <summary>
    /// Sends the source and destination weapon, armor and tank-part ids with a gold amount. On
    /// response it replaces only the stored user parameters, so cached equipment and tank data stay
    /// as they were.
    /// </summary>
    public static void garageporting_porting_equip(long src_user_character_weapon_id, long src_user_character_armor_id, long src_user_tank_parts_id, long dst_user_character_weapon_id, long dst_user_character_armor_id, long dst_user_tank_parts_id, int gold, System.Action doneCallback) {
        var request = new NReq_garageporting_porting_equip();
        // The lambda is the only place the response is read. doneCallback is invoked from inside
        // it, so it runs only after start hands back a response and after the store write above
        // it.
        request.start(src_user_character_weapon_id, src_user_character_armor_id, src_user_tank_parts_id, dst_user_character_weapon_id, dst_user_character_armor_id, dst_user_tank_parts_id, gold, res => {
            Global.param.user.SetUserParam(res.user_param);
            // The null check makes doneCallback optional. Passing null still sends the request and
            // updates the store; it just notifies no one. The same pattern holds in every method
            // below.
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Begins the quest with the given user quest id and stores only the user detail. Quest lists
    /// stay as last fetched until hunteroffice_get_quest, hunteroffice_get_receive_quest or a map
    /// start or info call writes them again.
    /// </summary>
    public static void hunteroffice_begin_quest(long user_quest_id, System.Action doneCallback) {
        var request = new NReq_hunteroffice_begin_quest();
        request.start(user_quest_id, res => {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Cancels the quest without reading the response. Stored quest lists therefore still show the
    /// state before the cancel until one of the quest fetches runs again.
    /// </summary>
    public static void hunteroffice_cancel_quest(long user_quest_id, System.Action doneCallback) {
        var request = new NReq_hunteroffice_cancel_quest();
        request.start(user_quest_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Passes both the user quest id and the quest id, in that order, and writes nothing to
    /// Global.param. The two reward calls below are the ones that store parameter, team, tank and
    /// item data.
    /// </summary>
    public static void hunteroffice_complete_quest(long user_quest_id, string quest_id, System.Action doneCallback) {
        var request = new NReq_hunteroffice_complete_quest();
        request.start(user_quest_id, quest_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Replaces the stored user enemy list. hunteroffice_get_wanted writes the same store, so
    /// whichever response is handled last decides its contents.
    /// </summary>
    public static void hunteroffice_get_monster(System.Action doneCallback) {
        var request = new NReq_hunteroffice_get_monster();
        request.start(res => {
            Global.param.user.SetUserEnemyList(res.user_enemy);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Loads quests for one dungeon id. The master quest list and the user quest list come from the
    /// same response, so both stores reflect one server reply.
    /// </summary>
    public static void hunteroffice_get_quest(string dungeon_id, System.Action doneCallback) {
        var request = new NReq_hunteroffice_get_quest();
        request.start(dungeon_id, res => {
            // Master data is stored before user data here and in the other methods that set both.
            // doneCallback sees both already replaced.
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.user.SetUserQuestList(res.user_quest);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Writes the same two stores as hunteroffice_get_quest but takes no dungeon id. Both methods
    /// replace the lists, so a later call of either overwrites what the other stored.
    /// </summary>
    public static void hunteroffice_get_receive_quest(System.Action doneCallback) {
        var request = new NReq_hunteroffice_get_receive_quest();
        request.start(res => {
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.user.SetUserQuestList(res.user_quest);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Replaces the master target list and then the user target list from one response.
    /// </summary>
    public static void hunteroffice_get_target(System.Action doneCallback) {
        var request = new NReq_hunteroffice_get_target();
        request.start(res => {
            Global.param.master.SetMstTargetList(res.target);
            Global.param.user.SetUserTargetList(res.user_target);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Writes three stores from one response: the master wanted list, the user wanted list and the
    /// user enemy list. The enemy list is shared with hunteroffice_get_monster.
    /// </summary>
    public static void hunteroffice_get_wanted(System.Action doneCallback) {
        var request = new NReq_hunteroffice_get_wanted();
        request.start(res => {
            Global.param.master.SetMstWantedList(res.wanted);
            Global.param.user.SetUserWantedList(res.user_wanted);
            Global.param.user.SetUserEnemyList(res.user_enemy);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Claims the reward for one user quest, then refreshes seven stores: the quest master and user
    /// lists, user params, team, character params, the full tank list and the got-item list.
    /// Screens read post-reward values once doneCallback fires.
    /// </summary>
    public static void hunteroffice_receive_quest_reward(long user_quest_id, System.Action doneCallback) {
        var request = new NReq_hunteroffice_receive_quest_reward();
        request.start(user_quest_id, res => {
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTeam(res.user_team);
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            // SetUserTankListAllData is used rather than SetUserTank, so the whole stored tank
            // list is replaced, not a single tank.
            Global.param.user.SetUserTankListAllData(res.user_tank);
            // The got-item list is written last, so code run from doneCallback can read the newly
            // obtained items.
            Global.param.user.SetUserGetItemList(res.user_get_item);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Takes no id, so it is not tied to one quest. It makes ten setter calls: quest, target and
    /// wanted data, plus the same param, team, character, tank and item stores as
    /// hunteroffice_receive_quest_reward.
    /// </summary>
    public static void hunteroffice_receive_reward(System.Action doneCallback) {
        var request = new NReq_hunteroffice_receive_reward();
        request.start(res => {
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.master.SetMstTargetList(res.target);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.user.SetUserTargetList(res.user_target);
            Global.param.user.SetUserWantedList(res.user_wanted);
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTeam(res.user_team);
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserTankListAllData(res.user_tank);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// The recovery calls below take an lp_recovery_id string. This is the one method in the class
    /// that fills the master LP recovery list.
    /// </summary>
    public static void labo_get_lp_recovery(System.Action doneCallback) {
        var request = new NReq_labo_get_lp_recovery();
        request.start(res => {
            Global.param.master.SetMstLpRecoveryList(res.mst_lp_recovery);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the character id, a recovery id and an mt value. It then replaces the stored character
    /// params first and the user params second.
    /// </summary>
    public static void labo_recovery_character_lp(long user_character_id, string lp_recovery_id, int mt, System.Action doneCallback) {
        var request = new NReq_labo_recovery_character_lp();
        request.start(user_character_id, lp_recovery_id, mt, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Takes recovery_pt instead of a recovery id and mt, but updates the same two stores in the
    /// same order as labo_recovery_character_lp.
    /// </summary>
    public static void labo_recovery_character_lp_by_pt(long user_character_id, int recovery_pt, System.Action doneCallback) {
        var request = new NReq_labo_recovery_character_lp_by_pt();
        request.start(user_character_id, recovery_pt, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Tank counterpart of labo_recovery_character_lp. It stores a single tank through SetUserTank,
    /// unlike the reward calls that replace the whole tank list.
    /// </summary>
    public static void labo_recovery_tank_lp(long user_tank_id, string lp_recovery_id, int mt, System.Action doneCallback) {
        var request = new NReq_labo_recovery_tank_lp();
        request.start(user_tank_id, lp_recovery_id, mt, res => {
            Global.param.user.SetUserTank(res.user_tank);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Tank counterpart of the point-based character recovery. It writes the same two stores as
    /// labo_recovery_tank_lp.
    /// </summary>
    public static void labo_recovery_tank_lp_by_pt(long user_tank_id, int recovery_pt, System.Action doneCallback) {
        var request = new NReq_labo_recovery_tank_lp_by_pt();
        request.start(user_tank_id, recovery_pt, res => {
            Global.param.user.SetUserTank(res.user_tank);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the tank id with the gold amount as given; nothing here checks it against the stored
    /// balance. The returned tank and user params are then stored.
    /// </summary>
    public static void labo_repair_tank(long user_tank_id, int gold, System.Action doneCallback) {
        var request = new NReq_labo_repair_tank();
        request.start(user_tank_id, gold, res => {
            Global.param.user.SetUserTank(res.user_tank);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Revives a character and stores only the character params. Unlike the LP recovery calls, user
    /// params are not refreshed here.
    /// </summary>
    public static void labo_revive_character(long user_character_id, System.Action doneCallback) {
        var request = new NReq_labo_revive_character();
        request.start(user_character_id, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Stores the login bonus history first and the master bonus list second, the reverse of the
    /// master-then-user order used by the quest calls. mypage_top writes the same two stores in the
    /// same order.
    /// </summary>
    public static void loginbonus_get_login_bonus(System.Action doneCallback) {
        var request = new NReq_loginbonus_get_login_bonus();
        request.start(res => {
            Global.param.user.SetUserLoginBonusHistoryList(res.user_login_bonus_history);
            Global.param.master.SetMstLoginBonusList(res.login_bonus);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Deletes several mails in one request. The ids arrive as a single string and are passed
    /// untouched; the returned mail list is handed to SetUserMailList.
    /// </summary>
    public static void mail_delete_collect_mail(string user_mail_ids, System.Action doneCallback) {
        var request = new NReq_mail_delete_collect_mail();
        request.start(user_mail_ids, res => {
            Global.param.user.SetUserMailList(res.user_mail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Deletes a single mail and hands the returned list to the store rather than editing the local
    /// list.
    /// </summary>
    public static void mail_delete_mail(long user_mail_id, System.Action doneCallback) {
        var request = new NReq_mail_delete_mail();
        request.start(user_mail_id, res => {
            Global.param.user.SetUserMailList(res.user_mail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends an offset and a new_date string. This call and the two delete calls are the only ones
    /// here that write the mail store.
    /// </summary>
    public static void mail_get_mail(int offset, string new_date, System.Action doneCallback) {
        var request = new NReq_mail_get_mail();
        request.start(offset, new_date, res => {
            Global.param.user.SetUserMailList(res.user_mail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// The response is received but not read. Nothing is stored, so the detail cannot be reached
    /// through Global.param after doneCallback.
    /// </summary>
    public static void mail_get_mail_detail(long user_mail_id, System.Action doneCallback) {
        var request = new NReq_mail_get_mail_detail();
        request.start(user_mail_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Protect, receive and unprotect all ignore their responses. The stored mail list keeps its
    /// old state until mail_get_mail or a delete call writes it again.
    /// </summary>
    public static void mail_protect_mail(long user_mail_id, System.Action doneCallback) {
        var request = new NReq_mail_protect_mail();
        request.start(user_mail_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Unlike presents_receive_present, receiving a mail here refreshes no user params, tanks or
    /// items.
    /// </summary>
    public static void mail_receive_mail(long user_mail_id, System.Action doneCallback) {
        var request = new NReq_mail_receive_mail();
        request.start(user_mail_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Mirrors mail_protect_mail with the same empty handler.
    /// </summary>
    public static void mail_unprotect_mail(long user_mail_id, System.Action doneCallback) {
        var request = new NReq_mail_unprotect_mail();
        request.start(user_mail_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Ends the map with the given id and changes no store. Map flags, quests and wanted data
    /// stored by map_start_map stay in place.
    /// </summary>
    public static void map_end_map(string map_id, System.Action doneCallback) {
        var request = new NReq_map_end_map();
        request.start(map_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Replaces the stored user map list.
    /// </summary>
    public static void map_get_map(System.Action doneCallback) {
        var request = new NReq_map_get_map();
        request.start(res => {
            Global.param.user.SetUserMapList(res.user_map);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Writes five stores in order: map flags, the quest master and user lists, then the wanted
    /// master and user lists. map_start_map writes the same stores in the same order.
    /// </summary>
    public static void map_get_map_info(string map_id, System.Action doneCallback) {
        var request = new NReq_map_get_map_info();
        request.start(map_id, res => {
            Global.param.user.SetUserMapFlagList(res.user_map_flag);
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.master.SetMstWantedList(res.wanted);
            Global.param.user.SetUserWantedList(res.user_wanted);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Passes the four tank ids in leader, member1, member2, helper order. The returned team
    /// replaces the stored one.
    /// </summary>
    public static void map_ride_tank(int leader_user_tank_id, int member1_user_tank_id, int member2_user_tank_id, int helper_user_tank_id, System.Action doneCallback) {
        var request = new NReq_map_ride_tank();
        request.start(leader_user_tank_id, member1_user_tank_id, member2_user_tank_id, helper_user_tank_id, res => {
            Global.param.user.SetUserTeam(res.user_team);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Replaces the map flag, quest and wanted stores with what this response returns. Any values
    /// an earlier map_get_map_info stored are overwritten.
    /// </summary>
    public static void map_start_map(string map_id, System.Action doneCallback) {
        var request = new NReq_map_start_map();
        request.start(map_id, res => {
            Global.param.user.SetUserMapFlagList(res.user_map_flag);
            Global.param.master.SetMstQuestList(res.quest);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.master.SetMstWantedList(res.wanted);
            Global.param.user.SetUserWantedList(res.user_wanted);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends tool, character and tank results as three JSON strings built by the caller. Only the
    /// full tank list is stored from the response, so the tool and character stores are left as
    /// they were.
    /// </summary>
    public static void map_use_map_tool(string result_tool_json, string result_character_json, string result_tank_json, System.Action doneCallback) {
        var request = new NReq_map_use_map_tool();
        request.start(result_tool_json, result_character_json, result_tank_json, res => {
            Global.param.user.SetUserTankListAllData(res.user_tank);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Refreshes five stores: login bonus history, the bonus master list, user params, the full
    /// tank list and doping data. Two of these overlap with loginbonus_get_login_bonus.
    /// </summary>
    public static void mypage_top(System.Action doneCallback) {
        var request = new NReq_mypage_top();
        request.start(res => {
            Global.param.user.SetUserLoginBonusHistoryList(res.user_login_bonus_history);
            Global.param.master.SetMstLoginBonusList(res.login_bonus);
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTankListAllData(res.user_tank);
            Global.param.user.SetUserDoping(res.user_doping);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the skill id and skill_point, then replaces the stored character params. The character
    /// skill list itself is not refreshed here.
    /// </summary>
    public static void organizechar_acquire_character_skill(long user_character_id, string skill_id, int skill_point, System.Action doneCallback) {
        var request = new NReq_organizechar_acquire_character_skill();
        request.start(user_character_id, skill_id, skill_point, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// The literal true is passed straight to SetUserCharacterSkillList, which decides what it
    /// means.
    /// </summary>
    public static void organizechar_check_character_skill(System.Action doneCallback) {
        var request = new NReq_organizechar_check_character_skill();
        request.start(res => {
            Global.param.user.SetUserCharacterSkillList(res.user_character_skill, true);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Creates a character from a name, a class, and gender and appearance fields. Nothing is
    /// stored from the response, so the new character is absent from Global.param until another
    /// call loads it.
    /// </summary>
    public static void organizechar_create_character(string name, int character_class, int gender, int body, int body_color, int face, int hair, string hair_color, System.Action doneCallback) {
        var request = new NReq_organizechar_create_character();
        request.start(name, character_class, gender, body, body_color, face, hair, hair_color, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Deletes a character without touching any store. Stored team or character data that refers to
    /// it stays until refreshed.
    /// </summary>
    public static void organizechar_delete_character(long user_character_id, System.Action doneCallback) {
        var request = new NReq_organizechar_delete_character();
        request.start(user_character_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the character id, twelve equipment ids and a thumbnail string. All ids are long, so
    /// two swapped arguments still compile; the order must match start's parameter list. The
    /// response is not read.
    /// </summary>
    public static void organizechar_equip_character(long user_character_id, long user_weapon_id_1, long user_weapon_id_2, long user_weapon_id_3, long user_head_id, long user_upper_body_id, long user_lower_body_id, long user_hand_id, long user_foot_id, long user_face_accessory_id, long user_upper_accessory_id, long user_lower_accessory_id, long user_other_id, string thumbnail, System.Action doneCallback) {
        var request = new NReq_organizechar_equip_character();
        request.start(user_character_id, user_weapon_id_1, user_weapon_id_2, user_weapon_id_3, user_head_id, user_upper_body_id, user_lower_body_id, user_hand_id, user_foot_id, user_face_accessory_id, user_upper_accessory_id, user_lower_accessory_id, user_other_id, thumbnail, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Resets name and appearance using a tool id. Only the tool store is updated, so stored
    /// character params are left as they were.
    /// </summary>
    public static void organizechar_reset_character(string name, int gender, int body, int body_color, int face, int hair, string hair_color, string thumbnail, long user_character_id, long user_tool_id, System.Action doneCallback) {
        var request = new NReq_organizechar_reset_character();
        request.start(name, gender, body, body_color, face, hair, hair_color, thumbnail, user_character_id, user_tool_id, res => {
            Global.param.user.SetUserTool(res.user_tool);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Resets skills using a tool, storing character params first and the tool second.
    /// </summary>
    public static void organizechar_reset_character_skill(long user_character_id, long user_tool_id, System.Action doneCallback) {
        var request = new NReq_organizechar_reset_character_skill();
        request.start(user_character_id, user_tool_id, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserTool(res.user_tool);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Fifteen voice id strings follow the character id: seven pairs, then one level-up id. Because
    /// all are strings, swapped arguments compile silently, so their order must match start's
    /// parameters.
    /// </summary>
    public static void organizechar_set_character_voice(long user_character_id, string attack_hand_voice_id_1, string attack_hand_voice_id_2, string attack_shoot_voice_id_1, string attack_shoot_voice_id_2, string attack_rice_voice_id_1, string attack_rice_voice_id_2, string skill_voice_id_1, string skill_voice_id_2, string damage_voice_id_1, string damage_voice_id_2, string lose_voice_id_1, string lose_voice_id_2, string win_voice_id_1, string win_voice_id_2, string level_up_voice_id, System.Action doneCallback) {
        var request = new NReq_organizechar_set_character_voice();
        request.start(user_character_id, attack_hand_voice_id_1, attack_hand_voice_id_2, attack_shoot_voice_id_1, attack_shoot_voice_id_2, attack_rice_voice_id_1, attack_rice_voice_id_2, skill_voice_id_1, skill_voice_id_2, damage_voice_id_1, damage_voice_id_2, lose_voice_id_1, lose_voice_id_2, win_voice_id_1, win_voice_id_2, level_up_voice_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends ten stat values after the character id. The stored character params come from the
    /// response, not from these inputs, so whatever the server returns is what the game reads next.
    /// </summary>
    public static void organizechar_update_character_param(long user_character_id, int hp_max, int hit, int offense, int avoidance, int defense, int speed, int perception, int combat, int operation, int lucky, System.Action doneCallback) {
        var request = new NReq_organizechar_update_character_param();
        request.start(user_character_id, hp_max, hit, offense, avoidance, defense, speed, perception, combat, operation, lucky, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends slot ids as longs, then four id-list strings and a shell JSON string passed through
    /// untouched. The single returned tank is stored.
    /// </summary>
    public static void organizetank_equip_tank(long user_tank_id, long user_chassis_id, long user_chassis_weapon_id_1, long user_chassis_weapon_id_2, long user_chassis_weapon_id_3, long user_turret_id, long user_turret_weapon_id_1, long user_turret_weapon_id_2, long user_turret_weapon_id_3, long user_wheel_id, string user_cunit_id_list, string user_engine_id_list, string user_accessory_id_list, string user_other_id_list, string user_shell_json, System.Action doneCallback) {
        var request = new NReq_organizetank_equip_tank();
        request.start(user_tank_id, user_chassis_id, user_chassis_weapon_id_1, user_chassis_weapon_id_2, user_chassis_weapon_id_3, user_turret_id, user_turret_weapon_id_1, user_turret_weapon_id_2, user_turret_weapon_id_3, user_wheel_id, user_cunit_id_list, user_engine_id_list, user_accessory_id_list, user_other_id_list, user_shell_json, res => {
            Global.param.user.SetUserTank(res.user_tank);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Like the color call below, stores only the single returned tank through SetUserTank.
    /// </summary>
    public static void organizetank_rename_tank(long user_tank_id, string name, System.Action doneCallback) {
        var request = new NReq_organizetank_rename_tank();
        request.start(user_tank_id, name, res => {
            Global.param.user.SetUserTank(res.user_tank);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    public static void organizetank_set_tank_color(long user_tank_id, string color, string tank_decal_id, System.Action doneCallback) {
        var request = new NReq_organizetank_set_tank_color();
        request.start(user_tank_id, color, tank_decal_id, res => {
            Global.param.user.SetUserTank(res.user_tank);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Uses a tool id but stores nothing. presents_receive_present is the only call here that
    /// writes tank decal data.
    /// </summary>
    public static void organizetank_unlock_tank_decal(string tank_decal_id, long user_tool_id, System.Action doneCallback) {
        var request = new NReq_organizetank_unlock_tank_decal();
        request.start(tank_decal_id, user_tool_id, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Stores user detail first and user params second.
    /// </summary>
    public static void organizeteam_add_frame(System.Action doneCallback) {
        var request = new NReq_organizeteam_add_frame();
        request.start(res => {
            Global.param.user.SetUserDetail(res.user_detail);
            Global.param.user.SetUserParam(res.user_param);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Stores user detail, not the team list, even though a team id is sent.
    /// </summary>
    public static void organizeteam_set_main_team(long user_team_id, string thumbnail, System.Action doneCallback) {
        var request = new NReq_organizeteam_set_main_team();
        request.start(user_team_id, thumbnail, res => {
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the slot number, three character and tank pairs, a helper flag, the helper tank id and
    /// a thumbnail. The returned team replaces the stored one, as in map_ride_tank and
    /// organizeteam_set_team_name.
    /// </summary>
    public static void organizeteam_set_team(int no, long leader_user_character_id, long leader_user_tank_id, long member1_user_character_id, long member1_user_tank_id, long member2_user_character_id, long member2_user_tank_id, int helper_flag, long helper_user_tank_id, string thumbnail, System.Action doneCallback) {
        var request = new NReq_organizeteam_set_team();
        request.start(no, leader_user_character_id, leader_user_tank_id, member1_user_character_id, member1_user_tank_id, member2_user_character_id, member2_user_tank_id, helper_flag, helper_user_tank_id, thumbnail, res => {
            Global.param.user.SetUserTeam(res.user_team);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    public static void organizeteam_set_team_name(long user_team_id, string team_name, System.Action doneCallback) {
        var request = new NReq_organizeteam_set_team_name();
        request.start(user_team_id, team_name, res => {
            Global.param.user.SetUserTeam(res.user_team);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Forwards type and offset unchanged and hands the returned present list to the store.
    /// </summary>
    public static void presents_get_present(int type, int offset, System.Action doneCallback) {
        var request = new NReq_presents_get_present();
        request.start(type, offset, res => {
            Global.param.user.SetUserPresentList(res.user_present);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Sends the present id with the same type and offset. The response refreshes five stores:
    /// presents, user params, the full tank list, tank decals and got items.
    /// </summary>
    public static void presents_receive_present(long user_present_id, int type, int offset, System.Action doneCallback) {
        var request = new NReq_presents_receive_present();
        request.start(user_present_id, type, offset, res => {
            Global.param.user.SetUserPresentList(res.user_present);
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserTankListAllData(res.user_tank);
            Global.param.user.SetUserTankDecalData(res.user_tank_decal);
            Global.param.user.SetUserGetItemList(res.user_get_item);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Employs a helper by user id, storing character params first and user detail second.
    /// </summary>
    public static void salon_employ_helper(long helper_user_id, System.Action doneCallback) {
        var request = new NReq_salon_employ_helper();
        request.start(helper_user_id, res => {
            Global.param.user.SetUserCharacterParam(res.user_character_param);
            Global.param.user.SetUserDetail(res.user_detail);
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Neither salon fetch reads its response, so employ history and ranking data are not kept in
    /// Global.param.
    /// </summary>
    public static void salon_get_employ_history(System.Action doneCallback) {
        var request = new NReq_salon_get_employ_history();
        request.start(res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
    
    /// <summary>
    /// Offset and limit are forwarded unchanged to start.
    /// </summary>
    public static void salon_get_employ_ranking(int offset, int limit, System.Action doneCallback) {
        var request = new NReq_salon_get_employ_ranking();
        request.start(offset, limit, res => {
            if (doneCallback != null) {
                doneCallback();
            }
        });
    }
}
