// Rules with saved state and master records: the map and dungeon restore files, and which map points a
// closed gate leaves reachable.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "game" collection share one GameSession and the static DungeonInfo and master
/// state, and xUnit runs them one at a time.
/// </summary>
[Collection("game")]
public class MapRestoreTests
{
    readonly GameSession game;
    /// <summary>
    /// Each test first waits until MLDelayFunc reports ready and then logs in, because the
    /// assertions read master lists such as mst_dungeon_detail_list.
    /// </summary>
    public MapRestoreTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void MapAndDungeonRestoreFilesBringTheStateBack()
    {
        DungeonInfo.m_mapId = "MP_0000";
        DungeonInfo.m_saveMapPoint = "p7";
        DungeonInfo.m_mapDir = new Vector3(0, 90, 0);
        DungeonInfo.m_map_encount_rate = 25;
        DungeonInfo.m_now_walk_num = 4;
        DungeonInfo.m_decide_encount_walk_num = 17;
        MapRestore.Save();
        // The point and walk counters are cleared after saving, so the values checked after Load
        // must come from the restore file.
        DungeonInfo.m_saveMapPoint = null;
        DungeonInfo.m_now_walk_num = 0;
        DungeonInfo.m_decide_encount_walk_num = 0;
        DungeonInfo.m_map_encount_rate = 0;
        Assert.True(MapRestore.Load());
        Assert.Equal("p7", DungeonInfo.m_saveMapPoint);
        Assert.Equal(90f, DungeonInfo.m_mapDir.y);
        Assert.Equal(25f, DungeonInfo.m_map_encount_rate);
        Assert.Equal(4, DungeonInfo.m_now_walk_num);
        Assert.Equal(17, DungeonInfo.m_decide_encount_walk_num);

        // Taking the first key assumes the dungeon detail master list is not empty.
        DungeonInfo.m_dungeon_detail_id = Global.param.master.mst_dungeon_detail_list.Keys.First();
        DungeonInfo.m_returnFrom = DungeonInfo.RETRURNFROM.MAP;
        var pre = new GameObject("DungeonPre");
        // Init builds the room graph into DungeonInfo.m_ai as if arriving from the map; the host
        // object is destroyed straight after, and the graph is still read from DungeonInfo.
        pre.AddComponent<DungeonInit>().Init();
        Object.Destroy(pre);
        var ai = DungeonInfo.m_ai;
        // Room 1 is used rather than the default, so restoring the current room is actually
        // tested.
        ai.SetRoomIndex(1);
        string layout = Layout(ai);
        DungeonRestore.Save();
        // Clear drops m_ai, which the next line checks, so Load has to rebuild the graph instead
        // of keeping the old one.
        DungeonInfo.Clear();
        Assert.Null(DungeonInfo.m_ai);
        Assert.True(DungeonRestore.Load());
        Assert.NotSame(ai, DungeonInfo.m_ai);
        Assert.Equal(layout, Layout(DungeonInfo.m_ai));
        Assert.Equal(1, DungeonInfo.m_ai.GetCurRoomIndex());
        // The exits still know their own room after the round trip.
        Assert.Same(DungeonInfo.m_ai.GetProf(1), DungeonInfo.m_ai.GetProf(1).exits[0].prof);
        // Both restore files are deleted so later tests in the collection start without them.
        DungeonRestore.DeleteRestoreFile();
        MapRestore.DeleteRestoreFile();
        Assert.False(DungeonRestore.ExistsFile() || MapRestore.ExistsFile());
    }

    /// <summary>
    /// Rooms 0 to 9 are read until GetProf returns null, so at most ten rooms are compared. A room
    /// with exits 0/1 and 2/0 and one treasure, no deposits and no machines renders as
    /// "id:0/1,2/0:100", because the three counts are joined with no separator.
    /// </summary>
    static string Layout(DungeonRoomAI ai)
    {
        var rooms = Enumerable.Range(0, 10).Select(ai.GetProf).TakeWhile(p => p != null);
        return string.Join("|", rooms.Select(p => p.RoomID + ":" + string.Join(",", p.exits.Select(e => e.connectRoomIndex + "/" + e.connectRoomExitIndex))
            + ":" + (p.treasures?.Count ?? 0) + (p.deposits?.Count ?? 0) + (p.machines?.Count ?? 0)));
    }

    [Fact]
    public void AClosedGateCutsOffThePointsBehindIt()
    {
        // The gate row carries BLOCK, and the asserts below expect p3 to be reachable only through
        // the gate.
        const string csv =
            "0,ship,0,0,0,UNIQUEPOINT,Landship,p1,LANDSHIP,,,1\n" +
            "1,p1,10,0,0,POINT,,ship;gate,,,,1\n" +
            "2,gate,20,0,0,POINT,,p1;p3,BLOCK,,,1\n" +
            "3,p3,30,0,0,POINT,,gate,,,,2\n";
        var field = new GameObject("MapField");
        var data = field.AddComponent<MapDataManager>();
        var finder = field.AddComponent<MapPathFinder>();
        // One frame is run so the components' Start has happened before Setup.
        EngineHost.RunFrames(1);

        // A block sign with no map flag behind it is passable.
        data.Setup(csv);
        Assert.Empty(data.GetBlockedMapDataList());

        // With a map flag at the gate that the user has not earned (the user's flags as the field map gets them), the
        // gate and what lies behind it close.
        bool got = false;
        // This fetches the map info, which carries the user's flags, and waits for it before the
        // flag is installed.
        NReqWRAP.map_get_map_info(DungeonDB.Get_map_id(), () => got = true);
        FacilityLogin.Wait(game, () => got);
        var flag = new NR_parts_mst_map_flag();
        Assert.True(flag.initialize(new Dictionary<object, object> { { "map_flag_id", "MF_TEST" }, { "map_id", DungeonDB.Get_map_id() },
            { "position_id", "gate" }, { "is_lock", 1 }, { "unlock_hr", 0 }, { "regist_date", "2016-01-01 00:00:00" } }));
        Global.param.master.SetMstMapFlagList(new[] { flag });
        try
        {
            // A second field is built because the first one was set up before the flag existed.
            var field2 = new GameObject("MapField2");
            var data2 = field2.AddComponent<MapDataManager>();
            var finder2 = field2.AddComponent<MapPathFinder>();
            EngineHost.RunFrames(1);
            data2.Setup(csv);
            // The guids are sorted so the order of the blocked list does not matter.
            Assert.Equal(new[] { "gate", "p3" }, data2.GetBlockedMapDataList().Select(d => d.guid).OrderBy(g => g));
            Assert.True(data2.Find("gate").hasBlockSign && data2.Find("p3").bBlocked);
            // p3 lies behind the closed gate, so no path exists, while p1 is still reached
            // directly from the ship.
            Assert.Null(finder2.CreatePath("ship", "p3"));
            Assert.Equal(new[] { "ship", "p1" }, finder2.CreatePath("ship", "p1").Select(d => d.guid));
            Object.Destroy(field2);
        }
        finally
        {
            // The test flag is removed in finally so later tests never see it.
            Global.param.master.mst_map_flag_list.Remove("MF_TEST");
            Object.Destroy(field);
        }
    }
}
