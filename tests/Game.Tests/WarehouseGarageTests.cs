// Warehouse (protect, discard) and garage (develop, dismantle, porting), through the panels' own requests and
// the user-data setters they call, answered by the game server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class WarehouseGarageTests
{
    readonly GameSession s;
    public WarehouseGarageTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static NR_parts_user_tool Tool(string id) => Global.param.user.user_tool_list.Values.FirstOrDefault(t => t.tool_id == id);

    // A row of the garage's line list (MLUIGarageLineListItem), with the labels and buttons it draws.
    static MLUIGarageLineListItem Line()
    {
        var row = new GameObject("Line").AddComponent<MLUIGarageLineListItem>();
        row.m_bt_base = BootTitleStart.Child<UIButton>(row, "Base");
        row.m_sp_lock = BootTitleStart.Child<UISprite>(row, "Lock");
        row.m_tx_name = BootTitleStart.Child<UILabel>(row, "Name");
        row.m_tx_time = BootTitleStart.Child<UILabel>(row, "Time");
        for (int i = 0; i < row.m_bt_cmd.Length; i++) row.m_bt_cmd[i] = BootTitleStart.Child<UIButton>(row, "Cmd" + i);
        return row;
    }

    static bool Shows(MLUIGarageLineListItem row, MLUIGarageLineListItem.BTN_TYPE button) => row.m_bt_cmd[(int)button].gameObject.activeSelf;

    [Fact]
    public void WarehouseProtectsAnItemAndDiscardsAnother()
    {
        var other = Global.param.user.user_tank_other_list.Values.First();
        var protect = new NReq_store_protect_item();   // as Panel_Warehouse
        protect.start(0, 0, 0, 0, other.user_tank_other_id, 0, 0, 1);
        FacilityLogin.Wait(s, protect.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(protect.getResponseData().header, true));
        Global.param.user.SetUserTankOther(protect.getResponseData().user_tank_other);
        Assert.Equal(1, Global.param.user.user_tank_other_list[other.user_tank_other_id].is_protect);

        // A whole stack thrown away: the list (Panel_Warehouse shows stacks with num > 0) no longer holds it.
        var tool = Tool("MI_00002");
        var discard = new NReq_store_delete_item();   // as ModalThrowCheck
        discard.start("", "", "", "", "", "{}", "{\"" + tool.user_tool_id + "\":" + tool.num + "}");
        FacilityLogin.Wait(s, discard.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(discard.getResponseData().header, true));
        Global.param.user.SetUserToolList(discard.getResponseData().user_tool, true);
        Assert.Equal(0, Tool("MI_00002").num);
    }

    [Fact]
    public void DevelopStartsALineAndTakesMaterialAndGold()
    {
        long gold = Global.param.user.user_param.gold;
        int had = Tool("HI_00001").num;
        var req = new NReq_garagedevelop_exec_develop();   // as Panel_GarageDevelopTop on the first line (no 0): one material costs 500 G
        req.start(0, 1, "HI_00001", 1, "", 0, "", 0, 500);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserDevelopList(res.user_develop);
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserToolList(res.user_tool, true);
        Assert.Equal(gold - 500, Global.param.user.user_param.gold);
        Assert.Equal(had - 1, Tool("HI_00001").num);
        // Panel_GarageDevelopLine's list draws the line as running (its check button, not the develop one).
        var row = Line();
        row.SetDevelop(0, false, Global.param.user.GetUserDevelopDataByNo(0, false), null);
        Assert.True(Shows(row, MLUIGarageLineListItem.BTN_TYPE.CHECK));
        Assert.False(Shows(row, MLUIGarageLineListItem.BTN_TYPE.DEVELOP));
        Object.Destroy(row.gameObject);
    }

    [Fact]
    public void DismantleTakesTheItemIntoALine()
    {
        var knife = Global.param.user.user_character_weapon_list.Values.First(w => w.character_weapon_id == "AW_00001");
        var req = new NReq_garagedismantle_exec_dismantle();   // as Panel_GarageDismantleTop on the first line
        req.start(0, 1, knife.user_character_weapon_id, 0);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserDismantleList(res.user_dismantle);
        Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
        Assert.False(Global.param.user.user_character_weapon_list.ContainsKey(knife.user_character_weapon_id));
        var row = Line();
        row.SetDismantle(0, false, Global.param.user.GetUserDismantleDataByNo(0, false), null);
        Assert.True(Shows(row, MLUIGarageLineListItem.BTN_TYPE.CHECK));
        Object.Destroy(row.gameObject);
    }
}
