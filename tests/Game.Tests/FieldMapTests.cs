// Field map: MapSetup4's set-up in MapScene (map/get_map and map/start_map, then the map CSV and the map models from the
// resource host, the markers and the player's model placed, Map2D's main UI on the SWF layer), the points it builds against the
// map masters, a route over them (MapDataManager + MapPathFinder), the encounter walk count and enemy roll for the area walked
// into, and a walk by taps into the second area until its encounter takes the party to Battle2Scene; map/end_map; an item
// used on the map (map/use_map_tool).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("game")]
public class FieldMapTests
{
    const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;

    readonly GameSession game;
    public FieldMapTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    [Fact]
    public void SetUpLoadsTheMapsPointsThenAWalkIntoTheSecondAreaMeetsItsEncounter()
    {
        // As the world map's area button leaves for MapScene; master data and login are in (TitleScene's END_INIT_SP), the party
        // as MyPageScene set it.
        Boot.mst_bParamInitialize = true;
        MLLocalCharaData.Reset();
        DungeonInfo.m_bMapInside = false;
        DungeonInfo.m_MapStartMode = Battle2.STARTMODE.NORMAL;
        game.RunUntil(() => !MLSceneManager.isChangingScene() && UnityEngine.Object.FindObjectsOfType<MLSceneBase>().Any(b => b.name == Application.loadedLevelName));
        FadeObject.instance.gameObject.SetActive(true);   // hidden by ErrorScene when the session's start passed there
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        // The scene is built holding what HandIn gives it, Battle2Scene its tree (Battle2SceneTree).
        // No exception is logged from the scene's start on (checked at the end).
        var thrown = new System.Collections.Generic.List<string>();
        Application.LogCallback caught = (m, trace, t) => { if (t == LogType.Exception) thrown.Add(m + trace); };
        Application.logMessageReceived += caught;
        GameObject field = null;
        var build = EngineHost.SceneBuilder;
        EngineHost.SceneBuilder = name =>
        {
            var root = build(name);
            if (name == "MapScene") field = HandIn();
            if (name == "Battle2Scene") Battle2SceneTree.Build(root);
            return root;
        };
        int built = game.Scenes.Count;
        try
        {
            MLSceneManager.ChangeScene("MapScene", null);
            Assert.True(game.RunUntil(() => game.Scenes.Count > built && !MLSceneManager.isChangingScene()), "no scene change");
            Assert.Equal("MapScene", game.Scenes[built]);
            var swfCamera = GameObject.Find("Main Camera").GetComponent<MLMovieClipOverlayCameraBehaviour>();
            var map2d = Map2D.instance;
            var data = field.GetComponent<MapDataManager>();
            var finder = field.GetComponent<MapPathFinder>();
            var move = field.GetComponent<MapModelMove>();
            var setup = field.GetComponent<MapSetup4>();
            // MLSceneBase.Start set UniSWF up on the camera (its layers, the loading circle with its blocker), then MapScene's _start put
            // the loading cover on (past the scene change's own, which the change takes off); MapSetup4 takes it off with the models in.
            Assert.Same(swfCamera, UniSwf.instance);
            Assert.NotNull(UniSwf.layer.root);
            Assert.True(MLLoadingCircle.GetInstance().IsInitialized());
            var loading = typeof(MLLoading).GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Func<bool> covered = () => (bool)typeof(MLLoading).GetProperty("isShow", Own).GetValue(loading);
            Assert.True(covered() && MLLoading.active);
            var sm = (SimpleStateMachineWaitCnt)typeof(MapSetup4).GetField("m_sm", Own).GetValue(setup);

            // MapSetup4 gets the user's maps and starts them: the user's map flags come with start_map.
            // (The map started with the scene, so start_map may be answered while the change still runs.)
            FacilityLogin.Wait(game, () => DungeonInfo.m_bMapInside);
            string mapId = DungeonDB.Get_map_id();
            var flag = Global.param.master.mst_map_flag_list.Values.Single(f => f.map_id == mapId);
            Assert.Contains(Global.param.user.user_map_flag_list.Values, u => u.map_id == mapId && u.map_flag_id == flag.map_flag_id);

            // Then the party's models, the CSV from the resource host, the map model with its collision model put in place, the
            // camera, a marker at each point and the player's model at the landship: the map waits for touches.
            FacilityLogin.Wait(game, () => sm.GetNowFuncName() is "S_START_TOUCHEVENT" or "S_ERROR");
            Assert.Equal("S_START_TOUCHEVENT", sm.GetNowFuncName());
            Assert.False(covered());
            Assert.Same(UniSwf.layer.root, map2d.mainUIMovieClip.instance.parent);   // the main UI, its dog button on from the idle
            Assert.True(map2d.mainUIMovieClip.dogSystem.enable);
            var points = data.GetOrgMapDataList();
            Assert.All(points, p => Assert.True(p.IsValidPathId(), p.ToString()));
            Assert.All(points, p => Assert.Contains(Global.param.master.mst_map_encount_list.Values, e => e.map_id == p.map_id && e.area_id == p.area_id.ToString()));
            var ship = data.FindLandship();
            Assert.Equal(MapMarkerType.UNIQUEPOINT, ship.type);
            Assert.Equal(E_ICON_TYPE.LANDSHIP, ship.go.GetComponent<CtrlDungeonIcon>().RoomType);
            Assert.Equal(ship.GetPosition() + Vector3.up, ship.go.transform.position);
            Assert.Equal(ship.guid, move.GetCurPathId());
            Assert.Equal(ship.GetPosition(), field.GetComponent<MapModelAnime>().GetCurObj().transform.position);
            // The trader camp and the dungeon stand at their masters' position_id, and a tap on them reads their id from append_id
            // (MapModelMove takes an id holding "TC_" for a trader camp).
            var camp = data.Find(Global.param.master.mst_camp_list.Values.Single(c => c.map_id == mapId).position_id);
            Assert.Equal(MapMarkerType.UNIQUEPOINT, camp.type);
            Assert.Equal(DungeonDB.Get_camp_id(mapId, camp.guid), camp.append_id);
            Assert.StartsWith("TC_", camp.append_id);
            var cave = data.Find(Global.param.master.mst_dungeon_list.Values.Single(d => d.map_id == mapId).position_id);
            Assert.Equal(MapMarkerType.UNIQUEPOINT, cave.type);
            Assert.Equal(DungeonDB.Get_dungeon_id_by_position_id(cave.guid), cave.append_id);
            Assert.Equal(Global.param.master.mst_dungeon_list[cave.append_id].name, DungeonDB.Get_uniquePointName(cave.guid));
            // The map flag's gate is closed to those without it; the user's flag keeps it and what lies behind it open.
            var gate = data.Find(flag.position_id);
            Assert.True(gate.hasBlockSign);
            Assert.Empty(data.GetBlockedMapDataList());
            Assert.Equal(points.Count, data.GetValidMapDataList().Count);

            var path = finder.CreatePath(ship.guid, cave.guid);
            Assert.Equal(3, path.Count);
            Assert.Equal(new[] { ship.guid, cave.guid }, new[] { path.First().guid, path.Last().guid });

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

            // Walking from the landship past the gate into area 2 and back, tap by tap, counts the steps; at the walk count, with the
            // area's battle pre-loaded (Battle2PreLoad), a step in area 2 sends SHOWREALENCOUNT: MapSetup4 loads the room's battle
            // ground, shows the exclamation mark, closes the shutter and changes to Battle2Scene, whose battle/start_battle rolls
            // area 2's encounter.
            var area2 = Global.param.master.mst_map_encount_list.Values.Single(e => e.map_id == mapId && e.area_id == "2");
            WalkToEncounter(game, field);
            Assert.Equal(2, DungeonInfo.m_areaId);
            var states = new System.Collections.Generic.List<string>();
            bool marked = false;
            built = game.Scenes.Count;
            Assert.True(game.RunUntil(() =>
            {
                states.Add(sm.GetNowFuncName());
                marked |= MapModelManager.V.m_csCtrlExclamationMark != null && MapModelManager.V.m_csCtrlExclamationMark.goBattleExclamationMark.activeSelf;
                return game.Scenes.Count > built && !MLSceneManager.isChangingScene();
            }));
            Assert.Equal(new[] { "S_LOAD_BATTLE_STAGE", "S_ENCOUNT_START", "S_ENCOUNT", "S_ENCOUNT_END", "S_IDLE" }, states.Distinct());
            Assert.True(marked);
            Assert.Equal("Battle2Scene", game.Scenes.Last());
            game.RunUntil(() => false, 1);   // Battle2Coordinator's Start sends battle/start_battle
            FacilityLogin.Wait(game, () => Battle2.Com.BATTLESTART_bOk);
            Assert.Equal(area2.encount_id_list, Battle2DB.encount_id);
            Assert.True(Battle2DB.isEncountOnMap);
            game.RunUntil(() => false, 30);
            Assert.True(thrown.Count == 0, string.Join("\n", thrown));
        }
        finally
        {
            EngineHost.SceneBuilder = build;
            Application.logMessageReceived -= caught;
        }
    }

    // What MapScene holds besides its scene object: its UniSWF camera (the "Main Camera": MLSceneBase.Start sets UniSWF up on it),
    // its 2D layer and its field map object with the components MapSetup4 looks up, its cameras, the fog bitmap and the shaders.
    internal static GameObject HandIn()
    {
        new GameObject("Main Camera").AddComponent<Camera>().gameObject.AddComponent<MLMovieClipOverlayCameraBehaviour>();
        new GameObject("Map2D").AddComponent<Map2D>();
        var field = new GameObject("MapField");
        field.AddComponent<MapDataManager>();
        field.AddComponent<MapPathFinder>();
        field.AddComponent<MapModelMove>();
        foreach (var t in new[] { typeof(MapSetupTextures), typeof(MapCameraMove), typeof(MapTouchControl2), typeof(MapLocateMarker), typeof(MapModelAnime), typeof(MapCameraFocus), typeof(MapDebugGUI) })
            field.AddComponent(t);
        var set = field.AddComponent<MapSetup4>();
        set.m_bgCamera = new GameObject("Camera_BG").AddComponent<Camera>();
        set.m_fogCamera = new GameObject("Camera_Fog").AddComponent<Camera>();
        set.m_fogBmp = new Texture2D(64, 64);
        set.m_backgroundShader = set.m_cloudShader = set.m_fogShader = Shader.Find("Unlit/Texture");
        return field;
    }

    // From MapSetup4's touch state: taps on the crossing in area 1 and on the far end of area 2 in turn, each tap's hit given as
    // the engine's raycast answers it (the marker's collider in MapCameraMove's hit; the engine stand-in's Physics hits
    // nothing), the next once the party stands at the last, until MapModelMove sends SHOWREALENCOUNT.
    internal static void WalkToEncounter(GameSession game, GameObject field)
    {
        var data = field.GetComponent<MapDataManager>();
        var move = field.GetComponent<MapModelMove>();
        var camera = field.GetComponent<MapCameraMove>();
        var sm = (SimpleStateMachineWaitCnt)typeof(MapSetup4).GetField("m_sm", Own).GetValue(field.GetComponent<MapSetup4>());
        var ends = new[] { data.GetOrgMapDataList().Last(p => p.area_id == 2), data.Find(data.FindLandship().nextIdsList[0]) };
        for (int i = 0; i < 60 && sm.GetNowFuncName() == "S_START_TOUCHEVENT"; i++)
        {
            var to = ends[i % 2];
            typeof(MapCameraMove).GetField("m_touchedHitInfo", Own).SetValue(camera, new RaycastHit { collider = to.go.GetComponent<Collider>(), point = to.go.transform.position });
            typeof(MapCameraMove).GetField("m_enableTouchHitInfo", Own).SetValue(camera, true);
            FacilityLogin.Wait(game, () => sm.GetNowFuncName() != "S_START_TOUCHEVENT" || move.GetCurPathId() == to.guid);
        }
        Assert.Equal("S_LOAD_BATTLE_STAGE", sm.GetNowFuncName());
    }

    // map/end_map, answered as MapSetup4's S_REQUEST_MAP_END_MAP takes it: the party is out of the map.
    [Fact]
    public void EndMapLeavesTheMap()
    {
        DungeonInfo.m_bMapInside = true;
        NReq_map_end_map.ResponseData ended = null;
        new NReq_map_end_map().start(DungeonDB.Get_map_id(), res =>
        {
            if (!ErrorCheck.ResponceErrorCheck(res.header, true))
                DungeonInfo.m_bMapInside = false;
            ended = res;
        });
        FacilityLogin.Wait(game, () => ended != null);
        Assert.False(DungeonInfo.m_bMapInside);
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

    // Each step MapModelMove sets the area walked into: the area's encounter rate comes with it from the map masters.
    [Fact]
    public void WalkingIntoAnAreaTakesItsEncounterRate()
    {
        int area = DungeonInfo.m_areaId;
        float rate = DungeonInfo.m_map_encount_rate;
        try
        {
            var area2 = Global.param.master.mst_map_encount_list.Values.Single(e => e.map_id == DungeonDB.Get_map_id() && e.area_id == "2");
            DungeonInfo.m_map_encount_rate = 0;
            DungeonInfo.m_areaId = 2;
            Assert.Equal((float)area2.encount_rate, DungeonInfo.m_map_encount_rate);
        }
        finally
        {
            DungeonInfo.m_areaId = area;
            DungeonInfo.m_map_encount_rate = rate;
        }
    }
}
