// Garage enhance and porting, through the garage panels' own cost rules and requests (sent as the finish panels
// send them), answered by the game server stand-in.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("game")]
public class GarageEnhancePortingTests
{
    readonly GameSession s;
    /// <summary>
    /// Each test's constructor makes sure master data and the stored user's login are in before it
    /// runs.
    /// </summary>
    public GarageEnhancePortingTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    // The cost the top panel shows for the chosen item (its private updateCost, the rule onClickOk hands on).
    static int Cost<T>(System.Action<T> select) where T : Component
    {
        // The panel lives on a throwaway object. Its public m_tx_need_gold gets a fresh UILabel
        // before updateCost runs. The private m_gold is read back afterwards. T must have all
        // three members, or reflection returns null and the call throws.
        var go = new GameObject("GarageTop");
        var panel = go.AddComponent<T>();
        typeof(T).GetField("m_tx_need_gold").SetValue(panel, go.AddComponent<UILabel>());
        // The caller chooses the item, and the tab if needed, before updateCost is invoked.
        select(panel);
        typeof(T).GetMethod("updateCost", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(panel, null);
        int gold = (int)typeof(T).GetField("m_gold", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
        Object.Destroy(go);
        return gold;
    }

    [Fact]
    public void EnhancingAWeaponTakesTheRowsMaterialsAndGoldAndRaisesItsLevel()
    {
        // Takes the first weapon that has an enhance row for its next level (enhance_num + 1);
        // First throws if no weapon has one.
        var weapon = Global.param.user.user_character_weapon_list.Values.First(w => Global.param.master.mst_enhance_list.Values.Any(e => e.enhance_item_id == w.character_weapon_id && e.enhance_num == w.enhance_num + 1));
        var row = Global.param.master.mst_enhance_list.Values.First(e => e.enhance_item_id == weapon.character_weapon_id && e.enhance_num == weapon.enhance_num + 1);
        int cost = Cost<Panel_GarageEnhanceTop>(p => p.SetUserItemParam(new UserItemParam(weapon)));
        // One material entry from the row's first slot, as a JSON array of {item_id, item_num}.
        var items = new JSONObject(JSONObject.Type.ARRAY);   // as Panel_GarageEnhanceTop.onClickOk
        var use = new JSONObject(JSONObject.Type.OBJECT);
        use.AddField("item_id", row.item_id_1);
        use.AddField("item_num", row.item_num_1);
        items.Add(use);
        // Gold and the material's stock are taken before the request. The stock is summed over all
        // stacks of that tool_id. The asserts compare against these.
        long gold = Global.param.user.user_param.gold;
        int had = Global.param.user.user_tool_list.Values.Where(t => t.tool_id == row.item_id_1).Sum(t => t.num);
        var req = new NReq_garageenhance_enhance_equip();   // as Panel_GarageEnhanceItemFinish
        // The target's id goes in the position for its kind: a weapon's first, a chassis's third
        // (see the chassis test). The other id slots are 0.
        req.start(weapon.user_character_weapon_id, 0, 0, 0, items.ToString(), cost);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        // ResponceErrorCheck gives false when the header holds no error.
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        // The response is written into the user data as the game applies it, so the asserts read
        // the updated records.
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.user_character_weapon_list[res.user_character_weapon.user_character_weapon_id] = res.user_character_weapon;
        Global.param.user.SetUserToolList(res.user_tool, true);
        // With a weapon at level 2, 1000 gold and a cost of 200, it ends at level 3 with 800 gold.
        // The material stock drops by item_num_1.
        Assert.Equal(row.enhance_num, Global.param.user.user_character_weapon_list[weapon.user_character_weapon_id].enhance_num);
        Assert.Equal(gold - cost, Global.param.user.user_param.gold);
        Assert.Equal(had - row.item_num_1, Global.param.user.user_tool_list.Values.Where(t => t.tool_id == row.item_id_1).Sum(t => t.num));
    }

    // A tank chassis: its enhance row's materials, then the finish panel's result lines compare the chassis's slot rows
    // before and after (GetMstTankSlotDataByEnhanceNum).
    [Fact]
    public void EnhancingATankChassisMovesItOntoItsNextSlotRow()
    {
        // Only a chassis bound to a tank (user_tank_id != 0) is taken.
        var chassis = Global.param.user.user_tank_base_list.Values.First(b => b.user_tank_id != 0 && b.master_data.type == (int)MLConstantEnum.ITEM_TYPE_TANK_BASE.CHASSIS);
        var row = Global.param.master.mst_enhance_list.Values.First(e => e.enhance_item_id == chassis.tank_base_id && e.enhance_num == chassis.enhance_num + 1);
        var before = Global.param.master.GetMstTankSlotDataByEnhanceNum(chassis.tank_base_id, chassis.enhance_num, true);
        int cost = Cost<Panel_GarageEnhanceTop>(p => p.SetUserItemParam(new UserItemParam(chassis)));
        var items = new JSONObject(JSONObject.Type.ARRAY);
        var use = new JSONObject(JSONObject.Type.OBJECT);
        use.AddField("item_id", row.item_id_1);
        use.AddField("item_num", row.item_num_1);
        items.Add(use);
        var req = new NReq_garageenhance_enhance_equip();   // as Panel_GarageEnhanceItemFinish
        // The chassis's user_tank_base_id goes in the third id position.
        req.start(0, 0, chassis.user_tank_base_id, 0, items.ToString(), cost);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.user_tank_base_list[chassis.user_tank_base_id] = res.user_tank_base;
        Assert.Equal(row.enhance_num, res.user_tank_base.enhance_num);
        var after = Global.param.master.GetMstTankSlotDataByEnhanceNum(chassis.tank_base_id, res.user_tank_base.enhance_num, true);
        Assert.NotSame(before, after);
    }

    // An item with a skill: the skill tab asks for skill chips up to the next level, and enhance_skill raises the level
    // the finish panel shows (as Panel_GarageEnhanceSkillFinish).
    [Fact]
    public void EnhancingAnItemsSkillRaisesItToItsNextLevel()
    {
        // The first weapon whose master has a first skill id.
        var item = Global.param.user.user_character_weapon_list.Values.First(w => !string.IsNullOrEmpty(w.master_data.skill_id_1));
        // The detail row for one level up. The assert checks the lookup really returned that
        // level.
        var next = Global.param.master.GetMstSkillDetailDataByLevel(item.master_data.skill_id_1, item.skill_level + 1, true);
        Assert.Equal(item.skill_level + 1, next.level);
        // The tab is set to SKILL before updateCost, so the cost is the skill tab's, not the
        // enhance tab's.
        int cost = Cost<Panel_GarageEnhanceTop>(p => { p.SetUserItemParam(new UserItemParam(item)); p.tab = Panel_GarageEnhanceTop.TAB.SKILL; });
        var items = new JSONObject(JSONObject.Type.ARRAY);
        var use = new JSONObject(JSONObject.Type.OBJECT);
        use.AddField("item_id", "MI_00091");   // the skill tab's material
        // One chip per level below the target: going to level 3 takes 2 chips.
        use.AddField("item_num", next.level - 1);
        items.Add(use);
        var req = new NReq_garageenhance_enhance_skill();
        req.start(item.user_character_weapon_id, 0, 0, 0, items.ToString(), cost);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserParam(res.user_param);
        var shown = new BattleSkillParam();
        // Built from the level in the response; Assert.Same then checks it resolves to the very
        // master record fetched for the next level.
        shown.Init(item.master_data.skill_id_1, res.user_character_weapon.skill_level, 0);
        Assert.Same(next, shown.master);
    }

    [Fact]
    public void PortingMovesTheSourcesTraitOntoTheTargetAndUsesUpTheSource()
    {
        // The test first buys a weapon from shop type G. It takes the first offer whose item_id is
        // a character weapon in the master. One unit is bought at its fix_price, and the purchase
        // is applied to the user data.
        var buy = new NReq_shop_buy_shop_item();   // a second weapon to port from, bought as the shop buys it
        var shop = new NReq_shop_get_shop_item();
        shop.start((int)MLConstantEnum.SHOP_TYPE.G, null, null);
        FacilityLogin.Wait(s, shop.isDone);
        var offer = shop.getResponseData().shop_item.First(e => Global.param.master.GetMstCharacterWeaponData(e.item_id, false) != null);
        buy.start(offer.shop_item_id, 1, offer.fix_price, 0, 0, null);
        FacilityLogin.Wait(s, buy.isDone);
        Global.param.user.SetUserParam(buy.getResponseData().user_param);
        Global.param.user.SetUserItems(buy.getResponseData());
        // The target is the first weapon in the list. The source is the last one not on a
        // character (user_character_id null or 0) that is not the target.
        var dst = Global.param.user.user_character_weapon_list.Values.First();
        var src = Global.param.user.user_character_weapon_list.Values.Last(w => (w.user_character_id ?? 0) == 0 && w != dst);

        // The porting cost depends only on the source choice here.
        int cost = Cost<Panel_GaragePortingTop>(p => p.m_sel_item_from = new UserItemParam(src));
        long gold = Global.param.user.user_param.gold;
        var req = new NReq_garageporting_porting_equip();   // as Panel_GaragePortingFinish
        // Source id first, target id fourth, the other slots 0.
        req.start(src.user_character_weapon_id, 0, 0, dst.user_character_weapon_id, 0, 0, cost);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
        var after = Global.param.user.GetUserCharacterWeaponData(dst.user_character_weapon_id);
        // The target records the source's master weapon id as its ported trait, and its
        // porting_count rises by one.
        Assert.Equal(src.character_weapon_id, after.porting_character_weapon_id);
        Assert.Equal(dst.porting_count + 1, after.porting_count);
        // After the list update the source's record is gone.
        Assert.False(Global.param.user.user_character_weapon_list.ContainsKey(src.user_character_weapon_id));
        Assert.Equal(gold - cost, Global.param.user.user_param.gold);
    }
}
