// J40 bar, J41 mail, J42 presents and J46 serial code, through the panels' own
// requests, setters and option store.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J40BarMailTests
{
    readonly GameSession s;
    public J40BarMailTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    [Fact]
    public void ADrinkAtTheBarCostsItsPriceAndSetsTheDoping()
    {
        var menu = new NReq_bar_get_bar_menu();
        menu.start(null);
        FacilityLogin.Wait(s, menu.isDone);
        var drink = menu.getResponseData().bar_menu.First();
        long gold = Global.param.user.user_param.gold;
        var req = new NReq_bar_order_bar_menu();   // as Panel_Drink
        req.start(drink.bar_menu_id, drink.price, null);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserDoping(res.user_doping);
        Assert.Equal(gold - drink.price, Global.param.user.user_param.gold);
        Assert.Equal(drink.bar_menu_id, Global.param.user.user_doping.bar_menu_id);
    }

    [Fact]
    public void AMailsItemIsReceivedOnce()
    {
        var list = new NReq_mail_get_mail();
        list.start(0, "", null);
        FacilityLogin.Wait(s, list.isDone);
        var mail = list.getResponseData().user_mail.First(m => !string.IsNullOrEmpty(m.item_json));
        var req = new NReq_mail_receive_mail();   // as ModalMailDetail
        req.start(mail.user_mail_id, null);
        FacilityLogin.Wait(s, req.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(req.getResponseData().header));
        Assert.True(string.IsNullOrEmpty(req.getResponseData().user_mail.item_json));
    }

    [Fact]
    public void ASerialCodeSendsAPresentThatPaysOutOnReceipt()
    {
        var code = new NReq_serialcode_input_serial_code();   // as SerialCodeUi.SendCode
        code.start("ABCD1234", null);
        FacilityLogin.Wait(s, code.isDone);
        Assert.Equal("ok", code.getResponseData().header.status);

        var list = new NReq_presents_get_present();
        list.start(0, 0, null);
        FacilityLogin.Wait(s, list.isDone);
        var present = list.getResponseData().user_present.Last();
        long gold = Global.param.user.user_param.gold;
        var req = new NReq_presents_receive_present();   // as PresentBoxList
        req.start(present.user_present_id, 0, 0, null);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        AppUtility.SetUserData(res.user_param, res.user_character_weapon, res.user_character_armor, res.user_tool, res.user_tank, res.user_tank_base,
            res.user_tank_parts, res.user_tank_other, res.user_tank_shell, res.user_get_item);
        Assert.Equal(gold + 500, Global.param.user.user_param.gold);
        Assert.DoesNotContain(res.user_present, p => p.user_present_id == present.user_present_id);

        var again = new NReq_serialcode_input_serial_code();
        again.start("ABCD1234", null);
        FacilityLogin.Wait(s, again.isDone);
        Assert.Equal(402, again.getResponseData().header.error_code);   // the code SerialCodeUi shows as "already used"
    }
}
