// J10 dungeon exploration: start_dungeon (DungeonSetup2), a treasure and a deposit (DungeonTouchObjes), a vending
// purchase (DungeonVender) and end_dungeon, each applied to the user's data as those classes apply it.
using System.Linq;
using Xunit;

[Collection("game")]
public class J10DungeonExplorationTests
{
    readonly GameSession game;
    public J10DungeonExplorationTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void TreasureDepositAndVendingChangeTheUsersItems()
    {
        DungeonInfo.m_dungeon_detail_id = Global.param.master.mst_dungeon_detail_list.Keys.First();
        bool done = false;
        new NReq_dungeon_start_dungeon().start(DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, res =>
        {
            if (!ErrorCheck.ResponceErrorCheck(res.header, true))
            {
                Global.param.user.SetUserObjectDetailList(res.user_object_detail);
                DungeonInfo.m_bDungeonInside = true;
            }
            done = true;
        });
        FacilityLogin.Wait(game, () => done);
        Assert.True(DungeonInfo.m_bDungeonInside);

        long gold = Global.param.user.user_param.gold;
        int tools = Tools();

        NReq_dungeon_get_treasure.ResponseData treasure = null;
        new NReq_dungeon_get_treasure().start(DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, 0, res => { Apply(res.header, res.user_param, res.user_tool); treasure = res; });
        FacilityLogin.Wait(game, () => treasure != null);
        var got = treasure.get_item.Single();
        Assert.Equal(tools + got.item_num, Tools());

        NReq_dungeon_get_deposit.ResponseData deposit = null;
        new NReq_dungeon_get_deposit().start(DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, res => { Apply(res.header, res.user_param, res.user_tool); deposit = res; });
        FacilityLogin.Wait(game, () => deposit != null);
        Assert.Equal(gold + deposit.get_item.Single().item_num, Global.param.user.user_param.gold);

        // The vending machine placed in the dungeon offers its valid items; buying one charges its price.
        gold = Global.param.user.user_param.gold;
        tools = Tools();
        var goods = Global.param.master.mst_machine_item_list.Values.First(i => i.machine_id == DungeonInfo.m_machine_id_list[0] && i.is_valid >= 1);
        NReq_dungeon_buy_machine_item.ResponseData bought = null;
        new NReq_dungeon_buy_machine_item().start(goods.machine_id, goods.machine_item_id, goods.price * goods.num, res => { Apply(res.header, res.user_param, res.user_tool); bought = res; });
        FacilityLogin.Wait(game, () => bought != null);
        Assert.Equal(gold - goods.price * goods.num, Global.param.user.user_param.gold);
        Assert.Equal(tools + bought.hit_item.item_num, Tools());

        done = false;
        new NReq_dungeon_end_dungeon().start(DungeonInfo.m_mapId, DungeonInfo.m_dungeon_detail_id, res =>
        {
            if (!ErrorCheck.ResponceErrorCheck(res.header, true))
                DungeonInfo.m_bDungeonInside = false;
            done = true;
        });
        FacilityLogin.Wait(game, () => done);
        Assert.False(DungeonInfo.m_bDungeonInside);
    }

    static int Tools() => Global.param.user.user_tool_list.Values.Where(t => t.tool_id == "HI_00001").Sum(t => t.num);

    static void Apply(NR_parts_header header, NR_parts_user_param param, NR_parts_user_tool[] tools)
    {
        Assert.False(ErrorCheck.ResponceErrorCheck(header, true));
        Global.param.user.SetUserParam(param);
        Global.param.user.SetUserToolList(tools, true);
    }
}
