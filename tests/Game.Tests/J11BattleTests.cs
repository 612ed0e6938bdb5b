// J11 battle and issue 8 (the battle engine): a battle started and ended through the game's own requests against the
// game server stand-in, its rounds computed by Battle2AI's engine the way Battle2AIRoundControl's states call it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Battle2;
using Battle2AI;
using UnityEngine;
using Xunit;
using static BattleRun;

[Collection("game")]
public class J11BattleTests
{
    readonly GameSession game;
    public J11BattleTests(GameSession game) { this.game = game; }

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

    // Issue 8: AIFightQuery → AIFightEngineControl → AIFightEngine fight a party (a character, in or out of its tank)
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

    // J11 from a map encounter (J7/J8) or a dungeon room (J10): the map or DungeonScene changes to Battle2Scene;
    // battle/start_battle (Com.BATTLESTART) sends the area or the dungeon rank it came from, and the server rolls that
    // place's encounter, not the last battle's still in Battle2Info.m_encount_id → rounds → battle/end_battle
    // (Com.BATTLEEND) → gold and exp in the user data → the battle's exit (BACKTOPREVIOUSSCENE) goes back where it came from.
    [Theory]
    [InlineData("MapScene", "MapScene")]
    [InlineData("DungeonScene", "DungeonPreScene")]
    public void StartAndEndBattleBringTheRewardsToTheUser(string from, string back)
    {
        Login();
        long gold = Global.param.user.user_param.gold;
        long charaId = MLLocalCharaData.m_leader.user_character_id;
        int exp = Global.param.user.GetUserCharacterParamData(charaId).exp;
        Battle2DB.isEncountOnMap = from == "MapScene";   // as MapSetup4.S_ENCOUNT_END and DungeonScene.LoadBattle set it
        DungeonInfo.m_areaId = 1;
        DungeonInfo.m_dungeon_detail_id = "DD_00001";
        string rolled = from == "MapScene" ? Global.param.master.mst_map_encount_list.Values.Single(e => e.area_id == "1").encount_id_list
            : Global.param.master.GetMstDungeonDetailData("DD_00001").encount_id_list;
        game.RunUntil(() => !MLSceneManager.isChangingScene());
        AdvAssetBundleManager preloaded = null;
        if (from == "MapScene")
        {
            // In the map Battle2PreLoad (made by Boot) starts the area's battle ahead and loads its monsters' models; the map's
            // walk lets an encounter start once that is done (IsValidEncount).
            MLSceneManager.ChangeScene("MapScene");
            Assert.True(game.RunUntil(() => Application.loadedLevelName == "MapScene" && !MLSceneManager.isChangingScene()));
            Battle2PreLoad.Reset();
            FacilityLogin.Wait(game, () => Battle2PreLoad.IsValidEncount);
            preloaded = (AdvAssetBundleManager)typeof(Battle2PreLoad).GetField("m_aab", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<Battle2PreLoad>());
        }
        int built = game.Scenes.Count;
        MLSceneManager.ChangeScene("Battle2Scene");
        Assert.True(game.RunUntil(() => game.Scenes.Count > built && !MLSceneManager.isChangingScene()));
        Battle2Scene scene = Object.FindObjectOfType<Battle2Scene>();
        StartBattle(game, "EN_00003", from);
        Assert.Equal(rolled, Battle2DB.encount_id);
        Assert.False(string.IsNullOrEmpty(Battle2Info.comData.token));
        Assert.Equal(2, Battle2Info.comData.encount_enemies.Length);
        if (preloaded != null)
            Assert.All(Battle2Info.comData.encount_enemies, e => Assert.IsType<GameObject>(preloaded.GetObject(SysDef.ModelType.MONSTER_PS2_ZAKO, Battle2DB.Get_EnemyData(e.enemy_id).model)));
        Assert.Equal(WINLOSE.WIN, FightToEnd());
        Battle2Info.roundData.winlosing = WINLOSE.WIN;   // S_BATTLE_END on a win

        int getGold = AIFightQuery.RESULT_GetTotalGold(), getExp = AIFightQuery.RESULT_GetTotalExp();
        Assert.True(getGold > 0 && getExp > 0);
        // The engine's drop rolls at the battle's end, set here: none for the first ant, one for the second.
        var kills = AIFightEngine.killEnemy.Where(k => k.dropitem >= 0).ToList();
        kills.ForEach(k => k.dropitem = 0);
        kills.Last().dropitem = 1;
        var ant = Global.param.master.GetMstEnemyData(kills.Last().enemy_id);
        Com.BATTLEEND();
        Assert.True(game.RunUntil(() => Com.BATTLEEND_bOk));
        Assert.Contains(Com.BATTLEEND_RES.drop_item.Single().item_id, new[] { ant.drop_item_id_ur, ant.drop_item_id_sr, ant.drop_item_id_r, ant.drop_item_id_uc, ant.drop_item_id_c });
        Assert.Equal(gold + getGold, Global.param.user.user_param.gold);
        Assert.Equal(exp + getExp, Global.param.user.GetUserCharacterParamData(charaId).exp);
        Assert.False(Battle2Restore.ExistsFile());

        Assert.NotNull(TankAssemblerAPI.TankDatas);   // opened by Battle2TeamSetup's LoadData for the party's tanks
        built = game.Scenes.Count;
        scene.SendMessage("BACKTOPREVIOUSSCENE");
        Assert.True(game.RunUntil(() => game.Scenes.Count > built));
        Assert.Equal(back, game.Scenes[built]);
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
}

