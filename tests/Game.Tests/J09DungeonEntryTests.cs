// J9 dungeon select & entry: dungeon/get_dungeon as MapModalManager sends it, hunteroffice/get_quest as DungeonLevelList
// sends it, then DungeonInit (as DungeonPreScene runs it) builds the room graph for the chosen rank from its master record.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J09DungeonEntryTests
{
    readonly GameSession game;
    public J09DungeonEntryTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void ChosenRankBuildsItsRoomGraph()
    {
        var dungeon = Global.param.master.mst_dungeon_list.Values.First();
        var req = new NReq_dungeon_get_dungeon();
        req.start(dungeon.map_id, dungeon.dungeon_id, null);
        FacilityLogin.Wait(game, req.isDone);
        var res = req.getResponseData();
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        var rank = res.user_dungeon_detail.First(d => d.dungeon_id == dungeon.dungeon_id);

        // DungeonLevelList's quests for the chosen rank: it reads the master of each user quest answered, from the same answer.
        var quests = new NReq_hunteroffice_get_quest();
        quests.start(dungeon.dungeon_id, null);
        FacilityLogin.Wait(game, quests.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(quests.getResponseData().header));
        Assert.NotEmpty(quests.getResponseData().user_quest);
        Assert.All(quests.getResponseData().user_quest, u => Assert.Contains(quests.getResponseData().quest, q => q.quest_id == u.quest_id));

        // MapSetup4 hands the chosen rank over on leaving the map; DungeonPreScene then runs DungeonInit.
        DungeonInfo.m_dungeon_detail_id = rank.dungeon_detail_id;
        DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.MAP;
        var pre = new GameObject("DungeonPre");
        pre.AddComponent<DungeonInit>().Init();
        Object.Destroy(pre);

        var mst = Global.param.master.GetMstDungeonDetailData(rank.dungeon_detail_id);
        var ai = DungeonInfo.m_ai;
        Assert.NotNull(ai);
        var rooms = Enumerable.Range(0, mst.room_num).Select(ai.GetProf).ToArray();
        Assert.Null(ai.GetProf(mst.room_num));
        Assert.All(rooms, r => Assert.Equal(mst.room_id, r.dungeonType.ToString()));
        // Each room is one of the pattern's variants (pattern "1,2,3" = suffixes a, b, c).
        var variants = mst.room_pattern.Split(',').Select(n => (char)('a' + int.Parse(n) - 1)).ToArray();
        Assert.All(rooms, r => Assert.Contains(r.roomSuffix, variants));
        Assert.Equal(0, ai.GetCurRoomIndex());
        Assert.Equal(-1, ai.GetCurEnterExit().connectRoomIndex);
        Assert.Equal(mst.treasure_num, rooms.Sum(r => r.treasures?.Count ?? 0));
        Assert.Equal(mst.deposit_num, rooms.Sum(r => r.deposits?.Count ?? 0));
        Assert.Equal(mst.machine_id_list, rooms.SelectMany(r => r.machines ?? new System.Collections.Generic.List<DungeoonRoomProfile.TDMData>()).Single().id);
    }
}
