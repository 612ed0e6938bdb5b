// Dungeon exploration: DungeonScene entered from DungeonPreScene with what the scene holds (its UniSWF camera among
// them), DungeonSetup2's set-up through start_dungeon to play with Dungeon2D's main UI on the SWF layer, a walk on the pad
// moving the encounter gauge, and the dog button ending the dungeon (end_dungeon); start_dungeon, a treasure and a deposit
// (DungeonTouchObjes), a vending purchase (DungeonVender) and end_dungeon, each applied to the user's data as those classes
// apply it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DungeonExplorationTests
{
    readonly GameSession game;
    public DungeonExplorationTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    // What DungeonScene holds besides its scene object: the UniSWF camera, the background camera, the modal root, Dungeon2D,
    // the set-up with the player's parts and the encounter watch under it, the pad on the 2D camera, the input, the weather,
    // the tank smoke and the debug objects the set-up sends to.
    internal static void HandIn(GameObject scene)
    {
        new GameObject("Main Camera", typeof(Camera)).AddComponent<MLMovieClipOverlayCameraBehaviour>();
        var root = scene.transform;
        var bg = Child<Camera>(root, "Camera_BG");
        bg.tag = "MainCamera";
        bg.gameObject.AddComponent<DungeonCamera_CloneMain>();
        var modals = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        var d2 = Child<Dungeon2D>(root, "Dungeon2D");
        d2.modalManager = modals.AddComponent<DungeonModalManager>();
        d2.modalManager.manager = modals.GetComponentInChildren<UIModalManager>();
        d2.modalManager.general = modals.GetComponentInChildren<UIModalGeneralPurpose>();

        var setup = Child<DungeonSetup2>(root, "Setup");
        setup.gameObject.AddComponent<DungeonRoomExit>();
        var players = new GameObject("Player").transform;
        players.parent = setup.transform;
        var player = setup.m_player = Child<DungeonPlayer>(players, "DungeonPlayer");
        player.m_pcc = Child<DungeonPlayerCharaCtrl>(players, "CharaCtrl");
        player.m_pcc.gameObject.AddComponent<CharacterController>();
        player.m_tank = Child<DungeonPlayerSub>(players, "Tank");
        player.m_chara = Child<DungeonPlayerSub>(players, "Chara");
        player.m_tank.m_speed = player.m_chara.m_speed = 100;
        player.m_tank.m_angleSpeed = player.m_chara.m_angleSpeed = 400;
        player.m_chara.m_bHumanOrTank = true;
        Child<DungeonWatchPlayer>(setup.transform, "WatchPlayer");
        setup.m_bgCamera = bg;
        setup.m_stage = Child<DungeonStage>(root, "Stage");
        setup.m_tank = new GameObject("Tank");
        setup.m_TankTemplateSimple = Child<DgTTankControlSimple>(root, "TankTemplate");
        setup.m_TankTemplateSimple.m_model = new GameObject("Model");
        setup.m_TankTemplateSimple.m_model.transform.parent = setup.m_TankTemplateSimple.transform;
        setup.m_stageProfile = new DungeonModelProfile { scale = 1 };
        setup.m_tankProfile = new DungeonModelProfile { scale = 1 };
        setup.m_charaProfile = new DungeonModelProfile { scale = 1 };

        var frame = Child<MLFrameCamera>(root, "Camera_2D");
        frame.gameObject.AddComponent<Camera>();
        setup.m_drumPad = Child<DungeonDrumPad>(frame.transform, "DrumPad");
        Child<MeshRenderer>(setup.m_drumPad.transform, "Base");
        Child<MeshRenderer>(setup.m_drumPad.transform, "Top");
        var input = Child<DungeonInputControl>(root, "Input");
        input.m_bgCamera = bg;
        input.m_player = player;
        input.m_drunPad = setup.m_drumPad;

        var weather = Child<DungeonWeather>(root, "Weather");
        weather.m_player = player.m_pcc.gameObject;
        weather.m_cameraPosObj = bg.gameObject;
        var smoke = Child<DungeonTankSmoke2>(root, "TankSmoke");
        smoke.m_smokePrefab = new GameObject("Smoke", typeof(ParticleSystem));
        smoke.m_smokePrefab.transform.parent = smoke.transform;
        smoke.m_smokePrefab.SetActive(false);
        var debug = Child<DungeonDebugDirObj>(root, "Debug");
        debug.m_target = player.m_pcc.gameObject;
        debug.gameObject.AddComponent<DungeonDebugGUI2>();
    }

    [Fact]
    public void DungeonSceneSetsUpAWalkMovesTheEncounterGaugeAndTheDogButtonEndsIt()
    {
        // As the map leaves for a dungeon's rank (MapSetup4's S_LEAVESCENE, MapScene.LoadDungeonScene).
        Boot.mst_bParamInitialize = true;
        MLLocalCharaData.Reset();
        game.RunUntil(() => !MLSceneManager.isChangingScene());
        FadeObject.instance.gameObject.SetActive(true);   // hidden by ErrorScene when the session's start passed there
        var detail = Global.param.master.mst_dungeon_detail_list.Values.First();
        DungeonInfo.m_mapId = detail.map_id;
        DungeonInfo.m_dungeon_detail_id = detail.dungeon_detail_id;
        DungeonInfo.m_bDungeonInside = false;
        DungeonInfo.m_DungeonStartMode = Battle2.STARTMODE.NORMAL;
        var thrown = new List<string>();
        Application.LogCallback caught = (m, trace, t) => { if (t != LogType.Log) thrown.Add(t + ": " + m + trace); };
        var build = EngineHost.SceneBuilder;
        EngineHost.SceneBuilder = name =>
        {
            var scene = build(name);
            if (name == "DungeonScene") HandIn(scene);
            return scene;
        };
        Application.logMessageReceived += caught;
        try
        {
            int built = game.Scenes.Count;
            MLSceneManager.ChangeScene("DungeonPreScene", null);
            Assert.True(game.RunUntil(() => game.Scenes.Skip(built).Contains("DungeonScene") && !MLSceneManager.isChangingScene()));

            // start_dungeon, the room's models, the party's tank, the stage placed: the dungeon plays, its main UI on the layer
            // of the scene's UniSWF camera.
            var setup = Object.FindObjectOfType<DungeonSetup2>();
            var sm = (SimpleStateMachineWaitCnt)typeof(DungeonSetup2).GetField("m_sm", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(setup);
            FacilityLogin.Wait(game, () => sm.GetNowFuncName() == "S_PLAY");
            Assert.True(DungeonInfo.m_bDungeonInside);
            var ui = Dungeon2D.instance.mainUIMovieClip;
            Assert.Same(UniSwf.layer.root, ui.instance.parent);
            Assert.Same(GameObject.Find("Main Camera").GetComponent<MLMovieClipOverlayCameraBehaviour>().stage, ui.instance.stage);
            Assert.Equal(0, ui.encountGauge.level);

            // A drag up on the pad walks the party on; each 25 units away from the exits is a step towards the encounter.
            var pad = new Vector2(Screen.width / 2, Screen.height / 2);
            IT_Gesture.RaiseDraggingStart(new DragInfo(pad + new Vector2(0, 80), new Vector2(0, 80)));
            Assert.True(game.RunUntil(() => ui.encountGauge.level > 0, 600));
            IT_Gesture.RaiseDraggingEnd(new DragInfo(pad + new Vector2(0, 80), Vector2.zero));
            Assert.InRange(DungeonInfo.m_now_walk_num, 1, DungeonInfo.m_multi_decide_encount_walk_num - 1);

            // The dog button and OK on its confirm: end_dungeon, then back through DungeonPreScene to the map.
            ui.dogSystem.instance.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.CLICK, 0, 0));
            game.RunUntil(() => false, 2);
            UICamera.SimulateClick(Dungeon2D.instance.modalManager.GetComponentInChildren<UIModalPassingDataForGeneralConfirm>().transform.Find("OK").gameObject);
            FacilityLogin.Wait(game, () => !DungeonInfo.m_bDungeonInside);
            Assert.True(game.RunUntil(() => Application.loadedLevelName == "MapScene" && !MLSceneManager.isChangingScene()));
        }
        finally
        {
            EngineHost.SceneBuilder = build;
            Application.logMessageReceived -= caught;
        }
        Assert.Empty(thrown);
    }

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

    // DungeonVender's reused modal: a slot that held an item and is emptied for a machine with fewer goods stays empty
    // when the buttons are brought up to date after a purchase (_updateVenderButton).
    [Fact]
    public void AnEmptiedVendingSlotStaysEmptyAfterAPurchase()
    {
        var slot = new GameObject("Slot").AddComponent<UIVenderGoods>();
        slot.m_BtnSpGoods = Child<UIToggle>(slot.transform, "Goods");
        slot.m_BtnSpGoods.gameObject.AddComponent<UIButton>();
        slot.m_SpGoodsOn = Child<UISprite>(slot.transform, "On");
        var button = slot.m_VenderButton = Child<UIVenderButton>(slot.transform, "Button");
        button.m_BtnOnsell = Child<UIButton>(button.transform, "OnSell");
        button.m_BtnUnavailable = Child<UIButton>(button.transform, "Unavailable");
        button.m_TxPrice = Child<UILabel>(button.transform, "Price");
        button.m_TxUnavailable = Child<UILabel>(button.transform, "SoldOut");

        slot.Setting(null, Global.param.master.mst_machine_item_list.Values.First(i => i.is_valid >= 1));
        slot.Setting(null);
        slot.UpdateVenderButton();
        Assert.False(slot.m_BtnSpGoods.gameObject.activeSelf);
        Assert.Equal(UIVenderButton.ButtonState.Unavailable, button.state);
        Object.Destroy(slot.gameObject);
    }

    static int Tools() => Global.param.user.user_tool_list.Values.Where(t => t.tool_id == "HI_00001").Sum(t => t.num);

    static void Apply(NR_parts_header header, NR_parts_user_param param, NR_parts_user_tool[] tools)
    {
        Assert.False(ErrorCheck.ResponceErrorCheck(header, true));
        Global.param.user.SetUserParam(param);
        Global.param.user.SetUserToolList(tools, true);
    }

    // The player's character shadow (Dungeon_CharaShadow, as DungeonPlayer sets it up) lies under the model, just above the
    // ground.
    [Fact]
    public void CharaShadowLiesJustAboveTheGroundUnderTheModel()
    {
        MLLocalCharaData.Reset();
        var model = new GameObject("Model");
        model.transform.position = new Vector3(1, 2, 3);
        var chara = new GameObject("Chara").AddComponent<Dungeon_CharaShadow>();
        chara.Init(model, 0.65f);
        game.RunUntil(() => false, 3);
        var shadow = model.transform.Find("Dungeon_CharaShadow").position;
        Assert.Equal(1f, shadow.x, 3);
        Assert.Equal(0.05f, shadow.y, 3);
        Assert.Equal(3f, shadow.z, 3);
        Object.Destroy(chara.gameObject);
        Object.Destroy(model);
    }
}
