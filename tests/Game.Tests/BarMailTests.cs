// Bar, mail, presents and serial code, through the panels' own
// requests, setters and option store.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class BarMailTests
{
    readonly GameSession s;
    public BarMailTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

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

    // Panel_NetaSell's list: NetaSellList sends the topic and count it is given ({user_tool_id: count} and the gold it expects),
    // then shows the gold, or alerts on the codes it checks.
    [Fact]
    public void ATopicSoldAtTheBarPaysItsSalePriceAndMoreThanIsHeldIsRefused()
    {
        var root = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));   // the scene's "UI Root"
        Object.DontDestroyOnLoad(root);
        var go = new GameObject("NetaSellList");
        Object.DontDestroyOnLoad(go);
        go.AddComponent<UIGrid>();
        var list = go.AddComponent<NetaSellList>();
        list.m_ModalManager = root.GetComponentInChildren<UIModalManager>();
        list.m_Pager = go.AddComponent<ML_UIPageChange>();
        list.m_Pager.m_tx = new GameObject("Page").AddComponent<UILabel>();
        list.m_Pager.m_bt_prev = list.m_Pager.m_bt_next = list.m_SellBtn = go.AddComponent<UIButton>();
        list.m_TxGoldPoint = new GameObject("Gold").AddComponent<UILabel>();
        list.m_TxItemInfo = new GameObject("Storage").AddComponent<UILabel>();
        list.m_TxEmptyMessage = new GameObject("Empty").AddComponent<UILabel>();
        list.m_Materials = new System.Collections.Generic.List<GameObject>();   // no rows drawn: their prefab isn't here
        list.RefreshListForSell();
        var topic = list.m_ListData.Cast<NetaSellList.NataSellListData>().First();
        long gold = Global.param.user.user_param.gold;

        list.CallApiSellNeta(topic.m_MstTool, topic.m_UserTool, topic.m_UserTool.num + 1);
        FacilityLogin.Wait(s, () => root.GetComponentInChildren<UIModalPassingDataForGeneralAlert>() != null);
        Assert.Equal("道具の個数が足りません。", root.GetComponentInChildren<UIModalPassingDataForGeneralAlert>().label.text);
        Assert.Equal(gold, Global.param.user.user_param.gold);

        list.CallApiSellNeta(topic.m_MstTool, topic.m_UserTool, 1);   // as the sell-count modal: one of the stack
        FacilityLogin.Wait(s, () => Global.param.user.user_param.gold != gold);
        Assert.Equal(gold + topic.m_MstTool.sale_price, Global.param.user.user_param.gold);
        Object.Destroy(go);
        Object.Destroy(root);
    }

    // Panel_Odaijin opened after its price request failed (placeholder prices, no price list kept): the treat button
    // with the first course chosen leaves the screen usable.
    [Fact]
    public void TheTreatButtonWithoutPricesLeavesTheScreenUsable()
    {
        InteractionBlocker.Reset();   // as the title scene's start does (the tests log in without it)
        var go = new GameObject("Odaijin");
        var panel = go.AddComponent<Panel_Odaijin>();
        panel.m_TxPine = panel.m_TxBamboo = panel.m_TxPlum = panel.m_TxPlayerGold = go.AddComponent<UILabel>();
        panel.m_LimitBtn = go.AddComponent<MLUIBtnLimitAction>();
        var course = new GameObject("Pine").AddComponent<UIToggle>();
        course.transform.parent = go.transform;
        course.value = true;
        panel.m_LimitBtn.m_Toggles.Add(course);
        s.RunUntil(() => panel.m_LimitBtn.m_Select == 0, 10);
        panel.OnOdaijinClick();
        Assert.False(InteractionBlocker.active);
        Object.Destroy(go);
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

    // Panel_MailBox asks its MLReqCompGetMail for the list as soon as the component is there, before its first frame.
    [Fact]
    public void AMailListAskedForBeforeTheRequestComponentsFirstFrameArrives()
    {
        var go = new GameObject("MailRequest");
        Object.DontDestroyOnLoad(go);
        MLReqCompGetMail got = null;
        go.AddComponent<MLReqCompGetMail>().Request(0, r => got = r);
        FacilityLogin.Wait(s, () => got != null);
        Assert.NotEmpty(got.ResponseData.user_mail);
        Object.Destroy(go);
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
