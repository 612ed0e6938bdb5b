// J28-J30 premium shop: ticket purchase through BillingManageUtil (the billing stand-in answers unpaid), items paid
// with tickets and a lottery draw, through the shop's own classes and requests.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J28PremiumShopTests
{
    readonly GameSession s;
    public J28PremiumShopTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static int Tickets => Global.param.user.user_param.mt_all;

    [Fact]
    public void AnUnpaidTicketPurchaseFailsAndAddsNoTickets()
    {
        var mt = new NReq_charge_get_mt();   // as MetalShopModalBuyMTTop
        mt.start(null);
        FacilityLogin.Wait(s, mt.isDone);
        var ticket = mt.getResponseData().mt.First();
        int before = Tickets;
        var go = new GameObject("BillingTest");
        var billing = go.AddComponent<BillingManageUtil>();
        billing.setProductIdList(mt.getResponseData().mt);
        string outcome = null;
        billing.StartBuyItem(ticket.product_id, () => outcome = "bought", () => outcome = "failed", () => outcome = "cancelled", () => outcome = "restored");
        FacilityLogin.Wait(s, () => outcome != null);
        Assert.NotEqual("bought", outcome);
        Assert.Equal(before, Tickets);
        Object.Destroy(go);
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
        Assert.Equal(lottery.gacha01.price, gold - Global.param.user.user_param.gold + before - Tickets);
    }
}
