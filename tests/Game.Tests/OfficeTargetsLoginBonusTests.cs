// Hunter office targets and wanted list after won battles, and the login bonus chosen by the my-page top, through
// the game's own requests and MypageTopUtility, answered by the game server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared "game" collection keeps these tests from running in parallel with the other classes
/// that drive the same Global.param state.
/// </summary>
[Collection("game")]
public class OfficeTargetsLoginBonusTests
{
    readonly GameSession s;
    /// <summary>
    /// xUnit builds a new instance for each test, so FacilityLogin.Ensure runs before every test
    /// here.
    /// </summary>
    public OfficeTargetsLoginBonusTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    // A won battle, started and ended with the battle's own requests (as Battle2.Com); the field sends the wanted id when
    // it meets a wanted monster.
    void Win(string mapId, string areaId, string wantedId)
    {
        // The wanted id is passed only when the battle is against a wanted monster; a plain win
        // passes null.
        var start = new NReq_battle_start_battle();
        start.start(mapId, null, areaId, wantedId, 0, null, null);
        FacilityLogin.Wait(s, start.isDone);
        // The start's answer carries the wanted list, which goes into the master data before the
        // battle ends.
        Global.param.master.SetMstWantedList(start.getResponseData().wanted);
        var end = new NReq_battle_end_battle();
        // The end is matched to the start by its battle_token; the other arguments are zeros and
        // empty JSON objects.
        end.start(start.getResponseData().battle_token, 1, 0, 0, 0, "{}", "{}", "{}", "{}", "{}", "", "{}");
        FacilityLogin.Wait(s, end.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(end.getResponseData().header));
    }

    [Fact]
    public void WinsCountTowardsTheTargetsAndTheWantedList()
    {
        var targets = new NReq_hunteroffice_get_target();   // as Panel_Target
        targets.start();
        FacilityLogin.Wait(s, targets.isDone);
        Global.param.master.SetMstTargetList(targets.getResponseData().target);
        Global.param.user.SetUserTargetList(targets.getResponseData().user_target);
        var target = targets.getResponseData().target.First();
        // A target with no user row yet counts as 0 wins through DefaultIfEmpty; Single throws if
        // the user has two rows for one target.
        int wins = Global.param.user.user_target_list.Values.Where(t => t.target_id == target.target_id).Select(t => t.win_count).DefaultIfEmpty(0).Single();
        var encounter = Global.param.master.mst_map_encount_list.Values.First();
        Win(encounter.map_id, encounter.area_id, null);
        targets = new NReq_hunteroffice_get_target();
        targets.start();
        FacilityLogin.Wait(s, targets.isDone);
        Global.param.user.SetUserTargetList(targets.getResponseData().user_target);
        // A plain win only has to raise the target's count, not by an exact amount.
        Assert.True(Global.param.user.user_target_list.Values.Single(t => t.target_id == target.target_id).win_count > wins);

        var wanted = new NReq_hunteroffice_get_wanted();   // as Panel_MonsterWanted
        wanted.start();
        FacilityLogin.Wait(s, wanted.isDone);
        var bounty = wanted.getResponseData().wanted.First();
        int beaten = wanted.getResponseData().user_wanted.Where(w => w.wanted_id == bounty.wanted_id).Select(w => w.win_count).DefaultIfEmpty(0).Single();
        Win(bounty.map_id, null, bounty.wanted_id);
        wanted = new NReq_hunteroffice_get_wanted();
        wanted.start();
        FacilityLogin.Wait(s, wanted.isDone);
        Global.param.user.SetUserWantedList(wanted.getResponseData().user_wanted);
        // Unlike the targets, a wanted win must add exactly one, e.g. 2 before gives 3 after.
        Assert.Equal(beaten + 1, Global.param.user.user_wanted_list.Values.Single(w => w.wanted_id == bounty.wanted_id).win_count);

        // The office's reward (HunterOfficeScene.ReqReceiveRewaed) pays the bounty; Panel_RewardOk plays its row.
        long gold = Global.param.user.user_param.gold;
        // There is no callback, so the finished request is polled through isDone.
        var reward = new NReq_hunteroffice_receive_reward();
        reward.start(null);
        FacilityLogin.Wait(s, reward.isDone);
        var res = reward.getResponseData();
        Global.param.user.SetUserParam(res.user_param);
        Assert.Equal(new[] { bounty.wanted_id }, res.user_wanted.Select(w => w.wanted_id));
        // The gold expected is the old gold plus the bounty, every target row's gold and every
        // quest row's gold. For example, 1000 + 300 with no target or quest rows gives 1300.
        Assert.Equal(gold + bounty.gold + res.user_target.Sum(t => t.master_data.gold)
            + res.user_quest.Sum(q => Global.param.master.GetMstQuestData(q.quest_id).gold), Global.param.user.user_param.gold);
    }

    [Fact]
    public void ALoginsBonusOpensTheBonusPanelOnceAndPaysOut()
    {
        NReq_mypage_top.ResponseData top = null;
        int next = -1;
        // This first call takes in the bonuses of earlier logins, so only the login below leaves
        // rows unchecked.
        MypageTopUtility.ExecMyPageTop((res, n) => { top = res; next = n; });   // what earlier logins gave is seen
        FacilityLogin.Wait(s, () => top != null);
        long gold = Global.param.user.user_param.gold;
        bool in_ = false;
        Global.param.RequestLogin(0, r => in_ = true);   // as the title's start
        FacilityLogin.Wait(s, () => in_);
        top = null;
        MypageTopUtility.ExecMyPageTop((res, n) => { top = res; next = n; });
        FacilityLogin.Wait(s, () => top != null);
        // 5 is the step ExecMyPageTop reports after a login with new bonus rows; the third call's
        // 0 shows it is not reported twice.
        Assert.Equal(5, next);
        // Unchecked history rows (is_check 0 or below) are mapped to their login_bonus rows by id;
        // Single throws if an id has no bonus row or more than one.
        var rows = top.user_login_bonus_history.Where(h => h.is_check <= 0).Select(h => top.login_bonus.Single(b => b.login_bonus_id == h.login_bonus_id)).ToList();   // this login's, a day of each campaign
        Assert.Contains(rows, b => b.type == 2);
        // Only rows whose item_id is "gold" add to the gold; other items leave it as it was.
        Assert.Equal(gold + rows.Where(b => b.item_id == "gold").Sum(b => b.item_num), Global.param.user.user_param.gold);

        top = null;
        MypageTopUtility.ExecMyPageTop((res, n) => { top = res; next = n; });
        FacilityLogin.Wait(s, () => top != null);
        Assert.Equal(0, next);

        // Menu → LoginbBonusUi lists the long campaign's days (type 2), those reached marked ended.
        var ui = new GameObject("LoginBonusUi").AddComponent<LoginbBonusUi>();
        // The list's grid, scroll view and icon parts are built here as plain objects in place of
        // the screen's prefab.
        ui.itemViewArea = new GameObject("Area").AddComponent<UIGrid>().transform;
        ui.scroll = new GameObject("Scroll").AddComponent<UIScrollView>();
        var icon = new GameObject("Icon").AddComponent<LoginBonusDataItem>();   // the list's icon prefab
        T Part<T>(string name) where T : Component { var go = new GameObject(name); go.transform.parent = icon.transform; return go.AddComponent<T>(); }
        icon.nameLabel = Part<UILabel>("Name");
        icon.numLabel = Part<UILabel>("Num");
        icon.dayLabel = Part<UILabel>("Day");
        icon.icon = Part<UISprite>("IconSprite");
        icon.endMark = Part<UIWidget>("End").gameObject;
        ui.listIconObj = icon.gameObject;
        ui.Init();
        var campaign = top.login_bonus.Where(b => b.type == 2).ToList();
        // Init fills the grid asynchronously, so the wait lasts until there is one icon per type-2
        // row.
        FacilityLogin.Wait(s, () => ui.itemViewArea.GetComponentsInChildren<LoginBonusDataItem>().Length == campaign.Count);
        int reached = top.user_login_bonus_history.Max(h => h.days);
        // Days at or below the highest reached day show the end mark. If day 3 is reached in a
        // 7-day campaign, 3 icons are marked.
        Assert.Equal(campaign.Count(b => b.days <= reached), ui.itemViewArea.GetComponentsInChildren<LoginBonusDataItem>().Count(i => i.endMark.activeSelf));
        // Both objects live outside any scene unload, so they are destroyed here to keep them out
        // of later tests.
        Object.Destroy(ui.gameObject);
        Object.Destroy(icon.gameObject);
    }
}
