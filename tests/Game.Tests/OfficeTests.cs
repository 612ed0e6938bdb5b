// Hunter office (quest order, reward, rank-up) and the operator choice, through the office's own requests and setters.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class OfficeTests
{
    readonly GameSession s;
    public OfficeTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    [Fact]
    public void AnOrderedQuestOnceClearedPaysItsRewardGoldAndRanksUp()
    {
        var get = new NReq_hunteroffice_get_quest();
        get.start("", null);
        FacilityLogin.Wait(s, get.isDone);
        Global.param.master.SetMstQuestList(get.getResponseData().quest);
        Global.param.user.SetUserQuestList(get.getResponseData().user_quest);
        var quest = Global.param.user.user_quest_list.Values.First(q => q.status == 2 && q.master_data.is_repeat != 0);

        // Ordered, cleared and rewarded again until the hunter rank goes up.
        for (int i = 0; ; i++)
        {
            var order = new NReq_hunteroffice_begin_quest();   // as Panel_Quest
            order.start(quest.user_quest_id, null);
            FacilityLogin.Wait(s, order.isDone);
            Assert.False(ErrorCheck.ResponceErrorCheck(order.getResponseData().header));
            Global.param.user.SetUserQuestList(new[] { order.getResponseData().user_quest });
            Assert.Equal(3, Global.param.user.user_quest_list[quest.user_quest_id].status);
            // The cancel check Panel_Quest opens for an ordered quest: its title is the quest's progress text.
            var check = new GameObject("Throw").AddComponent<ModalThrowQuestCheck>();
            check.m_tx_title = check.gameObject.AddComponent<UILabel>();
            check.m_tx_num = new GameObject("Num").AddComponent<UILabel>();
            check.m_tx_msg = new GameObject("Msg").AddComponent<UILabel>();
            check.Args(Global.param.user.user_quest_list[quest.user_quest_id]);
            Assert.False(string.IsNullOrEmpty(check.m_tx_title.text));
            Assert.Equal(Global.param.master.GetMstQuestData(quest.quest_id).progress_description, check.m_tx_title.text);
            Object.Destroy(check.gameObject);

            var clear = new NReq_hunteroffice_complete_quest();   // what the field reports when the quest's goal is met
            clear.start(quest.user_quest_id, quest.quest_id, null);
            FacilityLogin.Wait(s, clear.isDone);
            long gold = Global.param.user.user_param.gold;
            int hr = Global.param.user.user_param.hr;
            var reward = new NReq_hunteroffice_receive_reward();   // as HunterOfficeScene.ReqReceiveRewaed
            reward.start(null);
            FacilityLogin.Wait(s, reward.isDone);
            var res = reward.getResponseData();
            Assert.False(ErrorCheck.ResponceErrorCheck(res.header, true));
            Global.param.master.SetMstTargetList(res.target);
            Global.param.user.SetUserQuestList(res.user_quest);
            Global.param.user.SetUserParam(res.user_param);
            // Panel_RewardOk plays one reward per quest row: the one cleared.
            Assert.Equal(new[] { quest.user_quest_id }, res.user_quest.Select(q => q.user_quest_id));
            Assert.Equal(gold + Global.param.master.GetMstQuestData(quest.quest_id).gold + res.user_target.Sum(t => t.master_data.gold), Global.param.user.user_param.gold);
            Assert.NotEqual(4, Global.param.user.user_quest_list[quest.user_quest_id].status);
            if (res.levelup_hr != null)
            {
                // Its rank-up shows hr - levelup_hr -> hr: from the rank before.
                Assert.True(Global.param.user.user_param.hr > hr);
                Assert.Equal(hr, Global.param.user.user_param.hr - res.levelup_hr.Value);
                break;
            }
            Assert.True(i < 5, "no rank-up");
        }
    }

    [Fact]
    public void ChoosingAnOperatorChangesTheUsersOperator()
    {
        var mst = new NReq_base_get_master_data();   // the lines as the title's master data load sets them
        mst.start("serif");
        FacilityLogin.Wait(s, mst.isDone);
        Global.param.master.SetMstSerifList(mst.getResponseData().serif);
        string old = Global.param.user.user_detail.operator_id;
        string other = old == "oprid_00002" ? "oprid_00001" : "oprid_00002";
        var req = new NReq_user_set_operator();   // as ModalSelectOperator
        req.start(other, null);
        FacilityLogin.Wait(s, req.isDone);
        Assert.False(ErrorCheck.ResponceErrorCheck(req.getResponseData().header));
        Global.param.user.SetUserDetail(req.getResponseData().user_detail);
        Assert.Equal(other, Global.param.user.user_detail.operator_id);
        // OperSelectModalController's voices: the old operator's farewell, then the new one's greeting.
        var bye = new LinesSelecter();
        bye.SelectLines(MLConstantEnum.SERIF.CHANGE_OPR_OUT, old);
        var hello = new LinesSelecter();
        hello.SelectLines(MLConstantEnum.SERIF.CHANGE_OPR_IN, other);
        Assert.Equal(("CHANGE_OPR_OUT", old), (bye.MstSerif.timing_id, bye.MstSerif.relate_id));
        Assert.Equal(("CHANGE_OPR_IN", other), (hello.MstSerif.timing_id, hello.MstSerif.relate_id));
    }
}
