// J18 warehouse (protect, discard) and J19-J22 garage (develop, dismantle, porting), through the panels' own requests and
// the user-data setters they call, answered by the game server stand-in.
using System.Linq;
using Xunit;

[Collection("game")]
public class J18WarehouseGarageTests
{
    readonly GameSession s;
    public J18WarehouseGarageTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static NR_parts_user_tool Tool(string id) => Global.param.user.user_tool_list.Values.FirstOrDefault(t => t.tool_id == id);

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

        var tool = Tool("MI_00002");
        int had = tool.num;
        var discard = new NReq_store_delete_item();   // as ModalThrowCheck
        discard.start("", "", "", "", "", "{}", "{\"" + tool.user_tool_id + "\":1}");
        FacilityLogin.Wait(s, discard.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(discard.getResponseData().header, true));
        Global.param.user.SetUserToolList(discard.getResponseData().user_tool, true);
        Assert.Equal(had - 1, Tool("MI_00002").num);
    }

    [Fact]
    public void DevelopStartsALineAndTakesMaterialAndGold()
    {
        long gold = Global.param.user.user_param.gold;
        int had = Tool("HI_00001").num;
        var req = new NReq_garagedevelop_exec_develop();   // as Panel_GarageDevelopTop: one material costs 500 G
        req.start(1, 1, "HI_00001", 1, "", 0, "", 0, 500);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserDevelopList(res.user_develop);
        Global.param.user.SetUserParam(res.user_param);
        Global.param.user.SetUserToolList(res.user_tool, true);
        Assert.Contains(Global.param.user.user_develop_list.Values, d => d.no == 1);
        Assert.Equal(gold - 500, Global.param.user.user_param.gold);
        Assert.Equal(had - 1, Tool("HI_00001").num);
    }

    [Fact]
    public void DismantleTakesTheItemIntoALine()
    {
        var knife = Global.param.user.user_character_weapon_list.Values.First(w => w.character_weapon_id == "AW_00001");
        var req = new NReq_garagedismantle_exec_dismantle();   // as Panel_GarageDismantleTop
        req.start(1, 1, knife.user_character_weapon_id, 0);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserDismantleList(res.user_dismantle);
        Global.param.user.SetUserCharacterWeaponList(res.user_character_weapon, false);
        Assert.Contains(Global.param.user.user_dismantle_list.Values, d => d.no == 1);
        Assert.False(Global.param.user.user_character_weapon_list.ContainsKey(knife.user_character_weapon_id));
    }
}
