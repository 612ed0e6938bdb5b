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

    // An enemy's hide action (battle action type 29): num_a..num_b is its chance in percent, here 30.
    [Fact]
    public void EnemyHidesAtItsPercentChance()
    {
        var (_, tank) = Start("EN_00001");
        AIFightEngine.CHARADATA_AI enemy = AIFightEngine.enemyList.First(e => e.active());
        var actions = Global.param.master.mst_battle_action_list;
        var abnormals = Global.param.master.mst_battle_abnormal_list;
        var hide = new NR_parts_mst_battle_action();
        Assert.True(hide.initialize(new Dictionary<object, object> { { "battle_action_id", "ACT_T_HIDE" }, { "name", "Hide" },
            { "battle_action_type", 29 }, { "attribute_type", 0 }, { "battle_abnormal_id", "bdst_t_hide" }, { "target_type_1", 1 },
            { "target_type_2", 1 }, { "target_type_3", 0 }, { "action_count", "1" }, { "special_hit_probability", 0 },
            { "success_probability", 0 }, { "effective_value", 0 }, { "limit_count", -1 }, { "comment", "" }, { "description", "" } }));
        var hiding = new NR_parts_mst_battle_abnormal();
        Assert.True(hiding.initialize(new Dictionary<object, object> { { "battle_abnormal_id", "bdst_t_hide" }, { "name", "Hide" },
            { "type", 0 }, { "num_a", 30 }, { "num_b", 30 }, { "num_c", 1 }, { "num_d", 1 }, { "is_apply_tank", 0 }, { "is_apply_character", 0 } }));
        actions["ACT_T_HIDE"] = hide;
        abnormals["bdst_t_hide"] = hiding;
        int select = enemy.selectBattle;
        enemy.selectBattle = 0;
        var stat = enemy.battleStat[0];
        string id = stat.battle_action_id;
        stat.battle_action_id = "ACT_T_HIDE";
        try
        {
            int hidden = 0;
            for (int i = 0; i < 40; i++)
            {
                enemy.bHide = 0;
                AIFightEngine.battleCalc(enemy, tank);
                if (enemy.bHide == 1) hidden++;
            }
            Assert.InRange(hidden, 1, 29);
        }
        finally
        {
            stat.battle_action_id = id;
            enemy.selectBattle = select;
            enemy.bHide = 0;
            actions.Remove("ACT_T_HIDE");
            abnormals.Remove("bdst_t_hide");
        }
    }
}
