// Salon hire (HelperList and its hire checks and completion), the employ ranking and comrades (search, request, accept), through the salon's
// and comrade screens' own request components and requests, answered by the game server stand-in.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class SalonComradeTests
{
    readonly GameSession s;
    public SalonComradeTests(GameSession s) { this.s = s; FacilityLogin.Ensure(s); }

    static T Answer<T>(GameSession s, NRequestBase req, System.Func<T> res) { FacilityLogin.Wait(s, req.isDone); return res(); }

    // As HelperList: the helpers the salon offers.
    NR_parts_user_summary[] Helpers()
    {
        var req = new NReq_salon_search_helper();
        req.start(0, 0, 0, 0, 0, 0, 0, 20);
        return Answer(s, req, () => req.getResponseData().user_summary);
    }

    static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // A helper card as the list's rows and the hire checks carry it.
    static MLUIHelperParts Card(Component parent, string name)
    {
        var card = Child<MLUIHelperParts>(parent, name);
        card.m_Btn = Child<UIButton>(card, "Btn");
        card.m_Btn.gameObject.AddComponent<UIToggle>();
        foreach (var f in new[] { "m_TxCharaName", "m_TxPlayerName", "m_TxLv", "m_TxRank", "m_TxComment" })
            typeof(MLUIHelperParts).GetField(f).SetValue(card, Child<UILabel>(card, f));
        card.m_SpJob = Child<UISprite>(card, "Job");
        card.m_SpFriend = Child<UISprite>(card, "Friend");
        card.m_TexCharaIcon = Child<UITexture>(card, "Icon");
        return card;
    }

    // The salon's helper list as its panel holds it: rows in a scrolled grid, pager, buttons, and the modals it opens (the
    // hire checks, first hire and replacing a helper, each with the hire request; the completion).
    static HelperList SalonList(Transform root)
    {
        var prefabs = new GameObject("Prefabs").transform;
        prefabs.parent = root;
        prefabs.gameObject.SetActive(false);
        var list = Child<HelperList>(Child<UIScrollView>(root, "Scroll"), "Grid");
        list.gameObject.AddComponent<UIGrid>();
        list.m_ScrollView = list.transform.parent.GetComponent<UIScrollView>();
        list.m_Prefab = Card(prefabs, "Row").gameObject;
        var pager = new GameObject("Pager");
        pager.SetActive(false);
        pager.transform.parent = root;
        list.m_Pager = pager.AddComponent<ML_UIPageChange>();
        list.m_Pager.m_bt_prev = Child<UIButton>(pager.transform, "Prev");
        list.m_Pager.m_bt_next = Child<UIButton>(pager.transform, "Next");
        list.m_Pager.m_tx = Child<UILabel>(pager.transform, "Page");
        pager.SetActive(true);
        list.m_TxNoElement = Child<UILabel>(list, "None");
        list.m_TxDisplayKind = Child<UILabel>(list, "Kind");
        list.m_TxSortOder = Child<UILabel>(list, "Sort");
        list.m_BtnStatus = Child<UIButton>(list, "Status");
        list.m_BtnEmploy = Child<UIButton>(list, "Employ");
        list.m_ModalManager = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"), root).GetComponentInChildren<UIModalManager>();
        list.m_ReqSearchHelper = list.gameObject.AddComponent<MLReqCompSearchHelper>();
        var simple = Child<ModalEmployCheckSimple>(prefabs, "CheckSimple");
        simple.gameObject.AddComponent<UIPanel>();
        simple.m_ReqEmploy = simple.gameObject.AddComponent<MLReqCompEmploy>();
        list.m_EmployCheckSimpleModal = simple.m_PassingData = simple.gameObject.AddComponent<UIModalPassingDataForECheckSimple>();
        simple.m_PassingData.m_EmployCheckSimpleModal = simple;
        simple.m_Helper = Card(simple, "Helper");
        var check = Child<ModalEmployCheck>(prefabs, "Check");
        check.gameObject.AddComponent<UIPanel>();
        check.m_ReqEmploy = check.gameObject.AddComponent<MLReqCompEmploy>();
        list.m_EmployCheckModal = check.m_PassingData = check.gameObject.AddComponent<UIModalPassingDataForEmployCheck>();
        check.m_PassingData.m_EmployCheckModal = check;
        check.m_NewHelper = Card(check, "New");
        check.m_OldHelper = Card(check, "Old");
        var comp = Child<ModalEmployComp>(prefabs, "Comp");
        comp.gameObject.AddComponent<UIPanel>();
        list.m_EmployCompModal = comp.m_PassingData = comp.gameObject.AddComponent<UIModalPassingDataForEmployComp>();
        comp.m_PassingData.m_EmployCompModal = comp;
        return list;
    }

    // An open modal of the salon's, once it shows (its WaitOpenUIModal processing done).
    T Shown<T>(HelperList list) where T : Component
    {
        T modal = null;
        FacilityLogin.Wait(s, () => (modal = list.m_ModalManager.GetComponentInChildren<T>()) != null && modal.GetComponent<UIPanel>().alpha == 1);
        return modal;
    }

    // The helper's row ticked, then Employ (HelperList.OnEmployClick).
    static void Employ(HelperList list, long userId)
    {
        int row = list.m_ListData.FindIndex(d => ((HelperList.HelperListData)d).m_UserSummary.user_id == userId);
        list.m_Materials[row].GetComponent<MLUIHelperParts>().m_Btn.GetComponent<UIToggle>().value = true;
        list.OnEmployClick();
    }

    // The completion's OK: the list asks its first page again.
    void Ok(HelperList list, ModalEmployComp comp)
    {
        var shown = list.m_ListData;
        comp.OnOKClick();
        FacilityLogin.Wait(s, () => list.m_ListData != shown);
    }

    [Fact]
    public void HiringAHelperAddsTheirCharacterAndCountsInTheRanking()
    {
        var scene = new GameObject("UI Root").AddComponent<UIRoot>();
        Object.DontDestroyOnLoad(scene.gameObject);   // the start's own scene changes go on meanwhile
        var list = SalonList(scene.transform);
        s.RunUntil(() => false, 1);
        bool listed = false;   // as Panel_Employ shows it
        list.m_ReqSearchHelper.Request(0, 1, 1, 1, 99, 0, 0, 15, r => { list.Initialize(15, 0, 1, 1, 99, 1, 0, 0, r.m_ResSearchHelper); listed = true; });
        FacilityLogin.Wait(s, () => listed);
        var helpers = list.m_ListData.Select(d => ((HelperList.HelperListData)d).m_UserSummary).ToArray();
        var helper = helpers[1];
        var ranking = new NReq_salon_get_employ_ranking();   // as Panel_Ranking
        ranking.start(0, 20);
        int before = Answer(s, ranking, () => ranking.getResponseData().ranking_employ_extended.Where(r => r.ranking_employ.user_id == helper.user_id).Select(r => r.ranking_employ.employ_count).DefaultIfEmpty(0).Single());

        // The first hire (no helper yet) asks the plain check; its yes hires, the check closes once the helper's model is
        // built for its photo (the art's blank placeholders) and the voice packs are in, and the completion opens.
        Assert.Equal(0, Global.param.user.user_detail.helper_user_id);
        Employ(list, helpers[0].user_id);
        Shown<ModalEmployCheckSimple>(list).OnYesClick();
        Ok(list, Shown<ModalEmployComp>(list));
        // Replacing that helper asks the check showing both; the hire goes the same way.
        Employ(list, helper.user_id);
        Shown<ModalEmployCheck>(list).OnYesClick();
        var comp = Shown<ModalEmployComp>(list);
        Assert.Null(list.m_ModalManager.GetComponentInChildren<ModalEmployCheck>());
        Assert.Equal(helper.user_id, Global.param.user.user_detail.helper_user_id);
        // The client holds one helper character, the new one's (MLReqCompEmploy writes a hire under its id).
        var hired = Assert.Single(Global.param.user.user_character_list, c => c.Value.helper_user_id != 0);
        Assert.Equal(helper.user_id, hired.Value.helper_user_id);
        Assert.Equal(hired.Key, Global.param.GetHelperCharacterId());
        // The shared model loader serves the next request.
        bool next = false;
        AvatarDataUtil.Instance.LoderInstance.RequestOneModel(SysDef.ModelType.AVATAR, "avatar_AG", o => next = true);
        FacilityLogin.Wait(s, () => next);
        Ok(list, comp);

        var after = new NReq_salon_get_employ_ranking();
        after.start(0, 20);
        var rows = Answer(s, after, () => after.getResponseData().ranking_employ_extended);
        Assert.Equal(before + 1, rows.Single(r => r.ranking_employ.user_id == helper.user_id).ranking_employ.employ_count);
        var order = rows.OrderBy(r => r.ranking_employ.rank).Select(r => r.ranking_employ.employ_count).ToList();   // RankingList shows them by rank
        Assert.Equal(order.OrderByDescending(n => n), order);

        // The same helper again: the code the hire request alerts on, and the check stays open.
        Employ(list, helper.user_id);
        var again = Shown<ModalEmployCheck>(list);
        again.OnYesClick();
        FacilityLogin.Wait(s, () => again.m_ReqEmploy.m_bIsDone);
        Assert.True(again.m_ReqEmploy.m_bError);
        Assert.Contains(Object.FindObjectsOfType<UIModalPassingDataForGeneralAlert>(), a => a.label.text == "解雇中なので、雇用することができません。");
        Assert.NotNull(list.m_ModalManager.GetComponentInChildren<ModalEmployCheck>());
        Object.Destroy(scene.gameObject);

        // After a login (base/login merges the characters) it is still the one helper.
        bool in_ = false;
        Global.param.RequestLogin(0, r => in_ = true);
        FacilityLogin.Wait(s, () => in_);
        Assert.Equal(hired.Key, Assert.Single(Global.param.user.user_character_list, c => c.Value.helper_user_id != 0).Key);
        Assert.Equal(hired.Key, Global.param.GetHelperCharacterId());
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
