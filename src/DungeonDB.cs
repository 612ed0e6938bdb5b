/*
 * Static lookups over the loaded master tables in Global.param.master, covering dungeon details,
 * dungeons, camps, map flags and map encounters. Most methods scan a whole table and return the
 * first entry whose fields match, so results follow the table's enumeration order. They return
 * null, an empty string or collection, or zero when nothing matches. The map-scoped methods filter
 * on Get_map_id, which returns one fixed id. Some lookups also read the player's hr from the user
 * data to decide what is unlocked or blocked.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DungeonDB
{
    /// <summary>
    /// True once Boot reports the master parameters initialized; the lookups below read those
    /// tables.
    /// </summary>
    public static bool isReady { get { return Boot.mst_bParamInitialize; } }
    [Obsolete]
    public static string Get_dungeon_detail_id(string map_id, string dungeon_id, int? tmp_hr = null)
    {
        if (string.IsNullOrEmpty(map_id) || string.IsNullOrEmpty(dungeon_id))
        {
            return null;
        }

        var master = Global.param.master.mst_dungeon_detail_list;
        // A supplied tmp_hr overrides the player's own hr.
        var hr = (tmp_hr != null) ? tmp_hr.Value : Global.param.user.user_param.hr;
        NR_parts_mst_dungeon_detail ret = null;

        foreach (var key in master.Keys)
        {
            var check = master[key];
            if (check.map_id == map_id && check.dungeon_id == dungeon_id)
            {
                if (ret != null && ret.unlock_hr <= hr && check.unlock_hr > hr)
                {
                    return ret.dungeon_detail_id;
                }else
                {
                    ret = check;
                }
            }
        }

        if (ret == null)
        {
            return null;
        }

        return ret.dungeon_detail_id;
    }

    public static string[] Get_dungeon_detail_id_ALL(string dungeon_id)
    {
        // Scoped to the fixed map id rather than a caller-chosen map; returns every detail id of
        // that dungeon, or an empty array.
        var map_id = Get_map_id();

        var master = Global.param.master.mst_dungeon_detail_list;
        var temp = new List<string>();

        foreach (var key in master.Keys)
        {
            var check = master[key];

            if (check.map_id == map_id && check.dungeon_id == dungeon_id)
            {
                temp.Add(check.dungeon_detail_id);
            }
        }

        return temp.ToArray();
    }

    public static string Get_room_id(string dungeon_id)
    {
        var master = Global.param.master.mst_dungeon_detail_list;

        foreach (var item in master)
        {
            // Substring test on the table key, not equality, so the first key that contains
            // dungeon_id wins; returns an empty string, not null, when none does.
            if (item.Key.Contains(dungeon_id))
            {
                return item.Value.room_id;
            }
        }
        
        return string.Empty;
    }

    public static string Get_camp_id(string map_id, string position_id)
    {
        var master = Global.param.master.mst_camp_list;

        foreach (var key in master.Keys)
        {
            var check = master[key];
            if (check.map_id == map_id && check.position_id == position_id)
            {
                return check.camp_id;
            }
        }

        return null;
    }

    public static NR_parts_mst_dungeon_detail Get_dungeon_detail_data(string dungeon_id)
    {
        var master = Global.param.master.mst_dungeon_detail_list;
        foreach (var item in master)
        {
            // Same substring match on the key as Get_room_id; Get_dungeon_name_by_detail_id relies
            // on it to turn a detail id into its detail row.
            if (item.Key.Contains(dungeon_id))
            {
                return item.Value;
            }
        }

        return null;
    }

    //エンカウントゲージのレベルを返す エンカウント無し 場合は0を返す
    public static int GetEncountGaugeLevel(MLResumeControl.RECORDSCENE _scene, float _rate)
    {
        // Scenes other than MAP and DUNGEON leave the rate at 0, so they always get level 0.
        float encountRate = 0;

        if (_scene == MLResumeControl.RECORDSCENE.MAP)
        {
            encountRate = DungeonInfo.m_cur_map_encout_rate;
        }
        if (_scene == MLResumeControl.RECORDSCENE.DUNGEON)
        {
            encountRate = DungeonInfo.m_cur_dungeon_encout_rate;
        }

        if (encountRate <= 0)
        {
            return 0;
        }
        // Fractional values between bands, such as 25.5 or 50.5, go to the next band up.
        if (_rate >= 0 && _rate <= 25)
        {
            return 0;
        }
        // Example: a rate of 40 returns 1, 60 returns 2 and 80 returns 3.
        if (_rate > 25 && _rate <= 50)
        {
            return 1;
        }
        if (_rate > 50 && _rate <= 75)
        {
            return 2;
        }
        if (_rate > 75)
        {
            return 3;
        }
        // Reached only by negative rates or NaN, which fit no band.
        return 0;
    }
    
    /// <summary>
    /// Compares area_id as a string, unlike Get_map_encount_rate, which parses it as an integer and
    /// fixes the map; returns 0 when no row matches.
    /// </summary>
    public static float Get_Map_encount_rate(string map_id, string area_id)
    {
        var master = Global.param.master.mst_map_encount_list;

        foreach(var key in master.Keys)
        {
            var check = master[key];
            if (check.map_id == map_id && check.area_id == area_id)
            {
                return check.encount_rate;
            }
        }
        return 0;
    }


    public static string Get_dungeon_id(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id);
        return master.dungeon_id;
    }

    /// <summary>
    /// Two-step lookup: the detail row by substring key match, then the dungeon row by its
    /// dungeon_id; null from either step yields null.
    /// </summary>
    public static string Get_dungeon_name_by_detail_id(string dungeon_detail_id)
    {
        var detail_data = Get_dungeon_detail_data(dungeon_detail_id);
        if(detail_data == null)
        {
            return null;
        }

        var data = Global.param.master.GetMstDungeonData(detail_data.dungeon_id);
        if (data == null)
        {
            return null;
        }

        return data.name;
    }

    public static List<string> Get_abailable_All_dungeon_detail_id(string map_id)
    {
        // Room types accepted here, compared to room_id by enum name; detail rows of the given map
        // with any other room_id are left out.
        SysDef.DungeonType[] availableRooms = 
        {
            SysDef.DungeonType.RM_Gra1,
            SysDef.DungeonType.RM_Dst2,
            SysDef.DungeonType.RM_Jgl1,
            SysDef.DungeonType.RM_Jgl2,
            SysDef.DungeonType.RM_Wld1,
            SysDef.DungeonType.RM_Mtn1,
            SysDef.DungeonType.RM_Jnk1,
            SysDef.DungeonType.RM_Bld1,
        };

        var master = Global.param.master.mst_dungeon_detail_list;
        var temp = new List<string>();

        foreach (var key in master.Keys)
        {
            var check = master[key];

            if (check.map_id != map_id)
            {
                continue;
            }

            {
                if (Array.FindIndex(availableRooms, i => i.ToString() == check.room_id) >= 0)
                {
                    temp.Add(check.dungeon_detail_id);
                }
            }

        }

        return temp;
    }

    public static SysDef.DungeonType Get_DungeonType(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id ,false);

        SysDef.DungeonType type = SysDef.DungeonType.NONE;

        // Any failure, such as a room_id that names no DungeonType or a missing row, is swallowed
        // and leaves NONE.
        try
        {
            type = (SysDef.DungeonType)System.Enum.Parse(typeof(SysDef.DungeonType), master.room_id);
        }
        catch
        {
        }

        return type;
    }

    /// <summary>
    /// Turns the comma-separated pattern into zero-based indices, kept only within 0 to 9, and
    /// skips entries that don't parse. Example: "1,3,11,x" gives [0, 2], because 11 becomes 10 and
    /// is dropped and x fails to parse. room_num is passed through unchanged from
    /// Get_room_pattern_string.
    /// </summary>
    public static List<int> Get_room_pattern(string detail_id, out int room_num)
    {
        var ret = Get_room_pattern_string(detail_id, out room_num);
        List<int> temp_room_pattern = new List<int>(); 
        var split = ret.Split(',');
        for (int i = 0; i < split.Length; i++)
        {
            int temp_num;

            if(int.TryParse(split[i],out temp_num))
            {
                temp_num -= 1;              //計算上1を引く
                if (temp_num < 0 || temp_num >= 10)
                {
                    continue;
                }
                temp_room_pattern.Add(temp_num);
            }
        }
        return temp_room_pattern;
    }

    

    public static List<string> Get_encount_id_list(string detail_id)
    {
        List<string> temp_encount_id_list = new List<string>();

        var master = Global.param.master.GetMstDungeonDetailData(detail_id,false);

        
        if(master == null)
        {
            return new List<string>();
        }

        var encount_list = master.encount_id_list;

        if (encount_list == null)
        {
            return new List<string>();
        }

        var split = encount_list.Split(',');

        // Keeps an encount id only if it has at least one encount detail row, so ids without rows
        // are dropped while order is kept; a missing detail row or a null list gives an empty
        // list.
        for (int i = 0; i < split.Length; i++)
        {
            var result = Global.param.master.GetMstEncountDetailDataListByEncountId(split[i]);

            if (result == null || result.Count == 0)
            {
                continue;
            }
            
            temp_encount_id_list.Add(split[i]);
        }

        return temp_encount_id_list;
    }

    public static float Get_encount_rate(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id,false);
        
        return master.encount_rate;
    }

    public static double Get_average_monster_lv(string detail_id,string[] encount_id_list)
    {
        List<int> temp_mon_lv_list = new List<int>();

        for (int i = 0; i < encount_id_list.Length; i++)
        {
            var result = Global.param.master.GetMstEncountDetailDataListByEncountId(encount_id_list[i]);

            foreach (var item in result)
            {
                //敵IDからmst_enemyテーブルを参照し平均レベルを出す
                if (Global.param.master.mst_enemy_list.ContainsKey(item.enemy_id))
                {
                    int lv = Global.param.master.mst_enemy_list[item.enemy_id].level;
                    temp_mon_lv_list.Add(lv);

                }
            }
        }
        // Each encounter row counts once, so an enemy listed in several rows weighs more: levels
        // 10, 20 and 20 give about 16.67. Rows whose enemy_id is absent from mst_enemy_list are
        // skipped, and with no levels at all the result is 0.0 instead of the exception Average
        // throws on an empty sequence.
        if (!temp_mon_lv_list.Any())
        {
            return 0.0;
        }
        return Enumerable.Average(temp_mon_lv_list);
    }

    public static int Get_treasure_num(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id,false);

        return master.treasure_num;
    }

    public static int Get_deposit_treasure_num(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id,false);

        return master.deposit_treasure_num;
    }

    public static int Get_deposit_num(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id,false);

        return master.deposit_num;
    }

    public static string[] Get_machine_id_list(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id, true);
        var machine_id_list = master.machine_id_list;

        // Null rather than an empty array when the row has no machine ids; otherwise the raw
        // comma-split parts.
        if (string.IsNullOrEmpty(machine_id_list))
        {
            return null;
        }

        return machine_id_list.Split(',');
    }

    public static string Get_bgm(string detail_id)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id ,true);
        return master.bgm_file;
    }

    /// <summary>
    /// Also hands back room_num through the out parameter; Get_room_pattern parses the returned
    /// string.
    /// </summary>
    public static string Get_room_pattern_string(string detail_id,out int room_num)
    {
        var master = Global.param.master.GetMstDungeonDetailData(detail_id, false);
        
        room_num = master.room_num;
        return master.room_pattern;
    }

    public static NR_parts_mst_map_flag Get_map_flag_data(string map_id, string position_id)
    {
        var master = Global.param.master.mst_map_flag_list;

        foreach (var key in master.Keys)
        {
            var check = master[key];
            if (check.map_id == map_id && check.position_id == position_id)
            {
                return check;
            }
        }

        return null;
    }

    /// <summary>
    /// Resolves a position id to a display name, searching dungeons first and then camps, and
    /// returns guid unchanged when neither table has it.
    /// </summary>
    public static string Get_uniquePointName(string guid)
    {
        var master_d = Global.param.master.mst_dungeon_list;
        foreach(var key in master_d.Keys)
        {
            var check = master_d[key];
            if (check.position_id == guid)
            {
                return check.name;
            }
        }

        var master_c = Global.param.master.mst_camp_list;
        foreach (var key in master_c.Keys)
        {
            var check = master_c[key];
            if (check.position_id == guid)
            {
                return check.name;
            }
        }

        return guid;
    }

    public static NR_parts_mst_dungeon Get_dungeon_data(string guid)
    {
        var master = Global.param.master.mst_dungeon_list;

        foreach (var key in master.Keys)
        {
            var check = master[key];
            if (check.position_id == guid)
            {
                return check;
            }
        }

        return null;
    }

    /// <summary>
    /// Always the same fixed id; every method that filters on the current map compares against it.
    /// </summary>
    public static string Get_map_id()
    {
        return "MP_0000";
    }

    public static SysDef.DungeonType Get_map_DungeonType(int area_id)
    {
        var master = Global.param.master.mst_map_encount_list;
        SysDef.DungeonType type = SysDef.DungeonType.NONE;

        if (master != null)
        {
            foreach (var key in master.Keys)
            {
                var check = master[key];

                if (check.map_id != Get_map_id())
                {
                    continue;
                }

                int temp_area_id;

                // Only rows of the fixed map whose area_id parses as an integer equal to area_id
                // count; a matching row with an empty room_id is passed over so a later row can
                // still match.
                if (int.TryParse(check.area_id, out temp_area_id))
                {
                    //エリアIDと一致しているもののみ
                    if (temp_area_id == area_id)
                    {
                        if (string.IsNullOrEmpty(check.room_id))
                        {
                            continue;
                        }

                        // Unlike Get_DungeonType, this parse is not wrapped, so a room_id that
                        // names no DungeonType throws here.
                        type = (SysDef.DungeonType)System.Enum.Parse(typeof(SysDef.DungeonType), check.room_id);
                        return type;
                    }
                }
            }
        }
        return type;
    }

    /// <summary>
    /// Returns the rate of the first matching row; 0 means no such row or no table.
    /// </summary>
    public static float Get_map_encount_rate(int area_id)
    {
        var master = Global.param.master.mst_map_encount_list;
        if (master != null)
        {
            foreach (var key in master.Keys)
            {
                var check = master[key];
                if (check.map_id != Get_map_id())
                {
                    continue;
                }

                int temp_area_id;
                if (int.TryParse(check.area_id, out temp_area_id))
                {
                    //エリアIDと一致しているもののみ
                    if (temp_area_id == area_id)
                    {
                        return check.encount_rate;
                    }
                }
            }
            return 0;
        }
        return 0;
    }

    public static string[] Get_map_encount_id_list(int area_id)
    {
        var master = Global.param.master.mst_map_encount_list;
        if (master != null)
        {
            foreach (var key in master.Keys)
            {
                var check = master[key];
                if (check.map_id != Get_map_id())
                {
                    continue;
                }

                int temp_area_id;
                if (int.TryParse(check.area_id, out temp_area_id))
                {
                    //エリアIDと一致しているもののみ
                    if (temp_area_id == area_id)
                    {
                        if (!string.IsNullOrEmpty(check.encount_id_list))
                        {
                            // Trim removes only outer whitespace, so spaces after commas stay
                            // inside the returned ids; an empty list on the matching row returns
                            // null at once without checking later rows.
                            return check.encount_id_list.Trim().Split(',');
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns a dungeon_detail_id, not a dungeon_id: that of the first detail row on the fixed map
    /// whose room_id equals _room_id.
    /// </summary>
    public static string Get_dungeon_id_by_room_id(string _room_id)
    {
        var master = Global.param.master.mst_dungeon_detail_list;

        foreach (var key in master.Keys)
        {
            var check = master[key];
            if (check.map_id != Get_map_id())
            {
                continue;
            }
            else
            {
                if (check.room_id == _room_id)
                {
                    return check.dungeon_detail_id;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the dungeon_id of the first dungeon on the fixed map at that position, or null.
    /// </summary>
    public static string Get_dungeon_id_by_position_id(string posid)
    {
        var master = Global.param.master.mst_dungeon_list;

        foreach (var key in master.Keys)
        {
            var check = master[key];

            if (check.map_id != Get_map_id())
            {
                continue;
            }

            else
            {
                if (check.position_id == posid)
                {
                    return check.dungeon_id;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A debug flag switches the block check from the map data's BLOCK property to the flag table.
    /// </summary>
    public static bool Is_Blocked(MapDataManager.MapData m)
    {
        if (DungeonInfo.dbg_mapUseBlockInProp)   //debug用　プロパティからブロック判定
        {
            return m.ContainsInProperty("BLOCK");
        }

        return _is_blocked_db(m.guid);
    }

    // データベースでフラグを検索して、ロックならtrue
    public static bool _is_blocked_db(string posid)
    {
        var master = Global.param.master.mst_map_flag_list;

        foreach (var key in master.Keys)
        {
            var temp = master[key];
            // Only the first flag row for the position decides. It is blocked if is_lock is
            // non-zero, or if unlock_hr is set and above the player's hr: unlock_hr 30 with hr 20
            // blocks, while unlock_hr 0 never blocks. No row means not blocked.
            if (temp.position_id == posid)
            {
                if (temp.is_lock != 0)
                {
                    return true;
                }
                if (temp.unlock_hr != 0 && temp.unlock_hr > Global.param.user.user_param.hr)
                {
                    return true;
                }
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Both leader ids come from the user's main team and are returned as strings via ToString.
    /// </summary>
    public static string GetTeamLeaderCharater_id()
    {
        var team = Global.param.user.GetUserMainTeam();
        return team.leader_user_character_id.ToString();
    }

    public static string GetTeamLeaderTank_id()
    {
        var team = Global.param.user.GetUserMainTeam();
        return team.leader_user_tank_id.ToString();
    }
}
