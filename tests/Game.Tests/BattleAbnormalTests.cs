// Battle abnormal states: the moths' actions (mst_battle_action type 5 carrying an mst_battle_abnormal id) put the
// leader's tank to sleep and poison it; at the tank's own turn AIFightEngine takes the poison's share of its hp and the
// sleeping tank doesn't fight. Battle set up and rounds run by BattleRun.
using System.Collections.Generic;
using System.Linq;
using Battle2;
using Battle2AI;
using UnityEngine;
using Xunit;
using static BattleRun;

[Collection("game")]
public class BattleAbnormalTests
{
    readonly GameSession game;
    public BattleAbnormalTests(GameSession game) { this.game = game; Assert.True(game.RunUntil(MLDelayFunc.IsReady)); FacilityLogin.Ensure(game); }

    // A battle against the encounter with the party's saved state cleared: the leader and the tank it rides.
    (BattleUnit, AIFightEngine.CHARADATA_AI) Start(string encountId)
    {
        MLLocalCharaData.Reset();
        StartBattle(game, encountId);
        BattleUnit leader = Battle2Info.roundData.GetLeader();
        return (leader, AIFightEngine.tankList[leader.engine_index]);
    }

    [Fact]
    public void SleepAndPoisonFromTheMothsActAtTheTanksTurn()
    {
        var (leader, tank) = Start("EN_00003");
        Assert.True(leader.m_bGetInTank);
        List<BattleUnit> moths = Monsters;
        Assert.Equal(2, moths.Count);

        // The moths (perception far above the party's) strike by surprise before the leader can act; their
        // actions do no damage, only the ailment.
        double hp = tank.hp;
        for (int i = 0; i < 10 && (AIFightQuery.IsRoundEnd() || !Battle2Info.roundData.GetCurUnit().bPlayerOrEnemy); i++)
            Turn(leader);
        Assert.True(Battle2Info.roundData.GetCurUnit().bPlayerOrEnemy);
        Assert.Equal(hp, tank.hp);
        Assert.Equal(new[] { AIFightEngine.ABNORMAL_ID.POISON, AIFightEngine.ABNORMAL_ID.SLEEP }, tank.bAbnr_state.Select(a => a.type).OrderBy(t => t));
        Assert.True(leader.m_unitParam.abn_tank.Poison && leader.m_unitParam.abn_tank.Sleep);

        // The tank's turn: poison takes num_a percent of its hp_max (num_a = num_b, no roll); asleep, it doesn't fire.
        var poison = Global.param.master.mst_battle_abnormal_list["bdst_0000"];
        int[] mothHp = moths.Select(m => m.m_unitParam.hp).ToArray();
        EngineLogParser s = Turn(moths[0]);
        Assert.Equal(hp - (int)(tank.hp_max * poison.num_a / 100f), tank.hp);
        Assert.Equal(mothHp, moths.Select(m => m.m_unitParam.hp).ToArray());
        Assert.DoesNotContain(s.m_list, i => i.param.IsLogParam(AIFightEngine.LP.ATTACK) && i.param.unit_index == leader.index);
        Assert.True(leader.m_unitParam.abn_tank.Sleep);
    }

    // AUTO for a confused rider whose tank's selected weapon is out of ammo: an empty shot, then the turn passes on.
    [Fact]
    public void ConfusedTankWithNoAmmoPassesItsTurn()
    {
        var (leader, tank) = Start("EN_00001");
        Assert.True(leader.m_bGetInTank);
        AIFightEngine.playerList[leader.engine_index].bAbnr_state.Add(new AIFightEngine.ABNORMAL { type = AIFightEngine.ABNORMAL_ID.CONFUSE, group = AIFightEngine.ABNORMAL_GRP.TEMPORALY });
        tank.weaponStat[tank.selectWeapon].bullet_num = 0;
        for (int i = 0; i < 10 && (AIFightQuery.IsRoundEnd() || Battle2Info.roundData.GetCurUnit() != leader); i++)
            Turn();
        Assert.Equal(leader, Battle2Info.roundData.GetCurUnit());
        int round = AIFightEngine.roundCount, turn = AIFightEngine.turnCount;
        Assert.Contains(Turn(null, COMMANDTYPE.AUTO).m_list, i => i.param.IsLogParam(AIFightEngine.LP.MESSAGE));
        Assert.NotEqual((round, turn), (AIFightEngine.roundCount, AIFightEngine.turnCount));
    }

    // Two damage-over-time ailments on a tank the first one destroys: the second one doesn't strike the wreck again.
    [Fact]
    public void TankDestroyedByPoisonDiesOnce()
    {
        var (_, tank) = Start("EN_00001");
        Assert.True(AIFightEngine.setAbnormal(tank, AIFightEngine.ABNORMAL_ID.POISON));
        tank.bAbnr_state.Add(new AIFightEngine.ABNORMAL { type = AIFightEngine.ABNORMAL_ID.ACID, group = AIFightEngine.ABNORMAL_GRP.CONTINUOUS, num_a = 10, num_b = 10 });
        tank.hp = 1;
        int lp = tank.lp;
        for (int i = 0; i < 10 && !tank.dead; i++)
            Turn();
        Assert.True(tank.dead);
        Assert.Equal(lp - 1, tank.lp);
    }
}
