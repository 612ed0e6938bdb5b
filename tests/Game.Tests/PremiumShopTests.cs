// Premium shop: ticket purchase through BillingManageUtil (the billing stand-in answers unpaid), items paid
// with tickets and a lottery draw, through the shop's own classes and requests.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class PremiumShopTests
{
    readonly GameSession s;
    public PremiumShopTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static int Tickets => Global.param.user.user_param.mt_all;

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    [Fact]
    public void AnUnpaidTicketPurchaseFailsAndAddsNoTickets()
    {
        // The age check first: MetalShopModalAgeChk02 sends the birth month the player confirms.
        var root = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        Object.DontDestroyOnLoad(root);
        var prefab = new GameObject("AgeChk02");
        prefab.AddComponent<UIModal>();
        prefab.AddComponent<MetalShopModalAgeChk02>().birthDateLabel = prefab.AddComponent<UILabel>();
        root.GetComponentInChildren<UIModalManager>().Open<MetalShopModalAgeChk02>(prefab.GetComponent<MetalShopModalAgeChk02>()).Args(new System.DateTime(1990, 7, 1)).OnClickYes();
        FacilityLogin.Wait(s, () => root.GetComponentInChildren<MetalShopModalAgeChk02>() == null);   // closed on the answer
        var birth = new NReq_charge_check_birth();   // as MetalShopModalBuyMTTop
        birth.start(null);
        FacilityLogin.Wait(s, birth.isDone);
        Assert.Equal(1, birth.getResponseData().is_set);

        // The ticket modal as its prefab carries it (a row per ticket in a scrolled grid, the age check it opens),
        // opened by the header's "+".
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var top = Child<MetalShopModalBuyMTTop>(prefabs.transform, "BuyMT");
        top.gameObject.AddComponent<UIPanel>();
        top.gameObject.AddComponent<UIModal>();
        top.container = Child<UIGrid>(Child<UIScrollView>(top, "Scroll"), "Grid");
        top.totalTickets = Child<UILabel>(top, "Total");
        var row = top.containerElement = Child<BuyMTListElement>(prefabs.transform, "Row");
        row.name = Child<UILabel>(row, "Name"); row.info = Child<UILabel>(row, "Info"); row.price = Child<UILabel>(row, "Price");
        top.ageCheck = Child<MetalShopModalAgeCertify01>(prefabs.transform, "AgeCheck");
        top.ageCheck.gameObject.AddComponent<UIModal>();
        var header = new GameObject("Header").AddComponent<Panel_Header>();
        header.modalManager = root.GetComponentInChildren<UIModalManager>();
        header.buyTicketModal = top;
        header.OnClickAddTicket();
        BuyMTListElement[] rows = null;
        FacilityLogin.Wait(s, () => (rows = root.GetComponentsInChildren<BuyMTListElement>()).Length > 0);

        var mt = new NReq_charge_get_mt();   // the tickets the modal lists
        mt.start(null);
        FacilityLogin.Wait(s, mt.isDone);
        Assert.Equal(mt.getResponseData().mt.Count(t => t.os_type == 1), rows.Length);   // the device's (Android) own
        var ticket = mt.getResponseData().mt.First();
        var check = new NReq_charge_check_purchase();   // as its OnClickBuy: an adult's purchase is not limited
        check.start(ticket.mt_id, null);
        FacilityLogin.Wait(s, check.isDone);
        Assert.Equal(0, check.getResponseData().is_limit);
        int before = Tickets;
        rows[0].OnClickBuy();
        // The billing stand-in answers unpaid: the modal tells of the failure and no tickets are added.
        FacilityLogin.Wait(s, () => Object.FindObjectsOfType<UIModalPassingDataForGeneralAlert>().Any(a => a.label.text == "失敗しました。"));
        Assert.Equal(before, Tickets);
        Object.Destroy(prefab);
        Object.Destroy(root);
        Object.Destroy(header.gameObject);
    }

    [Fact]
    public void AnItemBoughtWithTicketsCostsItsTicketPrice()
    {
        var list = new NReq_shop_get_shop_item();
        list.start((int)MLConstantEnum.SHOP_TYPE.MT, null, null);
        FacilityLogin.Wait(s, list.isDone);
        var item = list.getResponseData().shop_item.First(e => e.shop_type == MLConstantEnum.SHOP_TYPE.MT);
        int before = Tickets;
        var req = new NReq_shop_buy_shop_item();   // as MetalShopModalBuyItemChk
        req.start(item.shop_item_id, 1, 0, item.fix_price, 0);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserItems(res);
        Assert.Equal(before - item.fix_price, Tickets);
    }

    [Fact]
    public void ALotteryDrawPaysThePriceAndHandsOutTheItem()
    {
        var list = new NReq_gacha_get_gacha_list();   // as PanelManagerConnectorOfLottery
        list.start((int)MasterGachaData.TypeValue.ItemGachaM, null);
        FacilityLogin.Wait(s, list.isDone);
        var master = new MasterGachaData();
        master.Init(new[] { list.getResponseData() });
        var lottery = master.dataList.First();

        // The lineup button (get_gacha_lineup → MetalShopModalLineUp): each rarity's items and its rate from the lottery's detail.
        var lineup = new NReq_gacha_get_gacha_lineup();
        lineup.start(lottery.gacha.gacha_id);
        FacilityLogin.Wait(s, lineup.isDone);
        var shown = new GameObject("LineUp").AddComponent<MetalShopModalLineUp>();
        shown.itemContainer = new GameObject("Items");
        shown.voiceContainer = new GameObject("Voices");
        foreach (var f in new[] { "URNumber", "URRatio", "SRNumber", "SRRatio", "RNumber", "RRatio" })
            typeof(MetalShopModalLineUp).GetField(f).SetValue(shown, new GameObject(f).AddComponent<UILabel>());
        foreach (var f in new[] { "URList", "SRList", "RList" })
        {
            var items = new GameObject(f).AddComponent<CanGetItemList>();
            items.title = items.gameObject.AddComponent<UISprite>();
            items.rarityTiled = new GameObject("Tiled").AddComponent<UISprite>();
            items.itemsText = new GameObject("Text").AddComponent<UILabel>();
            typeof(MetalShopModalLineUp).GetField(f).SetValue(shown, items);
        }
        var detail = lineup.getResponseData();
        shown.Args(detail, lottery.gacha.type);
        Assert.Equal(detail.gacha_detail.rarity_r.ToString("f1") + "%", shown.RRatio.text);
        Assert.Equal(detail.rarity_r.Length + "種", shown.RNumber.text);
        Assert.True(detail.gacha_detail.rarity_r > 0);
        Object.Destroy(shown.gameObject);

        long gold = Global.param.user.user_param.gold;
        int before = Tickets;
        var req = new NReq_gacha_exec_gacha();
        req.start(lottery.gacha.gacha_id, 1, 1, lottery.gacha01.price);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserItems(res);
        Assert.Single(res.draw_items);
        Assert.Equal(before - lottery.gacha01.price, Tickets);   // the ticket draw, as its buy modal checks mt_all
        Assert.Equal(gold, Global.param.user.user_param.gold);

        // The exchange draw (OnClickExchangeLottery): the panel's lists of both types, the lottery priced in voice tickets.
        var voiceList = new NReq_gacha_get_gacha_list();
        voiceList.start((int)MasterGachaData.TypeValue.VoiceGacha, null);
        FacilityLogin.Wait(s, voiceList.isDone);
        master.Init(new[] { list.getResponseData(), voiceList.getResponseData() });
        var exchange = master.dataList.Single(d => d.gachaVoice != null);
        System.Func<NReq_gacha_exec_gacha.ResponseData> voiceDraw = () =>
        {
            var draw = new NReq_gacha_exec_gacha();
            draw.start(exchange.gacha.gacha_id, 1, 2, exchange.gachaVoice.price);
            FacilityLogin.Wait(s, draw.isDone);
            return draw.getResponseData();
        };
        long voice = Global.param.user.user_param.voice_ticket;
        var won = voiceDraw();
        Assert.False(ErrorCheck.ResponceErrorCheck(won.header));
        Global.param.user.SetUserParam(won.user_param);
        Assert.Equal(voice - exchange.gachaVoice.price, Global.param.user.user_param.voice_ticket);
        Assert.Contains(won.user_voice_pack, v => v.voice_pack_id == Assert.Single(won.draw_items).item_id);
        // Fewer tickets than the price: refused.
        Assert.True(Global.param.user.user_param.voice_ticket < exchange.gachaVoice.price);
        Assert.Equal(21, voiceDraw().header.error_code);
    }

    // A lottery buy button's fade (TweenAlphaChildren), begun through the fade's own Begin, reaches the button's labels.
    [Fact]
    public void AChildrenFadeBegunByItsOwnBeginFadesTheChildWidgets()
    {
        var button = new GameObject("Buy").AddComponent<UIWidget>();
        var price = Child<UILabel>(button, "Price");
        TweenAlphaChildren.Begin(button.gameObject, 0f, 0.25f);
        Assert.Equal(0.25f, price.alpha);
        Object.Destroy(button.gameObject);
    }
}
