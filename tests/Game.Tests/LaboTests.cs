// LP recovery and revive/repair in the labo, after a battle whose end the battle's own code sends
// (Battle2.Com.BATTLESTART/BATTLEEND over the fight engine's result), answered by the game server stand-in.
using System.Linq;
using System.Reflection;
using Battle2;
using Battle2AI;
using UnityEngine;
using Xunit;

[Collection("game")]
public class LaboTests
{
    readonly GameSession s;
    public LaboTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    /// <summary>
    /// Each access reads the main team's records again from Global.param.user, so the values
    /// reflect the last Set… call.
    /// </summary>
    static NR_parts_user_team Team => AppUtility.GetMainTeam();
    static NR_parts_user_character_param Leader => Global.param.user.GetUserCharacterParamData(Team.leader_user_character_id);
    static NR_parts_user_tank LeaderTank => Global.param.user.GetUserTankData(Team.leader_user_tank_id);

    // A leader felled in an earlier battle is revived first, as the labo does.
    void StandTheLeaderUp()
    {
        // State 0 is a felled unit; the tests see 0 after a lost battle and 1 after revive.
        if (Leader.state == 0)
        {
            var revive = new NReq_labo_revive_character();
            revive.start(Leader.user_character_id, null);
            FacilityLogin.Wait(s, revive.isDone);
            Global.param.user.SetUserCharacterParam(revive.getResponseData().user_character_param);
        }
    }

    // A battle against the map's encounter that the party loses with the leader (and its tank) felled: the engine marks
    // a felled unit dead and spends one of its lives, as its damage step does.
    void LoseABattleWithTheLeaderDown()
    {
        StandTheLeaderUp();
        var go = new GameObject("Battle2Coordinator");
        // The object is inactive while the components are added, so their Awake and OnEnable don't
        // run.
        go.SetActive(false);
        Battle2Coordinator.V = go.AddComponent<Battle2Coordinator>();
        Battle2Coordinator.V.m_roundcntl = go.AddComponent<Battle2AIRoundControl>();
        Battle2Info.m_startMode = STARTMODE.NORMAL;
        // The first id of the first encounter record's comma-separated list: "a,b" gives "a".
        Battle2Info.m_encount_id = Global.param.master.mst_map_encount_list.Values.First().encount_id_list.Split(',')[0];
        // Local character data is rebuilt for a new battle before BATTLESTART sends it.
        MLLocalCharaData.Reset();
        MLLocalCharaData.StartFromNewBattle();
        Battle2Info.Init();
        Com.BATTLESTART();
        FacilityLogin.Wait(s, () => Com.BATTLESTART_bOk);
        // These run only after the start answer is in, then the engine's unit lists are read
        // below.
        Battle2Info.Init2();
        Battle2Info.enemyData.Init();
        Battle2Info.plyrData.Init();
        Battle2Info.roundData.Init();
        AIFightQuery.Init(false);
        // Index 0 of each list is taken as the leader and its tank. The LP assert in the first
        // test depends on that.
        foreach (var unit in new[] { AIFightEngine.playerList[0], AIFightEngine.tankList[0] })
        {
            unit.dead = true;
            unit.lp--;
        }
        // The round is marked lost before BATTLEEND sends the result.
        Battle2Info.roundData.winlosing = WINLOSE.LOSE;
        Com.BATTLEEND();
        FacilityLogin.Wait(s, () => Com.BATTLEEND_bOk);
        // Teardown clears the engine and battle data and the encounter id, so later tests start
        // without them.
        AIFightQuery.Destroy();
        Battle2Info.Destroy();
        Object.Destroy(go);
        Battle2Info.m_encount_id = null;
    }

    [Fact]
    public void ALifeLostInBattleIsRecoveredWithARecoveryPoint()
    {
        // LP is read before the battle, so the assert expects exactly one lost: 3 becomes 2.
        int lp = Leader.lp;
        LoseABattleWithTheLeaderDown();
        Assert.Equal(lp - 1, Leader.lp);
        long points = Global.param.user.user_param.recovery_pt;
        var req = new NReq_labo_recovery_character_lp_by_pt();   // as UiLpRexoveryConfirmModal: the points option, 1 point for 1 LP
        req.start(Leader.user_character_id, 1, null);
        FacilityLogin.Wait(s, req.isDone);
        var res = req.getResponseData();
        // Only error code 10 is ruled out here, not every error as ResponceErrorCheck does.
        Assert.NotEqual(10, res.header.error_code);
        Global.param.user.SetUserParam(res.user_param);
        // The returned record replaces the leader's entry by id.
        Global.param.user.user_character_param_list[res.user_character_param.user_character_id] = res.user_character_param;
        Assert.Equal(lp, Leader.lp);
        // One recovery point is spent for the one LP restored.
        Assert.Equal(points - 1, Global.param.user.user_param.recovery_pt);
    }

    [Fact]
    public void AFelledCharacterIsListedForReviveAndRevivedAndItsTankRepaired()
    {
        var go = new GameObject("Labo");
        var revive = go.AddComponent<Panel_LaboRevive>();
        // The private getItemNum is called through reflection with false; its count is compared
        // before and after.
        var listed = typeof(Panel_LaboRevive).GetMethod("getItemNum", BindingFlags.NonPublic | BindingFlags.Instance);
        StandTheLeaderUp();
        // The baseline is taken with the leader already standing, so the loss adds exactly one.
        int down = (int)listed.Invoke(revive, new object[] { false });
        LoseABattleWithTheLeaderDown();
        Assert.Equal(0, Leader.state);
        Assert.Equal(0, LeaderTank.state);
        Assert.Equal(down + 1, (int)listed.Invoke(revive, new object[] { false }));

        var req = new NReq_labo_revive_character();   // as LaboModalReviveCheck.CloseOk
        req.start(Leader.user_character_id, null);
        FacilityLogin.Wait(s, req.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(req.getResponseData().header, true));
        Global.param.user.SetUserCharacterParam(req.getResponseData().user_character_param);
        Assert.Equal(1, Leader.state);
        // Revive brings the count back to the baseline.
        Assert.Equal(down, (int)listed.Invoke(revive, new object[] { false }));

        long gold = Global.param.user.user_param.gold;
        // The repair cost is the tank's current max SP times 3: 120 SP costs 360 gold.
        int cost = MLMaxHpSp._createTankData(LeaderTank.user_tank_id).current_max_sp * 3;   // as LaboModalRepairCheck.Args
        var repair = new NReq_labo_repair_tank();   // as LaboModalRepairCheck.CloseOk
        repair.start(LeaderTank.user_tank_id, cost, null);
        FacilityLogin.Wait(s, repair.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(repair.getResponseData().header, true));
        Global.param.user.SetUserParam(repair.getResponseData().user_param);
        Global.param.user.SetUserTank(repair.getResponseData().user_tank);
        Assert.Equal(1, LeaderTank.state);
        Assert.Equal(gold - cost, Global.param.user.user_param.gold);
        // The panel's object is removed so later tests don't find it.
        Object.Destroy(go);
    }
}
