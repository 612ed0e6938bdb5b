// J8 field map: map/start_map and map/end_map as MapSetup4 sends them, a route over the map points from the map
// data (MapDataManager + MapPathFinder), and the encounter walk count and enemy roll for the area walked into; an item
// used on the map (map/use_map_tool).
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J08FieldMapTests
{
    // index,guid,x,y,z,type,name,next,property,comment,append_id,area_id (the map data's own form)
    const string Csv =
        "0,ship,0,0,0,UNIQUEPOINT,Landship,p1;p4,LANDSHIP,,,1\n" +
        "1,p1,10,0,0,POINT,,ship;p2,,,,1\n" +
        "2,p2,20,0,0,POINT,,p1;p3,,,,1\n" +
        "3,p3,30,0,0,POINT,,p2;goal,,,,1\n" +
        "4,p4,0,0,10,POINT,,ship;goal,,,,1\n" +
        "5,goal,30,0,10,POINT,,p3;p4,,,,1\n";

    readonly GameSession game;
    public J08FieldMapTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void StartMapThenWalkARouteRollsTheAreasEncounterThenEndMap()
    {
        NReq_map_get_map.ResponseData got = null;
        new NReq_map_get_map().start(res => { Global.param.user.SetUserMapList(res.user_map); got = res; });
        FacilityLogin.Wait(game, () => got != null);
        DungeonInfo.m_bMapInside = false;
        NReq_map_start_map.ResponseData started = null;
        var map = Global.param.user.user_map_list.Values.First();
        new NReq_map_start_map().start(map.map_id, res =>
        {
            if (!ErrorCheck.ResponceErrorCheck(res.header))
            {
                Global.param.user.SetUserMapFlagList(res.user_map_flag);
                DungeonInfo.m_bMapInside = true;
            }
            started = res;
        });
        FacilityLogin.Wait(game, () => started != null);
        Assert.True(DungeonInfo.m_bMapInside);

        var field = new GameObject("MapField");
        var data = field.AddComponent<MapDataManager>();
        var finder = field.AddComponent<MapPathFinder>();
        var move = field.AddComponent<MapModelMove>();
        EngineHost.RunFrames(1);
        data.Setup(Csv);
        var path = finder.CreatePath(data.FindLandship().guid, "goal");
        Assert.Equal(new[] { "ship", "p4", "goal" }, path.Select(p => p.guid));

        // Arriving in the area: its encounter rate from the master records decides the walk count.
        DungeonInfo.m_areaId = path.Last().area_id;
        DungeonInfo.m_map_encount_rate = DungeonDB.Get_Map_encount_rate(path.Last().map_id, DungeonInfo.m_areaId.ToString());
        Assert.Equal(10f, DungeonInfo.m_map_encount_rate);
        move.CalcEncountRate();
        Assert.InRange(DungeonInfo.m_decide_encount_walk_num, 15, 19);
        Assert.Equal(0, DungeonInfo.m_now_walk_num);

        var encount = DungeonInfo.m_encount_id_list.Single();
        var provision = new EncountProvision(encount);
        provision.SetInstanceData_UseRatio();
        Assert.Equal(2, provision.m_modelDatas.Count);
        Assert.All(provision.m_modelDatas, m => Assert.Equal(encount, m.encount_detail.encount_id));

        NReq_map_end_map.ResponseData ended = null;
        new NReq_map_end_map().start(map.map_id, res => ended = res);
        FacilityLogin.Wait(game, () => ended != null);
        Assert.False(ErrorCheck.ResponceErrorCheck(ended.header, true));
        Object.Destroy(field);
    }

    [Fact]
    public void AnItemUsedOnTheMapIsTakenFromItsStack()
    {
        MLLocalCharaData.Reset();
        var tool = Global.param.user.user_tool_list.Values.First(t => t.master_data.map_use_flag != 0 && t.num > 0);
        int had = tool.num;
        // CommonModalManager's use on a chosen character: MapToolManager's result, and the tool in its own form.
        MapToolManager.UseRecoveryItemCharacter(tool, MLLocalCharaData.m_data[0], (MLConstantEnum.ITEM_TYPE_TOOL)tool.master_data.type);
        var use = new JSONObject(JSONObject.Type.OBJECT);
        use.AddField("user_tool_id", (float)tool.user_tool_id);
        use.AddField("diff_num", -1);
        use.AddField("num", had - 1);
        NReq_map_use_map_tool.ResponseData res = null;
        new NReq_map_use_map_tool().start("[" + use + "]", MapToolManager.m_result_character_json, MapToolManager.m_result_tank_json, r => res = r);
        FacilityLogin.Wait(game, () => res != null);
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
        Global.param.user.SetUserToolList(res.user_tool, true);   // as S_REQUEST_USE_MAP_TOOL
        Global.param.user.SetUserCharacterParamList(res.user_character_param, true);
        Global.param.user.SetUserTankList(res.user_tank, false);
        Assert.Equal(had - 1, Global.param.user.GetUserToolData(tool.user_tool_id).num);
    }
}
