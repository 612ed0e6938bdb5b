/*
 * Computes one CRC-32 string per master data table, keeps the results in memory keyed by table
 * name, can save them to local storage, and compares saved values against freshly computed ones.
 * CalcAllMstCRC starts CalcAllMstCRCAsync as a Unity coroutine. That coroutine clears m_crcData,
 * starts one CalcCRC iterator per table, drains each one in a fixed order and adds its final value
 * under a literal key. Each iterator joins the getCombinationData text of a table's entries and
 * passes it to Global.param.crc.ConvertToCRC32. SaveCRCData and LoadCRCData share the CRCDATA
 * name, and ComparisonAllCRCData does its work in the completion callback of a full recalculation.
 */
namespace Torridex.MetalSaga.Crc {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    /// <summary>
    /// m_crcData is the only state of an instance. The calculation coroutine fills it, SaveCRCData
    /// writes it and the comparison callback reads it, so these steps depend on one another through
    /// that one dictionary.
    /// </summary>
    public class MLCRCManager : MLMonoBehaviour {
        /// <summary>
        /// Keys are the literal table names added in CalcAllMstCRCAsync and values are the CRC
        /// text. The dictionary is emptied at the start of each calculation and refilled entry by
        /// entry, so a reader in the middle of a run may see only part of it.
        /// </summary>
        private Dictionary<string, string> m_crcData = new Dictionary<string, string>();

        public MLCRCManager () {
        }

        /// <summary>
        /// Hands out the live dictionary, not a copy. Later calculations clear and refill the very
        /// object the caller holds, and any change the caller makes lands in m_crcData.
        /// </summary>
        public Dictionary<string, string> onMemoryCrcData() {
            return this.m_crcData;
        }

        /// <summary>
        ///  コルーチンで、マスタ類のCRC計算を行う
        /// </summary>
        public void  CalcAllMstCRC (bool i_needSave = false,Action i_action = null) {
            // Starts the calculation and returns at once. The Coroutine handle is discarded, so
            // i_action is the only way a caller learns that m_crcData is complete.
            this.StartCoroutine(CalcAllMstCRCAsync(i_needSave, i_action));
            return;
        }

        
        /// <summary>
        ///  コルーチンで、マスタ類のCRC計算を行う
        /// </summary>
        public IEnumerator CalcAllMstCRCAsync (bool i_needSave = false,Action i_action = null) {

            // Dictionary.Add throws when a key already exists, and every key below is a fixed
            // literal, so without this Clear a second run would throw at its first Add. The Clear
            // also drops entries left by a previous run.
            this.m_crcData.Clear();

            // Calling an iterator method runs none of its body. The null check and the table walk
            // start only when something calls MoveNext on the returned object.
            IEnumerator<string> this_bar_menu_list = this.CalcCRCMstBarMenuList();            
            // Unity runs a coroutine up to its first yield inside StartCoroutine. These iterators
            // yield only after the whole table has been joined and converted, so the mst_bar_menu
            // CRC is computed during this call. The same enumerator object is advanced again by
            // the drain loop further down.
            StartCoroutine(this_bar_menu_list);
            
            IEnumerator<string> this_battle_abnormal_list = this.CalcCRCMstBattleAbnormalList();            
            StartCoroutine(this_battle_abnormal_list);
            

            IEnumerator<string> this_battle_action_list = this.CalcCRCMstBattleActionList();            
            StartCoroutine(this_battle_action_list);
            

            // This iterator's result is later stored under mst_battle_action_type_list, the only
            // key in this method that ends in _list.
            IEnumerator<string> this_battle_action_type_list = this.CalcCRCMstBattleActionTypeList();            
            StartCoroutine(this_battle_action_type_list);
            

            IEnumerator<string> this_battle_condition_list = this.CalcCRCMstBattleConditionList();            
            StartCoroutine(this_battle_condition_list);
            

            IEnumerator<string> this_battle_list = this.CalcCRCMstBattleList();            
            StartCoroutine(this_battle_list);
            

            IEnumerator<string> this_battle_pattern_list = this.CalcCRCMstBattlePatternList();            
            StartCoroutine(this_battle_pattern_list);
            

            IEnumerator<string> this_camp_list = this.CalcCRCMstCampList();            
            StartCoroutine(this_camp_list);
            

            IEnumerator<string> this_character_armor_list = this.CalcCRCMstCharacterArmorList();            
            StartCoroutine(this_character_armor_list);
            

            IEnumerator<string> this_character_growth_list = this.CalcCRCMstCharacterGrowthList();            
            StartCoroutine(this_character_growth_list);
            

            IEnumerator<string> this_character_level_list = this.CalcCRCMstCharacterLevelList();            
            StartCoroutine(this_character_level_list);
            

            IEnumerator<string> this_character_weapon_list = this.CalcCRCMstCharacterWeaponList();            
            StartCoroutine(this_character_weapon_list);
            

            IEnumerator<string> this_develop_list = this.CalcCRCMstDevelopList();            
            StartCoroutine(this_develop_list);
            

            IEnumerator<string> this_dismantle_list = this.CalcCRCMstDismantleList();            
            StartCoroutine(this_dismantle_list);
            

            IEnumerator<string> this_dungeon_detail_list = this.CalcCRCMstDungeonDetailList();            
            StartCoroutine(this_dungeon_detail_list);
            

            IEnumerator<string> this_dungeon_list = this.CalcCRCMstDungeonList();            
            StartCoroutine(this_dungeon_list);
            

            IEnumerator<string> this_employ_ranking_reward_list = this.CalcCRCMstEmployRankingRewardList();            
            StartCoroutine(this_employ_ranking_reward_list);
            

            IEnumerator<string> this_employ_ranking_term_list = this.CalcCRCMstEmployRankingTermList();            
            StartCoroutine(this_employ_ranking_term_list);
            

            IEnumerator<string> this_encount_detail_list = this.CalcCRCMstEncountDetailList();            
            StartCoroutine(this_encount_detail_list);
            

            IEnumerator<string> this_enemy_list = this.CalcCRCMstEnemyList();            
            StartCoroutine(this_enemy_list);
            

            IEnumerator<string> this_enemy_skill_list = this.CalcCRCMstEnemySkillList();            
            StartCoroutine(this_enemy_skill_list);
            

            IEnumerator<string> this_enhance_list = this.CalcCRCMstEnhanceList();            
            StartCoroutine(this_enhance_list);
            

            IEnumerator<string> this_flag_condition_list = this.CalcCRCMstFlagConditionList();            
            StartCoroutine(this_flag_condition_list);
            

            IEnumerator<string> this_flag_list = this.CalcCRCMstFlagList();            
            StartCoroutine(this_flag_list);
            

            IEnumerator<string> this_garage_time_list = this.CalcCRCMstGarageTimeList();            
            StartCoroutine(this_garage_time_list);
            

            IEnumerator<string> this_guest_list = this.CalcCRCMstGuestList();            
            StartCoroutine(this_guest_list);
            

            IEnumerator<string> this_hunter_rank_list = this.CalcCRCMstHunterRankList();            
            StartCoroutine(this_hunter_rank_list);
            

            // mst_hunter_rank_list_hr_Key is a separate master collection from
            // mst_hunter_rank_list and gets its own iterator and its own key.
            IEnumerator<string> this_hunter_rank_list_hr_Key = this.CalcCRCMstHunterRankListHrKey();            
            StartCoroutine(this_hunter_rank_list_hr_Key);
            

            IEnumerator<string> this_init_character_list = this.CalcCRCMstInitCharacterList();            
            StartCoroutine(this_init_character_list);
            

            IEnumerator<string> this_init_character_name_list = this.CalcCRCMstInitCharacterNameList();            
            StartCoroutine(this_init_character_name_list);
            

            IEnumerator<string> this_init_tank_list = this.CalcCRCMstInitTankList();            
            StartCoroutine(this_init_tank_list);
            

            IEnumerator<string> this_init_turret_list = this.CalcCRCMstInitTurretList();            
            StartCoroutine(this_init_turret_list);
            

            IEnumerator<string> this_login_bonus_list = this.CalcCRCMstLoginBonusList();            
            StartCoroutine(this_login_bonus_list);
            

            IEnumerator<string> this_login_bonus_reward_list = this.CalcCRCMstLoginBonusRewardList();            
            StartCoroutine(this_login_bonus_reward_list);
            

            IEnumerator<string> this_lp_recovery_list = this.CalcCRCMstLpRecoveryList();            
            StartCoroutine(this_lp_recovery_list);
            

            IEnumerator<string> this_machine_item_list = this.CalcCRCMstMachineItemList();            
            StartCoroutine(this_machine_item_list);
            

            IEnumerator<string> this_machine_list = this.CalcCRCMstMachineList();            
            StartCoroutine(this_machine_list);
            

            IEnumerator<string> this_map_encount_list = this.CalcCRCMstMapEncountList();            
            StartCoroutine(this_map_encount_list);
            

            IEnumerator<string> this_map_flag_list = this.CalcCRCMstMapFlagList();            
            StartCoroutine(this_map_flag_list);
            

            IEnumerator<string> this_map_list = this.CalcCRCMstMapList();            
            StartCoroutine(this_map_list);
            

            IEnumerator<string> this_metal_ticket_list = this.CalcCRCMstMetalTicketList();            
            StartCoroutine(this_metal_ticket_list);
            

            IEnumerator<string> this_ng_word_list = this.CalcCRCMstNgWordList();            
            StartCoroutine(this_ng_word_list);
            

            IEnumerator<string> this_object_detail_list = this.CalcCRCMstObjectDetailList();            
            StartCoroutine(this_object_detail_list);
            

            IEnumerator<string> this_odaijin_list = this.CalcCRCMstOdaijinList();            
            StartCoroutine(this_odaijin_list);
            

            IEnumerator<string> this_operator_list = this.CalcCRCMstOperatorList();            
            StartCoroutine(this_operator_list);
            

            IEnumerator<string> this_quest_close_list = this.CalcCRCMstQuestCloseList();            
            StartCoroutine(this_quest_close_list);
            

            IEnumerator<string> this_quest_list = this.CalcCRCMstQuestList();            
            StartCoroutine(this_quest_list);
            

            IEnumerator<string> this_rental_tank_list = this.CalcCRCMstRentalTankList();            
            StartCoroutine(this_rental_tank_list);
            

            IEnumerator<string> this_room_list = this.CalcCRCMstRoomList();            
            StartCoroutine(this_room_list);
            

            IEnumerator<string> this_serif_list = this.CalcCRCMstSerifList();            
            StartCoroutine(this_serif_list);
            

            IEnumerator<string> this_shop_item_list = this.CalcCRCMstShopItemList();            
            StartCoroutine(this_shop_item_list);
            

            IEnumerator<string> this_skill_detail_list = this.CalcCRCMstSkillDetailList();            
            StartCoroutine(this_skill_detail_list);
            

            IEnumerator<string> this_skill_effect_list = this.CalcCRCMstSkillEffectList();            
            StartCoroutine(this_skill_effect_list);
            

            IEnumerator<string> this_skill_list = this.CalcCRCMstSkillList();            
            StartCoroutine(this_skill_list);
            

            IEnumerator<string> this_staff_list = this.CalcCRCMstStaffList();            
            StartCoroutine(this_staff_list);
            

            IEnumerator<string> this_talk_list = this.CalcCRCMstTalkList();            
            StartCoroutine(this_talk_list);
            

            IEnumerator<string> this_tank_base_list = this.CalcCRCMstTankBaseList();            
            StartCoroutine(this_tank_base_list);
            

            IEnumerator<string> this_tank_decal_list = this.CalcCRCMstTankDecalList();            
            StartCoroutine(this_tank_decal_list);
            

            IEnumerator<string> this_tank_other_list = this.CalcCRCMstTankOtherList();            
            StartCoroutine(this_tank_other_list);
            

            IEnumerator<string> this_tank_parts_list = this.CalcCRCMstTankPartsList();            
            StartCoroutine(this_tank_parts_list);
            

            IEnumerator<string> this_tank_shell_list = this.CalcCRCMstTankShellList();            
            StartCoroutine(this_tank_shell_list);
            

            IEnumerator<string> this_tank_slot_list = this.CalcCRCMstTankSlotList();            
            StartCoroutine(this_tank_slot_list);
            

            IEnumerator<string> this_target_list = this.CalcCRCMstTargetList();            
            StartCoroutine(this_target_list);
            

            IEnumerator<string> this_title_condition_list = this.CalcCRCMstTitleConditionList();            
            StartCoroutine(this_title_condition_list);
            

            IEnumerator<string> this_tool_effect_list = this.CalcCRCMstToolEffectList();            
            StartCoroutine(this_tool_effect_list);
            

            IEnumerator<string> this_tool_list = this.CalcCRCMstToolList();            
            StartCoroutine(this_tool_list);
            

            IEnumerator<string> this_voice_list = this.CalcCRCMstVoiceList();            
            StartCoroutine(this_voice_list);
            

            IEnumerator<string> this_voice_pack_list = this.CalcCRCMstVoicePackList();            
            StartCoroutine(this_voice_pack_list);
            

            IEnumerator<string> this_wanted_list = this.CalcCRCMstWantedList();            
            // Each iterator has now been started, so the CRCs reflect the master tables as they
            // stood during this sequence of calls. Edits made to a table after this point are not
            // seen by this run.
            StartCoroutine(this_wanted_list);
            


            // Advances the shared enumerator until MoveNext returns false, waiting one frame for
            // each true result, so the Add that follows runs only once the iterator has finished.
            while(this_bar_menu_list.MoveNext())
            {
                yield return null;
            }
            // Stores whatever Current holds once the iterator has ended. This literal key is what
            // SaveCRCData writes and what ComparisonAllCRCData matches, so renaming it makes the
            // old saved entry show up as a difference on the next comparison.
            this.m_crcData.Add("mst_bar_menu", this_bar_menu_list.Current);


            while(this_battle_abnormal_list.MoveNext())
            {
                yield return null;
            }
            // Drains follow the same order as the starts above. Each while loop must finish before
            // the next begins, so a slow iterator delays the Adds of every table after it.
            this.m_crcData.Add("mst_battle_abnormal", this_battle_abnormal_list.Current);


            while(this_battle_action_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_battle_action", this_battle_action_list.Current);


            while(this_battle_action_type_list.MoveNext())
            {
                yield return null;
            }
            // The key keeps the _list suffix, and saved data and comparisons match this exact
            // spelling.
            this.m_crcData.Add("mst_battle_action_type_list", this_battle_action_type_list.Current);


            while(this_battle_condition_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_battle_condition", this_battle_condition_list.Current);


            while(this_battle_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_battle", this_battle_list.Current);


            while(this_battle_pattern_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_battle_pattern", this_battle_pattern_list.Current);


            while(this_camp_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_camp", this_camp_list.Current);


            while(this_character_armor_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_character_armor", this_character_armor_list.Current);


            while(this_character_growth_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_character_growth", this_character_growth_list.Current);


            while(this_character_level_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_character_level", this_character_level_list.Current);


            while(this_character_weapon_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_character_weapon", this_character_weapon_list.Current);


            while(this_develop_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_develop", this_develop_list.Current);


            while(this_dismantle_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_dismantle", this_dismantle_list.Current);


            while(this_dungeon_detail_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_dungeon_detail", this_dungeon_detail_list.Current);


            while(this_dungeon_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_dungeon", this_dungeon_list.Current);


            while(this_employ_ranking_reward_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_employ_ranking_reward", this_employ_ranking_reward_list.Current);


            while(this_employ_ranking_term_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_employ_ranking_term", this_employ_ranking_term_list.Current);


            while(this_encount_detail_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_encount_detail", this_encount_detail_list.Current);


            while(this_enemy_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_enemy", this_enemy_list.Current);


            while(this_enemy_skill_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_enemy_skill", this_enemy_skill_list.Current);


            while(this_enhance_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_enhance", this_enhance_list.Current);


            while(this_flag_condition_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_flag_condition", this_flag_condition_list.Current);


            while(this_flag_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_flag", this_flag_list.Current);


            while(this_garage_time_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_garage_time", this_garage_time_list.Current);


            while(this_guest_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_guest", this_guest_list.Current);


            while(this_hunter_rank_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_hunter_rank", this_hunter_rank_list.Current);


            while(this_hunter_rank_list_hr_Key.MoveNext())
            {
                yield return null;
            }
            // The default string comparer of a Dictionary is case-sensitive, so the capital K in
            // this key must be matched exactly by saved data.
            this.m_crcData.Add("mst_hunter_rank_list_hr_Key", this_hunter_rank_list_hr_Key.Current);


            while(this_init_character_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_init_character", this_init_character_list.Current);


            while(this_init_character_name_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_init_character_name", this_init_character_name_list.Current);


            while(this_init_tank_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_init_tank", this_init_tank_list.Current);


            while(this_init_turret_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_init_turret", this_init_turret_list.Current);


            while(this_login_bonus_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_login_bonus", this_login_bonus_list.Current);


            while(this_login_bonus_reward_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_login_bonus_reward", this_login_bonus_reward_list.Current);


            while(this_lp_recovery_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_lp_recovery", this_lp_recovery_list.Current);


            while(this_machine_item_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_machine_item", this_machine_item_list.Current);


            while(this_machine_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_machine", this_machine_list.Current);


            while(this_map_encount_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_map_encount", this_map_encount_list.Current);


            while(this_map_flag_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_map_flag", this_map_flag_list.Current);


            while(this_map_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_map", this_map_list.Current);


            while(this_metal_ticket_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_metal_ticket", this_metal_ticket_list.Current);


            while(this_ng_word_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_ng_word", this_ng_word_list.Current);


            while(this_object_detail_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_object_detail", this_object_detail_list.Current);


            while(this_odaijin_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_odaijin", this_odaijin_list.Current);


            while(this_operator_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_operator", this_operator_list.Current);


            while(this_quest_close_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_quest_close", this_quest_close_list.Current);


            while(this_quest_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_quest", this_quest_list.Current);


            while(this_rental_tank_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_rental_tank", this_rental_tank_list.Current);


            while(this_room_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_room", this_room_list.Current);


            while(this_serif_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_serif", this_serif_list.Current);


            while(this_shop_item_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_shop_item", this_shop_item_list.Current);


            while(this_skill_detail_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_skill_detail", this_skill_detail_list.Current);


            while(this_skill_effect_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_skill_effect", this_skill_effect_list.Current);


            while(this_skill_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_skill", this_skill_list.Current);


            while(this_staff_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_staff", this_staff_list.Current);


            while(this_talk_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_talk", this_talk_list.Current);


            while(this_tank_base_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_base", this_tank_base_list.Current);


            while(this_tank_decal_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_decal", this_tank_decal_list.Current);


            while(this_tank_other_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_other", this_tank_other_list.Current);


            while(this_tank_parts_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_parts", this_tank_parts_list.Current);


            while(this_tank_shell_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_shell", this_tank_shell_list.Current);


            while(this_tank_slot_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tank_slot", this_tank_slot_list.Current);


            while(this_target_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_target", this_target_list.Current);


            while(this_title_condition_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_title_condition", this_title_condition_list.Current);


            while(this_tool_effect_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tool_effect", this_tool_effect_list.Current);


            while(this_tool_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_tool", this_tool_list.Current);


            while(this_voice_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_voice", this_voice_list.Current);


            while(this_voice_pack_list.MoveNext())
            {
                yield return null;
            }
            this.m_crcData.Add("mst_voice_pack", this_voice_pack_list.Current);


            while(this_wanted_list.MoveNext())
            {
                yield return null;
            }
            // After this last Add the dictionary holds one entry for each table key started above,
            // whether or not that table was null.
            this.m_crcData.Add("mst_wanted", this_wanted_list.Current);





            // Saving comes before i_action. ComparisonAllCRCData passes false here, so the data it
            // loads in its callback is still what an earlier saving run wrote, not the values just
            // computed.
            if(i_needSave)  this.SaveCRCData(this.m_crcData);
            // The callback runs only after every Add above, so it sees the complete set. A null
            // i_action simply lets the coroutine end.
            if(null != i_action) {
                i_action();
            }
        }




        //--------------------------------------

        #region SaveCRCData

        private string CRCDATA{
            // This single storage name is used by both SaveCRCData and LoadCRCData, so changing it
            // leaves data saved under the old name unread.
            get{ return "CRCData"; }
        }

        public void SaveCRCData(Dictionary<string,string> i_crcData){

            // A null argument writes nothing.
            if(null == i_crcData)   return;

            // Writes m_crcData through LocalFileManager.SaveBF under the CRCDATA name, which
            // LoadCRCData reads back.
            LocalFileManager.SaveBF(CRCDATA,this.m_crcData);
        }

        #endregion //--SaveCRCData


        #region LoadCRCData

        public Dictionary<string,string> LoadCRCData(){

            // Reads the dictionary stored under CRCDATA. What comes back when nothing has been
            // saved yet is decided by LocalFileManager.LoadBF.
            return LocalFileManager.LoadBF<Dictionary<string,string>>(CRCDATA);
        }

        #endregion //--LoadCRCData

        //--------------------------------------

        #region Comparison

        public Dictionary<string,string> ComparisonAllCRCData(){
            //計算した新たなCRCとセーブされたCRCで差異のあるデータの一覧を返す関数
            //CRCの計算ファンクションが長すぎるのがネック
            //計算したCRC_MSTをデータ上のCRC_MSTと見比べて、保存されているデータ上と差異がある場合、そのIDとCRC_MSTを記録する
            //差異が無い場合は返さない。
            Dictionary<string,string> DifferenceCRCData = new Dictionary<string, string>();

            // The comparison runs in the completion callback, after m_crcData holds fresh values.
            // Passing false keeps the run from saving, so the load inside still returns the
            // earlier snapshot.
            CalcAllMstCRC(false, () => {

                Dictionary<string,string> MemoryCRCData;
                Dictionary<string,string> LocalCRCData;

                // This is an alias of m_crcData, not a copy.
                MemoryCRCData = this.m_crcData;
                LocalCRCData = LoadCRCData();
                // Walks only the saved entries, so a key present in memory but absent from the
                // saved data is not reported. Example: saved {mst_map:"10", mst_quest:"20",
                // mst_old:"5"} and memory {mst_map:"10", mst_quest:"21", mst_tool:"7"} give
                // {mst_quest:"20", mst_old:"5"}.
                foreach(var item in LocalCRCData){
                    if(MemoryCRCData.ContainsKey(item.Key)){
                        // String != compares the CRC texts by value, character by character, so
                        // "10" and "010" count as different.
                        if(item.Value != MemoryCRCData[item.Key]){
                            // Records the saved value, not the newly computed one.
                            DifferenceCRCData.Add(item.Key,item.Value);
                        }
                    }
                    else{
                        // A saved key that the new run did not produce, such as a table key that
                        // has since been renamed, is reported with its saved value.
                        DifferenceCRCData.Add(item.Key,item.Value);
                    }
                }
            });


            // Returned straight after the calculation is started. Entries appear in this object
            // when the callback runs, so the caller's reference receives them at that point.
            return DifferenceCRCData;
        }

        #endregion //--Comparison

        //--------------------------------------

        #region CalcCRC

        /// <summary> パーツマスタ用 バーメニューリスト </summary>
        public IEnumerator<string> CalcCRCMstBarMenuList () {
            // A null table ends the iterator without yielding. The drain loop in
            // CalcAllMstCRCAsync still adds mst_bar_menu, with no CRC computed for it.
            if  (null == Global.param.master.mst_bar_menu_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_bar_menu_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The one yield comes after the whole table has been appended, so the first MoveNext,
            // made inside StartCoroutine, already produces the finished CRC.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 状態異常リスト </summary>
        public IEnumerator<string> CalcCRCMstBattleAbnormalList () {
            if  (null == Global.param.master.mst_battle_abnormal_list) yield break;

            var sb = new StringBuilder();
            // Entries are appended in the collection's own enumeration order. The same entries in
            // a different order give different text and so, in general, a different
            // mst_battle_abnormal value.
            foreach(var  data in Global.param.master.mst_battle_abnormal_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 バトル行動リスト </summary>
        public IEnumerator<string> CalcCRCMstBattleActionList () {
            if  (null == Global.param.master.mst_battle_action_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_battle_action_list ) {

                // Texts are joined with no separator. Entries "12" and "3" give "123", the same as
                // "1" and "23", so both produce one mst_battle_action value.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 バトル行動種類リスト </summary>
        public IEnumerator<string> CalcCRCMstBattleActionTypeList () {
            // A non-null but empty table skips the loop and yields the CRC of an empty string.
            // That differs from the null case, where nothing is yielded. The result is stored
            // under mst_battle_action_type_list.
            if  (null == Global.param.master.mst_battle_action_type_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_battle_action_type_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 バトル発生条件リスト </summary>
        public IEnumerator<string> CalcCRCMstBattleConditionList () {
            if  (null == Global.param.master.mst_battle_condition_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_battle_condition_list ) {

                // Only each entry's Value contributes text. The pair's Key is not appended, so it
                // reaches the mst_battle_condition CRC only if getCombinationData itself includes
                // it.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 戦闘マスタリスト </summary>
        public IEnumerator<string> CalcCRCMstBattleList () {
            if  (null == Global.param.master.mst_battle_list) yield break;

            // The whole mst_battle table is built into one string before conversion, so memory for
            // this step grows with the total length of all entry texts.
            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_battle_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 戦闘形態 </summary>
        public IEnumerator<string> CalcCRCMstBattlePatternList () {
            if  (null == Global.param.master.mst_battle_pattern_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_battle_pattern_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The string from Global.param.crc.ConvertToCRC32 is passed on unchanged and later
            // stored under mst_battle_pattern.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンクのキャンプ </summary>
        public IEnumerator<string> CalcCRCMstCampList () {
            // The table is read when this line first runs, during StartCoroutine in
            // CalcAllMstCRCAsync, not when the result is added under mst_camp.
            if  (null == Global.param.master.mst_camp_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_camp_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 キャラクター用 アーマーリスト </summary>
        public IEnumerator<string> CalcCRCMstCharacterArmorList () {
            if  (null == Global.param.master.mst_character_armor_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_character_armor_list ) {

                // No yield sits inside this loop, so the entire mst_character_armor table is
                // processed in one frame regardless of its size.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 成長リスト </summary>
        public IEnumerator<string> CalcCRCMstCharacterGrowthList () {
            // With a null mst_character_growth_list, both the loop and the conversion are skipped.
            if  (null == Global.param.master.mst_character_growth_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_character_growth_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 キャラクターレベル </summary>
        public IEnumerator<string> CalcCRCMstCharacterLevelList () {
            if  (null == Global.param.master.mst_character_level_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_character_level_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // A CRC-32 holds 32 bits, so different texts can share a value. An unchanged
            // mst_character_level value points to unchanged content but does not prove it.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 キャラクター用 ウエポンリスト </summary>
        public IEnumerator<string> CalcCRCMstCharacterWeaponList () {
            if  (null == Global.param.master.mst_character_weapon_list) yield break;

            var sb = new StringBuilder();
            // Each element is read through its Value member, as with key/value pairs, and the
            // joined text feeds the mst_character_weapon entry.
            foreach(var  data in Global.param.master.mst_character_weapon_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 開発リスト </summary>
        public IEnumerator<string> CalcCRCMstDevelopList () {
            // This check runs only on the first MoveNext. Calling CalcCRCMstDevelopList alone does
            // nothing until the iterator is advanced.
            if  (null == Global.param.master.mst_develop_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_develop_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 分解リスト </summary>
        public IEnumerator<string> CalcCRCMstDismantleList () {
            if  (null == Global.param.master.mst_dismantle_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_dismantle_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Yields exactly one value when the table is non-null. mst_dismantle receives that
            // value after the drain loop ends.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ダンジョン詳細 </summary>
        public IEnumerator<string> CalcCRCMstDungeonDetailList () {
            // mst_dungeon_detail is hashed apart from mst_dungeon, so an edit to one table changes
            // only its own entry.
            if  (null == Global.param.master.mst_dungeon_detail_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_dungeon_detail_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ダンジョンリスト </summary>
        public IEnumerator<string> CalcCRCMstDungeonList () {
            if  (null == Global.param.master.mst_dungeon_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_dungeon_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Each table has its own CRC, so ComparisonAllCRCData can report mst_dungeon alone
            // when only this table differs from the saved data.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 出稼ぎランキング報酬リスト </summary>
        public IEnumerator<string> CalcCRCMstEmployRankingRewardList () {
            // The table is looked up again on every run, so a reloaded master list is picked up by
            // the next calculation of mst_employ_ranking_reward.
            if  (null == Global.param.master.mst_employ_ranking_reward_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_employ_ranking_reward_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 出稼ぎランキング対象期間 </summary>
        public IEnumerator<string> CalcCRCMstEmployRankingTermList () {
            if  (null == Global.param.master.mst_employ_ranking_term_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_employ_ranking_term_list ) {

                // getCombinationData is called once per entry. An entry whose text is empty adds
                // nothing, so the mst_employ_ranking_term text reads as if that entry were absent.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 エンカウント詳細リスト </summary>
        public IEnumerator<string> CalcCRCMstEncountDetailList () {
            // The null check tests only the table reference, so an empty mst_encount_detail_list
            // passes it.
            if  (null == Global.param.master.mst_encount_detail_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_encount_detail_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Conversion runs once on the full text rather than per entry, giving a single value
            // for mst_encount_detail.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 敵マスタリスト </summary>
        public IEnumerator<string> CalcCRCMstEnemyList () {
            if  (null == Global.param.master.mst_enemy_list) yield break;

            var sb = new StringBuilder();
            // Every entry of mst_enemy_list is visited once with no filtering, so all of them
            // count toward mst_enemy.
            foreach(var  data in Global.param.master.mst_enemy_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 敵スキルリスト </summary>
        public IEnumerator<string> CalcCRCMstEnemySkillList () {
            // mst_enemy_skill is checked for null on its own, so a missing enemy skill table does
            // not stop the other tables from being hashed.
            if  (null == Global.param.master.mst_enemy_skill_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_enemy_skill_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 強化リスト </summary>
        public IEnumerator<string> CalcCRCMstEnhanceList () {
            if  (null == Global.param.master.mst_enhance_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_enhance_list ) {

                // The StringBuilder is local to this call, so iterators for other tables never
                // share text with mst_enhance.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 フラグ条件 </summary>
        public IEnumerator<string> CalcCRCMstFlagConditionList () {
            // A null mst_flag_condition_list leaves its key without a computed CRC but does not
            // stop the run.
            if  (null == Global.param.master.mst_flag_condition_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_flag_condition_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 フラグ </summary>
        public IEnumerator<string> CalcCRCMstFlagList () {
            if  (null == Global.param.master.mst_flag_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_flag_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The value stored under mst_flag is the result of the one conversion here, and
            // nothing else is yielded.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ガレージ利用時間リスト </summary>
        public IEnumerator<string> CalcCRCMstGarageTimeList () {
            // Only a null table short-circuits. Whether individual entries are null is not checked
            // here.
            if  (null == Global.param.master.mst_garage_time_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_garage_time_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ゲスト </summary>
        public IEnumerator<string> CalcCRCMstGuestList () {
            if  (null == Global.param.master.mst_guest_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_guest_list ) {

                // Each mst_guest entry contributes exactly the string getCombinationData returns,
                // with nothing added before or after it.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ハンターランクリスト </summary>
        public IEnumerator<string> CalcCRCMstHunterRankList () {
            if  (null == Global.param.master.mst_hunter_rank_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_hunter_rank_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Stored under mst_hunter_rank, a different key from mst_hunter_rank_list_hr_Key, so
            // the two are compared independently.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ハンターランクリスト（HR管理番号：Key値） </summary>
        public IEnumerator<string> CalcCRCMstHunterRankListHrKey () {
            // This collection has its own null check, so it can be missing while
            // mst_hunter_rank_list is present, and the other way round.
            if  (null == Global.param.master.mst_hunter_rank_list_hr_Key) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_hunter_rank_list_hr_Key ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 初期キャラクター </summary>
        public IEnumerator<string> CalcCRCMstInitCharacterList () {
            if  (null == Global.param.master.mst_init_character_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_init_character_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The mst_init_character value is produced here and consumed by the drain loop, which
            // reads it through the enumerator's Current.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 初期キャラクター名 </summary>
        public IEnumerator<string> CalcCRCMstInitCharacterNameList () {
            // A null mst_init_character_name_list ends the iterator on its first MoveNext, before
            // the StringBuilder is created.
            if  (null == Global.param.master.mst_init_character_name_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_init_character_name_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 初期タンク </summary>
        public IEnumerator<string> CalcCRCMstInitTankList () {
            if  (null == Global.param.master.mst_init_tank_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_init_tank_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Produces the mst_init_tank value in one step after the loop. An exception thrown by
            // getCombinationData would propagate out of MoveNext before this line is reached.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 初期砲塔 </summary>
        public IEnumerator<string> CalcCRCMstInitTurretList () {
            if  (null == Global.param.master.mst_init_turret_list) yield break;

            var sb = new StringBuilder();
            // Order matters for mst_init_turret: swapping two entries with different texts changes
            // the joined text.
            foreach(var  data in Global.param.master.mst_init_turret_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ログインボーナスリスト </summary>
        public IEnumerator<string> CalcCRCMstLoginBonusList () {
            // mst_login_bonus is hashed as a whole table, so one changed entry changes the table's
            // value rather than marking that entry.
            if  (null == Global.param.master.mst_login_bonus_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_login_bonus_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ログインボーナス報酬リスト </summary>
        public IEnumerator<string> CalcCRCMstLoginBonusRewardList () {
            if  (null == Global.param.master.mst_login_bonus_reward_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_login_bonus_reward_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The yielded string becomes the Current of this iterator, which the drain loop adds
            // under mst_login_bonus_reward.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 LP回復リスト </summary>
        public IEnumerator<string> CalcCRCMstLpRecoveryList () {
            // Returning early on null keeps the loop from dereferencing a missing
            // mst_lp_recovery_list.
            if  (null == Global.param.master.mst_lp_recovery_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_lp_recovery_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 マシンのアイテムリスト </summary>
        public IEnumerator<string> CalcCRCMstMachineItemList () {
            if  (null == Global.param.master.mst_machine_item_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_machine_item_list ) {

                // Each entry's text is copied into the builder as it is, with no trimming or
                // normalising, so whitespace differences change mst_machine_item.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 マシン一覧リスト </summary>
        public IEnumerator<string> CalcCRCMstMachineList () {
            // mst_machine_list is independent of mst_machine_item_list, and each has its own
            // iterator, check and key.
            if  (null == Global.param.master.mst_machine_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_machine_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 マップエンカウントリスト </summary>
        public IEnumerator<string> CalcCRCMstMapEncountList () {
            if  (null == Global.param.master.mst_map_encount_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_map_encount_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Yields the mst_map_encount value once, and the drain loop's next MoveNext then finds
            // the iterator finished.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 マップフラグリスト </summary>
        public IEnumerator<string> CalcCRCMstMapFlagList () {
            // Empty and null tables differ here: an empty table still yields a CRC for
            // mst_map_flag, while a null one yields none.
            if  (null == Global.param.master.mst_map_flag_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_map_flag_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 マップリスト </summary>
        public IEnumerator<string> CalcCRCMstMapList () {
            if  (null == Global.param.master.mst_map_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_map_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Stored under mst_map, which is also the start of mst_map_encount and mst_map_flag.
            // Dictionary keys match whole strings, so the shared prefix causes no overlap.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 メタルチケット </summary>
        public IEnumerator<string> CalcCRCMstMetalTicketList () {
            // mst_metal_ticket_list is only read, and nothing in this method changes the table.
            if  (null == Global.param.master.mst_metal_ticket_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_metal_ticket_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ＮＧワードリスト </summary>
        public IEnumerator<string> CalcCRCMstNgWordList () {
            if  (null == Global.param.master.mst_ng_word_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_ng_word_list ) {

                // Entries are appended as whole strings, so multi-byte characters reach the
                // mst_ng_word conversion exactly as getCombinationData returns them.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 オブジェクト詳細情報リスト </summary>
        public IEnumerator<string> CalcCRCMstObjectDetailList () {
            // The early exit returns control to the caller straight away, so a missing
            // mst_object_detail_list costs no work.
            if  (null == Global.param.master.mst_object_detail_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_object_detail_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 大臣リスト </summary>
        public IEnumerator<string> CalcCRCMstOdaijinList () {
            if  (null == Global.param.master.mst_odaijin_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_odaijin_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // One value for mst_odaijin is produced, after the last entry has been appended.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 オペレータリスト </summary>
        public IEnumerator<string> CalcCRCMstOperatorList () {
            // mst_operator follows the same null rule: a null table yields nothing, and the key is
            // still added afterwards.
            if  (null == Global.param.master.mst_operator_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_operator_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 クエストクローズリスト </summary>
        public IEnumerator<string> CalcCRCMstQuestCloseList () {
            if  (null == Global.param.master.mst_quest_close_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_quest_close_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Yields the mst_quest_close value. Iterators run at their StartCoroutine calls, so
            // this one is computed before mst_quest's.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 クエストリスト </summary>
        public IEnumerator<string> CalcCRCMstQuestList () {
            if  (null == Global.param.master.mst_quest_list) yield break;

            var sb = new StringBuilder();
            // The foreach takes each mst_quest_list element in turn, so a table with N entries
            // makes N getCombinationData calls.
            foreach(var  data in Global.param.master.mst_quest_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 レンタルタンク </summary>
        public IEnumerator<string> CalcCRCMstRentalTankList () {
            // A null mst_rental_tank_list is treated as nothing to hash rather than as an error.
            if  (null == Global.param.master.mst_rental_tank_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_rental_tank_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ルーム </summary>
        public IEnumerator<string> CalcCRCMstRoomList () {
            if  (null == Global.param.master.mst_room_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_room_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The mst_room value is the CRC of the joined text, not a count or length of the
            // table.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 セリフリスト </summary>
        public IEnumerator<string> CalcCRCMstSerifList () {
            // Guard, builder, loop and conversion match the other tables, so a change to how
            // mst_serif is hashed has to be repeated in the sibling methods to keep all stored
            // values consistent.
            if  (null == Global.param.master.mst_serif_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_serif_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ショップ商品リスト </summary>
        public IEnumerator<string> CalcCRCMstShopItemList () {
            if  (null == Global.param.master.mst_shop_item_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_shop_item_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // mst_shop_item gets this single yielded string, and the drain loop does not inspect
            // its contents.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 スキル詳細リスト </summary>
        public IEnumerator<string> CalcCRCMstSkillDetailList () {
            // mst_skill_detail, mst_skill_effect and mst_skill are three separate tables with
            // three separate null checks and keys.
            if  (null == Global.param.master.mst_skill_detail_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_skill_detail_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 スキル効果 </summary>
        public IEnumerator<string> CalcCRCMstSkillEffectList () {
            if  (null == Global.param.master.mst_skill_effect_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_skill_effect_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The conversion receives the full mst_skill_effect text in one call, so its cost
            // grows with the table's total text length.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 スキルリスト </summary>
        public IEnumerator<string> CalcCRCMstSkillList () {
            if  (null == Global.param.master.mst_skill_list) yield break;

            var sb = new StringBuilder();
            // Entry order within mst_skill_list decides the joined text, so reordering entries
            // without editing them can still change the mst_skill value.
            foreach(var  data in Global.param.master.mst_skill_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 携帯員リスト </summary>
        public IEnumerator<string> CalcCRCMstStaffList () {
            // On a null mst_staff_list no StringBuilder is allocated.
            if  (null == Global.param.master.mst_staff_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_staff_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク会話リスト </summary>
        public IEnumerator<string> CalcCRCMstTalkList () {
            if  (null == Global.param.master.mst_talk_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_talk_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Yields the mst_talk value. Nothing follows, so the iterator ends on the next
            // MoveNext.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンクベースリスト </summary>
        public IEnumerator<string> CalcCRCMstTankBaseList () {
            // mst_tank_base starts a group of six tank tables, each with its own key, so a change
            // in one is reported for that table alone.
            if  (null == Global.param.master.mst_tank_base_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_base_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンクデカールリスト </summary>
        public IEnumerator<string> CalcCRCMstTankDecalList () {
            if  (null == Global.param.master.mst_tank_decal_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_decal_list ) {

                // getCombinationData is the only source of text for mst_tank_decal, so fields it
                // leaves out cannot change this value.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンク他リスト </summary>
        public IEnumerator<string> CalcCRCMstTankOtherList () {
            // A null mst_tank_other_list skips to the end, and the drain loop still adds the
            // mst_tank_other key.
            if  (null == Global.param.master.mst_tank_other_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_other_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンクパーツリスト </summary>
        public IEnumerator<string> CalcCRCMstTankPartsList () {
            if  (null == Global.param.master.mst_tank_parts_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_parts_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The result for mst_tank_parts is passed on as returned, without trimming or case
            // changes.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンクシェルリスト </summary>
        public IEnumerator<string> CalcCRCMstTankShellList () {
            // The check guards only the table reference. Global.param.master itself is
            // dereferenced here without a check.
            if  (null == Global.param.master.mst_tank_shell_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_shell_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 タンク用 タンクスロットリスト </summary>
        public IEnumerator<string> CalcCRCMstTankSlotList () {
            if  (null == Global.param.master.mst_tank_slot_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tank_slot_list ) {

                // Appends change only this call's builder, and the mst_tank_slot_list table itself
                // is left as it is.
                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ターゲットリスト </summary>
        public IEnumerator<string> CalcCRCMstTargetList () {
            // A null mst_target_list makes the first MoveNext return false at once.
            if  (null == Global.param.master.mst_target_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_target_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 勲章リスト </summary>
        public IEnumerator<string> CalcCRCMstTitleConditionList () {
            if  (null == Global.param.master.mst_title_condition_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_title_condition_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Yields the mst_title_condition value, produced from the joined text of every entry.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ツール効果リスト </summary>
        public IEnumerator<string> CalcCRCMstToolEffectList () {
            // mst_tool_effect_list and mst_tool_list are checked separately, so one may be missing
            // while the other is hashed.
            if  (null == Global.param.master.mst_tool_effect_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tool_effect_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ツールリスト </summary>
        public IEnumerator<string> CalcCRCMstToolList () {
            if  (null == Global.param.master.mst_tool_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_tool_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // Stored under mst_tool once the drain for mst_tool_effect has finished, because
            // drains run in the start order.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ボイスリスト </summary>
        public IEnumerator<string> CalcCRCMstVoiceList () {
            // A null mst_voice_list yields nothing for mst_voice, while mst_voice_pack is handled
            // by its own method.
            if  (null == Global.param.master.mst_voice_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_voice_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 ボイスパックリスト </summary>
        public IEnumerator<string> CalcCRCMstVoicePackList () {
            if  (null == Global.param.master.mst_voice_pack_list) yield break;

            var sb = new StringBuilder();
            foreach(var  data in Global.param.master.mst_voice_pack_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            // The mst_voice_pack value is yielded once and is not recomputed until the next run.
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }

        /// <summary> パーツマスタ用 手配リスト </summary>
        public IEnumerator<string> CalcCRCMstWantedList () {
            if  (null == Global.param.master.mst_wanted_list) yield break;

            var sb = new StringBuilder();
            // mst_wanted_list is the last table started in CalcAllMstCRCAsync, so its value is the
            // last one added before saving and the callback.
            foreach(var  data in Global.param.master.mst_wanted_list ) {

                sb.Append(data.Value.getCombinationData());
            }
            yield return Global.param.crc.ConvertToCRC32(sb.ToString());
        }
        #endregion //--CalcCRC

        //--------------------------------------

        public string ConvertToCRC32(string i_string) {
            // A null input gives an empty string, the same result as a failed conversion below, so
            // callers cannot tell the two apart from the return value.
            if(null == i_string) return string.Empty;
            try {
                // UTF-8 turns each character into one to four bytes. "Aé" becomes three bytes, one
                // for A and two for é, so the checksum depends on this choice of encoding.
                byte[] bytes = Encoding.UTF8.GetBytes(i_string);

                // A new checksum object is created for each call, and none is shared between
                // calls.
                var crc32 = new NullFX.Security.Crc32();
                // ComputeChecksum returns the 32-bit value as an unsigned integer, in the range 0
                // to 4294967295.
                UInt32 checkSum = crc32.ComputeChecksum(bytes);
                // uint.ToString gives plain decimal with no padding. A checksum of 255 becomes
                // "255", not a fixed-width form, so results are between 1 and 10 digits long.
                return checkSum.ToString();
            }catch {
                // Any exception from encoding or checksum becomes an empty string.
                return string.Empty;
            }
        }

        //--------------------------------------
    } //-- end class
} //-- end namespace
