// Stand-in for the game's server: what each request checks and changes in the state, and the values it computes.
using System.Text.Json;

static partial class Api
{
    static Rec Detail => Me("user_detail");
    static Rec Param => Me("user_param");
    static Rec State => Me("user_state");
    static Rec MainTeam => Need("user_team", Detail["user_team_id"]);
    static long LpMax => L(Cfg["lp_max"]);
    static List<Rec> Mst(string t, string k, object? v) => Where("mst_" + t, k, v).ToList();
    static string Json(object o) => JsonSerializer.Serialize(o);

    static readonly Dictionary<string, Action<Ctx>> H = new()
    {
        // ---- base / user / tutorial / title ----
        ["base/start"] = c => c.Out["resource_url"] = c.Host + "resources/",
        ["base/get_master_data"] = c =>
        {
            var names = c.S("name_list") == "" ? Masters.Split(' ').ToList() : Ids(c.S("name_list"));
            foreach (var n in names) c.Out[n] = Tab("mst_" + n);
        },
        ["base/login"] = c =>
        {
            var dev = c.S("device_id");
            if (dev == "") throw new Ng(1, "no device_id");
            // A first boot (is_create=1) makes a new user; else the user this device holds.
            if (c.L("is_create") != 0) NewUser();
            else Become(Users.Where(u => Str(u.Value["user"][0]["device_id"]) == dev).Select(u => (long?)u.Key).FirstOrDefault() ?? throw new Ng(102, "device id no longer holds this account"));
            Hold(dev);
            var u = Me("user");
            u["os_type"] = c.L("os_type"); u["os_info"] = c.S("os"); u["device_model"] = c.S("device_model");
            if (c.S("device_token") != "") Me("user_push")["device_token"] = c.S("device_token");
            c.Out["token"] = Guid.NewGuid().ToString("N");
            Tokens[Str(c.Out["token"])] = MyId;
            LoginBonus();
        },
        ["base/finalize_transition"] = c =>
        {
            var t = Tab("user_transition").FirstOrDefault(r => Str(r["transition_code"]) == c.S("transition_code") && Str(r["password"]) == c.S("password") && L(r["is_complete"]) == 0 && !Past(r["limit_date"]))
                ?? throw new Ng(111, "unknown transition code or password");
            t["is_complete"] = 1L;
            Become(L(t["pre_user_id"]));
            Hold(c.S("device_id"));
        },
        ["user/begin_transition"] = c => c.Out["user_transition"] = New("user_transition", Pack(("device_id", Me("user")["device_id"]), ("transition_code", Guid.NewGuid().ToString("N")[..10]),
            ("password", Guid.NewGuid().ToString("N")[..8]), ("limit_date", Now(7 * 24 * 60)), ("is_complete", 0L), ("pre_user_id", MyId))),
        ["user/set_push"] = c =>
        {
            var p = Me("user_push");
            p["device_token"] = c.S("device_token"); p["os_type"] = c.L("os_type"); p["permission_status"] = "1";
            p["flag_status"] = $"{c.L("is_push_friend")}{c.L("is_push_event")}";
            p["flag_friend_requested"] = p["flag_friend_request_accepted"] = c.L("is_push_friend");
        },
        ["user/set_comment"] = c =>
        {
            if (c.S("comment") != "") CheckText(c.S("comment"), 100);
            if (c.S("appeal_comment") != "") CheckText(c.S("appeal_comment"), 100);
            Detail["comment"] = c.S("comment"); Detail["appeal_comment"] = c.S("appeal_comment");
        },
        ["user/set_user_name"] = c => { CheckText(c.S("name"), 12); Me("user")["name"] = c.S("name").Trim(); },
        ["user/set_birthday"] = c =>
        {
            // MetalShopModalAgeChk02 sends the year and month as "yyyymm"; it is kept in that form.
            if (Birth(c.S("birthday")) is not DateTime d || d > DateTime.Now) throw new Ng(1, "bad birthday");
            if (Str(Me("user")["birthday"]) != "") throw new Ng(1, "birthday already set");
            Me("user")["birthday"] = d.ToString("yyyyMM");
        },
        ["user/set_operator"] = c => Detail["operator_id"] = Need("mst_operator", c.S("operator_id"))["operator_id"],
        ["user/reset_operator"] = c =>
        {
            var op = Need("mst_operator", c.S("operator_id"));
            UseTool(c.L("user_tool_id"));
            Detail["operator_id"] = op["operator_id"];
        },
        ["user/check"] = c =>
        {
            foreach (var (param, t, k) in new[] { ("map_id_list", "user_map", "map_id"), ("dungeon_detail_id_list", "user_dungeon_detail", "dungeon_detail_id"), ("shop_item_id_list", "user_shop_item", "shop_item_id"),
                ("user_character_skill_id_list", "user_character_skill", "user_character_skill_id"), ("user_get_item_id_list", "user_get_item", "user_get_item_id"), ("user_quest_id_list", "user_quest", "user_quest_id"),
                ("user_title_id_list", "user_title", "user_title_id"), ("user_enemy_id_list", "user_enemy", "user_enemy_id"), ("user_friend_id_list", "user_friend", "user_friend_id") })
                foreach (var id in Ids(c.S(param)))
                    foreach (var r in Where(t, k, id)) r["is_check"] = 1L;
        },
        ["tutorial/update_tutorial"] = c => Detail["tutorial_progress"] = c.L("tutorial_progress"),
        ["tutorial/complete_tutorial"] = c => { Me("user")["status"] = 1L; Detail["tutorial_progress"] = Math.Max(L(Detail["tutorial_progress"]), 4300000); },
        ["title/check_title"] = c => c.Out["result"] = Tab("user_title").Any(r => L(r["is_check"]) == 0) ? 1 : 0,
        ["title/get_title"] = c => { c.Out["user_title"] = Tab("user_title").Select(Copy).ToList(); foreach (var r in Tab("user_title")) r["is_check"] = 1L; },
        ["title/set_title"] = c =>
        {
            if (c.S("title_id") != "" && !Where("user_title", "title_id", c.S("title_id")).Any()) throw new Ng(20, "title not owned");
            Detail["title_id"] = c.S("title_id");
        },
        ["mypage/top"] = c =>
        {
            c.Out["user_login_bonus_history"] = Tab("user_login_bonus_history").Select(Copy).ToList();
            foreach (var r in Tab("user_login_bonus_history")) r["is_check"] = 1L;
            c.Out["uncheck_friend_num"] = Where("user_friend", "status", 3).Count(r => L(r["is_check"]) == 0);
            c.Out["uncheck_mail_num"] = Where("user_mail", "status", 0).Count();
            c.Out["uncheck_present_num"] = Where("user_present", "status", 0).Count();
        },
        ["loginbonus/get_login_bonus"] = c =>
        {
            c.Out["user_login_bonus_history"] = Tab("user_login_bonus_history").Select(Copy).ToList();
            foreach (var r in Tab("user_login_bonus_history")) r["is_check"] = 1L;
        },
        ["system/cr"] = c => New("crash_report", Pack(("details", c.S("details")), ("date", Now()))),
        ["thumbnailapi/save_image"] = c =>
        {
            var ch = Need("user_character", c.L("user_character_id"));
            Thumbs[$"{MyId}/{ch["user_character_id"]}"] = c.S("thumbnail");
            c.Out["file_name"] = $"{MyId}/{ch["user_character_id"]}";
        },

        // ---- billing: nothing is ever bought ----
        ["charge/check_birth"] = c => c.Out["is_set"] = Str(Me("user")["birthday"]) == "" ? 0 : 1,
        ["charge/check_purchase"] = c =>
        {
            var mt = Need("mst_metal_ticket", c.S("mt_id"));
            int age = Birth(Str(Me("user")["birthday"])) is DateTime b ? (int)((DateTime.Now - b).TotalDays / 365.25) : -1;
            int type = age < 0 ? 0 : age < 16 ? 1 : age < 20 ? 2 : 3;
            long spent = Where("user_purchase", "status", 1).Sum(r => L(Get("mst_metal_ticket", r["mt_id"])?["price"]));
            c.Out["age_type"] = type;
            c.Out["is_limit"] = (type == 1 && spent + L(mt["price"]) > 5000) || (type == 2 && spent + L(mt["price"]) > 10000) ? 1 : 0;
        },
        ["charge/prepare_purchase"] = c =>
        {
            var mt = Need("mst_metal_ticket", c.S("mt_id"));
            var trn = Tab("user_purchase").Select(r => L(r["trn_purchase_id"])).DefaultIfEmpty(0).Max() + 1;
            New("user_purchase", Pack(("trn_purchase_id", trn), ("product_id", mt["product_id"]), ("mt_id", mt["mt_id"]), ("status", 0L)));
            c.Out["transaction_id"] = trn;
        },
        ["charge/complete_purchase"] = c => throw new Ng(503, "purchase not completed: the stand-in sells nothing"),
        ["debugapi/sql"] = c => throw new Ng(1, "no database here"),
        ["debugapi/starter_kit"] = c => throw new Ng(1, "no starter kit here"),

        // ---- gacha ----
        ["gacha/get_gacha_list"] = c =>
        {
            var g = Tab("mst_gacha").Where(r => L(r["is_valid"]) != 0 && (c.L("gacha_type") == 0 || L(r["type"]) == c.L("gacha_type"))).ToList();
            c.Out["gacha"] = g;
            c.Out["gacha_price"] = Tab("mst_gacha_price").Where(p => g.Any(r => Str(r["gacha_id"]) == Str(p["gacha_id"]))).ToList();
        },
        ["gacha/get_gacha_lineup"] = c =>
        {
            c.Out["gacha"] = Need("mst_gacha", c.S("gacha_id"));
            var d = Mst("gacha_detail", "gacha_id", c.S("gacha_id")).FirstOrDefault() ?? throw new Ng(20, "gacha has no lineup");
            c.Out["gacha_detail"] = d;
            string[] names = ["c", "uc", "r", "sr", "ur"];
            for (int i = 0; i < 5; i++) c.Out["rarity_" + names[i]] = Mst("gacha_item", "gacha_detail_id", d["gacha_detail_id"]).Where(r => L(r["rarity"]) == i + 1 && L(r["is_valid"]) != 0).ToList();
        },
        ["gacha/get_gacha_history"] = c => c.Out["gacha_history"] = Where("user_gacha_history", "gacha_id", c.S("gacha_id")).ToList(),
        ["gacha/exec_gacha"] = c =>
        {
            var gp = Mst("gacha_price", "gacha_id", c.S("gacha_id")).FirstOrDefault(p => L(p["draw_num"]) == c.L("draw_num") && L(p["type"]) == c.L("type")) ?? throw new Ng(20, "no such draw");
            var items = Mst("gacha_item", "gacha_detail_id", gp["gacha_detail_id"]).Where(r => L(r["is_valid"]) != 0).ToList();
            if (items.Count == 0) throw new Ng(20, "gacha is empty");
            // As the lottery panel: type 1 is the ticket draw (gacha01/gacha11, checked against mt_all), type 2 the voice-ticket draw.
            Pay(L(gp["type"]) switch { 1 => "mt", 2 => "voice_ticket", _ => throw new Ng(20, "no such price type") }, L(gp["price"]));
            var got = new List<Rec>();
            for (long i = 0; i < L(gp["draw_num"]); i++) { var it = Pick(items); var d = Give(Str(it["item_id"]), 1); d["rarity"] = it["rarity"]; got.Add(d); }
            New("user_gacha_history", Pack(("created_at", Now()), ("gacha_id", c.S("gacha_id")), ("item_json", Json(got.Select(g => new { item_id = Str(g["item_id"]), item_num = L(g["item_num"]) })))));
            c.Out["draw_items"] = got;
        },

        // ---- bar / talk ----
        ["bar/exec_odaijin"] = c => Pay("gold", L((Mst("odaijin", "course", c.L("odaijin_type")).FirstOrDefault() ?? throw new Ng(20, "unknown course"))["price"])),
        ["bar/order_bar_menu"] = c =>
        {
            var m = Need("mst_bar_menu", c.S("bar_menu_id"));
            Pay("gold", L(m["price"]));
            var d = Me("user_doping");
            d["is_valid"] = 1L; d["bar_menu_id"] = m["bar_menu_id"];
            foreach (var kv in m.Where(kv => kv.Key.EndsWith("_range"))) d[kv.Key[..^6] + "_per"] = Range(kv.Value);
            c.Out["bar_menu"] = new List<Rec> { m };
        },
        ["bar/sell_topic_item"] = c =>
        {
            // NetaSellList's map {user_tool_id: count}; its multi-sell sends count 0 for the whole stack. Refused with the codes it alerts on.
            var sell = Counts(c.S("user_tool_ids")).Select(kv => (u: Get("user_tool", kv.Key) ?? throw new Ng(61, "tool not held"), n: kv.Value)).ToList();
            if (sell.Count == 0) throw new Ng(61, "nothing to sell");
            sell = sell.Select(x => (x.u, x.n == 0 ? L(x.u["num"]) : x.n)).ToList();
            if (sell.Any(x => L(x.u["is_protect"]) != 0)) throw new Ng(405, "tool is locked");
            if (sell.Any(x => x.n < 0 || L(x.u["num"]) < x.n)) throw new Ng(60, "not enough tools");
            long gold = sell.Sum(x => L(Need("mst_tool", x.u["tool_id"])["sale_price"]) * x.n);
            if (gold != c.L("gold")) throw new Ng(50, "gold does not match");
            foreach (var (u, n) in sell) Take("tool", u["user_tool_id"], n);
            Add(Param, "gold", gold);
        },
        ["talk/exec_talk"] = c =>
        {
            var t = Need("mst_talk", c.S("talk_id"));
            if (Str(t["guest_id"]) != c.S("guest_id")) throw new Ng(20, "talk of another guest");
            if (!Where("user_guest", "guest_id", c.S("guest_id")).Any()) New("user_guest", Pack(("guest_id", c.S("guest_id")), ("is_close", 0L)));
            var ut = Tab("user_talk").FirstOrDefault(r => Str(r["talk_id"]) == c.S("talk_id")) ?? New("user_talk", Pack(("guest_id", c.S("guest_id")), ("talk_id", c.S("talk_id"))));
            ut["is_check"] = 1L;
        },

        // ---- battle / map / dungeon ----
        ["battle/start_battle"] = c =>
        {
            string enc = c.S("debug_encount_id");
            Rec? wanted = c.S("wanted_id") == "" ? null : Need("mst_wanted", c.S("wanted_id"));
            if (enc == "" && wanted != null) enc = Str(wanted["encount_id"]);
            if (enc == "" && c.S("dungeon_detail_id") != "") enc = OneOf(Need("mst_dungeon_detail", c.S("dungeon_detail_id"))["encount_id_list"]);
            if (enc == "") enc = OneOf((Tab("mst_map_encount").FirstOrDefault(r => Str(r["map_id"]) == c.S("map_id") && (c.S("area_id") == "" || Str(r["area_id"]) == c.S("area_id")))
                ?? throw new Ng(20, "no encounter here"))["encount_id_list"]);
            var enemies = new List<Rec>();
            int group = 0;
            foreach (var d in Mst("encount_detail", "encount_id", enc))
            {
                group++;
                for (long i = Range(d["enemy_num_range"]); i > 0; i--)
                    enemies.Add(Pack(("enemy_no", enemies.Count + 1L), ("enemy_id", d["enemy_id"]), ("group_id", (long)group),
                        ("enemy_lv", Random.Shared.NextInt64(L(d["enemy_lv_min"]), L(d["enemy_lv_max"]) + 1)), ("encount_pattern_id", d["encount_pattern_id"])));
            }
            if (enemies.Count == 0) throw new Ng(20, $"no enemies in encounter '{enc}'");
            var s = State;
            s["is_battle"] = 1L; s["battle_token"] = Guid.NewGuid().ToString("N"); s["encount_id"] = enc; s["battle_start_date"] = Now();
            s["map_id"] = c.S("map_id"); s["dungeon_detail_id"] = c.S("dungeon_detail_id"); s["battle_wanted_id"] = c.S("wanted_id"); s["enemy_json"] = Json(enemies);
            if (wanted != null)
            {
                var uw = Where("user_wanted", "wanted_id", wanted["wanted_id"]).FirstOrDefault() ?? New("user_wanted", Pack(("wanted_id", wanted["wanted_id"]), ("wanted_type", wanted["type"]), ("wanted_date", Now())));
                Add(uw, "meet_count", 1);
                c.Out["wanted"] = new List<Rec> { wanted };
            }
            c.Out["battle_token"] = s["battle_token"]; c.Out["encount_id"] = enc; c.Out["encount_enemy"] = enemies;
        },
        ["battle/end_battle"] = c =>
        {
            var s = InBattle(c);
            var team = MainTeam;
            var rent = TeamTanks(team).Select(t => Get("mst_rental_tank", t["rental_tank_id"])).Sum(r => L(r?["rental_rate"]));
            var drops = new List<Rec>();
            var ups = new List<Rec>();
            if (c.L("result") == 1)
            {
                Add(Param, "gold", c.L("get_gold"));
                foreach (var e in (List<object?>)FromJson(JsonDocument.Parse(Str(s["enemy_json"])).RootElement)!)
                {
                    var m = Need("mst_enemy", ((Rec)e!)["enemy_id"]);
                    var ue = Where("user_enemy", "enemy_id", m["enemy_id"]).FirstOrDefault() ?? New("user_enemy", Pack(("enemy_id", m["enemy_id"]), ("enemy_type", m["type"])));
                    Add(ue, "win_count", 1);
                    // The running targets on this enemy count the win; reaching the number makes the reward receivable (status 1).
                    foreach (var tg in Tab("mst_target").Where(t => Past(t["start_date"]) && !Past(t["end_date"]) && Str(t["enemy_id"]) == Str(m["enemy_id"])))
                    {
                        var ut = Where("user_target", "target_id", tg["target_id"]).FirstOrDefault() ?? New("user_target", Pack(("target_id", tg["target_id"]), ("target_type", tg["type"]), ("target_date", Now())));
                        Add(ut, "win_count", 1);
                        if (L(ut["status"]) == 0 && L(ut["win_count"]) >= L(tg["num"])) ut["status"] = 1L;
                    }
                }
                // The kills the client sends (result 2) with the drops its engine rolled for each (a chance from the party's luck and
                // the enemy's level); each drop is one of the enemy's rarity items, picked by the rates in config.drop_rate.
                var left = ((List<object?>)FromJson(JsonDocument.Parse(Str(s["enemy_json"])).RootElement)!).Select(e => Str(((Rec)e!)["enemy_id"])).ToList();
                foreach (var e in Entries(c.S("result_enemy_json")).Where(e => L(e["result"]) == 2 && left.Remove(Str(e["enemy_id"]))))
                {
                    var m = Need("mst_enemy", e["enemy_id"]);
                    var slots = ((Rec)Cfg["drop_rate"]!).Where(r => Str(m.GetValueOrDefault("drop_item_id_" + r.Key)) != "").Select(r => Pack(("item_id", m["drop_item_id_" + r.Key]), ("rate", r.Value))).ToList();
                    for (long i = 0; i < L(e["drop_item_num"]) && slots.Count > 0; i++) drops.Add(Give(Str(Pick(slots)["item_id"]), 1));
                }
                if (Str(s["battle_wanted_id"]) != "") Add(Where("user_wanted", "wanted_id", s["battle_wanted_id"]).First(), "win_count", 1);
                foreach (var cid in new[] { "leader", "member1", "member2" }.Select(k => L(team[k + "_user_character_id"])).Where(id => id != 0))
                {
                    var p = Where("user_character_param", "user_character_id", cid).First();
                    long before = L(p["level"]);
                    Add(p, "exp", c.L("get_exp"));
                    p["level"] = Tab("mst_character_level").Where(r => L(r["exp"]) <= L(p["exp"])).Select(r => L(r["level"])).DefaultIfEmpty(before).Max();
                    Add(p, "skill_point", L(p["level"]) - before);
                    ups.Add(Pack(("user_character_id", cid), ("get_exp", c.L("get_exp")), ("up_level", L(p["level"]) - before)));
                }
            }
            rent = Math.Min(rent, L(Param["gold"]));
            Add(Param, "gold", -rent);
            // The state the client sends: each character's and tank's LP and down state, rounds left and tools left.
            foreach (var e in Entries(c.S("result_character_json"))) if (Where("user_character_param", "user_character_id", e["user_character_id"]).FirstOrDefault() is Rec p) { p["lp"] = Math.Clamp(L(e["lp"]), 0, LpMax); p["state"] = L(e["state"]); }
            foreach (var e in Entries(c.S("result_tank_json"))) if (Get("user_tank", e["user_tank_id"]) is Rec t) { t["lp"] = Math.Clamp(L(e["lp"]), 0, LpMax); t["state"] = L(e["state"]); }
            foreach (var e in Entries(c.S("result_tank_parts_json"))) if (Get("user_tank_parts", e["user_tank_parts_id"]) is Rec u) u["bullet_num"] = Math.Clamp(L(e["bullet_num"]), 0, L(u["bullet_num_max"]));
            foreach (var e in Entries(c.S("result_tool_json"))) if (Get("user_tool", e["user_tool_id"]) is Rec u) { u["num"] = Math.Max(0, L(e["num"])); if (L(u["num"]) == 0) Empty("user_tool", u); }
            s["is_battle"] = 0L; s["battle_end_date"] = Now();
            c.Out["rental_tank_gold"] = rent;
            c.Out["character_level_max"] = Tab("mst_character_level").Select(r => L(r["level"])).DefaultIfEmpty(1).Max();
            c.Out["drop_item"] = drops; c.Out["dig_item"] = new List<Rec>(); c.Out["up_character"] = ups;
        },
        ["battle/start_continue"] = c =>
        {
            InBattle(c);
            // Battle2UI's price by the number of party slots out of LP; the client's figure must be the same.
            var cost = ((List<object?>)Cfg["continue_cost"]!).Select(L).ToList();
            if (c.L("no_lp_num") < 0 || c.L("no_lp_num") >= cost.Count) throw new Ng(1, "bad no_lp_num");
            if (c.L("mt") != cost[c.I("no_lp_num")]) throw new Ng(50, "price does not match");
            Pay("mt", cost[c.I("no_lp_num")]);
            New("user_continue_history", Pack(("battle_token", c.S("battle_token")), ("status", 1L)));
        },
        ["battle/end_continue"] = c => InBattle(c),
        ["map/get_map_info"] = c => MapInfo(c, Need("mst_map", c.S("map_id"))),
        ["map/start_map"] = c =>
        {
            var m = Need("mst_map", c.S("map_id"));
            if (L(m["is_lock"]) != 0 && L(Param["hr"]) < L(m["unlock_hr"]) && !Where("user_map", "map_id", m["map_id"]).Any()) throw new Ng(1, "map is locked");
            if (!Where("user_map", "map_id", m["map_id"]).Any()) New("user_map", Pack(("map_id", m["map_id"]), ("is_check", 0L)));
            State["map_id"] = m["map_id"]; State["map_start_date"] = Now();
            MapInfo(c, m);
        },
        ["map/end_map"] = c => { State["map_id"] = ""; State["map_end_date"] = Now(); },
        ["map/ride_tank"] = c =>
        {
            var team = MainTeam;
            foreach (var k in new[] { "leader", "member1", "member2", "helper" })
            {
                var id = c.L(k + "_user_tank_id");
                if (id != 0) Need("user_tank", id);
                team[k + "_user_tank_id"] = id;
            }
            c.Out["user_team"] = team;
        },
        // The client's records: [{"user_tool_id","diff_num","num"}] for the tools used (diff_num < 0), [{"user_character_id","state"}] and [{"user_tank_id","state"}] for what they leave.
        ["map/use_map_tool"] = c =>
        {
            var use = Entries(c.S("result_tool_json")).Select(e => (u: Need("user_tool", e["user_tool_id"]), n: -L(e["diff_num"]))).ToList();
            var chars = Entries(c.S("result_character_json")).Select(e => (r: Where("user_character_param", "user_character_id", e["user_character_id"]).FirstOrDefault() ?? throw new Ng(20, "unknown user_character_id"), e)).ToList();
            var tanks = Entries(c.S("result_tank_json")).Select(e => (r: Need("user_tank", e["user_tank_id"]), e)).ToList();
            if (use.Count == 0 || use.Any(x => x.n <= 0)) throw new Ng(1, "no tool used");
            foreach (var (u, n) in use) UseTool(u["user_tool_id"], n);
            foreach (var (r, e) in chars.Concat(tanks)) r["state"] = L(e["state"]);
        },
        ["dungeon/start_dungeon"] = c =>
        {
            var d = Need("mst_dungeon_detail", c.S("dungeon_detail_id"));
            var u = Where("user_dungeon_detail", "dungeon_detail_id", d["dungeon_detail_id"]).FirstOrDefault()
                ?? New("user_dungeon_detail", Pack(("map_id", d["map_id"]), ("dungeon_id", d["dungeon_id"]), ("dungeon_detail_id", d["dungeon_detail_id"])));
            Add(u, "enter_count", 1);
            State["dungeon_detail_id"] = d["dungeon_detail_id"]; State["dungeon_start_date"] = Now();
        },
        ["dungeon/end_dungeon"] = c => { State["dungeon_detail_id"] = ""; State["dungeon_end_date"] = Now(); },
        ["dungeon/get_dungeon"] = c => c.Out["user_dungeon_detail"] = Tab("user_dungeon_detail").Where(r => c.S("dungeon_id") == "" || Str(r["dungeon_id"]) == c.S("dungeon_id")).ToList(),
        ["dungeon/get_treasure"] = c => Loot(c, c.L("is_deposit") != 0 ? "deposit_treasure_id_list" : "treasure_id_list"),
        ["dungeon/get_deposit"] = c => Loot(c, "deposit_id_list"),
        ["dungeon/buy_machine_item"] = c =>
        {
            var mi = Need("mst_machine_item", c.S("machine_item_id"));
            if (Str(mi["machine_id"]) != c.S("machine_id")) throw new Ng(20, "item of another machine");
            var hit = Pick(Mst("machine", "machine_id", mi["machine_id"]));
            Pay("gold", L(mi["price"]));
            var d = Give(Str(hit["item_id"]), L(hit["item_num"]));
            c.Out["hit_item"] = Pack(("item_id", d["item_id"]), ("item_num", d["item_num"]));
        },
        ["debugapi/get_master_data"] = c => c.Out["encount_detail"] = Tab("mst_encount_detail").Where(r => c.S("name") == "" || Str(r["encount_id"]) == c.S("name")).ToList(),

        // ---- friends / helpers ----
        ["friend/get_friend"] = c => Friends(c, 1),
        ["friend/get_friend_requests"] = c => Friends(c, 3),
        ["friend/get_my_friend_requests"] = c => Friends(c, 2),
        ["friend/send_friend_request"] = c =>
        {
            var s = Need("user_summary", c.L("friend_user_id"));
            if (L(s["user_id"]) == MyId) throw new Ng(1, "that is you");
            if (Where("user_friend", "friend_user_id", s["user_id"]).Any()) throw new Ng(202, "already a friend or asked");
            if (Where("user_friend", "status", 1).Count() >= L(Detail["friend_max"])) throw new Ng(203, "friend list full");
            c.Out["user_friend_id"] = New("user_friend", Pack(("friend_user_id", s["user_id"]), ("status", 2L), ("request_date", Now()), ("is_check", 1L)))["user_friend_id"];
            Friends(c, 2);
        },
        ["friend/accept_friend_request"] = c =>
        {
            var f = FriendRow(c, 3);
            if (Where("user_friend", "status", 1).Count() >= L(Detail["friend_max"])) throw new Ng(203, "friend list full");
            f["status"] = 1L; f["is_check"] = 1L;
            c.Out["new_user_friend"] = new List<Rec> { f };
            Friends(c, 3);
        },
        ["friend/cancel_friend_request"] = c => { Tab("user_friend").Remove(FriendRow(c, 2)); Friends(c, 2); },
        ["friend/decline_friend_request"] = c => { Tab("user_friend").Remove(FriendRow(c, 3)); Friends(c, 3); },
        ["friend/delete_friend"] = c => { Tab("user_friend").Remove(FriendRow(c, 1)); Friends(c, 1); },
        ["friend/get_user"] = c =>
        {
            var s = Need("user_summary", c.L("target_user_id"));
            c.Out["user_summary"] = s;
            c.Out["user_character"] = OtherChar(s);
            c.Out["user_character_param"] = OtherParam(s);
            foreach (var k in "user_character_skill user_character_weapon user_character_armor user_tank_base user_tank_parts user_tank_other user_tank_shell".Split(' ')) c.Out[k] = new List<Rec>();
        },
        ["friend/search_user"] = c =>
        {
            var s = Where("user_summary", "player_id", c.S("player_id")).FirstOrDefault() ?? throw new Ng(20, "no such player");
            c.Out["user_summary"] = s;
            c.Out["searched_user_status"] = L(Where("user_friend", "friend_user_id", s["user_id"]).FirstOrDefault()?["status"]);
        },
        ["salon/search_helper"] = c =>
        {
            // HelperList's display kinds 1-5 (as UIFilterModal numbers the classes) and its sorts 1-12 (login, level, HP, attack, defence, hit, action, avoidance, combat, driving, sense, luck).
            long[] classes = [0, 110, 130, 120, 140, 210];
            string[] sorts = ["login_date", "level", "hp_max", "offense", "defense", "hit", "speed", "avoidance", "combat", "operation", "perception", "lucky"];
            if (c.L("filter_type") < 0 || c.L("filter_type") >= classes.Length || c.L("sort_type") < 0 || c.L("sort_type") > sorts.Length) throw new Ng(1, "no such filter or sort");
            var l = Tab("user_summary").Where(s => L(s["user_id"]) != MyId && L(s["level"]) >= c.L("min_level") && (c.L("max_level") == 0 || L(s["level"]) <= c.L("max_level")))
                .Where(s => c.L("filter_type") == 0 || L(s["character_class"]) == classes[c.L("filter_type")])
                .Where(s => c.L("target_type") != 1 || Where("user_friend", "friend_user_id", s["user_id"]).Any(f => L(f["status"]) == 1));
            var key = sorts[Math.Max(0, c.I("sort_type") - 1)];
            Func<Rec, object> by = key == "login_date" ? s => Str(s[key]) : s => L(s[key]);
            l = c.L("order_type") == 1 ? l.OrderBy(by) : l.OrderByDescending(by);
            c.Out["total"] = l.Count();
            c.Out["user_summary"] = l.Skip(c.I("offset")).Take(c.L("limit") > 0 ? c.I("limit") : 20).ToList();
        },
        ["salon/employ_helper"] = c =>
        {
            var s = Need("user_summary", c.L("helper_user_id"));
            if (L(Detail["helper_user_id"]) == L(s["user_id"])) throw new Ng(301, "already employed");   // the code MLReqCompEmploy alerts on
            var held = Where("user_character", "helper_user_id", Detail["helper_user_id"]).Where(r => L(r["helper_user_id"]) != 0).ToList();
            foreach (var old in held) DropChar(old);
            // The user's hired helper keeps one character id (the client writes a hire under its id): a new hire takes the one held, the first a new one.
            var ch = OtherChar(s);
            if (held.Count > 0) ch["user_character_id"] = held[0]["user_character_id"]; else ch.Remove("user_character_id");
            ch = New("user_character", ch);
            var p = New("user_character_param", Pack(("user_character_id", ch["user_character_id"])));
            foreach (var kv in OtherParam(s).Where(kv => kv.Key != "user_character_param_id" && kv.Key != "user_character_id")) p[kv.Key] = kv.Value;
            Detail["helper_user_id"] = s["user_id"];
            // The helper's owner counts one more hire in the running ranking term.
            Add(Where("ranking_employ", "user_id", s["user_id"]).FirstOrDefault() ?? New("ranking_employ", Pack(("user_id", s["user_id"]), ("employ_ranking_term_id", Tab("mst_employ_ranking_term").FirstOrDefault()?["employ_ranking_term_id"]))), "employ_count", 1);
            long rank = 0;
            foreach (var r in Tab("ranking_employ").OrderByDescending(r => L(r["employ_count"])).ToList()) r["rank"] = ++rank;
            c.Out["user_character"] = ch; c.Out["user_character_param"] = p;
        },
        ["salon/get_employ_history"] = c =>
        {
            c.Out["employed_count"] = Tab("user_employed_history").Count;
            c.Out["helped_win_count"] = Tab("user_help_count").Sum(r => L(r["win_count"]));
            c.Out["user_employed_history_extended"] = Tab("user_employed_history").Select(h => Pack(("user_employed_history", h), ("user_summary", Get("user_summary", h["employed_user_id"])))).Where(x => x["user_summary"] != null).ToList();
        },
        ["salon/get_employ_ranking"] = c =>
        {
            var rows = Tab("ranking_employ").OrderBy(r => L(r["rank"])).ToList();
            c.Out["total"] = rows.Count;
            var mine = rows.FirstOrDefault(r => L(r["user_id"]) == MyId);
            if (mine != null) c.Out["rank"] = mine;
            c.Out["ranking_employ_extended"] = rows.Skip(c.I("offset")).Take(c.L("limit") > 0 ? c.I("limit") : 20)
                .Select(r => Pack(("ranking_employ", r), ("user_summary", Get("user_summary", r["user_id"])))).Where(x => x["user_summary"] != null).ToList();
            if (Tab("mst_employ_ranking_term").Count > 0) c.Out["employ_ranking_term"] = Tab("mst_employ_ranking_term")[0];
        },
        ["salon/get_employ_ranking_reward"] = c => c.Out["employ_ranking_term"] = Tab("mst_employ_ranking_term").FirstOrDefault() ?? throw new Ng(20, "no ranking term"),

        // ---- quests ----
        ["hunteroffice/get_quest"] = c =>
        {
            var qs = Tab("mst_quest").Where(q => c.S("dungeon_id") == "" || new[] { "dungeon_id", "dungeon_id_2", "dungeon_id_3" }.Any(k => Str(q.GetValueOrDefault(k)) == c.S("dungeon_id"))).ToList();
            c.Out["quest"] = qs;
            // Only the user quests whose masters are answered (DungeonLevelList reads each one's master).
            var mine = Tab("user_quest").Where(u => qs.Any(q => Str(q["quest_id"]) == Str(u["quest_id"]))).ToList();
            c.Out["user_quest"] = mine;
            c.Out["dungeon_quest"] = mine
                .GroupBy(u => L(Need("mst_quest", u["quest_id"])["rank"])).Select(g => Pack(("rank", g.Key), ("quest_id_array", g.Select(u => L(u["user_quest_id"])).ToList()))).ToList();
        },
        ["hunteroffice/get_receive_quest"] = c => c.Out["user_quest"] = Tab("user_quest").Where(u => L(u["status"]) >= 3).ToList(),
        ["hunteroffice/begin_quest"] = c => Quest(c, 2, 3),
        ["hunteroffice/cancel_quest"] = c => Quest(c, 3, 2),
        ["hunteroffice/complete_quest"] = c =>
        {
            // The tutorial's dungeon event (DungeonSetup2's dog button) sends user_quest_id 0 and the quest's id: the user's quest of that id.
            if (c.L("user_quest_id") == 0) c.P["user_quest_id"] = Where("user_quest", "quest_id", c.S("quest_id")).FirstOrDefault()?["user_quest_id"];
            if (c.S("quest_id") != "" && Str(Need("user_quest", c.L("user_quest_id"))["quest_id"]) != c.S("quest_id")) throw new Ng(20, "quest id mismatch");
            Quest(c, 3, 4);
        },
        ["hunteroffice/receive_quest_reward"] = c =>
        {
            var u = Need("user_quest", c.L("user_quest_id"));
            if (L(u["status"]) != 4) throw new Ng(1, "quest not complete");
            Reward(c, u);
            c.Out["user_quest"] = new List<Rec> { u };
            c.Out["user_team"] = MainTeam;
        },
        // Panel_RewardOk plays one reward per row answered: only the rows rewarded now (none: HunterOfficeScene shows RewardNone).
        ["hunteroffice/receive_reward"] = c =>
        {
            var done = Tab("user_quest").Where(u => L(u["status"]) == 4).ToList();
            var targets = Tab("user_target").Where(t => L(t["status"]) == 1).ToList();
            foreach (var u in done) Reward(c, u);
            foreach (var t in targets) { Add(Param, "gold", L(Get("mst_target", t["target_id"])?["gold"])); t["status"] = 2L; }
            // A bounty pays for each win not yet rewarded (get_count: the wins paid).
            var wanted = Tab("user_wanted").Where(w => L(w["win_count"]) > L(w["get_count"])).ToList();
            foreach (var w in wanted) { Add(Param, "gold", L(Get("mst_wanted", w["wanted_id"])?["gold"]) * (L(w["win_count"]) - L(w["get_count"]))); w["get_count"] = w["win_count"]; }
            c.Out["user_quest"] = done; c.Out["user_target"] = targets; c.Out["user_wanted"] = wanted;
            c.Out["user_team"] = MainTeam;
        },

        // ---- labo ----
        ["labo/recovery_character_lp"] = c => { var lr = Need("mst_lp_recovery", c.S("lp_recovery_id")); var p = CharParam(c); Lp(p, L(lr["num"])); Pay("mt", L(lr["price"])); c.Out["user_character_param"] = p; },
        ["labo/recovery_character_lp_by_pt"] = c => { var p = CharParam(c); Lp(p, c.L("recovery_pt")); Pay("recovery_pt", c.L("recovery_pt")); c.Out["user_character_param"] = p; },
        ["labo/recovery_tank_lp"] = c => { var lr = Need("mst_lp_recovery", c.S("lp_recovery_id")); var t = Need("user_tank", c.L("user_tank_id")); Lp(t, L(lr["num"])); Pay("mt", L(lr["price"])); c.Out["user_tank"] = t; },
        ["labo/recovery_tank_lp_by_pt"] = c => { var t = Need("user_tank", c.L("user_tank_id")); Lp(t, c.L("recovery_pt")); Pay("recovery_pt", c.L("recovery_pt")); c.Out["user_tank"] = t; },
        ["labo/repair_tank"] = c =>
        {
            var t = Need("user_tank", c.L("user_tank_id"));
            if (L(t["state"]) != 0 && L(t["lp"]) >= LpMax) throw new Ng(1, "tank needs no repair");
            Pay("gold", c.L("gold"));
            t["state"] = 1L; t["lp"] = LpMax;
            c.Out["user_tank"] = t;
        },
        ["labo/revive_character"] = c =>
        {
            var p = CharParam(c);
            if (L(p["state"]) != 0) throw new Ng(1, "character is not down");
            p["state"] = 1L; p["lp"] = Math.Max(1, L(p["lp"]));
            c.Out["user_character_param"] = p;
        },
        ["skill/resurrect_sp"] = c =>
        {
            var t = Need("user_tank", c.L("user_tank_id"));
            if (!Where("user_character_skill", "user_character_id", c.L("user_character_id")).Any(s => Str(s["skill_id"]) == c.S("skill_id"))) throw new Ng(20, "skill not learnt");
            t["state"] = 1L; t["lp"] = Math.Max(1, L(t["lp"]));
            c.Out["user_tank"] = t;
        },

        // ---- mail / presents / serial code ----
        ["mail/get_mail"] = c => Mails(c),
        ["mail/get_mail_detail"] = c => { var m = Need("user_mail", c.L("user_mail_id")); if (L(m["status"]) == 0) m["status"] = 1L; c.Out["user_mail"] = m; },
        ["mail/protect_mail"] = c => { var m = Need("user_mail", c.L("user_mail_id")); m["is_protect"] = 1L; c.Out["user_mail"] = m; },
        ["mail/unprotect_mail"] = c => { var m = Need("user_mail", c.L("user_mail_id")); m["is_protect"] = 0L; c.Out["user_mail"] = m; },
        ["mail/receive_mail"] = c =>
        {
            var m = Need("user_mail", c.L("user_mail_id"));
            var items = Items(Str(m["item_json"]));
            if (items.Count == 0) throw new Ng(1, "nothing to receive");
            foreach (var (id, n) in items) Give(id, n);
            m["item_json"] = ""; m["status"] = 1L;
            c.Out["user_mail"] = m;
        },
        ["mail/delete_mail"] = c => { DelMail(c.L("user_mail_id")); Mails(c); },
        ["mail/delete_collect_mail"] = c => { foreach (var id in Ids(c.S("user_mail_ids"))) DelMail(id); Mails(c); },
        ["presents/get_present"] = c => Presents(c),
        ["presents/receive_present"] = c =>
        {
            var list = c.L("user_present_id") != 0 ? new List<Rec> { Need("user_present", c.L("user_present_id")) }
                : Where("user_present", "status", 0).Where(p => c.L("type") == 0 || L(p["type"]) == c.L("type")).ToList();
            if (list.Count == 0 || list.Any(p => L(p["status"]) != 0)) throw new Ng(1, "nothing to receive");
            foreach (var p in list)
            {
                var id = L(p["type"]) switch { 5 => "gold", 6 => "hpt", 7 => "mt", _ => Str(p["item_id"]) };
                Give(id, Math.Max(1, L(p["num"])));
                p["status"] = 1L;
            }
            Presents(c);
        },
        ["serialcode/input_serial_code"] = c =>
        {
            var s = Tab("serial_code").FirstOrDefault(r => Str(r["serial_code"]) == c.S("serial_code").Trim()) ?? throw new Ng(404, "unknown serial code");
            if (L(s["is_enable"]) == 0) throw new Ng(405, "serial code not enabled");
            if (Where("user_serial_code", "serial_code", s["serial_code"]).Any()) throw new Ng(402, "serial code already used", ok: true);
            New("user_serial_code", Pack(("serial_code_reward", s["reward"]), ("serial_code", s["serial_code"]), ("serial_code_series", s["serial_code_series"])));
            foreach (var (id, n) in Items(Str(s["reward"])))
                New("user_present", Pack(("send_date", Now()), ("title", "Serial code"), ("status", 0L), ("type", id switch { "gold" => 5L, "hpt" => 6L, "mt" => 7L, _ => 1L }), ("item_id", id), ("num", n)));
            c.Out["serial_code"] = s;
        },

        // ---- characters ----
        ["organizechar/create_character"] = c =>
        {
            if (Tab("user_character").Count(r => L(r["helper_user_id"]) == 0) >= L(Detail["character_max"])) throw new Ng(1, "character list full");
            CheckText(c.S("name"), 12);
            var ic = Tab("mst_init_character").FirstOrDefault(r => L(r["character_class"]) == c.L("character_class") && L(r["gender"]) == c.L("gender")) ?? throw new Ng(20, "no such class");
            var ch = New("user_character", Pack(("name", c.S("name")), ("character_class", c.L("character_class")), ("gender", c.L("gender")), ("body", c.L("body")), ("body_color", c.L("body_color")),
                ("face", c.L("face")), ("hair", c.L("hair")), ("hair_color", c.S("hair_color"))));
            New("user_character_param", Pack(("user_character_id", ch["user_character_id"]), ("level", ic["level"]), ("exp", ic["exp"]), ("skill_point", ic["skill_pts"]), ("state", 1L), ("lp", ic["lp"]),
                ("hp_max", ic["hp"]), ("perception", ic["perception"]), ("combat", ic["combat"]), ("operation", ic["operation"]), ("lucky", ic["lucky"]), ("gloss", ic["gloss"])));
            foreach (var slot in "weapon_id_1 weapon_id_2 weapon_id_3 head_id upper_body_id hand_id lower_body_id foot_id upper_accessory_id lower_accessory_id face_accessory_id".Split(' '))
            {
                var id = Str(ic.GetValueOrDefault("init_" + slot));
                if (id == "") continue;
                var k = slot.StartsWith("weapon") ? "character_weapon" : "character_armor";
                ch["user_" + slot] = New("user_" + k, Pack((k + "_id", id), ("user_character_id", ch["user_character_id"]), ("skill_level", 1L)))["user_" + k + "_id"];
            }
            // The class's skills, held but not learnt (level 0): the skill screen learns them from these rows.
            foreach (var sk in Mst("skill", "character_class", c.L("character_class")))
                New("user_character_skill", Pack(("user_character_id", ch["user_character_id"]), ("skill_id", sk["skill_id"]), ("skill_level", 0L), ("total_skill_point", 0L), ("is_check", 0L)));
            // The first character (a new user's, in the tutorial) leads the main team.
            if (L(MainTeam["leader_user_character_id"]) == 0) MainTeam["leader_user_character_id"] = ch["user_character_id"];
            c.Out["add_user_character_id"] = ch["user_character_id"];
        },
        ["organizechar/delete_character"] = c =>
        {
            var ch = Need("user_character", c.L("user_character_id"));
            if (Tab("user_team").Any(t => L(t["leader_user_character_id"]) == L(ch["user_character_id"]))) throw new Ng(1, "character leads a team");
            // A member leaves its teams: its place (character and tank) is emptied.
            foreach (var t in Tab("user_team"))
                foreach (var k in new[] { "member1", "member2" })
                    if (L(t[k + "_user_character_id"]) == L(ch["user_character_id"])) { t[k + "_user_character_id"] = 0L; t[k + "_user_tank_id"] = 0L; }
            DropChar(ch);
        },
        ["organizechar/equip_character"] = c =>
        {
            var ch = Need("user_character", c.L("user_character_id"));
            var cid = ch["user_character_id"];
            var slots = "weapon_id_1 weapon_id_2 weapon_id_3 head_id upper_body_id lower_body_id hand_id foot_id face_accessory_id upper_accessory_id lower_accessory_id other_id".Split(' ');
            foreach (var s in slots)
            {
                var id = c.L("user_" + s);
                var u = id == 0 ? null : Need(s.StartsWith("weapon") ? "user_character_weapon" : "user_character_armor", id);
                if (u != null && L(u["user_character_id"]) != 0 && L(u["user_character_id"]) != L(cid)) throw new Ng(31, "item is fitted to another character");
            }
            foreach (var k in new[] { "user_character_weapon", "user_character_armor" }) foreach (var u in Where(k, "user_character_id", cid)) u["user_character_id"] = null;
            foreach (var s in slots)
            {
                var id = c.L("user_" + s);
                ch["user_" + s] = id;
                if (id != 0) Need(s.StartsWith("weapon") ? "user_character_weapon" : "user_character_armor", id)["user_character_id"] = cid;
            }
            Thumb(c, cid);
            c.Out["user_character"] = ch;
        },
        ["organizechar/reset_character"] = c =>
        {
            var ch = Need("user_character", c.L("user_character_id"));
            CheckText(c.S("name"), 12);
            Need("user_tool", c.L("user_tool_id"));
            foreach (var k in "gender body body_color face hair".Split(' ')) ch[k] = c.L(k);
            ch["name"] = c.S("name"); ch["hair_color"] = c.S("hair_color");
            Thumb(c, ch["user_character_id"]);
            c.Out["user_tool"] = UseTool(c.L("user_tool_id"));
        },
        ["organizechar/reset_character_skill"] = c =>
        {
            var p = CharParam(c);
            var tool = UseTool(c.L("user_tool_id"));
            var skills = Where("user_character_skill", "user_character_id", c.L("user_character_id")).ToList();
            Add(p, "skill_point", skills.Sum(s => L(s["total_skill_point"])));
            foreach (var s in skills) { s["skill_level"] = 0L; s["total_skill_point"] = 0L; }
            c.Out["user_character_param"] = p; c.Out["user_tool"] = tool;
        },
        ["organizechar/acquire_character_skill"] = c =>
        {
            var p = CharParam(c);
            Need("mst_skill", c.S("skill_id"));
            if (c.L("skill_point") <= 0 || L(p["skill_point"]) < c.L("skill_point")) throw new Ng(21, "not enough skill points");
            Add(p, "skill_point", -c.L("skill_point"));
            var s = Where("user_character_skill", "user_character_id", c.L("user_character_id")).FirstOrDefault(r => Str(r["skill_id"]) == c.S("skill_id"))
                ?? New("user_character_skill", Pack(("user_character_id", c.L("user_character_id")), ("skill_id", c.S("skill_id")), ("skill_level", 0L), ("is_check", 0L)));
            Add(s, "skill_level", 1); Add(s, "total_skill_point", c.L("skill_point"));
            c.Out["user_character_param"] = p;
        },
        ["organizechar/check_character_skill"] = c => { c.Out["user_character_skill"] = Tab("user_character_skill").Select(Copy).ToList(); foreach (var s in Tab("user_character_skill")) s["is_check"] = 1L; },
        ["organizechar/set_character_voice"] = c =>
        {
            var ch = Need("user_character", c.L("user_character_id"));
            foreach (var kv in c.P.Where(kv => kv.Key.EndsWith("voice_id") || kv.Key.Contains("_voice_id_"))) ch[kv.Key] = Str(kv.Value);
            c.Out["user_character"] = ch;
        },
        ["organizechar/update_character_param"] = c =>
        {
            var p = CharParam(c);
            foreach (var k in "hp_max perception combat operation lucky".Split(' ')) { p[k] = c.L(k); p["sort_" + k] = c.L(k); }
            foreach (var k in "hit offense avoidance defense speed".Split(' ')) p["sort_" + k] = c.L(k);
            c.Out["user_character_param"] = p;
        },

        // ---- tanks / teams ----
        ["organizetank/equip_tank"] = c =>
        {
            var t = Need("user_tank", c.L("user_tank_id"));
            var tid = t["user_tank_id"];
            var want = new List<(string tab, string slot, long id)>();
            foreach (var s in new[] { "chassis_id", "turret_id", "wheel_id" }) want.Add(("user_tank_base", s, c.L("user_" + s)));
            foreach (var s in new[] { "chassis_weapon_id_1", "chassis_weapon_id_2", "chassis_weapon_id_3", "turret_weapon_id_1", "turret_weapon_id_2", "turret_weapon_id_3" }) want.Add(("user_tank_parts", s, c.L("user_" + s)));
            foreach (var s in new[] { "cunit", "engine", "accessory" }) foreach (var id in Ids(c.S($"user_{s}_id_list"))) want.Add(("user_tank_parts", "", L(id)));
            foreach (var id in Ids(c.S("user_other_id_list"))) want.Add(("user_tank_other", "", L(id)));
            foreach (var w in want.Where(w => w.id != 0))
            {
                var u = Need(w.tab, w.id);
                if (L(u["user_tank_id"]) != 0 && L(u["user_tank_id"]) != L(tid)) throw new Ng(31, "part is fitted to another tank");
            }
            foreach (var k in new[] { "user_tank_base", "user_tank_parts", "user_tank_other" }) foreach (var u in Where(k, "user_tank_id", tid)) u["user_tank_id"] = null;
            foreach (var w in want)
            {
                if (w.slot != "") t["user_" + w.slot] = w.id;
                if (w.id != 0) Need(w.tab, w.id)["user_tank_id"] = tid;
            }
            foreach (var s in new[] { "cunit", "engine", "accessory", "other" }) t[$"user_{s}_id_list"] = c.S($"user_{s}_id_list");
            foreach (var kv in Counts(c.S("user_shell_json"))) Need("user_tank_shell", kv.Key);
            t["user_shell_json"] = Json(Counts(c.S("user_shell_json")));
            c.Out["user_tank"] = t;
            c.Out["user_base"] = Tab("user_tank_base"); c.Out["user_parts"] = Tab("user_tank_parts"); c.Out["user_other"] = Tab("user_tank_other");
        },
        ["organizetank/rename_tank"] = c => { var t = Need("user_tank", c.L("user_tank_id")); CheckText(c.S("name"), 12); t["name"] = c.S("name"); c.Out["user_tank"] = t; },
        ["organizetank/set_tank_color"] = c =>
        {
            var t = Need("user_tank", c.L("user_tank_id"));
            if (c.S("tank_decal_id") != "" && !Where("user_tank_decal", "tank_decal_id", c.S("tank_decal_id")).Any()) throw new Ng(20, "decal not owned");
            t["color"] = c.S("color"); t["tank_decal_id"] = c.S("tank_decal_id");
            c.Out["user_tank"] = t;
        },
        ["organizetank/unlock_tank_decal"] = c =>
        {
            var d = Need("mst_tank_decal", c.S("tank_decal_id"));
            if (Where("user_tank_decal", "tank_decal_id", d["tank_decal_id"]).Any()) throw new Ng(1, "decal already owned");
            var tool = Need("mst_tool", Need("user_tool", c.L("user_tool_id"))["tool_id"]);
            if (Str(tool["tool_effect_id"]) != "unlock_decal" || Str(tool["val"]) != Str(d["decal_type_id"])) throw new Ng(1, "not a ticket for this decal");
            UseTool(c.L("user_tool_id"));
            New("user_tank_decal", Pack(("tank_decal_id", d["tank_decal_id"])));
        },
        ["organizeteam/add_frame"] = c =>
        {
            Pay("mt", L((Where("mst_service_price", "key", "add_frame").FirstOrDefault() ?? throw new Ng(20, "no price for a frame"))["price"]));
            Add(Detail, "team_max", 1);
            New("user_team", Pack(("no", Tab("user_team").Select(t => L(t["no"])).DefaultIfEmpty(0).Max() + 1), ("name", "Team " + L(Detail["team_max"]))));
        },
        ["organizeteam/set_main_team"] = c => { Detail["user_team_id"] = Need("user_team", c.L("user_team_id"))["user_team_id"]; Thumb(c, MainTeam["leader_user_character_id"]); },
        ["organizeteam/set_team"] = c =>
        {
            var t = Where("user_team", "no", c.L("no")).FirstOrDefault();
            if (t == null && (c.L("no") < 1 || c.L("no") > L(Detail["team_max"]))) throw new Ng(20, "no such team");
            foreach (var k in new[] { "leader", "member1", "member2" })
            {
                if (c.L(k + "_user_character_id") != 0) Need("user_character", c.L(k + "_user_character_id"));
                if (c.L(k + "_user_tank_id") != 0) Need("user_tank", c.L(k + "_user_tank_id"));
            }
            if (c.L("leader_user_character_id") == 0) throw new Ng(1, "a team needs a leader");
            t ??= New("user_team", Pack(("no", c.L("no")), ("name", "Team " + c.L("no"))));
            foreach (var k in "leader_user_character_id leader_user_tank_id member1_user_character_id member1_user_tank_id member2_user_character_id member2_user_tank_id helper_flag helper_user_tank_id".Split(' ')) t[k] = c.L(k);
            Thumb(c, t["leader_user_character_id"]);
            c.Out["user_team"] = t;
        },
        ["organizeteam/set_team_name"] = c => { var t = Need("user_team", c.L("user_team_id")); CheckText(c.S("team_name"), 12); t["name"] = c.S("team_name"); c.Out["user_team"] = t; },

        // ---- shop / store / garage ----
        ["shop/get_shop_item"] = c => c.Out["shop_item"] = Tab("mst_shop_item").Where(s => L(s["is_valid"]) != 0 && (c.L("type") == 0 || L(s["type"]) == c.L("type")) && (c.S("camp_id") == "" || Str(s["camp_id"]) == c.S("camp_id"))).ToList(),
        ["shop/buy_shop_item"] = c =>
        {
            var s = Need("mst_shop_item", c.S("shop_item_id"));
            if (L(s["is_valid"]) == 0 || c.L("num") < 1) throw new Ng(1, "not on sale");
            Pay(L(s["type"]) switch { 2 => "mt", 3 => "hpt", _ => "gold" }, L(s["price"]) * c.L("num"));
            Give(Str(s["item_id"]), Math.Max(1, L(s["num"])) * c.L("num"));
            if (!Where("user_shop_item", "shop_item_id", s["shop_item_id"]).Any()) New("user_shop_item", Pack(("shop_item_id", s["shop_item_id"]), ("item_id", s["item_id"]), ("is_check", 0L)));
        },
        ["shop/sell_item"] = c => TakeItems(c, true),
        ["store/delete_item"] = c => TakeItems(c, false),
        ["shop/get_rental_tank"] = c => c.Out["user_tank"] = Tab("user_tank").Where(t => Str(t.GetValueOrDefault("rental_tank_id")) != "").ToList(),
        ["shop/rental_tank"] = c =>
        {
            var r = Need("mst_rental_tank", c.S("rental_tank_id"));
            if (L(Param["hr"]) < L(r["unlock_hr"])) throw new Ng(1, "rental tank is locked");
            if (Where("user_tank", "rental_tank_id", r["rental_tank_id"]).Any()) throw new Ng(1, "already rented");
            var it = Need("mst_init_tank", r["init_tank_id"]);
            var t = New("user_tank", Pack(("name", it["name"]), ("lp", LpMax), ("color", it["color"]), ("tank_decal_id", it.GetValueOrDefault("tank_decal_id") ?? ""), ("init_tank_id", it["init_tank_id"]),
                ("rental_tank_id", r["rental_tank_id"]), ("rental_status", 1L), ("rental_date", Now())));
            foreach (var s in new[] { "chassis_id", "turret_id", "wheel_id" })
                if (Str(it.GetValueOrDefault(s)) != "") t["user_" + s] = New("user_tank_base", Pack(("tank_base_id", it[s]), ("user_tank_id", t["user_tank_id"]), ("skill_level", 1L), ("is_protect", 1L)))["user_tank_base_id"];
            foreach (var s in new[] { "chassis_weapon_id_1", "chassis_weapon_id_2", "chassis_weapon_id_3", "turret_weapon_id_1", "turret_weapon_id_2", "turret_weapon_id_3" })
                if (Str(it.GetValueOrDefault(s)) != "")
                {
                    var m = Need("mst_tank_parts", it[s]);
                    t["user_" + s] = New("user_tank_parts", Pack(("tank_parts_id", it[s]), ("user_tank_id", t["user_tank_id"]), ("skill_level", 1L), ("is_protect", 1L), ("bullet_num", m["bullet_num_max"]), ("bullet_num_max", m["bullet_num_max"])))["user_tank_parts_id"];
                }
            c.Out["user_tank"] = t;
        },
        ["shop/add_bullet"] = c =>
        {
            var p = Need("user_tank_parts", c.L("user_tank_parts_id"));
            if (c.L("num") <= 0 || L(p["bullet_num"]) + c.L("num") > L(p["bullet_num_max"])) throw new Ng(1, "no room for bullets");
            Bullets(c, c.L("num"));
            p["bullet_num"] = L(p["bullet_num"]) + c.L("num");
            c.Out["user_tank_parts"] = p;
        },
        ["shop/add_bullet_all"] = c =>
        {
            // The tank's weapons, as the full service lists them.
            var t = Need("user_tank", c.L("user_tank_id"));
            var parts = "chassis_weapon_id_1 chassis_weapon_id_2 chassis_weapon_id_3 turret_weapon_id_1 turret_weapon_id_2 turret_weapon_id_3".Split(' ')
                .Select(k => Get("user_tank_parts", t["user_" + k])).OfType<Rec>().Distinct().ToList();
            long missing = parts.Sum(p => Math.Max(0, L(p["bullet_num_max"]) - L(p["bullet_num"])));
            if (missing == 0) throw new Ng(1, "no rounds missing");
            Bullets(c, missing);
            foreach (var p in parts) p["bullet_num"] = Math.Max(L(p["bullet_num"]), L(p["bullet_num_max"]));
            c.Out["user_tank_parts"] = parts;
        },
        ["store/increase_character_param"] = c =>
        {
            var p = CharParam(c);
            var u = UseTool(c.L("user_tool_id"));
            Add(p, "gloss", Math.Max(1, L(Need("mst_tool", u["tool_id"])["val"])));
            c.Out["user_character_param"] = p; c.Out["user_tool"] = u;
        },
        ["store/protect_item"] = c =>
        {
            foreach (var k in Kinds)
                if (c.L($"user_{k}_id") != 0)
                {
                    var u = Need("user_" + k, c.L($"user_{k}_id"));
                    u["is_protect"] = c.L("is_protect");
                    c.Out["user_" + k] = u;
                }
        },
        ["store/use_boost_tool"] = c =>
        {
            var u = Need("user_tool", c.L("user_tool_id"));
            var m = Need("mst_tool", u["tool_id"]);
            var f = Str(m["tool_effect_id"]);
            if (!f.Contains("boost") && f != "drop_plus" || !Param.ContainsKey(f)) throw new Ng(1, "not a boost tool");
            UseTool(u["user_tool_id"]);
            Add(Param, f, Math.Max(1, L(m["val"])));
            c.Out["user_tool"] = u;
        },
        ["garagedevelop/exec_develop"] = c =>
        {
            Slot("user_develop", c.L("no"), L(Detail["develop_max"]));
            var tools = new List<(Rec u, long n)>();
            for (int i = 1; i <= 3; i++)
                if (c.S($"tool_id_{i}") != "")
                {
                    var u = Where("user_tool", "tool_id", c.S($"tool_id_{i}")).FirstOrDefault() ?? throw new Ng(22, "not enough items");
                    if (L(u["num"]) < c.L($"user_tool_num_{i}")) throw new Ng(22, "not enough items");
                    tools.Add((u, c.L($"user_tool_num_{i}")));
                }
            var recipe = Tab("mst_develop").FirstOrDefault(r => Str(r["item_id_1"]) == c.S("tool_id_1") && L(r["unlock_hr"]) <= L(Param["hr"])) ?? throw new Ng(20, "no such recipe");
            var item = Str(recipe[c.L("develop_type") switch { 1 => "human_item_id", 2 => "tank_item_id", _ => "animal_item_id" }]);
            if (item == "") throw new Ng(20, "recipe makes nothing of that type");
            Pay("gold", c.L("gold"));
            foreach (var (u, n) in tools) UseTool(u["user_tool_id"], n);
            New("user_develop", Pack(("no", c.L("no")), ("develop_type", c.L("develop_type")), ("item_id", item), ("item_num", 1L), ("complete_date", Now(L(Cfg["minutes"]))), ("status", 1L)));
        },
        ["garagedevelop/receive_develop"] = c => Finish(c, "user_develop", false),
        ["garagedevelop/complete_develop"] = c => Finish(c, "user_develop", true),
        ["garagedismantle/exec_dismantle"] = c =>
        {
            Slot("user_dismantle", c.L("no"), L(Detail["dismantle_max"]));
            if (c.L("user_item_type") < 1 || c.L("user_item_type") > 7) throw new Ng(1, "bad item type");
            var k = Kinds[c.I("user_item_type") - 1];
            var mstId = Need("user_" + k, c.L("user_item_id"))[k + "_id"];
            if (!Where("mst_dismantle", "dismantle_item_id", mstId).Any()) throw new Ng(20, "cannot be dismantled");
            Take(k, c.L("user_item_id"));
            Pay("gold", c.L("gold"));
            New("user_dismantle", Pack(("no", c.L("no")), ("item_id", mstId), ("item_num", 1L), ("complete_date", Now(L(Cfg["minutes"]))), ("status", 1L)));
        },
        ["garagedismantle/receive_dismantle"] = c => Finish(c, "user_dismantle", false),
        ["garagedismantle/complete_dismantle"] = c => Finish(c, "user_dismantle", true),
        ["garageenhance/enhance_equip"] = c =>
        {
            var k = new[] { "character_weapon", "character_armor", "tank_base", "tank_parts" }.FirstOrDefault(k => c.L($"user_{k}_id") != 0) ?? throw new Ng(1, "nothing to enhance");
            var u = Need("user_" + k, c.L($"user_{k}_id"));
            // As Panel_GarageEnhanceTop: the item's (or its ported trait's) master, the enhance row for the next level by the id's first
            // two parts, its materials, and a tenth of the price x1.2 per level reached, rounded up at each step.
            var m = Need("mst_" + k, Str(u.GetValueOrDefault($"porting_{k}_id")) is var pid && pid != "" ? pid : u[k + "_id"]);
            var key = string.Join("_", Str(m[k + "_id"]).Split('_').Take(2));
            var row = Tab("mst_enhance").FirstOrDefault(r => Str(r["enhance_item_id"]) == key && L(r["enhance_num"]) == L(u["enhance_num"]) + 1) ?? throw new Ng(20, "no enhance row for the next level");
            double gold = Math.Ceiling(Math.Round(L(m["price"]) * (double)0.1f, 2));
            for (long i = 1; i <= L(u["enhance_num"]); i++) gold = Math.Ceiling(Math.Round(gold * (double)1.2f, 2));
            if (c.L("gold") != (long)gold) throw new Ng(50, "gold does not match");
            var use = Enumerable.Range(1, 5).Where(i => Str(row.GetValueOrDefault($"item_id_{i}")) != "").Select(i => (id: Str(row[$"item_id_{i}"]), n: L(row[$"item_num_{i}"])))
                .Select(x => (t: Where("user_tool", "tool_id", x.id).FirstOrDefault(t => L(t["num"]) >= x.n && L(t["is_protect"]) == 0) ?? throw new Ng(22, "not enough items"), x.n)).ToList();
            Pay("gold", (long)gold);
            foreach (var (t, n) in use) UseTool(t["user_tool_id"], n);
            c.Out["levelup"] = L(row["enhance_num"]) - L(u["enhance_num"]);
            u["enhance_num"] = row["enhance_num"];
            c.Out["user_" + k] = u;
        },
        ["garageenhance/enhance_skill"] = c => Enhance(c, "skill_level"),
        ["garageporting/porting_equip"] = c =>
        {
            var k = new[] { "character_weapon", "character_armor", "tank_parts" }.FirstOrDefault(k => c.L($"src_user_{k}_id") != 0 && c.L($"dst_user_{k}_id") != 0) ?? throw new Ng(1, "nothing to port");
            var src = Need("user_" + k, c.L($"src_user_{k}_id"));
            var dst = Need("user_" + k, c.L($"dst_user_{k}_id"));
            if (src == dst) throw new Ng(1, "same item");
            Take(k, src[$"user_{k}_id"]);
            Pay("gold", c.L("gold"));
            dst[$"porting_{k}_id"] = src[k + "_id"];
            Add(dst, "porting_count", 1);
        },
    };

    // ---- helpers of the handlers ----
    static string OneOf(object? list)
    {
        var l = Ids(Str(list));
        return l.Count == 0 ? "" : l[Random.Shared.Next(l.Count)];
    }

    // The device holds the present user only.
    static void Hold(string dev)
    {
        foreach (var u in Users.Values.Select(x => x["user"][0]).Where(u => Str(u["device_id"]) == dev)) u["device_id"] = "";
        Me("user")["device_id"] = dev;
    }

    static Rec InBattle(Ctx c)
    {
        var s = State;
        if (L(s["is_battle"]) == 0 || Str(s["battle_token"]) != c.S("battle_token")) throw new Ng(20, "no such battle");
        return s;
    }

    static IEnumerable<Rec> TeamTanks(Rec team) => new[] { "leader", "member1", "member2" }.Select(k => Get("user_tank", team[k + "_user_tank_id"])).OfType<Rec>();

    static void MapInfo(Ctx c, Rec map)
    {
        var id = map["map_id"];
        var dungeons = Mst("dungeon", "map_id", id).Select(d => Str(d["dungeon_id"])).ToHashSet();
        var active = Tab("user_quest").Where(u => L(u["status"]) == 3).Select(u => Get("mst_quest", u["quest_id"])).OfType<Rec>().ToList();
        var wanted = Mst("wanted", "map_id", id);
        c.Out["user_map_flag"] = Where("user_map_flag", "map_id", id).ToList();
        c.Out["wanted"] = wanted;
        c.Out["dungeon_quest_mark"] = active.Where(q => dungeons.Contains(Str(q.GetValueOrDefault("dungeon_id")))).Select(q => Pack(("dungeon_id", q["dungeon_id"]), ("quest_id", q["quest_id"]))).ToList();
        c.Out["wanted_quest_mark"] = active.SelectMany(q => wanted.Where(w => Str(w["enemy_id"]) == Str(q.GetValueOrDefault("val_1"))).Select(w => Pack(("wanted_id", w["wanted_id"]), ("quest_id", q["quest_id"])))).ToList();
    }

    static void Loot(Ctx c, string listKey)
    {
        var d = Need("mst_dungeon_detail", c.S("dungeon_detail_id"));
        if (Str(State["dungeon_detail_id"]) != Str(d["dungeon_detail_id"])) throw new Ng(1, "not in that dungeon");
        var got = new List<Rec>();
        var msg = new List<string>();
        foreach (var obj in Ids(Str(d[listKey])))
        {
            var rows = Mst("object_detail", "object_id", obj).Where(r => L(r["limit_count"]) == 0 || L(Get("user_object_detail", r["object_detail_id"])?["get_count"]) < L(r["limit_count"])).ToList();
            if (rows.Count == 0) continue;
            var r = Pick(rows);
            var u = Where("user_object_detail", "object_detail_id", r["object_detail_id"]).FirstOrDefault() ?? New("user_object_detail", Pack(("object_detail_id", r["object_detail_id"]), ("get_count", 0L)));
            Add(u, "get_count", 1);
            if (Str(r["item_id"]) != "") { var g = Give(Str(r["item_id"]), Range(r["item_num_range"])); got.Add(Pack(("item_id", g["item_id"]), ("item_num", g["item_num"]))); }
            msg.Add(Str(r["message"]));
        }
        c.Out["message"] = string.Join("\n", msg);
        c.Out["get_item"] = got;
    }

    // The login bonus (a login counts as a day): the next day of each running campaign (by type), its items given.
    static void LoginBonus()
    {
        foreach (var g in Tab("mst_login_bonus").Where(m => Past(m["start_date"]) && !Past(m["end_date"])).GroupBy(m => L(m["type"])))
        {
            var had = Where("user_login_bonus_history", "login_bonus_type", g.Key).ToList();
            long day = had.Select(h => L(h["days"])).DefaultIfEmpty(0).Max() % g.Max(m => L(m["days"])) + 1;
            var m = g.FirstOrDefault(m => L(m["days"]) == day) ?? g.First();
            var items = new[] { "", "_2", "_3" }.Where(i => Str(m.GetValueOrDefault("item_id" + i)) != "").Select(i => new { item_id = Str(m["item_id" + i]), item_num = L(m["item_num" + i]) }).ToList();
            foreach (var i in items) Give(i.item_id, i.item_num);
            New("user_login_bonus_history", Pack(("login_bonus_id", m["login_bonus_id"]), ("login_bonus_type", g.Key), ("days", day), ("item_json", Json(items)), ("is_check", 0L),
                ("start_date", m["start_date"]), ("end_date", m["end_date"])));
        }
    }

    // A birth month as the client sends it ("yyyymm"), taken as its first day.
    static DateTime? Birth(string s) => DateTime.TryParseExact(s, "yyyyMM", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var d) ? d : null;

    static void Friends(Ctx c, long status)
    {
        var l = Where("user_friend", "status", status).ToList();
        // A request to the user (status 3) reads as the client reads it: from the asking user (user_id) to the user.
        c.Out["user_friend"] = status != 3 ? l : l.Select(f => new Rec(f) { ["user_id"] = f["friend_user_id"], ["friend_user_id"] = MyId }).ToList();
        c.Out["user_summary"] = l.Select(f => Get("user_summary", f["friend_user_id"])).OfType<Rec>().ToList();
    }

    static Rec FriendRow(Ctx c, long status) =>
        Tab("user_friend").FirstOrDefault(f => L(f["friend_user_id"]) == c.L("friend_user_id") && L(f["status"]) == status) ?? throw new Ng(20, "no such friend entry");

    static Rec OtherChar(Rec s) => Merge("user_character", Pack([("user_character_id", s["user_character_id"]), ("user_id", s["user_id"]), ("helper_user_id", s["user_id"]), ("name", s["character_name"]),
        ("character_class", s["character_class"]), ("gender", 1L), ("body", 1L), ("body_color", 1L), ("face", 1L), ("hair", 1L), ("hair_color", "1"), .. HelperVoices()]));

    // An other user's character speaks with the first voice of the masters in every slot (the hire looks each one up).
    static (string, object?)[] HelperVoices() => "attack_hand attack_rice attack_shoot damage lose skill win".Split(' ')
        .SelectMany(v => new[] { 1, 2 }.Select(n => ($"{v}_voice_id_{n}", Tab("mst_voice").FirstOrDefault()?["voice_id"]))).ToArray();

    static Rec OtherParam(Rec s)
    {
        var p = Merge("user_character_param", Pack(("user_character_param_id", s["user_character_id"]), ("user_id", s["user_id"]), ("helper_user_id", s["user_id"]), ("user_character_id", s["user_character_id"]), ("state", 1L)));
        foreach (var k in "level lp hp_max perception combat operation lucky".Split(' ')) p[k] = s[k];
        foreach (var k in "hp_max hit offense avoidance defense speed perception combat operation lucky".Split(' ')) p["sort_" + k] = s[k];
        return p;
    }

    static void DropChar(Rec ch)
    {
        var cid = ch["user_character_id"];
        Tab("user_character").Remove(ch);
        Tab("user_character_param").RemoveAll(r => Str(r["user_character_id"]) == Str(cid));
        Tab("user_character_skill").RemoveAll(r => Str(r["user_character_id"]) == Str(cid));
        foreach (var k in new[] { "user_character_weapon", "user_character_armor" }) foreach (var u in Where(k, "user_character_id", cid)) u["user_character_id"] = null;
    }

    static Rec CharParam(Ctx c) => Where("user_character_param", "user_character_id", c.L("user_character_id")).FirstOrDefault() ?? throw new Ng(20, "unknown user_character_id");

    static void Lp(Rec r, long n)
    {
        if (n <= 0 || L(r["lp"]) >= LpMax) throw new Ng(1, "lp is full");
        r["lp"] = Math.Min(LpMax, L(r["lp"]) + n);
    }

    static void Quest(Ctx c, long from, long to)
    {
        var u = Need("user_quest", c.L("user_quest_id"));
        if (L(u["status"]) != from) throw new Ng(1, $"quest status is {u["status"]}");
        u["status"] = to;
        c.Out["user_quest"] = u;
    }

    static void Reward(Ctx c, Rec u)
    {
        var q = Need("mst_quest", u["quest_id"]);
        long hr = L(Param["hr"]);
        Add(Param, "gold", L(q["gold"]));
        Add(Param, "exp", L(q["hr_exp"]));
        Param["hr"] = Tab("mst_hunter_rank").Where(r => L(r["exp"]) <= L(Param["exp"])).Select(r => L(r["hr"])).DefaultIfEmpty(hr).Max();
        // The ranks gained (Panel_RewardOk shows hr - levelup_hr -> hr).
        if (L(Param["hr"]) > hr) c.Out["levelup_hr"] = L(c.Out["levelup_hr"]) + L(Param["hr"]) - hr;
        for (int i = 1; i <= 5; i++) if (Str(q.GetValueOrDefault($"item_id_{i}")) != "") Give(Str(q[$"item_id_{i}"]), L(q[$"item_num_{i}"]));
        Add(u, "clear_count", 1);
        u["status"] = L(q["is_repeat"]) != 0 ? 2L : 5L;
        var opened = Tab("user_quest").Where(o => L(o["status"]) == 1 && Str(Get("mst_quest", o["quest_id"])?.GetValueOrDefault("open_quest_id")) == Str(q["quest_id"])).ToList();
        foreach (var o in opened) o["status"] = 2L;
        c.Out["unlock_id_list"] = Pack(("quest_id_list", string.Join(",", opened.Select(o => Str(o["quest_id"])))));
    }

    static List<(string id, long n)> Items(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return new();
        return ((List<object?>)FromJson(JsonDocument.Parse(json).RootElement)!).Select(o => (Rec)o!).Select(r => (Str(r["item_id"]), L(r["item_num"]))).ToList();
    }

    static void Mails(Ctx c)
    {
        var l = Tab("user_mail").OrderByDescending(m => Str(m["send_date"])).ToList();
        c.Out["total"] = l.Count;
        c.Out["new_date"] = l.Count > 0 ? Str(l[0]["send_date"]) : Now();
        c.Out["last_date"] = l.Count > 0 ? Str(l[^1]["send_date"]) : Now();
        c.Out["user_mail"] = l.Skip(c.I("offset")).Take(20).ToList();
    }

    static void DelMail(object? id)
    {
        var m = Need("user_mail", id);
        if (L(m["is_protect"]) != 0) throw new Ng(30, "mail is protected");
        Tab("user_mail").Remove(m);
    }

    static void Presents(Ctx c)
    {
        var all = Where("user_present", "status", 0).ToList();
        var mine = all.Where(p => c.L("type") == 0 || L(p["type"]) == c.L("type")).ToList();
        c.Out["total"] = all.Count;
        c.Out["this_type_total"] = mine.Count;
        c.Out["user_present"] = mine.Skip(c.I("offset")).Take(20).ToList();
        c.Out["presents_by_type"] = all.GroupBy(p => L(p["type"])).Select(g => Pack(("type", g.Key), ("number", (long)g.Count()))).ToList();
    }

    static void Thumb(Ctx c, object? cid)
    {
        if (c.S("thumbnail") != "") Thumbs[$"{MyId}/{Str(cid)}"] = c.S("thumbnail");
    }

    // A free line: the client numbers them 0..max-1; a running one is stored with status 1 (0 draws as idle).
    static void Slot(string t, long no, long max)
    {
        if (no < 0 || no >= max) throw new Ng(1, "no such line");
        if (Where(t, "no", no).Any()) throw new Ng(1, "line is busy");
    }

    // Takes a finished develop/dismantle line: early (paying mt) or when its time is up (else error 10).
    static void Finish(Ctx c, string t, bool now)
    {
        var r = Where(t, "no", c.L("no")).FirstOrDefault() ?? throw new Ng(20, "line is empty");
        if (!now && !Past(r["complete_date"])) throw new Ng(10, "not finished yet");
        if (now) Pay("mt", c.L("mt"));
        Tab(t).Remove(r);
        if (t == "user_develop") { Give(Str(r["item_id"]), L(r["item_num"])); c.Out["item_id"] = r["item_id"]; return; }
        var m = Where("mst_dismantle", "dismantle_item_id", r["item_id"]).First();
        var got = new List<Rec>();
        for (int i = 1; i <= 5; i++) if (Str(m.GetValueOrDefault($"item_id_{i}")) != "") got.Add(Give(Str(m[$"item_id_{i}"]), L(m[$"item_num_{i}"])));
        c.Out["item_json"] = Json(got.Select(g => new { item_id = Str(g["item_id"]), item_num = L(g["item_num"]) }));
    }

    static void Enhance(Ctx c, string field)
    {
        var k = new[] { "character_weapon", "character_armor", "tank_base", "tank_parts" }.FirstOrDefault(k => c.L($"user_{k}_id") != 0) ?? throw new Ng(1, "nothing to enhance");
        var u = Need("user_" + k, c.L($"user_{k}_id"));
        // The client's list of {item_id, item_num}: materials by their tool id.
        var use = Items(c.S("item_json")).Select(x => (t: Where("user_tool", "tool_id", x.id).FirstOrDefault(t => L(t["num"]) >= x.n) ?? throw new Ng(22, "not enough items"), x.n)).ToList();
        Pay("gold", c.L("gold"));
        foreach (var (t, n) in use) UseTool(t["user_tool_id"], n);
        Add(u, field, 1);
        c.Out["levelup"] = 1;
        c.Out["user_" + k] = u;
    }

    // Rounds bought at the price per round; the client's figure must be the same.
    static void Bullets(Ctx c, long rounds)
    {
        if (c.L("gold") != rounds * L(Cfg["bullet_price"])) throw new Ng(50, "gold does not match");
        Pay("gold", c.L("gold"));
    }

    // shop/sell_item (gold for each) and store/delete_item: every id is checked before anything goes.
    static void TakeItems(Ctx c, bool sell)
    {
        var take = new List<(string k, string id, long n)>();
        foreach (var k in new[] { "character_weapon", "character_armor", "tank_base", "tank_parts", "tank_other" }) foreach (var id in Ids(c.S($"user_{k}_id_list"))) take.Add((k, id, 1));
        foreach (var k in new[] { "tank_shell", "tool" }) foreach (var kv in Counts(c.S($"user_{k}_id_json"))) take.Add((k, kv.Key, kv.Value));
        foreach (var (k, id, n) in take)
        {
            var u = Need("user_" + k, id);
            if (L(u.GetValueOrDefault("is_protect")) != 0) throw new Ng(30, "item is protected");
            if (L(u.GetValueOrDefault("user_character_id")) != 0 || L(u.GetValueOrDefault("user_tank_id")) != 0) throw new Ng(31, "item is fitted");
            if (u.ContainsKey("num") && L(u["num"]) < n) throw new Ng(22, "not enough items");
        }
        foreach (var (k, id, n) in take)
        {
            var u = Take(k, id, n);
            if (sell) Add(Param, "gold", L(Need("mst_" + k, u[k + "_id"])["sale_price"]) * n);
        }
    }
}
