// Rules under equipment and status: list sort orders, set-armour slots, skill effect totals and the unarmed bonus.
using System.Collections.Generic;
using System.Linq;
using Xunit;
using static Battle2AI.AIFightEngine;

public class PartyRuleTests
{
    static AssembleParamBase Row(string id, int hp, int lp) => new AssembleParamBase { id = id, hp_max = hp, lp = lp };

    [Fact]
    public void ListSortOrders()
    {
        var util = PartyDataUtil.Instance;
        var rows = new List<AssembleParamBase> { Row("10", 50, 3), Row("9", 80, 1), Row("2", 60, 2) };
        // SortDataItems reorders the list in place through the ref. The creation-order code
        // compares ids as numbers, so "10" lands after "9"; a string sort would put "10" first.
        util.SortDataItems(ref rows, (int)PartyDataUtil.SortType_Avatar.作成順, (int)PartyDataUtil.SortType_UpBot.昇順);
        Assert.Equal(new[] { "2", "9", "10" }, rows.Select(r => r.id));
        // The tank list sorts by its own codes through the same method: SP is the tank's hp_max.
        util.SortDataItems(ref rows, (int)PartyDataUtil.SortType_Tank.SP, (int)PartyDataUtil.SortType_UpBot.降順);
        // Descending by hp_max turns 50, 80, 60 into 80, 60, 50.
        Assert.Equal(new[] { 80, 60, 50 }, rows.Select(r => r.hp_max));
        util.SortDataItems(ref rows, (int)PartyDataUtil.SortType_Tank.LP, (int)PartyDataUtil.SortType_UpBot.昇順);
        Assert.Equal(new[] { 1, 2, 3 }, rows.Select(r => r.lp));
    }

    [Fact]
    public void SetArmourFreesTheSlotsItLeaves()
    {
        var e = new AvatarEquipData { user_weapon_id = new long[3] };
        // An UPPER_LEG piece takes both the upper-body and the foot slot, so the same id 5 lands
        // in each.
        e.SetArmorData(5, (int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LEG);
        Assert.Equal((5L, 5L), (e.user_upper_body_id, e.user_foot_id));
        // An UPPER-only piece replaces the upper slot and clears the foot slot that the previous
        // set piece held, 5 becoming 0.
        e.SetArmorData(7, (int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER);
        Assert.Equal((7L, 0L), (e.user_upper_body_id, e.user_foot_id));
        e.SetArmorData(9, (int)MLConstantEnum.ITEM_TYPE_ARMOR.UPPER_LOWER_LEG);
        // Unequipping the LOWER slot with id 0 also clears the upper and foot slots, because the
        // UPPER_LOWER_LEG piece held all three.
        e.SetArmorData(0, (int)MLConstantEnum.ITEM_TYPE_ARMOR.LOWER);
        Assert.Equal((0L, 0L, 0L), (e.user_upper_body_id, e.user_lower_body_id, e.user_foot_id));
    }

    /// <summary>
    /// Builds a part through its own initialize from key/value pairs, and fails the test when
    /// initialize reports false.
    /// </summary>
    static T Part<T>(params (string k, object v)[] kv) where T : NR_Base_parts, new()
    {
        var t = new T();
        Assert.True(t.initialize(kv.ToDictionary(p => (object)p.k, p => p.v)));
        return t;
    }

    /// <summary>
    /// Only override_type varies between these skills; every other column is fixed, so merging
    /// depends on the override type and the shared effect id.
    /// </summary>
    static NR_parts_mst_skill Skill(string id, int overrideType) => Part<NR_parts_mst_skill>(("skill_id", id), ("name", id), ("type", 1), ("character_class", 110),
        ("kind", 1), ("category", 1), ("override_type", overrideType), ("use_override_type", 0), ("unlock_character_lv", 1), ("unlock_hr", 1), ("unlock_skill_level", 0));

    static NR_parts_mst_skill_detail Detail(string skill, string effect, string val) => Part<NR_parts_mst_skill_detail>(("skill_detail_id", skill + "_1"), ("skill_id", skill),
        ("name", skill), ("level", 1), ("use_max", 0), ("use_condition", (int)MLConstantEnum.SKILL_USE_CONDITION.BOTH), ("timing_1", 1), ("timing_2", 0), ("target_1", 0),
        ("target_2", 0), ("target_3", 0), ("skill_effect_id", effect), ("val", val), ("duration_type", 0), ("description", ""), ("skill_point", 1));

    // Skills sharing an effect merge into one total (MLCalculateUtil, as MetalSkillTotalParam totals them); the rate is
    // the factor the stat getters multiply by.
    static MetalSkillTotalData Total(int overrideType, params string[] vals)
    {
        // The list and dictionary are shared across the loop so each skill's detail finds the
        // total already made for "up_offense"; Single then proves they merged into one.
        var list = new List<MetalSkillTotalData>();
        var dic = new Dictionary<string, MetalSkillTotalData>();
        for (int i = 0; i < vals.Length; i++)
            MLCalculateUtil.CalcSkillTotalData(list, dic, Skill("S" + i, overrideType), Detail("S" + i, "up_offense", vals[i]));
        return list.Single();
    }

    [Fact]
    public void PassiveSkillRatesAddUpByOverrideType()
    {
        // A value of 20 gives the rate 1 + 20/100 = 1.2, while GetData keeps the raw 20.
        Assert.Equal(1.2f, Total(1, "20").GetFloatData(), 3);
        Assert.Equal(20, Total(1, "20").GetData());
        // With override type 1 both skills count: values[0] sums to 30, but the rate compounds as
        // 1.2 × 1.1 = 1.32 rather than 1.3.
        Assert.Equal(1.32f, Total(1, "20", "10").GetFloatData(), 3);
        Assert.Equal(30, Total(1, "20", "10").values[0]);
        // Override type 2 leaves the rate of the larger value, 20, at 1.2.
        Assert.Equal(1.2f, Total(2, "20", "10").GetFloatData(), 3);
        // Override type 3 leaves 1.1, the rate of the second skill's 10.
        Assert.Equal(1.1f, Total(3, "20", "10").GetFloatData(), 3);

        // A tank's fitted "other" parts total the same way.
        var other = new MetalTankOtherTotalParam();
        other.CalcTotalData(Part<NR_parts_mst_tank_other>(("tank_other_id", "TO"), ("name", "TO"), ("type", 1), ("kind", 1), ("rarity", 1), ("is_disposable", 0),
            ("price", 0), ("sale_price", 0), ("mt", 0), ("attack_target_type", 0), ("attack_count_min", 0), ("attack_count_max", 0), ("store_use_flag", 0), ("map_use_flag", 0),
            ("battle_use_flag", 0), ("tank_other_effect_id", "up_defense"), ("val", "20"), ("description", ""), ("override_type", 1)));
        // The single "other" part's val 20 gives the same 1.2 rate a lone skill would.
        Assert.Equal(1.2f, other.GetValueRate("up_defense"), 3);
    }

    [Fact]
    public void UnarmedOffenseBonusOnlyWithoutWeapons()
    {
        SKILL Unequip(int val) => new SKILL { effect_id = "up_offense_unequip", val = val };
        var skills = new List<SKILL> { Unequip(10), Unequip(10), new SKILL { effect_id = "up_defense", val = 50 } };
        var bare = new PARAM_AI { offense = 100, defense = 100 };
        // An all-zero weapon array counts as bare hands. Two +10% unequip skills compound to 100 ×
        // 1.1 × 1.1 = 121. The up_defense skill is not an unequip effect, so defense stays 100.
        AvatarDataUtil.Instance.SkillEffApply_for_unequip(bare, skills, new long[3]);
        Assert.Equal((121, 100), (bare.offense, bare.defense));
        var armed = new PARAM_AI { offense = 100 };
        // One nonzero weapon id, in any slot, is enough to withhold the bonus.
        AvatarDataUtil.Instance.SkillEffApply_for_unequip(armed, skills, new long[] { 0, 4, 0 });
        Assert.Equal(100, armed.offense);
    }

    // A tank weapon built without part data is bare hands: no fixed part.
    [Fact]
    public void ABareHandsTankWeaponIsNotFixed() => Assert.False(new MetalTankWeaponParam(null, 1, null, 0).is_Fixed);

    [Fact]
    public void ALoadOfSeveralFilesFinishesPastOneThatFails()
    {
        // MakesBundleLoader hands FinishCheck each file's result in turn; a file that fails to load comes back null.
        var queue = new SomeLoadQueue(new List<string> { "p", "p" }, new List<string> { "a", "b" }, objs => { });
        // A null result for the first file is counted, but the load is not yet finished.
        Assert.False(queue.FinishCheck(null));
        // The second result completes the count of two, so the load finishes despite the earlier
        // failure.
        Assert.True(queue.FinishCheck(new UnityEngine.TextAsset { name = "b" }));
        // Only the asset that loaded is kept.
        Assert.Equal(new[] { "b" }, queue.getObjs.Select(o => o.name));
    }

    // A tank built from the master (the rental list's) with a weapon: the weapon's selection applies the passive
    // skills to cparam, and the build doesn't apply them a second time.
    [Fact]
    public void MasterTankWithAWeaponTakesItsPassiveSkillsOnce()
    {
        T Row<T>(params (string k, object v)[] kv) where T : NR_Base_parts, new()
        {
            // Every property of T gets a blank value ("" for strings, 0 otherwise) so initialize
            // finds each key it reads; the given pairs then overwrite their own.
            var d = typeof(T).GetProperties().ToDictionary(p => (object)p.Name, p => p.PropertyType == typeof(string) ? (object)"" : 0);   // every field blank
            foreach (var (k, v) in kv) d[k] = v;
            var t = new T();
            Assert.True(t.initialize(d));
            return t;
        }
        // The master data is swapped for an empty one so only the rows set below exist, and
        // restored in finally for the other tests.
        var saved = Global.param;
        Global.param = new ServerParam { master = new MLMasterData() };
        try
        {
            var m = Global.param.master;
            m.SetMstSkillDetailList(new[] { Row<NR_parts_mst_skill_detail>(("skill_detail_id", "SK_T_01"), ("skill_id", "SK_T"), ("timing_1", 1),
                ("use_condition", (int)MLConstantEnum.SKILL_USE_CONDITION.BOTH), ("skill_effect_id", "up_hp"), ("val", "10")) });
            m.SetMstTankBaseList(new[] { Row<NR_parts_mst_tank_base>(("tank_base_id", "TC_T"), ("sp", 100), ("skill_id_1", "SK_T")) });
            m.SetMstTankPartsList(new[] { Row<NR_parts_mst_tank_parts>(("tank_parts_id", "TW_T"), ("type", 1), ("kind", 11), ("offense", 30)) });
            // The tank's weapon "TW_T" is looked up in the parts list, and its skill in the detail
            // list through the chassis's skill_id_1.
            var ai = TankDataUtil.Instance.GetWorkStatus(Row<NR_parts_mst_init_tank>(("chassis_id", "TC_T"), ("turret_weapon_id_1", "TW_T"), ("skill_level", 1)));
            // The chassis sp of 100 with one up_hp 10 gives 110; a second application would give
            // 121. The offense of 30 comes straight from the weapon part.
            Assert.Equal((110, 30), ((int)ai.hp_max, ai.cparam.offense));
        }
        finally { Global.param = saved; }
    }
}
