// Battle and the battle engine: a battle entered from a map or dungeon encounter and run by Battle2Scene's own
// managers and round control, with the player's commands given through the battle UI, to its rewards and back; and the
// engine's rules (rounds computed by Battle2AI's engine the way Battle2AIRoundControl's states call it, BattleRun).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battle2;
using Battle2AI;
using UnityEngine;
using Xunit;
using static BattleRun;

[Collection("game")]
public class BattleTests
{
    readonly GameSession game;
    public BattleTests(GameSession game) { this.game = game; }

    // The title's login (base/start, master data, base/login as the stored user), then MyPage's reset of the local party data.
    void Login()
    {
        game.RunUntil(MLDelayFunc.IsReady, 100);
        bool done = false;
        new NReq_base_start().start(r => RequestMasterData.StartRequest(() =>
        {
            Global.param.CreateDeviceToken();
            FacilityLogin.UseStoredUser();
            Global.param.RequestLogin(0, res => done = true);
        }));
        Assert.True(game.RunUntil(() => done));
        MLLocalCharaData.Reset();
    }

    static EngineLogParser PlayerTurn(BattleUnit target)
    {
        for (int i = 0; i < 20; i++)
        {
            BattleUnit cur = AIFightQuery.IsRoundEnd() ? null : Battle2Info.roundData.GetCurUnit();
            EngineLogParser s = Turn(target);
            if (cur != null && cur.bPlayerOrEnemy && s != null)
                return s;
        }
        throw new Xunit.Sdk.XunitException("the player never got a turn");
    }

    static WINLOSE FightToEnd()
    {
        for (int i = 0; i < 200 && AIFightQuery.CheckWinLose() == WINLOSE.UNDECIDED; i++)
            Turn();
        return AIFightQuery.CheckWinLose();
    }

    static double Damage(EngineLogParser s, BattleUnit to)
    {
        return s.m_list.Select(i => i.param).OfType<EngineLogParser.DamageParam>()
            .Where(d => d.IsLogDamageNoIncludeMiss() && d.unit_index == to.index).Sum(d => d.damage_hp);
    }

    // The battle engine: AIFightQuery → AIFightEngineControl → AIFightEngine fight a party (a character, in or out of its tank)
    // against ants built from the master records the server sent.
    [Fact]
    public void EngineComputesTheRoundFromMasterRecords()
    {
        Login();
        StartBattle(game, "EN_00001");
        BattleUnit leader = Battle2Info.roundData.GetLeader();
        List<BattleUnit> ants = Monsters;
        Assert.Equal(2, ants.Count);
        Assert.All(ants, a => Assert.Equal(AIFightEngine.enemyList[a.engine_index - 10].hp, a.m_unitParam.hp));
        Assert.True(leader.m_bGetInTank);

        // On foot the leader fires the handgun (offense 10), in the tank the cannon (offense 30).
        AIFightQuery.Ride(leader, false);
        int hp0 = ants[0].m_unitParam.hp;
        double onFoot = Damage(PlayerTurn(ants[0]), ants[0]);
        Assert.Equal(hp0 - onFoot, ants[0].m_unitParam.hp);

        AIFightQuery.Ride(leader, true);
        int hp1 = ants[1].m_unitParam.hp;
        double inTank = Damage(PlayerTurn(ants[1]), ants[1]);
        Assert.True(inTank > onFoot && onFoot > 0, "cannon " + inTank + " vs handgun " + onFoot);
        Assert.Equal(System.Math.Max(0, hp1 - inTank), ants[1].m_unitParam.hp);

        Assert.Equal(WINLOSE.WIN, FightToEnd());
        Assert.All(Monsters, a => Assert.Equal(0, a.m_unitParam.hp));
        Assert.True(AIFightEngine.enemyList.Where(e => e.active()).All(e => e.dead));
        Assert.True(AIFightQuery.RESULT_GetTotalGold() > 0 && AIFightQuery.RESULT_GetTotalExp() > 0);
    }

    // A battle from a map encounter or a dungeon's. In MapScene (held as the field map test hands it in) the walk by taps into the second
    // area reaches the encounter once Battle2PreLoad (made by Boot) has started the area's battle and loaded its monsters'
    // models (IsValidEncount), and MapSetup4's S_ENCOUNT_END changes to Battle2Scene; in DungeonScene (held as the dungeon test hands it
    // in) the walk on the pad reaches the encounter and DungeonScene.LoadBattle changes. Battle2Scene holds its tree (Battle2SceneTree): Battle2Coordinator sends
    // battle/start_battle with the area or the dungeon rank it came from (the server rolls that place's encounter, not the
    // last battle's still in Battle2Info.m_encount_id), the managers get ready by their own states and
    // Battle2AIRoundControl runs the rounds. The player gives each turn the attack button of the battle UI (the target the
    // one the target control marks); on the win battle/end_battle brings the gold and exp (and the monsters' drops) to the user data, the result is
    // closed with its OK and BACKTOPREVIOUSSCENE goes back where the battle came from. Nothing is thrown from the encounter
    // to the first frames back.
    [Theory]
    [InlineData("MapScene", "MapScene")]
    [InlineData("DungeonScene", "DungeonPreScene")]
    public void BattleFromAnEncounterRunsItsRoundsAndBringsTheRewardsBack(string from, string back)
    {
        Login();
        Boot.mst_bParamInitialize = true;
        long gold = Global.param.user.user_param.gold;
        long charaId = MLLocalCharaData.m_leader.user_character_id;
        int exp = Global.param.user.GetUserCharacterParamData(charaId).exp;
        var thrown = new List<string>();
        Application.LogCallback caught = (m, trace, t) => { if (t == LogType.Exception) thrown.Add(m + "\n" + trace); };
        var build = EngineHost.SceneBuilder;
        GameObject tree = null, field = null;
        EngineHost.SceneBuilder = name =>
        {
            var root = build(name);
            if (name == "Battle2Scene")
                tree = Battle2SceneTree.Build(root);
            if (name == "DungeonScene")
                DungeonExplorationTests.HandIn(root);
            if (name == "MapScene")
                field = FieldMapTests.HandIn();
            return root;
        };
        game.RunUntil(() => !MLSceneManager.isChangingScene());
        FadeObject.instance.gameObject.SetActive(true);   // hidden by ErrorScene when the session's start passed there
        InteractionBlocker.Reset(); MLLoading.Reset();   // as the title scene's start does (the tests log in without it)
        int built;
        string rolled;
        AdvAssetBundleManager preloaded = null;
        try
        {
            if (from == "MapScene")
            {
                DungeonInfo.m_bMapInside = false;
                DungeonInfo.m_MapStartMode = STARTMODE.NORMAL;
                rolled = Global.param.master.mst_map_encount_list.Values.Single(e => e.area_id == "2").encount_id_list;
                // The change starts at the next frame (not yet changing till then): wait for the scene it builds, also when
                // MapScene is the one loaded already.
                int asked = game.Scenes.Count;
                MLSceneManager.ChangeScene("MapScene");
                Assert.True(game.RunUntil(() => game.Scenes.Skip(asked).Contains("MapScene") && Application.loadedLevelName == "MapScene" && !MLSceneManager.isChangingScene()));
                var sm = (SimpleStateMachineWaitCnt)typeof(MapSetup4).GetField("m_sm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(field.GetComponent<MapSetup4>());
                FacilityLogin.Wait(game, () => sm.GetNowFuncName() == "S_START_TOUCHEVENT");
                Application.logMessageReceived += caught;
                built = game.Scenes.Count;
                FieldMapTests.WalkToEncounter(game, field);
                preloaded = (AdvAssetBundleManager)typeof(Battle2PreLoad).GetField("m_aab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<Battle2PreLoad>());
            }
            else
            {
                var detail = Global.param.master.GetMstDungeonDetailData("DD_00001");
                DungeonInfo.m_mapId = detail.map_id;
                DungeonInfo.m_dungeon_detail_id = detail.dungeon_detail_id;
                DungeonInfo.m_bDungeonInside = false;
                DungeonInfo.m_DungeonStartMode = STARTMODE.NORMAL;
                rolled = detail.encount_id_list;
                int asked = game.Scenes.Count;
                MLSceneManager.ChangeScene("DungeonPreScene", null);
                Assert.True(game.RunUntil(() => game.Scenes.Skip(asked).Contains("DungeonScene") && Application.loadedLevelName == "DungeonScene" && !MLSceneManager.isChangingScene()));
                var sm = (SimpleStateMachineWaitCnt)typeof(DungeonSetup2).GetField("m_sm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<DungeonSetup2>());
                FacilityLogin.Wait(game, () => sm.GetNowFuncName() == "S_PLAY");
                Application.logMessageReceived += caught;
                built = game.Scenes.Count;
                var pad = new Vector2(Screen.width / 2, Screen.height / 2);
                IT_Gesture.RaiseDraggingStart(new DragInfo(pad + new Vector2(0, 80), new Vector2(0, 80)));
                Assert.True(game.RunUntil(() => game.Scenes.Count > built), "no encounter");
                IT_Gesture.RaiseDraggingEnd(new DragInfo(pad + new Vector2(0, 80), Vector2.zero));
            }
            Assert.True(game.RunUntil(() => game.Scenes.Count > built && !MLSceneManager.isChangingScene()));
            Assert.Equal("Battle2Scene", game.Scenes[built]);
            Assert.Equal(from == "MapScene" ? MLResumeControl.RECORDSCENE.MAP : MLResumeControl.RECORDSCENE.DUNGEON, MLResumeControl.GetRecordScene(-1));
            var coord = tree.GetComponent<Battle2Coordinator>();
            var rc = tree.GetComponentInChildren<Battle2AIRoundControl>();
            FacilityLogin.Wait(game, () => Com.BATTLESTART_bOk);
            Assert.Equal(rolled, Battle2DB.encount_id);
            Assert.False(string.IsNullOrEmpty(Battle2Info.comData.token));
            Assert.Equal(2, Battle2Info.comData.encount_enemies.Length);
            var drops = Battle2Info.comData.encount_enemies.Select(e => Global.param.master.GetMstEnemyData(e.enemy_id))
                .SelectMany(a => new[] { a.drop_item_id_ur, a.drop_item_id_sr, a.drop_item_id_r, a.drop_item_id_uc, a.drop_item_id_c }).ToList();
            if (preloaded != null)
                Assert.All(Battle2Info.comData.encount_enemies, e => Assert.IsType<GameObject>(preloaded.GetObject(SysDef.ModelType.MONSTER_PS2_ZAKO, Battle2DB.Get_EnemyData(e.enemy_id).model)));
            Assert.True(game.RunUntil(() => rc.m_state != ROUNDCONTROLSTATE.NONE || thrown.Count > 0));
            Assert.True(coord.m_stageMan.m_bReady && coord.m_camMan.m_bReady && coord.m_teamMan.m_bReady && coord.m_enemyMan.m_bReady && coord.m_uiMan.m_bReady);

            // Each of the player's turns: the attack button of the member whose turn it is, on foot or in the tank, once the UI
            // takes it. At the result: the win and its rewards, then a tap on the result's OK now and then (taken once it
            // stands open).
            Battle2UI ui = coord.m_uiMan.m_ui;
            int turns = 0, getGold = -1, getExp = -1;
            var winlose = WINLOSE.UNDECIDED;
            for (int i = 0; i < 20000 && game.Scenes.Count == built + 1 && thrown.Count == 0; i++)
            {
                EngineHost.RunFrames(1);
                if (rc != null && rc.m_state == ROUNDCONTROLSTATE.PLAYER_ACTION_INPUT && coord.m_uiMan.m_commandCallback != null)
                {
                    var attack = coord.m_uiMan.GetActiveCharacterParam().m_is_ride ? ui.m_command.m_button_tank : ui.m_command.m_button_human;
                    if (Tappable(attack.instance))
                    {
                        Tap(attack.instance);
                        turns++;
                    }
                }
                var result = Object.FindObjectOfType<BattleUIResultStatus>();
                if (result != null && getGold < 0)
                {
                    winlose = Battle2Info.roundData.winlosing;
                    getGold = AIFightQuery.RESULT_GetTotalGold();
                    getExp = AIFightQuery.RESULT_GetTotalExp();
                }
                if (result != null && i % 10 == 0)
                    UICamera.SimulateClick(result.gameObject);
            }
            Assert.True(game.Scenes.Count > built + 1, "no way out of Battle2Scene");
            Assert.Equal(back, game.Scenes[built + 1]);
            Assert.True(game.RunUntil(() => Application.loadedLevelName == from && !MLSceneManager.isChangingScene()));
            game.RunUntil(() => false, 30);
            Assert.True(thrown.Count == 0, string.Join("\n", thrown.Distinct()));
            Assert.True(turns > 0);
            Assert.Equal(WINLOSE.WIN, winlose);
            Assert.True(Com.BATTLEEND_bOk);
            Assert.All(Com.BATTLEEND_RES.drop_item, d => Assert.Contains(d.item_id, drops));   // what the engine's drop rolls gave
            Assert.True(getGold > 0 && getExp > 0);
            Assert.Equal(gold + getGold, Global.param.user.user_param.gold);
            Assert.Equal(exp + getExp, Global.param.user.GetUserCharacterParamData(charaId).exp);
            Assert.False(Battle2Restore.ExistsFile());
        }
        finally
        {
            EngineHost.SceneBuilder = build;
            Application.logMessageReceived -= caught;
        }
    }

    // A clip the player can tap: shown and taking the mouse, in clips that are shown and pass the mouse to their children.
    static bool Tappable(pumpkin.display.DisplayObject o)
    {
        if (!o.visible || !o.mouseEnabled)
            return false;
        for (var p = o.parent; p != null; p = p.parent)
            if (!p.visible || !p.mouseEnabled || !p.mouseChildrenEnabled)
                return false;
        return true;
    }

    static void Tap(pumpkin.display.DisplayObject o)
    {
        o.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.MOUSE_DOWN, 0, 0));
        o.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.MOUSE_UP, 0, 0));
        o.dispatchEvent(new pumpkin.events.MouseEvent(pumpkin.events.MouseEvent.CLICK, 0, 0));
    }

    // AUTO (the auto button, a skipped battle, an animal's turn): the engine picks the tank's weapon by kind (main gun
    // before its own ram, TW_99999) and the party fights the battle out.
    [Fact]
    public void AutoFightsWithTheTanksMainGun()
    {
        Login();
        StartBattle(game, "EN_00001");
        AIFightEngine.CHARADATA_AI tank = AIFightEngine.tankList[Battle2Info.roundData.GetLeader().engine_index];
        for (int i = 0; i < 200 && AIFightQuery.CheckWinLose() == WINLOSE.UNDECIDED; i++)
            Turn(null, COMMANDTYPE.AUTO);
        Assert.Equal(WINLOSE.WIN, AIFightQuery.CheckWinLose());
        Assert.Equal((int)MLConstantEnum.TANK_WEAPON_KIND.MAIN, tank.weaponStat[tank.selectWeapon].kind);
    }

    // battleCalc: a hit lands when hit² / (hit² + avoidance²/2) rounds to 1; a critical (critical / perception / 100)
    // doubles the damage and is flagged in the log.
    [Fact]
    public void HitMissAndCriticalFollowTheStats()
    {
        Login();
        StartBattle(game, "EN_00001");
        List<BattleUnit> ants = Monsters;
        AIFightEngine.CHARADATA_AI tank = AIFightEngine.tankList[Battle2Info.roundData.GetLeader().engine_index];
        AIFightEngine.CHARADATA_AI antA = AIFightEngine.enemyList[ants[0].engine_index - 10], antB = AIFightEngine.enemyList[ants[1].engine_index - 10];
        antA.hp = antA.hp_max = 1000;

        tank.param.critical = 0;
        var normal = PlayerTurn(ants[0]).m_list.Select(i => i.param).OfType<EngineLogParser.DamageParam>().Single(d => d.IsLogDamageOnly());
        Assert.False(normal.bMiss || normal.bCritical);

        tank.param.critical = 100 * antA.cparam.perception;
        var critical = PlayerTurn(ants[0]).m_list.Select(i => i.param).OfType<EngineLogParser.DamageParam>().Single(d => d.IsLogDamageOnly());
        Assert.True(critical.bCritical);
        Assert.Equal(2 * normal.damage_hp, critical.damage_hp);

        int hpB = ants[1].m_unitParam.hp;
        antB.param.avoidance = 2 * tank.cparam.hit;
        AIFightEngine.param_set(antB);
        var miss = PlayerTurn(ants[1]).m_list.Select(i => i.param).OfType<EngineLogParser.DamageParam>().Single(d => d.IsLogDamageOnly());
        Assert.True(miss.bMiss);
        Assert.Equal(hpB, ants[1].m_unitParam.hp);
    }

    // An enemy action of type 0 (normal attack) goes on to the hit and damage step and hurts the party.
    [Fact]
    public void EnemyNormalAttackDealsDamage()
    {
        Login();
        StartBattle(game, "EN_00001");
        foreach (var e in AIFightEngine.enemyList.Where(e => e.active()))
        {
            e.hp = e.hp_max = 100000;
            e.param.offense = 1000;
            AIFightEngine.param_set(e);
        }
        var actions = Global.param.master.mst_battle_action_list;
        var act = actions["ACT_G_0000"];
        var plain = new NR_parts_mst_battle_action();
        Assert.True(plain.initialize(new Dictionary<object, object> { { "battle_action_id", "ACT_G_0000" }, { "name", "Attack" },
            { "battle_action_type", 0 }, { "attribute_type", 0 }, { "target_type_1", 1 }, { "target_type_2", 1 }, { "target_type_3", 0 },
            { "action_count", "1" }, { "special_hit_probability", 0 }, { "success_probability", 0 }, { "effective_value", 0 },
            { "limit_count", -1 }, { "comment", "" }, { "description", "" } }));
        actions["ACT_G_0000"] = plain;
        try
        {
            double hp = AIFightEngine.playerList.Concat(AIFightEngine.tankList).Sum(c => c.hp);
            for (int i = 0; i < 40; i++)
                Turn();
            Assert.True(AIFightEngine.playerList.Concat(AIFightEngine.tankList).Sum(c => c.hp) < hp);
        }
        finally { actions["ACT_G_0000"] = act; }
    }

    // Fight_Attack(6) / escapePC: the party's speed over the fastest enemy's is its escape chance in percent.
    [Fact]
    public void FastPartyRunsAwayWithoutRewards()
    {
        Login();
        StartBattle(game, "EN_00001");
        BattleUnit leader = Battle2Info.roundData.GetLeader();
        AIFightEngine.CHARADATA_AI tank = AIFightEngine.tankList[leader.engine_index];
        tank.param.speed = 1000;
        AIFightEngine.param_set(tank);
        EngineLogParser s = null;
        for (int i = 0; i < 20 && s == null; i++)
        {
            BattleUnit cur = AIFightQuery.IsRoundEnd() ? null : Battle2Info.roundData.GetCurUnit();
            if (cur == null || !cur.bPlayerOrEnemy) { Turn(); continue; }
            Battle2Info.inputcmd.Clear();
            Assert.True(AIFightQuery.Fight_check(out s, 0));
            Battle2Info.inputcmd.command = COMMANDTYPE.RUN;
            s = AIFightQuery.Fight();
        }
        Assert.Contains(s.m_list, i => i.param.IsLogParam(AIFightEngine.LP.ESCAPE) && !((EngineLogParser.DamageParam)i.param).bMiss);
        Assert.Equal(WINLOSE.UNDECIDED, AIFightQuery.CheckWinLose());
        Assert.All(Monsters, a => Assert.True(a.m_unitParam.hp > 0));
        Assert.Equal(0, AIFightQuery.RESULT_GetTotalGold());
    }

    // S_CONTINUE_YES (SetContinue → contParamSet) after a battle lost while the leader's tank slept: the party comes back
    // with its tanks awake, so the continued battle goes on.
    [Fact]
    public void ContinueAfterALossWakesTheTanks()
    {
        Login();
        StartBattle(game, "EN_00001");
        AIFightEngine.CHARADATA_AI tank = AIFightEngine.tankList[Battle2Info.roundData.GetLeader().engine_index];
        tank.bAbnr_exclusion = 2;
        foreach (var p in AIFightEngine.playerList.Where(p => p.active()))
            p.dead = true;
        Assert.True(AIFightQuery.CheckAllPlayerDied());
        AIFightQuery.SetContinue();
        Assert.Equal(0, tank.bAbnr_exclusion);
        Assert.False(AIFightQuery.CheckAllPlayerDied());
    }

    // S_START's save (Battle2Restore) and the resume path (Battle2Coordinator.Start in RESUME mode, S_START's Init(true)),
    // of a battle that a resume with no file started.
    [Fact]
    public void SavedBattleIsRestoredAndFoughtOn()
    {
        Login();
        // No restore file (as Battle2DbgSelScene2's resume with none set): Battle2Coordinator.Start in RESUME mode starts
        // the battle as new and its first state sends BATTLESTART; the managers and S_START take their new battle's branches.
        Battle2Restore.DeleteRestoreFile();
        MLResumeControl.m_recordScenes.Clear();
        MLResumeControl.RecordScene("Battle2Scene");
        Battle2Info.m_encount_id = "EN_00001";
        Battle2Info.m_startMode = STARTMODE.RESUME;
        var go = new GameObject("Battle2Coordinator");
        Object.DontDestroyOnLoad(go);
        go.AddComponent<Battle2Coordinator>();
        game.RunUntil(() => false, 1);
        go.SetActive(false);
        Battle2Coordinator.V.m_roundcntl = go.AddComponent<Battle2AIRoundControl>();
        Assert.Equal(STARTMODE.NORMAL, Battle2Info.m_startMode);
        FacilityLogin.Wait(game, () => Com.BATTLESTART_bOk);
        SetUpNewBattle();
        Assert.Equal(2, Monsters.Count);

        PlayerTurn(Monsters[0]);
        Battle2Restore.SaveAsync();
        var hps = Battle2Info.roundData.units.Select(u => u.m_unitParam == null ? -1 : u.m_unitParam.hp).ToList();
        int round = AIFightEngine.roundCount, turn = AIFightEngine.turnCount;

        Battle2Info.Destroy();
        AIFightQuery.Destroy();
        AIFightEngine.enemyList = null;
        Battle2Info.m_startMode = STARTMODE.RESUME;
        Assert.True(Battle2Restore.Restore());
        Battle2Info.InitAfterLoad();
        Battle2Info.enemyData.InitAfterLoad();
        Battle2Info.plyrData.InitAfterLoad();
        AIFightQuery.Init(true);
        Battle2Info.plyrData.charas.ForEach(i => i.BATTLE_BEGIN());
        Battle2Info.enemyData.monsters.ForEach(i => i.BATTLE_BEGIN());
        AIFightQuery.UpdateParameters();

        Assert.Equal(hps, Battle2Info.roundData.units.Select(u => u.m_unitParam == null ? -1 : u.m_unitParam.hp).ToList());
        Assert.Equal(round, AIFightEngine.roundCount);
        Assert.Equal(turn, AIFightEngine.turnCount);
        Assert.Equal(WINLOSE.WIN, FightToEnd());
        Battle2Restore.DeleteRestoreFile();
        Object.Destroy(go);
    }

    // The camera tool's shot with an absolute place and a look-at point: the camera goes to its place and faces the point.
    [Fact]
    public void AbsoluteShotFacesItsLookAtPointFromItsPlace()
    {
        var cam = new GameObject("ShotCamera").AddComponent<Camera>();
        var shot = new CT_CameraRawData { pos = new Vector3(10, 0, 0), lookMode = CT_LOOKATMODE.POSITION, lookAtPosition = new Vector3(0, 0, 10), m_seqData = new CT_SequeceData("cam") };
        CT_Actions.ChangeCamera(cam, shot);
        Assert.Equal(shot.pos, cam.transform.position);
        Assert.InRange(Vector3.Angle(cam.transform.forward, shot.lookAtPosition - shot.pos), 0f, 0.1f);
        Object.Destroy(cam.gameObject);
    }

    // A camera tool sequence, started and played as the battle camera manager does: a shot whose clip plays to its end goes
    // on to the shot linked after it.
    [Fact]
    public void SequenceShotGoesOnToTheLinkedShotWhenItsClipEnds()
    {
        var data = new CT_FILEDATA();
        var tool = new GameObject("CameraData", typeof(Animation));
        tool.AddComponent<CT_SaveData>().data = data;
        foreach (var clip in new[] { "first", "next" })
        {
            data.list.Add(new CT_CameraRawData { name = clip, m_seqData = new CT_SequeceData("cam") });
            data.list.Last().m_seqData.m_argsAct.AddRange(new[] { new CT_ArgItem(), new CT_ArgItem { useType = CT_ARGTYPE.STRING, s = clip } });
            tool.animation.AddClip(new AnimationClip { name = clip, length = 0.31f }, clip);
        }
        data.list[0].m_seqData.m_next_guid = data.list[1].guid;
        var cam = new GameObject("ShotCamera").AddComponent<Camera>();
        CT_Util.RUNTIME_START(tool, cam);
        game.RunUntil(() => false, 5);
        Assert.True(CT_Util.RUNTIME_PLAY("first", cam));
        Assert.True(game.RunUntil(() => !cam.animation.IsPlaying("first"), 30));
        Assert.True(cam.animation.IsPlaying("next"));
        CT_Util.RUNTIME_END();
        Object.Destroy(cam.gameObject);
        Object.Destroy(tool);
    }

    // Models asked for under a mark of their own (as the battle's MONSTERMODELS and BATTLE_STAGE): once the mark has been
    // left, its next loads keep the models they ask for again, and the one they don't is freed when the mark is left again.
    [Fact]
    public void AMarksModelNotAskedForAgainIsFreed()
    {
        var ctl = AdvAssetBundleController.GetInstance();
        ABUtil.MARK models = ABUtil.NEW_MARK("TEST_MODELS"), other = ABUtil.NEW_MARK("TEST_OTHER");
        var zako = SysDef.ModelType.MONSTER_PS2_ZAKO;
        int kept = ctl.Request(models, zako, "mz9001", false), dropped = ctl.Request(models, zako, "mz9002", false);
        ctl.Request(other, zako, "mz9003", false);
        FacilityLogin.Wait(game, () => !ctl.IsLoading(kept) && !ctl.IsLoading(dropped));
        Assert.NotNull(ctl.GetObject(dropped));
        ctl.Request(models, zako, "mz9001", false);
        ctl.Request(other, zako, "mz9003", false);
        Assert.NotNull(ctl.GetObject(kept));
        Assert.Null(ctl.GetObject(dropped));
    }

    // The battle playback's sequencer (Battle2SequencePlay's) counts the steps still queued: none once they have run.
    [Fact]
    public void PlaybackSequencerCountsNoStepsOnceDrained()
    {
        var seq = new SimpleSequencerWparam();
        seq.Order((t, p) => { }, 0, null);
        Assert.Equal(1, seq.GetQueueCount());
        seq.Update();
        Assert.True(seq.IsDone());
        Assert.Equal(0, seq.GetQueueCount());
    }

    // A boss (enemy type 6) keeps its master record's stats unscaled, and its working copy holds them from the start, as
    // every other enemy's does: the party's escape chance counts its speed.
    [Fact]
    public void BossStartsWithItsWorkingStats()
    {
        Login();
        var ant = Global.param.master.GetMstEnemyData("EM_00001");
        FieldInfo type = typeof(NR_parts_mst_enemy).GetField("m_type", BindingFlags.Instance | BindingFlags.NonPublic);
        type.SetValue(ant, 6);
        try
        {
            StartBattle(game, "EN_00001");
            var bosses = AIFightEngine.enemyList.Where(e => e.active()).ToList();
            Assert.Equal(2, bosses.Count(e => e.character_class == 6));
            Assert.All(bosses, e => Assert.Equal(ant.speed, e.cparam.speed));
        }
        finally { type.SetValue(ant, 1); }
    }

    // The debug fight resolver (AIFightEngine_OLD) on a skill or an item command given no targets: the action is logged
    // with none hit.
    [Fact]
    public void DebugResolverTakesASkillOrItemWithNoTargets()
    {
        Login();
        StartBattle(game, "EN_00001");
        for (int i = 0; i < 10 && (AIFightQuery.IsRoundEnd() || !Battle2Info.roundData.GetCurUnit().bPlayerOrEnemy); i++)
            Turn();
        Battle2Info.inputcmd.Clear();
        Battle2Info.inputcmd.command = COMMANDTYPE.SKILL;
        Battle2Info.inputcmd.user_character_skill_id = 1;
        Assert.Single(AIFightEngine_OLD.Fight().m_list);
        Battle2Info.inputcmd.command = COMMANDTYPE.ITEM;
        Battle2Info.inputcmd.user_tool_id = 1;
        Assert.Single(AIFightEngine_OLD.Fight().m_list);
    }
}

