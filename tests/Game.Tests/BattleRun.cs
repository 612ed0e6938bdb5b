// Test helper for the battle engine's rule tests (BattleTests' engine cases, BattleAbnormalTests): a new battle
// set up and its turns run the way Battle2Coordinator.Start, the team/enemy managers and Battle2AIRoundControl's states do
// it, without the scene's models, camera and UI, so a test can set the engine's numbers between the steps. The battle as
// the player has it runs through Battle2Scene's own tree (Battle2SceneTree).
using System.Collections.Generic;
using System.Linq;
using Battle2;
using Battle2AI;
using UnityEngine;

static class BattleRun
{
    // What Battle2Coordinator.Start, the team/enemy managers and the round control's S_START do for a new battle, after
    // MLSceneManager recorded the change to Battle2Scene from a debug scene, which leaves the battle the chosen encounter.
    public static void StartBattle(GameSession game, string encountId)
    {
        MLResumeControl.m_recordScenes.Clear();
        MLResumeControl.RecordScene("Battle2Scene");
        var go = new GameObject("Battle2Coordinator");
        go.SetActive(false);
        Battle2Coordinator.V = go.AddComponent<Battle2Coordinator>();
        Battle2Coordinator.V.m_roundcntl = go.AddComponent<Battle2AIRoundControl>();
        Battle2Info.m_startMode = STARTMODE.NORMAL;
        Battle2Info.m_encount_id = encountId;
        MLLocalCharaData.StartFromNewBattle();
        Battle2Info.Init();
        Com.BATTLESTART();
        FacilityLogin.Wait(game, () => Com.BATTLESTART_bOk);
        SetUpNewBattle();
    }

    // What Battle2Coordinator's S_BATTLE_START_COM (once BATTLESTART is answered), the team/enemy managers and the round
    // control's S_START do for a new battle.
    public static void SetUpNewBattle()
    {
        Battle2Info.Init2();
        AIFightQuery.Reset_Tutorial();
        Battle2Info.enemyData.Init();
        Battle2Info.plyrData.Init();
        Battle2Info.roundData.Init();
        AIFightQuery.Init(false);
        Battle2Info.plyrData.charas.ForEach(i => i.BATTLE_BEGIN());
        Battle2Info.enemyData.monsters.ForEach(i => i.BATTLE_BEGIN());
        AIFightQuery.UpdateParameters();
    }

    public static List<BattleUnit> Monsters { get { return Battle2Info.roundData.units.Where(u => !u.bPlayerOrEnemy && u.m_monsterData.monsterAlive != ALIVEDEAD.NONE).ToList(); } }

    // One unit's turn (S_ACTIONVALUE_CONFIRM → S_PLAYER_ACTION / S_ENEMY_ACTION → ..._PROCESS → ..._END); the player
    // attacks the given monster (the first one still standing by default), or leaves the choice to AUTO. Null when the
    // round ended instead.
    public static EngineLogParser Turn(BattleUnit target = null, COMMANDTYPE command = COMMANDTYPE.ATTACK)
    {
        AIFightQuery.UpdateParameters();
        if (AIFightQuery.IsRoundEnd())
            return null;
        BattleUnit cur = Battle2Info.roundData.GetCurUnit();
        if (cur.bPlayerOrEnemy)
            Battle2Info.inputcmd.Clear();
        EngineLogParser scenario;
        if (AIFightQuery.Fight_check(out scenario, 0))
        {
            if (cur.bPlayerOrEnemy)
            {
                Battle2Info.inputcmd.command = command;
                Battle2Info.inputcmd.targets_from_GetTargets = new List<int> { (target ?? Monsters.First(m => m.m_unitParam.hp > 0)).index };
            }
            scenario = AIFightQuery.Fight();
        }
        AIFightQuery.Renew();
        AIFightQuery.UpdateParameters();
        return scenario;
    }
}
