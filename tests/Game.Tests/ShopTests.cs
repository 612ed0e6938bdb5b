// Shop: buy with gold, sell, tank rental and the full service (ammo refill), through the shop's own requests,
// user-data setters and modals, answered by the game server stand-in.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Joins the xUnit collection "game", so every test here gets the same GameSession and runs one
/// after another with the other classes of that collection. Anything a test leaves in Global.param,
/// such as gold or tools, is still there for the next test.
/// </summary>
[Collection("game")]
public class ShopTests
{
    readonly GameSession s;
    /// <summary>
    /// xUnit builds a new instance for each test, so FacilityLogin.Ensure runs before every test,
    /// not only once.
    /// </summary>
    public ShopTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    /// <summary>
    /// Reads the live gold from the user data, so it shows a change only after a setter such as
    /// SetUserParam has stored the server's reply.
    /// </summary>
    static int Gold => (int)Global.param.user.user_param.gold;
    /// <summary>
    /// Adds up num over every stack with that tool id. For example, stacks of 3 and 2 give 5, and
    /// no stack gives 0.
    /// </summary>
    static int Tools(string id) => Global.param.user.user_tool_list.Values.Where(t => t.tool_id == id).Sum(t => t.num);

    // As CategoryItemListOfShopBuy: the shop's list, kept as the shop master.
    NR_parts_mst_shop_item ShopItem(string itemId)
    {
        var req = new NReq_shop_get_shop_item();
        // Always asks for the gold shop's list (SHOP_TYPE.G). An item sold only in another shop
        // makes First below throw.
        req.start((int)MLConstantEnum.SHOP_TYPE.G, null, null);
        FacilityLogin.Wait(s, req.isDone);
        // Stores the reply as the shop master before the entry is returned, so code that looks
        // items up in mst_shop_item_list sees the same list.
        Global.param.master.SetMstShopItemList(req.getResponseData().shop_item);
        return req.getResponseData().shop_item.First(e => e.item_id == itemId);
    }

    // As ShopModal.OnClickYesCoroutine: the price in the shop's currency is fix_price x number.
    NReq_shop_buy_shop_item.ResponseData Buy(NR_parts_mst_shop_item item, int num)
    {
        var req = new NReq_shop_buy_shop_item();
        // The third argument is the total the client expects to pay. For example, 2 units at a
        // fix_price of 150 give 300.
        req.start(item.shop_item_id, num, item.fix_price * num, 0, 0, null);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        // ResponceErrorCheck returns true when the header carries an error. The user data is
        // updated only on success, so a refused buy leaves gold and tools as they were.
        if (!ErrorCheck.ResponceErrorCheck(res.header))
        {
            Global.param.user.SetUserParam(res.user_param);
            Global.param.user.SetUserItems(res);
        }
        // Returns the reply even when it failed, so callers can check the header themselves.
        return res;
    }

    [Fact]
    public void BuyingTakesPriceTimesNumberAndAddsTheItems()
    {
        var kit = ShopItem("HI_00001");
        int gold = Gold, had = Tools("HI_00001");
        // canBuyOne must hold, or the gold deduction checked below has nothing to measure.
        Assert.True(kit.canBuyOne);
        Buy(kit, 2);
        // With 1000 gold and a fix_price of 150, two units leave 700.
        Assert.Equal(gold - 2 * kit.fix_price, Gold);
        Assert.Equal(had + 2, Tools("HI_00001"));
    }

    static T Child<T>(Component parent, string name) where T : Component
    {
        // The new object is parented under parent, so it is destroyed together with the root.
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    static void Set(object o, string field, object value)
    {
        // Walks up to the base types, because GetField on a derived type does not return private
        // fields its bases declare. If no type in the chain has the field, nothing is set and no
        // error is raised.
        for (var t = o.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is FieldInfo f) { f.SetValue(o, value); return; }
    }

    // Gold shop, ticket shop, helper-point exchange: the shop's list (CategoryItemListOfShopBuy.Initialize) sorts
    // every item of its shop into a section and draws the rows of the first one, each with its name and "new" mark.
    [Theory]
    [InlineData(MLConstantEnum.SHOP_TYPE.G)]
    [InlineData(MLConstantEnum.SHOP_TYPE.MT)]
    [InlineData(MLConstantEnum.SHOP_TYPE.HELPER_POINT)]
    public void AShopListDrawsEveryItemOfItsShop(MLConstantEnum.SHOP_TYPE type)
    {
        var root = new GameObject("ItemList");
        // Components added to an inactive object do not run Awake until it is activated. The
        // fields below are therefore wired before the list's own set-up reads them.
        root.SetActive(false);
        var list = root.AddComponent<CategoryItemListOfShopBuy>();
        list.type = type;
        foreach (var f in new[] { "imater", "itItem", "ihItem", "iaEquip", "itEquip", "ihEquip" }) Set(list, f, Child<UIToggle>(list, f));
        list.scroll = Child<UIScrollView>(list, "Scroll");
        list.container = Child<UIGrid>(list, "Grid");
        list.modalManagerForItemDetail = Child<UIModalItemDetailPack>(list, "Detail");
        // The row prefab sits outside root. It is destroyed on its own at the end.
        var row = new GameObject("Row").AddComponent<CategoryItemElementOfShopBuyForSimple>();   // the row prefab
        foreach (var f in new[] { "name", "enhance", "number" }) Set(row, f, Child<UILabel>(row, f));
        foreach (var f in new[] { "icon", "rarity", "newMark", "specialPriceMark", "grayOut", "backgroundActiveSprite" }) Set(row, f, Child<UISprite>(row, f));
        foreach (var f in new[] { "background", "aboutButton" }) Set(row, f, Child<UIButton>(row, f));
        list.element = row;
        // Activating root runs the list's Awake now that every field is in place.
        root.SetActive(true);
        var init = list.Initialize();
        // Initialize is a coroutine stepped by hand. The wait advances it once per check until
        // MoveNext returns false.
        FacilityLogin.Wait(s, () => !init.MoveNext());

        // The expected ids are every master entry of this shop type, sorted, so the comparison
        // ignores order but still counts duplicates.
        var sold = Global.param.master.mst_shop_item_list.Values.Where(e => e.type == (int)type).Select(e => e.shop_item_id).OrderBy(e => e).ToList();
        Assert.NotEmpty(sold);
        // Each section's items are flattened into one list, so every item must be in some section.
        Assert.Equal(sold, list.data.container.Values.SelectMany(e => e).Select(e => e.mst_shop_item.shop_item_id).OrderBy(e => e).ToList());
        // Only rows holding elementData are checked. The label is read through
        // CategoryItemElementOfShopBuy, where the private field name is declared.
        foreach (var drawn in list.container.GetComponentsInChildren<CategoryItemElementOfShopBuyForSimple>().Where(e => e.elementData != null))
            Assert.Equal(AppUtility.GetIItemPropertyMaster(drawn.superData.mst_shop_item.item_id).name, ((UILabel)typeof(CategoryItemElementOfShopBuy).GetField("name", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(drawn)).text);
        Object.Destroy(root);
        Object.Destroy(row.gameObject);
    }

    // A trader camp's shop (MapModelMove's tap on the camp: ShopScene.Setting, then the scene), entered as a scene holding its
    // background manager (two textures, no material list of its own) and its panels: _awake shows the camp's background.
    [Fact]
    public void ATraderCampsShopShowsItsBackground()
    {
        Assert.True(s.RunUntil(() => !MLSceneManager.isChangingScene()));
        // Uses the first camp of the master.
        ShopScene.Setting(Global.param.master.mst_camp_list.Values.First().camp_id);
        // The original builder is kept, so the wrapper below can hand every other scene back to
        // it.
        var build = EngineHost.SceneBuilder;
        UIBgManager bg = null;
        EngineHost.SceneBuilder = name =>
        {
            if (name != "ShopScene") return build(name);
            // Made before the scene's root, so it wakes first: ShopScene._awake shows the background through it.
            bg = new GameObject("Background").AddComponent<UIBgManager>();
            bg.m_TexBg01 = Child<TweenAlpha>(bg, "Bg01").gameObject.AddComponent<UITexture>();
            bg.m_TexBg02 = Child<TweenAlpha>(bg, "Bg02").gameObject.AddComponent<UITexture>();
            var root = build(name);
            var shop = root.GetComponent<ShopScene>();
            shop.bgManager = bg;
            shop.panelManager = Child<PanelManagerOfShop>(shop, "Panels");
            // The panel manager gets one empty panel to show as its top.
            shop.panelManager.GetComponent<ML_PanelManager>().m_Panels.Add(Child<ML_UIPanelBaseEmpty>(shop.panelManager, "Top"));
            return root;
        };
        try
        {
            MLSceneManager.ChangeScene("ShopScene");
            // Waits for both the background manager to exist and the scene change to end. A change
            // that was asked for but not yet built would leave bg null.
            Assert.True(s.RunUntil(() => bg != null && !MLSceneManager.isChangingScene()));
        }
        finally { EngineHost.SceneBuilder = build; }
        Assert.True(ShopScene.isTraderShop);
        Assert.Equal(UIBgManager.BgKind.bg14_trader01, ShopScene.bgKind);
        Assert.Equal("bg14_trader01", bg.m_TexBg01.material.name);
        Assert.Equal(1f, bg.m_TexBg01.alpha);
        Assert.Equal(3, bg.m_TexBg01.depth);
        // ShopScene's isTraderShop and bgKind are static and outlive this test. RestCompId is
        // called once the checks are done.
        ShopScene.RestCompId();
    }

    [Fact]
    public void BuyingMoreThanTheGoldCoversIsRefusedWithShortMoney()
    {
        var gun = ShopItem("HW_00001");
        int gold = Gold, max = gun.GetMaxBuyNum();
        // Integer division rounds down. With 1050 gold and a price of 100, max is 10, and buying
        // 11 would cost 1100.
        Assert.Equal(gold / gun.fix_price, max);
        var res = Buy(gun, max + 1);
        bool alerted = false;
        // The dictionary maps an error code to an action, so the SHORT_MONEY entry runs only when
        // that is the code returned.
        Assert.True(ErrorCheck.ResponceErrorCheck(res.header, new Dictionary<int, System.Action> { { (int)ErrorCheck.NR_parts_header_code.SHORT_MONEY, () => alerted = true } }));
        Assert.True(alerted);
        // Buy skipped the setters on the error, so gold is unchanged.
        Assert.Equal(gold, Gold);
    }

    [Fact]
    public void SellingPaysTheSalePriceAndTakesTheItem()
    {
        // Throws if the user has no HI_00001 stack left. Earlier tests share this user's state.
        var tool = Global.param.user.user_tool_list.Values.First(t => t.tool_id == "HI_00001");
        int gold = Gold, had = Tools("HI_00001");
        // The sale price of a single unit.
        int price = AppUtility.CalcItemSalePriceJustOne(tool.master_data.sale_price, 1, false);
        var req = new NReq_shop_sell_item();
        // Only the tool argument names an item. It maps user_tool_id to a count, such as {"42":1},
        // and the other categories are empty.
        req.start("", "", "", "", "", "{}", "{\"" + tool.user_tool_id + "\":1}", price);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserToolList(res.user_tool);
        Assert.Equal(gold + price, Gold);
        Assert.Equal(had - 1, Tools("HI_00001"));
    }

    [Fact]
    public void RentingATankAddsItToTheTankList()
    {
        var list = new NReq_shop_get_rental_tank();
        list.start(null);
        FacilityLogin.Wait(s, list.isDone);
        // Rents the first tank the list offers.
        var rental = list.getResponseData().rental_tank.First();
        var req = new NReq_shop_rental_tank();
        req.start(rental.rental_tank_id, null);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserTankList(new[] { res.user_tank }, false);
        Global.param.user.SetUserTankPartsList(res.user_tank_parts, true);
        Assert.Contains(Global.param.user.user_tank_list.Values, t => t.rental_tank_id == rental.rental_tank_id);
        // The rental list's row (RentalListElement, PanelManagerConnectorOfRentalTop): the tank's name and its SP from the master.
        Global.param.master.SetMstRentalTankList(list.getResponseData().rental_tank);
        var row = new GameObject("RentalRow").AddComponent<RentalListElement>();
        row.name = new GameObject("Name").AddComponent<UILabel>();
        row.sp = new GameObject("Sp").AddComponent<UILabel>();
        row.rentalLabel = new GameObject("Rate").AddComponent<UILabel>();
        row.gauge = new GameObject("Gauge").AddComponent<UISlider>();
        row.icon = new GameObject("Icon").AddComponent<UITexture>();
        row.SetParam(rental);
        var init = Global.param.master.GetMstInitTankData(rental.init_tank_id, true);
        Assert.Equal(init.name, row.name.text);
        // SP is the sum over the chassis, turret and wheel. For example, 10+20+30 gives "60 / 60".
        int sp = new[] { init.chassis_id, init.turret_id, init.wheel_id }.Sum(b => Global.param.master.GetMstTankBaseData(b, true).sp);
        Assert.Equal(sp + " / " + sp, row.sp.text);
        Object.Destroy(row.gameObject);
    }

    [Fact]
    public void FullServiceChargesMissingRoundsTimesPriceAndFillsTheTank()
    {
        // Rounds fired in a battle: its end (as Battle2.Com sends it) leaves the main tank's cannon 6 rounds short.
        var part = Global.param.user.user_tank_parts_list.Values.First(p => p.user_tank_id == AppUtility.GetMainTeam().leader_user_tank_id && p.bullet_num_max > 0);
        var encounter = Global.param.master.mst_map_encount_list.Values.First();
        var start = new NReq_battle_start_battle();
        start.start(encounter.map_id, null, encounter.area_id, null, 0, null, null);
        FacilityLogin.Wait(s, start.isDone);
        var end = new NReq_battle_end_battle();
        // The end-of-battle JSON reports that part at max minus 6. For example, 40 becomes 34.
        end.start(start.getResponseData().battle_token, 2, 0, 0, 0, "{}", "{}", "{}", "{}",
            "{\"0\":{\"user_tank_parts_id\":" + part.user_tank_parts_id + ",\"bullet_num\":" + (part.bullet_num_max - 6) + "}}", "", "{}");
        FacilityLogin.Wait(s, end.isDone);
        Global.param.user.SetUserParam(end.getResponseData().user_param);
        // Stores the parts the server returned, so the modal reads the 6-round shortfall.
        Global.param.user.SetUserTankPartsList(end.getResponseData().user_tank_parts, true);
        // Gold is taken after the battle, because the battle's end may have changed it.
        int gold = Gold;
        FacilityLogin.ModalManager();
        var go = new GameObject("ModalFullService");
        var modal = go.AddComponent<ModalFullService>();
        modal.m_BtnOK = go.AddComponent<UIButton>();
        modal.m_TxPrice = go.AddComponent<UILabel>();
        // Processing is private, so it is called through reflection. It is drained in one loop
        // without waiting for frames.
        var open = (System.Collections.IEnumerator)typeof(ModalFullService).GetMethod("Processing", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(modal, null);
        while (open.MoveNext()) { }
        // With a Price of 10, six missing rounds show "60".
        Assert.Equal((6 * PanelManagerConnectorOfFullService.Price).ToString(), modal.m_TxPrice.text);
        modal.OnYesClick();
        // Gold changes only once the service reply is applied, so this wait marks the purchase as
        // done.
        FacilityLogin.Wait(s, () => Gold != gold);
        Assert.Equal(gold - 6 * PanelManagerConnectorOfFullService.Price, Gold);
        var after = Global.param.user.user_tank_parts_list[part.user_tank_parts_id];
        Assert.Equal(after.bullet_num_max, after.bullet_num);
        Object.Destroy(go);
    }
}
