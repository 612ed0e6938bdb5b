// J37 salon hire (MLReqCompEmploy), J38 employ ranking and J39 comrades (search, request, accept), through the salon's
// and comrade screens' own request components and requests, answered by the game server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class J37SalonComradeTests
{
    readonly GameSession s;
    public J37SalonComradeTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static T Answer<T>(GameSession s, NRequestBase req, System.Func<T> res) { FacilityLogin.Wait(s, req.isDone); return res(); }

    // As HelperList: the helpers the salon offers.
    NR_parts_user_summary[] Helpers()
    {
        var req = new NReq_salon_search_helper();
        req.start(0, 0, 0, 0, 0, 0, 0, 20);
        return Answer(s, req, () => req.getResponseData().user_summary);
    }

    [Fact]
    public void HiringAHelperAddsTheirCharacterAndCountsInTheRanking()
    {
        var helper = Helpers().First(h => h.user_id != Global.param.user.user_detail.helper_user_id);
        var ranking = new NReq_salon_get_employ_ranking();   // as Panel_Ranking
        ranking.start(0, 20);
        int before = Answer(s, ranking, () => ranking.getResponseData().ranking_employ_extended.Where(r => r.ranking_employ.user_id == helper.user_id).Select(r => r.ranking_employ.employ_count).DefaultIfEmpty(0).Single());

        FacilityLogin.ModalManager();
        var go = new GameObject("Employ");
        Object.DontDestroyOnLoad(go);   // the start's own scene changes go on meanwhile
        var employ = go.AddComponent<MLReqCompEmploy>();   // as ModalEmployCheck
        s.RunUntil(() => false, 1);
        bool hired = false;
        employ.Request(helper.user_id, null, r => hired = true);
        // The hire ends (as ModalEmployCheck closes on it) once the helper's model is built for its photo (the art's
        // blank placeholders) and the voice packs are in; the shared model loader then serves the next request.
        FacilityLogin.Wait(s, () => hired);
        Assert.False(employ.m_bError);
        Assert.Equal(helper.user_id, Global.param.user.user_detail.helper_user_id);
        bool next = false;
        AvatarDataUtil.Instance.LoderInstance.RequestOneModel(SysDef.ModelType.AVATAR, "avatar_AG", o => next = true);
        FacilityLogin.Wait(s, () => next);
        Assert.Contains(Global.param.user.user_character_list.Values, c => c.helper_user_id == helper.user_id);

        var after = new NReq_salon_get_employ_ranking();
        after.start(0, 20);
        var rows = Answer(s, after, () => after.getResponseData().ranking_employ_extended);
        Assert.Equal(before + 1, rows.Single(r => r.ranking_employ.user_id == helper.user_id).ranking_employ.employ_count);
        var list = rows.OrderBy(r => r.ranking_employ.rank).Select(r => r.ranking_employ.employ_count).ToList();   // RankingList shows them by rank
        Assert.Equal(list.OrderByDescending(n => n), list);

        employ.Request(helper.user_id, null);   // the same helper again: the code the component alerts on
        FacilityLogin.Wait(s, () => employ.m_bIsDone);
        Assert.True(employ.m_bError);
        Object.Destroy(go);
    }

    // As HelperList._reqSearchHelper after the display-change and sort modals (the detail search's level range as it resets it).
    [Fact]
    public void TheHelperSearchShowsTheChosenClassInTheChosenOrder()
    {
        var go = new GameObject("SearchHelper");
        Object.DontDestroyOnLoad(go);
        var search = go.AddComponent<MLReqCompSearchHelper>();
        s.RunUntil(() => false, 1);
        System.Func<int, int, int, NR_parts_user_summary[]> find = (display, sort, alignment) =>
        {
            bool done = false;
            search.Request(display, sort, alignment, 1, 99, 0, 0, 25, r => done = true);
            FacilityLogin.Wait(s, () => done);
            return search.m_ResSearchHelper.user_summary;
        };
        Assert.All(find(5, 1, 1), h => Assert.Equal((int)MLConstantEnum.CHARACTER_CLASS.CLASS_ANIMAL, h.character_class));
        var hunters = find(1, 1, (int)ModalEmploySort.Alignment_Kind.Ascending);   // hunters, by login
        Assert.NotEmpty(hunters);
        Assert.All(hunters, h => Assert.Equal((int)MLConstantEnum.CHARACTER_CLASS.CLASS_HUNTER, h.character_class));
        Assert.Equal(hunters.OrderBy(h => System.DateTime.Parse(h.login_date)).Select(h => h.user_id), hunters.Select(h => h.user_id));
        Object.Destroy(go);
    }

    [Fact]
    public void AComradeFoundByPlayerIdIsAskedAndARequestToUsIsAccepted()
    {
        var friends = new NReq_friend_get_friend();
        friends.start();
        var known = Answer(s, friends, () => friends.getResponseData().user_summary.Select(u => u.user_id).ToList());
        var asking = new NReq_friend_get_friend_requests();
        asking.start();
        known.AddRange(Answer(s, asking, () => asking.getResponseData().user_friend.Select(f => f.user_id)));
        var stranger = Helpers().First(h => !known.Contains(h.user_id));
        var search = new NReq_friend_search_user();   // as Panel_Search.OnSearchClick
        search.start(stranger.player_id.ToString());
        var found = Answer(s, search, () => search.getResponseData());
        Assert.Equal(stranger.user_id, found.user_summary.user_id);

        var send = new NReq_friend_send_friend_request();   // as MLReqCompSendFriend (its success alert needs the modal prefab)
        send.start(found.user_summary.user_id);
        Assert.False(ErrorCheck.ResponceErrorCheck(Answer(s, send, () => send.getResponseData().header)));
        var mine = new NReq_friend_get_my_friend_requests();
        mine.start();
        Assert.Contains(Answer(s, mine, () => mine.getResponseData().user_friend), f => f.friend_user_id == stranger.user_id);
        FacilityLogin.ModalManager();
        var go = new GameObject("SendFriend");
        Object.DontDestroyOnLoad(go);
        var again = go.AddComponent<MLReqCompSendFriend>();   // as ModalSearchResult, asking twice
        s.RunUntil(() => false, 1);
        bool already = false;
        again.Request(Global.param.user_id, stranger.user_id, null, null, c => already = true);
        FacilityLogin.Wait(s, () => again.m_bIsDone);
        Assert.True(already);

        var asked = new NReq_friend_get_friend_requests();   // as ComradeNegoList, the requests to us
        asked.start();
        var request = Answer(s, asked, () => asked.getResponseData().user_friend.First());
        Assert.Contains(asked.getResponseData().user_summary, u => u.user_id == request.user_id);
        var accept = new NReq_friend_accept_friend_request();   // as ComradeNegoList._onApprovalClick
        accept.start(request.user_id);
        var res = Answer(s, accept, () => accept.getResponseData());
        Assert.False(ErrorCheck.ResponceErrorCheck(res.header));
        Global.param.user.SetUserFriendList(res.new_user_friend);
        Assert.Contains(Global.param.user.user_friend_list.Values, f => f.friend_user_id == request.user_id && f.status == 1);
        Assert.DoesNotContain(res.user_friend, f => f.user_id == request.user_id);
        Object.Destroy(go);
    }
}
