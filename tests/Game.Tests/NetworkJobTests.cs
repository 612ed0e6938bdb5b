// The game's request classes through NRequestBase to the game server stand-in,
// driven the way the title, menu and error code drive them, after the program's own start (Boot).
using System;
using UnityEngine;
using Xunit;

[Collection("game")]
public class NetworkJobTests
{
    readonly GameSession g;
    public NetworkJobTests(GameSession g)
    {
        this.g = g;
        // Requests schedule their loading indicator on MLDelayFunc, which is up after the start's first frame.
        Assert.True(g.RunUntil(MLDelayFunc.IsReady, 100));
    }

    // Runs frames until done; the answers come over HTTP, so the wait is bounded by time, not frames.
    void Wait(Func<bool> done, string what)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!g.RunUntil(done, 10) && clock.ElapsedMilliseconds < 15000)
            System.Threading.Thread.Sleep(2);
        Assert.True(done(), what);
    }

    T Reply<T>(Action<Action<T>> send) where T : class
    {
        T got = null;
        send(r => got = r);
        Wait(() => got != null, typeof(T).DeclaringType + ": no reply");
        return got;
    }

    // TitleScene's LOGIN step: create the account only when no player id is stored, keep the id it gets.
    NReq_base_login.ResponseData Login()
    {
        int create = Global.param.GetPlayerId() == -1 ? 1 : 0;
        Global.param.CreateDeviceToken();
        var res = Reply<NReq_base_login.ResponseData>(cb => Global.param.RequestLogin(create, r => cb(r)));
        Assert.True(res.user != null, "login: " + res.header.status + " " + res.header.error_code + " " + res.header.error_message);
        if (create == 1)
            Global.param.SavePlayerId(res.user.player_id);
        return res;
    }

    // TitleScene after the Start tap: fresh user/master stores, master data, the device id made on first boot, login.
    NReq_base_login.ResponseData TitleLogin()
    {
        Global.param.Init();
        bool master = false;
        RequestMasterData.StartRequest(() => master = true);
        Wait(() => master, "master data never finished");
        if (string.IsNullOrEmpty(Global.param.GetDeviceId()))
            Global.param.CreateDeviceId();
        return Login();
    }

    // The stored user (past the tutorial), as the title logs a previous run's device in.
    void EnsureLoggedIn()
    {
        if (Global.param.user?.user?.player_id != FacilityLogin.StoredPlayer || Global.param.user.user_detail == null || Global.param.master?.mst_dungeon_detail_list == null)
        {
            FacilityLogin.UseStoredUser();
            TitleLogin();
        }
    }

    [Fact]
    public void TitleStartUpRunsBaseStartMasterDataLoginPushAndMyPageTop()
    {
        var start = Reply<NReq_base_start.ResponseData>(cb => new NReq_base_start().start(r => cb(r)));
        Assert.Equal("ok", start.header.status);
        Assert.False(string.IsNullOrEmpty(start.resource_url));

        var login = TitleLogin();
        Assert.Equal("ok", login.header.status);
        Assert.Equal(login.user.player_id, Global.param.GetPlayerId());
        Assert.Equal(Global.param.GetDeviceId(), login.user.device_id);
        Assert.Same(login.user_detail, Global.param.user.user_detail);
        // The login's records point at master rows that get_master_data stored.
        Assert.NotNull(Global.param.master.GetMstOperatorData(login.user_detail.operator_id, false));
        Assert.NotEmpty(login.user_team);

        var push = Reply<NReq_user_set_push.ResponseData>(cb => new NReq_user_set_push().start(1, 1, Global.param.device_token, r => cb(r)));
        Assert.Equal("ok", push.header.status);
        Assert.Equal("11", push.user_push.flag_status);
        Assert.Equal(login.user.user_id, push.user_push.user_id);

        NReq_mypage_top.ResponseData top = null;
        int next = -2;
        MypageTopUtility.ExecMyPageTop((r, n) => { top = r; next = n; });
        Wait(() => top != null, "mypage/top: no reply");
        Assert.True(next >= 0, "mypage/top error " + top.header.error_code);
        Assert.Equal(login.user.user_id, top.user_param.user_id);
        Assert.Same(top.user_param, Global.param.user.user_param);
    }

    [Fact]
    public void SetCommentIsParsedIntoUserDetailAndShowsInTheNextLogin()
    {
        EnsureLoggedIn();
        var before = Global.param.user.user_detail;
        string text = "tnet " + Guid.NewGuid().ToString("N").Substring(0, 8);

        var res = Reply<NReq_user_set_comment.ResponseData>(cb => new NReq_user_set_comment().start(text, "hi", r => cb(r)));
        Assert.Equal("ok", res.header.status);
        Assert.Equal(text, res.user_detail.comment);
        Assert.Equal("hi", res.user_detail.appeal_comment);
        Assert.Equal(before.user_id, res.user_detail.user_id);
        Assert.Equal(before.user_team_id, res.user_detail.user_team_id);
        Assert.Equal(before.operator_id, res.user_detail.operator_id);

        var again = Login();
        Assert.Equal(text, again.user_detail.comment);
        Assert.Equal(text, Global.param.user.user_detail.comment);
    }

    static T Modal<T>() where T : Component
    {
        var modal = new GameObject(typeof(T).Name).AddComponent<T>();
        modal.gameObject.AddComponent<UIModal>();
        return modal;
    }

    static UILabel Label(Component owner) => new GameObject("label") { transform = { parent = owner.transform } }.AddComponent<UILabel>();

    [Fact]
    public void TakeOverCodeIssuedHereRedeemsOnANewDeviceOnlyWithItsPassword()
    {
        // The account to move: one a first boot made on the old device.
        Global.param.DeleteDevideId();
        TitleLogin();
        var account = Global.param.user.user;

        // Menu > Support > issue: user/begin_transition fills the code and password labels.
        var issue = Modal<UICodeIssueModal>();
        issue.myModal = issue.GetComponent<UIModal>();
        issue.idLabel = Label(issue); issue.codeLabel = Label(issue); issue.commentLabel = Label(issue);
        issue.Args(true);
        Wait(() => !string.IsNullOrEmpty(issue.codeLabel.text), "no transition code");
        string code = issue.idLabel.text, password = issue.codeLabel.text;

        // A fresh install on the new device: its own device id, no player id.
        Global.param.DeleteDevideId();
        string device = Global.param.CreateDeviceId();
        Assert.Equal(-1, Global.param.GetPlayerId());

        int Redeem(string c, string p)
        {
            var input = Modal<ModalTakeOverNgui>();
            input.myModal = input.GetComponent<UIModal>();
            input.codeLabel = Label(input); input.passLabel = Label(input);
            input.Args(0);
            input.codeLabel.text = c; input.passLabel.text = p;
            input.OnClickOK();
            Wait(() => input.Return() != 0, "finalize_transition: no result");
            return input.Return();
        }

        Assert.Equal(486, Redeem(code, password + "x"));
        Assert.Equal(-1, Global.param.GetPlayerId());
        Assert.Equal(485, Redeem(code, password));
        Assert.Equal(account.player_id, Global.param.GetPlayerId());
        Assert.Equal(486, Redeem(code, password));

        // The title's next start on this device: the stored device id and player id log into the moved account.
        Assert.Equal(device, Global.param.GetDeviceId());
        var login = Login();
        Assert.Equal(account.user_id, login.user.user_id);
        Assert.Equal(device, login.user.device_id);
    }

    [Fact]
    public void NgAnswersGoBackToTheCallerOrToTheErrorScene()
    {
        EnsureLoggedIn();
        // In the error scene (where the scenes' unset editor fields send the game), its flags cleared as its
        // return to the title clears them: no other error is pending.
        if (Application.loadedLevelName != "ErrorScene")
            MLSceneBase.ChangeErrorScene();
        Wait(() => Application.loadedLevelName == "ErrorScene", "no error scene");
        g.RunUntil(() => false, 10);
        Global.bCreateError = false;
        Global.response_header = null;

        // A refused comment: the caller gets the header (ProfileUi tests code 40), ErrorCheck flags nothing.
        var refused = Reply<NReq_user_set_comment.ResponseData>(cb => new NReq_user_set_comment().start(new string('x', 101), "", r => cb(r)));
        Assert.Equal("ng", refused.header.status);
        Assert.Equal(MLErrorCode.ERROR_CODE_USER_NAME_NG_WORD_ALERT, refused.header.error_code);
        Assert.Null(refused.user_detail);
        Assert.False(ErrorCheck.ResponceErrorCheck(refused.header, true));
        Assert.False(Global.bCreateError);

        // A login from a device the account has left (102): no callback; the header is kept for ErrorScene, which
        // shows "account moved" for it.
        bool called = false;
        new NReq_base_login().start(Guid.NewGuid().ToString(), 0, null, r => called = true);
        Wait(() => Global.response_header != null, "no error processing");
        g.RunUntil(() => called, 30);
        Assert.False(called);
        Assert.True(Global.bCreateError);
        Assert.Equal(MLErrorCode.ERROR_CODE_DEVICE_ID_OLD, Global.response_header.error_code);
    }

    // Saving and reading back the files themselves: MapRestoreTests (map, dungeon), BattleTests (battle).
    [Fact]
    public void TitleDropsResumeFilesWrittenInATutorialQuestAndKeepsTheOthers()
    {
        EnsureLoggedIn();
        MLLocalCharaData.Reset();
        DungeonInfo.m_mapId = "MP_resume";
        Battle2Info.plyrData = new Battle2.PLYRDATA();
        Battle2Info.roundData = new Battle2AI.RoundData { round = 2 };
        void SaveBoth() { MapRestore.Save(); Battle2Restore.Save(); }
        void TitleCheck() { Battle2Restore.DeleteRestoreFile_ifTutorialOn(); MapRestore.DeleteRestoreFile_ifTutorialOn(); }

        MLTutorialManager.StartTutorialQuest(MLConstantEnum.Tutorial.TP_TQ1_START);
        try
        {
            Assert.True(MLTutorialManager.IsTutorial());
            SaveBoth();
        }
        finally
        {
            MLTutorialManager.EndTutorialQuest(MLConstantEnum.Tutorial.TP_TQ1_END);
        }
        Assert.True(MapRestore.ExistsFile() && Battle2Restore.ExistsFile());
        TitleCheck();
        Assert.False(MapRestore.ExistsFile() || Battle2Restore.ExistsFile());

        SaveBoth();
        TitleCheck();
        Assert.True(MapRestore.ExistsFile() && Battle2Restore.ExistsFile());

        // MyPageScene's clean-up.
        Battle2Restore.DeleteRestoreFile();
        MapRestore.DeleteRestoreFile();
        Assert.False(MapRestore.ExistsFile() || Battle2Restore.ExistsFile());
    }
}
