// Stand-in for the game's server: its state (the users and the master records, from data.json), the route table and the reply builder.
using System.Text.Json;

// A record: a missing field reads as null, as the client's parts treat it.
class Rec : Dictionary<string, object?>
{
    public Rec() { }
    public Rec(IDictionary<string, object?> d) : base(d) { }
    /// <summary>
    /// Unlike Dictionary's own indexer, which throws KeyNotFoundException for a missing key, this
    /// one gives null. It is declared with new, so it hides the base indexer rather than overriding
    /// it. Code that reaches a Rec through a Dictionary&lt;string, object?&gt; or IDictionary
    /// reference therefore still gets the throwing base indexer. Setting a value adds or replaces
    /// the key, as the base indexer does.
    /// </summary>
    public new object? this[string k] { get => TryGetValue(k, out var v) ? v : null; set => base[k] = value; }
}

// A refused request: answered with status "ng" and this error code.
class Ng(int code, string msg, bool ok = false) : Exception(msg) { public readonly int Code = code; public readonly bool Ok = ok; }

class Ctx(Rec p, string host)
{
    public readonly Rec P = p, Out = new();
    public readonly string Host = host;
    public string S(string k) => Api.Str(P.GetValueOrDefault(k));
    public long L(string k) => Api.L(P.GetValueOrDefault(k));
    public int I(string k) => (int)L(k);
}

static partial class Api
{
    static Dictionary<string, List<Rec>> T = new();
    static readonly Dictionary<string, Rec> Def = new();
    static Rec Cfg = new();
    static Rec Fresh = new();
    // Each user's own tables ("user" and the user_* tables but the shared ones), by user_id; T holds the present user's.
    static readonly Dictionary<long, Dictionary<string, List<Rec>>> Users = new();
    static readonly Dictionary<string, long> Tokens = new();
    static readonly string[] Shared = ["user_summary", "user_transition"];
    static readonly List<(string t, Rec r)> Emptied = new();
    static readonly Dictionary<string, long> LastIds = new();
    static readonly Dictionary<string, string> Thumbs = new();
    static readonly Dictionary<string, string[]> Spec = new();
    static readonly string[] Singles = ["user", "user_detail", "user_param", "user_doping", "user_push", "user_state"];
    // Item tables in the client's TABLE_TYPE order (1..7).
    static readonly string[] Kinds = ["character_weapon", "character_armor", "tank_base", "tank_parts", "tank_shell", "tank_other", "tool"];
    const string Inv = "user_character_weapon[] user_character_armor[] user_tool[] user_tank[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_tank_decal[] user_get_item[]";
    const string Masters = "map map_encount map_flag camp room character_weapon character_armor dungeon dungeon_detail battle battle_pattern battle_condition battle_action battle_action_type battle_abnormal dig_item enemy encount_detail machine machine_item hunter_rank flag flag_condition title title_condition init_character init_character_name character_growth character_level tank_base tank_slot tank_parts tank_other tank_shell tank_decal init_tank init_turret tool tool_effect skill skill_detail skill_effect enemy_skill operator staff serif dismantle enhance metal_ticket voice voice_pack staff_roll";

    public static void Load(string json)
    {
        var root = (Rec)FromJson(JsonDocument.Parse(json).RootElement)!;
        Cfg = (Rec)root["config"]!;
        Fresh = (Rec)root["new_user"]!;
        foreach (var kv in (Rec)root["defaults"]!) Def[kv.Key] = (Rec)kv.Value!;
        foreach (var kv in (Rec)root["tables"]!)
            T[kv.Key] = ((List<object?>)kv.Value!).Select(r => Merge(kv.Key, (Rec)r!)).ToList();
        Users[MyId] = T.Where(kv => Own(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
        foreach (var line in Routes.Split('\n', StringSplitOptions.RemoveEmptyEntries))
        {
            var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Spec[w[0]] = string.Join(' ', w.Skip(1)).Replace("INV", Inv).Split(' ', StringSplitOptions.RemoveEmptyEntries);
        }
    }

    static object? FromJson(JsonElement e) => e.ValueKind switch
    {
        JsonValueKind.Object => new Rec(e.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value))),
        JsonValueKind.Array => e.EnumerateArray().Select(FromJson).ToList(),
        JsonValueKind.String => e.GetString(),
        JsonValueKind.Number => e.TryGetInt64(out var l) ? l : e.GetDouble(),
        JsonValueKind.True => 1L,
        JsonValueKind.False => 0L,
        _ => null,
    };

    public static bool Known(string route) => Spec.ContainsKey(route);

    public static Rec Call(string route, Rec p, string host, string? refuse = null)
    {
        var c = new Ctx(p, host);
        var res = new Rec { ["header"] = null };
        Emptied.Clear();
        try
        {
            if (refuse != null) throw new Ng(1, refuse);
            if (Tokens.TryGetValue(c.S("token"), out var uid)) Become(uid);
            if (H.TryGetValue(route, out var h)) h(c);
            foreach (var tok in Spec[route]) Resolve(c, tok);
            res["header"] = Header("ok", 0, "");
            foreach (var kv in c.Out) res[kv.Key] = kv.Value;
        }
        catch (Exception e)
        {
            res["header"] = Header(e is Ng { Ok: true } ? "ok" : "ng", e is Ng ng ? ng.Code : 1, e.Message);
        }
        return res;
    }

    static Rec Header(string status, int code, string msg) => new()
    {
        ["time"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["status"] = status, ["error_code"] = code, ["error_message"] = msg,
    };

    // A spec token: "key" (one record), "key[]" (a list), "key=table" or "key=table[]" (another table's rows under this key).
    static void Resolve(Ctx c, string tok)
    {
        bool list = tok.EndsWith("[]");
        var s = list ? tok[..^2] : tok;
        int eq = s.IndexOf('=');
        string key = eq < 0 ? s : s[..eq], tab = eq < 0 ? s : s[(eq + 1)..];
        if (c.Out.ContainsKey(key)) return;
        if (list) c.Out[key] = T.TryGetValue(tab, out var rows) ? rows.Concat(Emptied.Where(e => e.t == tab).Select(e => e.r)).ToList() : new List<Rec>();
        else if (Singles.Contains(tab)) c.Out[key] = Me(tab);
        else if (tab == "user_data") c.Out[key] = UserData();
    }

    static Rec UserData()
    {
        var d = new Rec();
        foreach (var t in "user user_param user_detail user_doping user_push".Split(' ')) d[t] = Me(t);
        foreach (var t in "user_team user_character user_character_param user_character_skill user_character_weapon user_character_armor user_tool user_tank user_tank_base user_tank_parts user_tank_other user_tank_shell user_tank_decal user_voice_pack user_get_item user_wanted".Split(' ')) d[t] = Tab(t);
        return d;
    }

    // ---- state helpers ----
    public static string Str(object? o) => o switch { null => "", double d when d == Math.Floor(d) => ((long)d).ToString(), _ => o.ToString()! };
    public static long L(object? o) => o switch { null => 0, long l => l, int i => i, double d => (long)d, _ => long.TryParse(o.ToString(), out var l) ? l : 0 };
    static string Now(double minutes = 0) => DateTime.Now.AddMinutes(minutes).ToString("yyyy-MM-dd HH:mm:ss");
    static bool Past(object? date) => !DateTime.TryParse(Str(date), out var d) || d <= DateTime.Now;
    static long MyId => L(Me("user")["user_id"]);

    static List<Rec> Tab(string t)
    {
        if (!T.TryGetValue(t, out var l)) { T[t] = l = new(); if (Own(t)) Users[MyId][t] = l; }
        return l;
    }

    static bool Own(string t) => t == "user" || t.StartsWith("user_") && !Shared.Contains(t);

    // Makes the user's tables the ones T holds.
    static void Become(long id)
    {
        if (id == MyId) return;
        foreach (var k in T.Keys.Where(Own).ToList()) T.Remove(k);
        foreach (var kv in Users[id]) T[kv.Key] = kv.Value;
    }

    // A new user (the title's first boot): new ids, no name, status 0, tutorial_progress 0, and the records (one or a list per table) new_user gives.
    static void NewUser()
    {
        var all = Users.Values.Select(u => u["user"][0]).Concat(Tab("user_summary")).ToList();
        long id = all.Max(u => L(u["user_id"])) + 1;
        Users[id] = new() { ["user"] = [Merge("user", Pack(("user_id", id), ("player_id", all.Max(u => L(u["player_id"])) + 1), ("type", 1L), ("platform", 1L)))] };
        Become(id);
        foreach (var kv in Fresh) foreach (var r in kv.Value as List<object?> ?? [kv.Value]) New(kv.Key, new Rec((Rec)r!));
        Me("user_detail")["user_team_id"] = Tab("user_team")[0]["user_team_id"];
        Me("user_param")["created_at"] = Now();
    }

    static Rec Me(string t) => Tab(t).Count > 0 ? Tab(t)[0] : New(t, new());

    static string IdKey(string t) => t switch
    {
        "user" or "user_detail" or "user_param" or "user_doping" or "user_state" or "user_summary" => "user_id",
        "user_push" => "push_id",
        "mst_metal_ticket" => "mt_id",
        _ => (t.StartsWith("mst_") ? t[4..] : t) + "_id",
    };

    static Rec? Get(string t, object? id) => Str(id) == "" ? null : Tab(t).FirstOrDefault(r => Str(r.GetValueOrDefault(IdKey(t))) == Str(id));
    static Rec Need(string t, object? id) => Get(t, id) ?? throw new Ng(20, $"unknown {IdKey(t)} '{Str(id)}'");
    static IEnumerable<Rec> Where(string t, string k, object? v) => Tab(t).Where(r => Str(r.GetValueOrDefault(k)) == Str(v));

    static Rec Merge(string t, Rec vals)
    {
        var r = Def.TryGetValue(t, out var d) ? new Rec(d) : new Rec();
        foreach (var kv in vals) r[kv.Key] = kv.Value;
        return r;
    }

    static Rec New(string t, Rec vals)
    {
        var r = Merge(t, vals);
        var k = IdKey(t);
        // A new id, as a database's sequence gives: never one held by any user or given before (a deleted record's).
        if (!vals.ContainsKey(k) && k != "user_id")
            r[k] = LastIds[t] = Math.Max(LastIds.GetValueOrDefault(t), Users.Values.Append(T).SelectMany(u => u.GetValueOrDefault(t) ?? []).Select(x => L(x.GetValueOrDefault(k))).DefaultIfEmpty(0).Max()) + 1;
        if (r.ContainsKey("user_id") && !vals.ContainsKey("user_id") && t != "user") r["user_id"] = MyId;
        Tab(t).Add(r);
        return r;
    }

    static void Add(Rec r, string k, long n) => r[k] = L(r.GetValueOrDefault(k)) + n;

    static Rec Pack(params (string k, object? v)[] kv) => new(kv.ToDictionary(x => x.k, x => x.v));

    static Rec Copy(Rec r) => new(r);

    // Pays gold, hpt, recovery_pt, voice_ticket or mt (free first, then bonus, then charged); not enough gives error 21.
    static void Pay(string cur, long n)
    {
        var p = Me("user_param");
        if (n < 0) throw new Ng(1, "negative price");
        if (cur != "mt")
        {
            if (L(p[cur]) < n) throw new Ng(21, $"not enough {cur}");
            Add(p, cur, -n);
            return;
        }
        string[] f = ["mt_free", "mt_addition", "mt_charge"];
        if (f.Sum(k => L(p[k])) < n) throw new Ng(21, "not enough mt");
        foreach (var k in f) { var take = Math.Min(n, L(p[k])); Add(p, k, -take); n -= take; }
    }

    // Puts an item (or currency) into the user's state; returns a drop_item record.
    static Rec Give(string id, long num)
    {
        var p = Me("user_param");
        if (id is "gold" or "hpt" or "recovery_pt" or "voice_ticket") { Add(p, id, num); return Drop(id, num, 0); }
        if (id == "mt") { Add(p, "mt_free", num); return Drop(id, num, 0); }
        for (int i = 0; i < Kinds.Length; i++)
        {
            var k = Kinds[i];
            var m = Get("mst_" + k, id);
            if (m == null) continue;
            if (k is "tool" or "tank_shell")
            {
                var u = Where("user_" + k, k + "_id", id).FirstOrDefault();
                if (u != null) Add(u, "num", num);
                else New("user_" + k, Pack((k + "_id", id), ("num", num), ("get_date", Now())));
            }
            else
                for (int n = 0; n < num; n++)
                    New("user_" + k, k == "tank_parts" ? Pack((k + "_id", id), ("skill_level", 1L), ("bullet_num", m["bullet_num_max"]), ("bullet_num_max", m["bullet_num_max"])) : Pack((k + "_id", id), ("skill_level", 1L)));
            var g = Where("user_get_item", "item_id", id).FirstOrDefault()
                ?? New("user_get_item", Pack(("item_id", id), ("table_type", (long)i + 1), ("item_type", m.GetValueOrDefault("type")), ("item_kind", m.GetValueOrDefault("kind")), ("get_count", 0L), ("is_check", 0L)));
            Add(g, "get_count", num);
            return Drop(id, num, L(m.GetValueOrDefault("rarity")));
        }
        if (Get("mst_voice_pack", id) != null) { if (!Where("user_voice_pack", "voice_pack_id", id).Any()) New("user_voice_pack", Pack(("voice_pack_id", id))); return Drop(id, 1, 0); }
        if (Get("mst_tank_decal", id) != null) { if (!Where("user_tank_decal", "tank_decal_id", id).Any()) New("user_tank_decal", Pack(("tank_decal_id", id))); return Drop(id, 1, 0); }
        throw new Ng(20, $"unknown item '{id}'");
    }

    static Rec Drop(string id, long num, long rarity) => Pack(("rarity", rarity), ("item_id", id), ("item_num", num));

    // Uses n of a user tool (by user_tool_id); the row goes when it reaches 0.
    static Rec UseTool(object? userToolId, long n = 1)
    {
        var u = Need("user_tool", userToolId);
        if (L(u["num"]) < n) throw new Ng(22, "not enough items");
        Add(u, "num", -n);
        if (L(u["num"]) <= 0) Empty("user_tool", u);
        return u;
    }

    // A stack that reached 0 leaves the state; this request's answer still lists it, with num 0, since the client merges
    // user_tool / user_tank_shell into what it holds.
    static void Empty(string t, Rec u)
    {
        Tab(t).Remove(u);
        Emptied.Add((t, u));
    }

    // A user item taken out of the state (sold, deleted, dismantled, ported): not while protected or fitted.
    static Rec Take(string kind, object? id, long n = 1)
    {
        var u = Need("user_" + kind, id);
        if (L(u.GetValueOrDefault("is_protect")) != 0) throw new Ng(30, "item is protected");
        if (L(u.GetValueOrDefault("user_character_id")) != 0 || L(u.GetValueOrDefault("user_tank_id")) != 0) throw new Ng(31, "item is fitted");
        if (u.ContainsKey("num")) { if (L(u["num"]) < n) throw new Ng(22, "not enough items"); Add(u, "num", -n); if (L(u["num"]) <= 0) Empty("user_" + kind, u); return u; }
        Tab("user_" + kind).Remove(u);
        return u;
    }

    static List<string> Ids(string s) => s.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList();

    // Counts by user item id: a map {"id":n} (store/delete_item, shop/sell_item), or a list of one-field maps [{"id":"n"}, ...]
    // (organizetank/equip_tank's user_shell_json, as TankDataUtil.SerializeObject writes it).
    static Dictionary<string, long> Counts(string json)
    {
        if (string.IsNullOrWhiteSpace(json)) return new();
        var root = FromJson(JsonDocument.Parse(json).RootElement);
        var maps = root is List<object?> list ? list.OfType<Rec>() : root is Rec r ? new[] { r } : throw new Ng(1, "bad json");
        return maps.SelectMany(m => m).ToDictionary(k => k.Key, k => L(k.Value));
    }

    // The client's result lists: a JSON list, or a map of index to record (RaJsonUtil.encode of a Hashtable).
    static IEnumerable<Rec> Entries(string json) => string.IsNullOrWhiteSpace(json) ? [] : FromJson(JsonDocument.Parse(json).RootElement) switch
    {
        List<object?> l => l.OfType<Rec>(), Rec r => r.Values.OfType<Rec>(), _ => [],
    };

    static void CheckText(string s, int max)
    {
        if (s.Trim() == "" || s.Length > max || Tab("mst_ng_word").Any(w => Str(w["ng_word"]) != "" && s.Contains(Str(w["ng_word"]))))
            throw new Ng(40, "text refused");
    }

    static Rec Pick(List<Rec> rows, string rate = "rate")
    {
        if (rows.Count == 0) throw new Ng(20, "nothing to pick");
        long sum = rows.Sum(r => Math.Max(0, L(r[rate]))), x = sum > 0 ? Random.Shared.NextInt64(sum) : 0;
        foreach (var r in rows) { x -= Math.Max(0, L(r[rate])); if (x < 0) return r; }
        return rows[0];
    }

    // "3" or "1-3" (or "1~3") to a number in the range.
    static long Range(object? s)
    {
        var p = Str(s).Split('-', '~', ',').Select(L).ToArray();
        return p.Length > 1 ? Random.Shared.NextInt64(p[0], p[1] + 1) : p.Length == 1 ? p[0] : 1;
    }

    // The resource host's bundle files (resources/PLATFORM/FOLDER/NAME.unity3d): bundles aren't built here, so a bundle
    // file only names the type of its main asset, of which the engine stand-in gives a blank one.
    static readonly (string Folder, string Type)[] Bundles = [("Data/Model/", "GameObject"), ("Data/NGUI/resouse/dungeonSymbol/", "Texture2D"), ("Data/NGUI/resouse/atlas/", "Texture2D"), ("Data/NGUI/resouse/infoBanner/", "Texture2D"), ("Data/Material/", "Material")];

    // A monster's model bundle (Data/Model/MONSTER_*/NAME.unity3d), no art: a blank model in the engine stand-in's prefab form
    // whose Animation holds the clips (of one second) that config.model_clips names for the model name's prefix (mz, mw, ...).
    static string? MonsterModel(string rest)
    {
        if (!rest.StartsWith("Data/Model/MONSTER_")) return null;
        string name = Path.GetFileNameWithoutExtension(rest);
        if (name.Length < 2 || ((Rec)Cfg["model_clips"]!).GetValueOrDefault(name[..2]) is not List<object?> clips) return null;
        string states = string.Join(",", clips.Select(c => $"{{\"name\":\"{Str(c)}\",\"length\":1}}"));
        return $"{{\"name\":\"{name}\",\"components\":[{{\"type\":\"Animation\",\"fields\":{{\"m_Animations\":[{states}]}}}},{{\"type\":\"MeshRenderer\"}}]}}";
    }

    public static string? File(string path)
    {
        if (path.StartsWith("resources/") && path.EndsWith(".unity3d") && path.Split('/', 3) is [_, _, var rest])
            return MonsterModel(rest) ?? Bundles.FirstOrDefault(b => rest.StartsWith(b.Folder)).Type;
        if (path.StartsWith("thumbnail/")) return Thumbs.GetValueOrDefault(path["thumbnail/".Length..].Trim('/'), "");
        if (path.StartsWith("resources/"))
            return ((List<object?>)Cfg["held"]!).Any(h => path.StartsWith("resources/" + Str(h))) ? "" : null;
        return ((List<object?>)Cfg["pages"]!).Any(h => path.StartsWith(Str(h))) ? $"<html><body><p>{path}</p></body></html>" : null;
    }

    const string Routes = """
        bar/exec_odaijin user_param
        bar/get_bar_menu bar_menu=mst_bar_menu[]
        bar/get_odaijin odaijin=mst_odaijin[]
        bar/order_bar_menu user_doping user_param bar_menu=mst_bar_menu[]
        bar/sell_topic_item user_param user_tool[]
        base/finalize_transition user
        base/get_master_data
        base/login user user_param user_detail user_doping user_team[] user_character[] user_character_param[] user_character_skill[] user_character_weapon[] user_character_armor[] user_tool[] user_tank[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_tank_decal[] user_voice_pack[] user_get_item[] user_wanted[] user_push
        base/start 
        battle/end_battle drop_item[] up_character[] user_param user_team[] user_character_param[] INV user_wanted[]
        battle/end_continue 
        battle/start_battle encount_enemy[] wanted=mst_wanted[]
        battle/start_continue user_param
        charge/check_birth 
        charge/check_purchase 
        charge/complete_purchase user_param
        charge/get_mt mt=mst_metal_ticket[]
        charge/prepare_purchase 
        debugapi/get_master_data encount_detail=mst_encount_detail[]
        debugapi/sql 
        debugapi/starter_kit 
        dungeon/buy_machine_item user_param INV
        dungeon/end_dungeon 
        dungeon/get_deposit user_param INV
        dungeon/get_dungeon user_dungeon_detail[]
        dungeon/get_treasure user_param INV
        dungeon/start_dungeon user_object_detail[]
        friend/accept_friend_request user_friend[] user_summary[] new_user_friend=user_friend[]
        friend/cancel_friend_request user_friend[] user_summary[]
        friend/decline_friend_request user_friend[] user_summary[]
        friend/delete_friend user_friend[] user_summary[]
        friend/get_friend user_friend[] user_summary[]
        friend/get_friend_requests user_friend[] user_summary[]
        friend/get_my_friend_requests user_friend[] user_summary[]
        friend/get_user user_summary user_character user_character_param user_character_skill[] user_character_weapon[] user_character_armor[] user_tank user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[]
        friend/search_user user_summary
        friend/send_friend_request user_friend[] user_summary[]
        gacha/exec_gacha user_param INV user_voice_pack[]
        gacha/get_gacha_history gacha_history=user_gacha_history[]
        gacha/get_gacha_lineup gacha=mst_gacha rarity_c=mst_gacha_item[] rarity_uc=mst_gacha_item[] rarity_r=mst_gacha_item[] rarity_sr=mst_gacha_item[] rarity_ur=mst_gacha_item[] gacha_detail=mst_gacha_detail
        gacha/get_gacha_list gacha=mst_gacha[] gacha_price=mst_gacha_price[] gacha_discount_info[]
        garagedevelop/complete_develop user_develop[] user_param INV
        garagedevelop/exec_develop user_develop[] user_param user_tool[]
        garagedevelop/get_develop user_develop[]
        garagedevelop/receive_develop user_develop[] user_param INV
        garagedismantle/complete_dismantle user_dismantle[] user_param INV
        garagedismantle/exec_dismantle user_dismantle[] user_param user_character_weapon[] user_character_armor[] user_tank_base[] user_tank_parts[] user_tank_shell[] user_tank_other[] user_tool[] user_tank[] user_team[]
        garagedismantle/get_dismantle user_dismantle[]
        garagedismantle/receive_dismantle user_dismantle[] user_param INV
        garageenhance/enhance_equip user_param user_tool[] user_character_weapon user_character_armor user_tank_base user_tank_parts
        garageenhance/enhance_skill user_param user_tool[] user_character_weapon user_character_armor user_tank_base user_tank_parts
        garageporting/porting_equip user_param user_character_weapon[] user_character_armor[] user_tank_parts[]
        hunteroffice/begin_quest user_quest user_detail user_data
        hunteroffice/cancel_quest user_quest
        hunteroffice/complete_quest user_quest
        hunteroffice/get_monster user_enemy[]
        hunteroffice/get_quest quest=mst_quest[] user_quest[] dungeon_quest[]
        hunteroffice/get_receive_quest quest=mst_quest[] user_quest[]
        hunteroffice/get_target target=mst_target[] user_target[]
        hunteroffice/get_wanted wanted=mst_wanted[] user_wanted[] user_enemy[]
        hunteroffice/receive_quest_reward quest=mst_quest[] user_quest[] unlock_id_list user_param user_team user_character_param user_character_weapon[] user_character_armor[] user_tool[] user_tank[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_get_item[] user_data
        hunteroffice/receive_reward quest=mst_quest[] target=mst_target[] user_quest[] user_target[] user_wanted[] unlock_id_list user_param user_team user_character_param INV user_data
        labo/get_lp_recovery mst_lp_recovery[]
        labo/recovery_character_lp user_character_param user_param
        labo/recovery_character_lp_by_pt user_character_param user_param
        labo/recovery_tank_lp user_tank user_param
        labo/recovery_tank_lp_by_pt user_tank user_param
        labo/repair_tank user_tank user_param
        labo/revive_character user_character_param
        loginbonus/get_login_bonus user_login_bonus_history[] login_bonus=mst_login_bonus[]
        mail/delete_collect_mail user_mail[]
        mail/delete_mail user_mail[]
        mail/get_mail user_mail[]
        mail/get_mail_detail user_mail
        mail/protect_mail user_mail
        mail/receive_mail user_mail
        mail/unprotect_mail user_mail
        map/end_map 
        map/get_map user_map[]
        map/get_map_info user_map_flag[] quest=mst_quest[] user_quest[] wanted=mst_wanted[] user_wanted[] dungeon_quest_mark[] wanted_quest_mark[]
        map/ride_tank user_team
        map/start_map user_map_flag[] quest=mst_quest[] user_quest[] wanted=mst_wanted[] user_wanted[] dungeon_quest_mark[] wanted_quest_mark[]
        map/use_map_tool user_tool[] user_character_param[] user_tank[]
        mypage/top user_login_bonus_history[] login_bonus=mst_login_bonus[] helper_notice user_param user_tank[] user_tank_base[] user_tank_parts[] user_tank_other[] user_team[] user_doping sys_information[] sys_banner[]
        organizechar/acquire_character_skill user_character_param user_character_skill[]
        organizechar/check_character_skill user_character_skill[]
        organizechar/create_character user_character[] user_character_param[] user_character_skill[] user_character_weapon[] user_character_armor[] user_team[]
        organizechar/delete_character user_character[] user_character_param[] user_character_skill[] user_character_weapon[] user_character_armor[] user_team[]
        organizechar/equip_character user_character user_character_weapon[] user_character_armor[]
        organizechar/reset_character user_character[] user_character_param[] user_character_skill[] user_character_weapon[] user_character_armor[] user_tool
        organizechar/reset_character_skill user_character_param user_character_skill[] user_tool
        organizechar/set_character_voice user_character
        organizechar/update_character_param user_character_param
        organizetank/equip_tank user_tank user_tank_shell[] user_base=user_tank_base[] user_parts=user_tank_parts[] user_other=user_tank_other[]
        organizetank/rename_tank user_tank
        organizetank/set_tank_color user_tank
        organizetank/unlock_tank_decal user_tank_decal[] user_tool[]
        organizeteam/add_frame user_detail user_param user_team[]
        organizeteam/set_main_team user_detail
        organizeteam/set_team user_team
        organizeteam/set_team_name user_team
        presents/get_present user_present[] presents_by_type[]
        presents/receive_present user_present[] presents_by_type[] user_param user_character_weapon[] user_character_armor[] user_tool[] user_tank[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_tank_decal user_get_item[]
        salon/employ_helper user_character user_character_param user_character_skill[] user_character_weapon[] user_character_armor[] user_detail user_team[]
        salon/get_employ_history user_employed_history_extended[]
        salon/get_employ_ranking ranking_employ_extended[] employ_ranking_term=mst_employ_ranking_term
        salon/get_employ_ranking_reward employ_ranking_term=mst_employ_ranking_term employ_ranking_reward=mst_employ_ranking_reward[]
        salon/search_helper user_summary[]
        serialcode/input_serial_code serial_code
        shop/add_bullet user_param user_tank_parts
        shop/add_bullet_all user_param user_tank_parts[]
        shop/buy_shop_item user_param INV user_detail
        shop/get_rental_tank rental_tank=mst_rental_tank[] user_tank[]
        shop/get_shop_item shop_item=mst_shop_item[] user_shop_item[]
        shop/rental_tank user_tank user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[]
        shop/sell_item user_param user_character_weapon[] user_character_armor[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_tool[]
        skill/resurrect_sp user_tank
        store/delete_item user_character_weapon[] user_character_armor[] user_tank_base[] user_tank_parts[] user_tank_other[] user_tank_shell[] user_tool[] user_tank[] user_team[]
        store/increase_character_param user_character_param user_tool
        store/protect_item user_character_weapon user_character_armor user_tank_base user_tank_parts user_tank_other user_tank_shell user_tool
        store/use_boost_tool user_param user_tool
        system/cr 
        talk/exec_talk guest=mst_guest[] talk=mst_talk[] user_guest[] user_talk[]
        talk/get_talk guest=mst_guest[] talk=mst_talk[] user_guest[] user_talk[]
        thumbnailapi/save_image 
        title/check_title 
        title/get_title user_title[]
        title/set_title user_detail
        tutorial/complete_tutorial user user_param user_tool[] user_get_item[] user_voice_pack[]
        tutorial/update_tutorial user_detail
        user/begin_transition user_transition
        user/check user_character_skill[] user_get_item[] user_quest[] user_title[] user_enemy[] user_friend[]
        user/reset_operator user_detail user_tool[]
        user/set_birthday user
        user/set_comment user_detail
        user/set_operator user_detail
        user/set_push user_push
        user/set_user_name user
        """;
}
