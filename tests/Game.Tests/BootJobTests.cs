using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// Title start, tutorial, options, operator lines; and the tutorial-quest and volume rules they rest on.
[Collection("game")]
public class BootJobTests
{
    readonly GameSession game;
    public BootJobTests(GameSession game) { this.game = game; BootTitleStart.Run(game); FacilityLogin.Ensure(game); }

    [Fact]
    public void StartLoadsMasterDataLogsInAndDownloadsAudioAndMovie()
    {
        // The device a previous run left to the stored user (past the tutorial, no interrupted session, the terms not yet
        // agreed here), its downloads removed and a new run's empty model store.
        FacilityLogin.UseStoredUser();
        PlayerPrefs.DeleteKey("termsOfServiceAgree");
        MapRestore.DeleteRestoreFile();
        DungeonRestore.DeleteRestoreFile();
        Battle2Restore.DeleteRestoreFile();
        AppUtility.DeleteResources();
        typeof(AudioManager).GetField("fileList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);   // and no voice packs asked for yet
        BootTitleStart.FreshModels();
        var title = BootTitleStart.OpenTitle(game);
        // The title's own steps: the terms modal, whose OK brings the news; then the Start tap (master data, atlas, login,
        // audio and movie, END_INIT_SP's party load) goes on to MyPageScene.
        ModalAgreeNgui agree = null;
        Assert.True(BootTitleStart.Wait(game, () => (agree = title.m_ModalManager.GetComponentInChildren<ModalAgreeNgui>()) != null));
        agree.GetComponent<UIModal>().Close();
        Assert.True(BootTitleStart.Wait(game, () => UnityEngine.Object.FindObjectOfType<UIModalPassingDataForWebView>() != null));
        title.OnStartClick();
        Assert.True(BootTitleStart.Wait(game, () => Application.loadedLevelName == "MyPageScene"));
        Assert.Equal(FacilityLogin.StoredPlayer, Global.param.user.user.player_id);
        Assert.Equal(Global.param.user.user_detail.operator_id, Global.param.master.GetMstOperatorData(Global.param.user.user_detail.operator_id, false).operator_id);
        Assert.True(File.Exists(LocalFileManager.getPath() + "BGM_0.awb"));
        Assert.True(AudioDownLoader.Instance.IsVersionCached("BGM_1", AudioManager.AUDIO_TYPE.BGM));
        Assert.True(File.Exists(MovieDownloader.Instance.GetMoviewPath("MetalSagaPv")));
        // The main team's models, built from the art's blank placeholders.
        bool loaded = false;
        PartyLoadAPI.Procession(() => loaded = true);
        Assert.True(BootTitleStart.Wait(game, () => loaded));
        var team = Global.param.user.GetUserMainTeam();
        Assert.NotNull(AvatarAssemblerAPI.GetAvatarData(team.leader_user_character_id).model);
        Assert.NotNull(TankAssemblerAPI.GetTankData(team.leader_user_tank_id).model);

        // A first boot makes a new user, whose tutorial starts (TitleScene's scene change takes the "Start" route).
        var first = BootTitleStart.FirstBoot(game);
        try
        {
            Assert.True(first.user.player_id > 0);
            Assert.NotEqual(FacilityLogin.StoredPlayer, first.user.player_id);
            Assert.Equal(first.user.player_id, Global.param.GetPlayerId());
            Assert.Equal("", first.user.name);
            Assert.NotNull(Global.param.master.GetMstOperatorData(first.user_detail.operator_id, false));
            Assert.True(MLTutorialManager.IsTutorial());
            Assert.Equal(MLConstantEnum.Tutorial.TP_START, MLTutorialManager.GetTutorialStatus());
        }
        finally { MLTutorialManager.AbortTutorial(); }
    }

    // END_INIT_SP's party load waited for at once (PartyLoadAPI.Procession right after Load), while the model index is
    // still being built: the wait ends once the main team's models are loaded.
    [Fact]
    public void WaitingForThePartyLoadAtOnceWaitsForTheTeamsModels()
    {
        BootTitleStart.FreshModels();
        bool loaded = false;
        PartyLoadAPI.Load();
        PartyLoadAPI.Procession(() => loaded = true);
        Assert.True(BootTitleStart.Wait(game, () => loaded));
        var team = Global.param.user.GetUserMainTeam();
        Assert.NotNull(AvatarAssemblerAPI.GetAvatarData(team.leader_user_character_id)?.model);
        Assert.NotNull(TankAssemblerAPI.GetTankData(team.leader_user_tank_id)?.model);
    }

    // A party load after the first (the title entered again): the model index is built already, and the team loads.
    [Fact]
    public void ASecondPartyLoadLoadsTheTeamAgain()
    {
        BootTitleStart.FreshModels();
        bool loaded = false;
        PartyLoadAPI.Load(() => loaded = true);
        Assert.True(BootTitleStart.Wait(game, () => loaded));
        AvatarAssemblerAPI.AvatarsDatas.DeleteAllData();
        loaded = false;
        PartyLoadAPI.Load(() => loaded = true);
        Assert.True(BootTitleStart.Wait(game, () => loaded));
        Assert.NotNull(AvatarAssemblerAPI.GetAvatarData(Global.param.user.GetUserMainTeam().leader_user_character_id)?.model);
    }

    // Repair (Panel_Title.OnRepairClick, OK on its confirm): the downloaded audio and movie go, the device id and
    // the saved files stay, and a new start's downloads (AudioDownLoader/MovieDownloader, as AudioManager.LoadDatas
    // and MoviePlayerController.LoadDatas call them) fetch them again.
    [Fact]
    public void RepairDeletesTheDownloadsAndTheNextStartFetchesThemAgain()
    {
        string path = LocalFileManager.getPath();
        Predicate<string> download = f => f.EndsWith(".acb") || f.EndsWith(".awb") || f.EndsWith(".usm");
        var kept = Directory.GetFiles(path, "*", SearchOption.AllDirectories).Where(f => !download(f)).ToList();
        Assert.Contains(Directory.GetFiles(path), download);
        var root = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        var title = root.AddComponent<Panel_Title>();
        title.m_ModalManager = root.GetComponentInChildren<UIModalManager>();
        title.m_BtnRepair = BootTitleStart.Child<UIButton>(title, "Repair");
        title.OnRepairClick();
        game.RunUntil(() => false, 1);
        UICamera.SimulateClick(root.GetComponentInChildren<UIModalPassingDataForGeneralConfirm>().transform.Find("OK").gameObject);
        Assert.DoesNotContain(Directory.GetFiles(path), download);
        Assert.All(kept, f => Assert.True(File.Exists(f), f));
        UnityEngine.Object.Destroy(root);

        bool audio = false, movie = false;
        AudioDownLoader.Instance.GetFiles(Global.param.user.user_voice_pack_list.Values.Select(v => v.voice_pack_id.Replace("VP_", "")).ToList(), e => audio = true);
        MovieDownloader.Instance.GetFiles(e => movie = true);
        Assert.True(BootTitleStart.Wait(game, () => audio && movie));
        Assert.True(File.Exists(path + "BGM_0.awb"));
        Assert.True(File.Exists(MovieDownloader.Instance.GetMoviewPath("MetalSagaPv")));
    }

    [Fact]
    public void ANewUsersTutorialStepsAreStoredByTheServerAndCompletionEndsTheTutorial()
    {
        // No exception is logged along the way (checked at the end).
        var thrown = new List<string>();
        Application.LogCallback caught = (message, stack, type) => { if (type == LogType.Exception) thrown.Add(message); };
        Application.logMessageReceived += caught;
        var first = BootTitleStart.FirstBoot(game);
        // TitleScene's "Start" route, then Panel_Opening's end: each step is stored by the server.
        for (int i = 0; i < 2; i++)
        {
            bool next = false;
            MLTutorialManager.CompleteStatus(() => next = true);
            Assert.True(BootTitleStart.Wait(game, () => next));
        }
        // The next start on this device logs into the same user, where it stopped (TitleScene's "GoIntro" route).
        var again = BootTitleStart.Start(game);
        Assert.Equal(first.user.user_id, again.user.user_id);
        Assert.Equal(MLConstantEnum.Tutorial.TP_INTRODUCTION, MLTutorialManager.GetTutorialStatus());

        // Panel_Intro as the title opens it, with what its scene wires: ready once its character (s_mc_char_008B) is
        // loaded, its lines (INTRO01) in its character window lead to the name input and its check; its next lines point
        // an arrow at the formation button, the one button the tutorial then lets a tap reach.
        var modals = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"));
        var scene = new GameObject("Intro");
        scene.SetActive(false);
        var prefabs = new GameObject("Prefabs");
        prefabs.transform.parent = scene.transform;
        prefabs.SetActive(false);
        var chk = Child<ModalNameInputChk>(prefabs, "NameChk");
        chk.m_PassinData = chk.gameObject.AddComponent<UIModalPassingDataForNameChk>();
        chk.m_PassinData.m_NameInputChk = chk;
        chk.m_PassinData.m_Label = Child<UILabel>(chk, "Name");
        chk.m_BtnYes = Child<UIButton>(chk, "Yes");
        chk.m_BtnYes.onClick.Add(new NGUIEventDelegate(chk, "OnYesClick"));
        chk.m_BtnNo = Child<UIButton>(chk, "No");
        var input = Child<ModalNameInput>(prefabs, "NameInput");
        input.m_TxLabel = Child<UILabel>(input, "Text");
        input.m_Btn = Child<UIButton>(input, "Decide");
        input.m_Btn.onClick.Add(new NGUIEventDelegate(input, "OnDecideClick"));
        input.m_ModalNameInputChk = chk.m_PassinData;
        var intro = Child<Panel_Intro>(scene, "Panel");
        intro.m_ModalManager = modals.GetComponentInChildren<UIModalManager>();
        intro.m_PanelManager = scene.AddComponent<ML_PanelManager>();
        intro.m_ModalNameInput = input.gameObject.AddComponent<UIModalPassingDataForNameInput>();
        intro.m_ModalNameInput.m_ModalNameInput = input;
        var header = intro.m_PanelHeader = Child<Panel_Header>(scene, "Header");
        header.m_PlayerName = Child<UILabel>(header, "Name"); header.m_TitleName = Child<UILabel>(header, "Title");
        header.m_RankNum = Child<UILabel>(header, "Rank"); header.m_ExpNum = Child<UILabel>(header, "Exp");
        header.m_ExpSlider = Child<UISlider>(header, "ExpBar"); header.m_GoldNum = Child<UILabel>(header, "Gold"); header.m_MTNNum = Child<UILabel>(header, "MT");
        var footer = intro.m_PanelFooter = Child<Panel_Footer>(scene, "Footer");
        footer.m_ScrollView = Child<UIScrollView>(footer, "Info");
        footer.m_ScrollView.gameObject.AddComponent<UIPanel>();
        footer.m_InfoMes = Child<UILabel>(footer.m_ScrollView, "Text");
        intro.m_GotoFormation = Child<UIButton>(intro, "Formation");
        var window = Operator(intro.m_AdvManager = Child<MLAdvManager>(intro, "Adv"));
        scene.SetActive(true);
        intro.StartPanel();
        Assert.True(BootTitleStart.Wait(game, () => !intro.m_bBusy));
        intro.AfterOpenPanel();   // its panel controller's after-show
        ModalNameInput shown = null;
        Assert.True(BootTitleStart.Wait(game, () => (shown = Shown<ModalNameInput>()) != null && MLTutorialManager.CheckActiveBtn(shown.m_Btn)));
        Assert.Equal(Global.param.master.GetMstSerifList("oprtk_01162").message, window.m_tx_message.text);
        Assert.Equal("オペレーター", window.m_tx_name.text);
        shown.m_TxLabel.text = "Rookie";
        shown.OnInputChange();
        UICamera.SimulateClick(shown.m_Btn.gameObject);
        ModalNameInputChk check = null;
        Assert.True(BootTitleStart.Wait(game, () => (check = Shown<ModalNameInputChk>()) != null && MLTutorialManager.CheckActiveBtn(check.m_BtnYes)));
        UICamera.SimulateClick(check.m_BtnYes.gameObject);
        Assert.True(BootTitleStart.Wait(game, () => MLTutorialManager.CheckActiveBtn(intro.m_GotoFormation)));
        Assert.Equal("Rookie", Global.param.user.user.name);
        Assert.Equal(MLConstantEnum.Tutorial.TP_CHARA_CREATE, MLTutorialManager.GetTutorialStatus());
        Assert.NotNull(UIStaticRoot.instance.GetComponentInChildren<ArrowController>());
        bool tapped = false;
        var other = Child<UIButton>(intro, "Other");
        other.onClick.Add(new NGUIEventDelegate(() => tapped = true));
        UICamera.SimulateClick(other.gameObject);
        Assert.False(tapped);
        UICamera.SimulateClick(intro.m_GotoFormation.gameObject);
        game.RunUntil(() => false, 1);
        Assert.Null(UIStaticRoot.instance.GetComponentInChildren<ArrowController>());
        UnityEngine.Object.Destroy(scene);
        UnityEngine.Object.Destroy(modals);
        AvatarDataUtil.Instance.LoadAllUserData();   // as PartyScene begins
        var make = new AvatarMakeData();
        make.Init();
        make.character_class = 110; make.gender = 1; make.name = "Rookie";
        bool made = false;
        make.endCollback = () => made = true;
        make.CreateCharacter();
        Assert.True(BootTitleStart.Wait(game, () => made));
        Assert.Equal(make.userCharacterId, Global.param.user.GetUserMainTeam().leader_user_character_id);

        // The party tutorial (PartyTutorialControl.Init, as PartyMainMenu calls it) finds the leader made: on to the
        // equipment lesson, whose balloon tells its lines as the operator's and whose arrow points at the team button.
        var lesson = new GameObject("PartyTutorial");
        lesson.SetActive(false);
        var party = lesson.AddComponent<PartyTutorialControl>();
        party.buttons = new PartyTutorialButtonControl();
        party.buttons.party_buttons = new[] { Child<UIButton>(party, "Team0"), Child<UIButton>(party, "Team1") };
        lesson.SetActive(true);
        game.RunUntil(() => false, 1);
        party.Init();
        MLAdvTutorialManager balloon = null;
        string line = Global.param.master.GetMstSerifList("oprtk_01185").message;
        Assert.True(BootTitleStart.Wait(game, () => (balloon = UIStaticRoot.instance.GetComponentInChildren<MLAdvTutorialManager>()) != null
            && balloon.m_AdvWindowController.m_tx_message.text == line));
        Assert.Equal(MLConstantEnum.Tutorial.TP_TF_TEACH, MLTutorialManager.GetTutorialStatus());
        Assert.Equal(1f, balloon.m_SpOperator.alpha);
        Assert.Equal(0f, balloon.m_SpOfficer.alpha);
        Assert.True(BootTitleStart.Wait(game, () => MLTutorialManager.CheckActiveBtn(party.buttons.party_buttons[0])));
        Assert.NotNull(UIStaticRoot.instance.GetComponentInChildren<ArrowController>());
        UICamera.SimulateClick(party.buttons.party_buttons[0].gameObject);
        line = Global.param.master.GetMstSerifList("oprtk_01188").message;
        Assert.True(BootTitleStart.Wait(game, () => (balloon = UIStaticRoot.instance.GetComponentInChildren<MLAdvTutorialManager>()) != null
            && balloon.m_AdvWindowController.m_tx_message.text == line));
        UnityEngine.Object.DestroyImmediate(lesson);
        MLTutorialGUI.RemoveBallon();
        Step(d => MLTutorialManager.SetStatus(MLConstantEnum.Tutorial.TP_GO_HUNTER_OFFICE, d));
        Step(d => MLTutorialManager.CompleteStatus(d));   // Tutorial_Facilities' office button
        Assert.Equal(MLConstantEnum.Tutorial.TP_TALK_OFFICER, MLTutorialManager.GetTutorialStatus());

        // The three tutorial quests: each is taken at the office (Panel_Quest), leads over the world map's first area
        // (Tutorial_Worldmap) to the cave's first rank, is completed by the dungeon's dog button (DungeonSetup2, with
        // TQ_MainControl's quest id) and rewarded at the office (Panel_HunterOffice), which ends it.
        const BindingFlags Own = BindingFlags.Instance | BindingFlags.NonPublic;
        var office = new GameObject("Office");
        office.SetActive(false);
        var quests = office.AddComponent<Panel_Quest>();
        var top = office.AddComponent<Panel_HunterOffice>();
        foreach (var (id, toOffice) in new[] { ("qid_00000", MLConstantEnum.Tutorial.TP_TQ1_GO_HUNTER_OFFICE),
            ("qid_00001", MLConstantEnum.Tutorial.TP_TQ2_GO_HUNTER_OFFICE), ("qid_00002", MLConstantEnum.Tutorial.TP_TQ3_GO_HUNTER_OFFICE) })
        {
            Step(d => NReqWRAP.hunteroffice_get_quest("", d));
            var quest = Global.param.user.user_quest_list.Values.Single(q => q.quest_id == id && q.status == 2);
            Step(d => NReqWRAP.hunteroffice_begin_quest(quest.user_quest_id, d));
            Step(d => typeof(Panel_Quest).GetMethod("startTutorial", Own).Invoke(quests, new object[] { id, (Action<bool>)(f => d()) }));
            Step(d => MLTutorialManager.CompleteStatus(d));   // Tutorial_ControlRoom at the quest's start
            if (id != "qid_00002") Step(d => MLTutorialManager.CompleteStatus(d));   // Tutorial_Worldmap's area button (TQ3's goes on as it is)
            Assert.Contains(Answer<NReq_map_get_map.ResponseData>(d => new NReq_map_get_map().start(r => d(r))).user_map, m => m.map_id == "MP_0000");
            string cave = Global.param.master.GetMstQuestData(id).dungeon_id;
            Assert.NotEmpty(Answer<NReq_dungeon_get_dungeon.ResponseData>(d => new NReq_dungeon_get_dungeon().start("MP_0000", cave, r => d(r))).user_dungeon_detail);
            Assert.Equal(id, TQ_MainControl.m_quest_id);
            Answer<NReq_hunteroffice_complete_quest.ResponseData>(d => new NReq_hunteroffice_complete_quest().start(0, TQ_MainControl.m_quest_id, r => d(r)));
            Step(d => MLTutorialManager.SetStatus(toOffice, d));
            Step(d => MLTutorialManager.CompleteStatus(d));   // Tutorial_Facilities' office button
            var reward = Answer<NReq_hunteroffice_receive_reward.ResponseData>(d => new NReq_hunteroffice_receive_reward().start(r => d(r)));
            var ended = (string)typeof(Panel_HunterOffice).GetMethod("getTutorialQuest", Own).Invoke(top, new object[] { reward.user_quest });
            Assert.Equal(id, ended);
            Step(d => typeof(Panel_HunterOffice).GetMethod("endTutorialQuest", Own).Invoke(top, new object[] { ended, d }));
            Step(d => MLTutorialManager.CompleteStatus(d));   // Tutorial_ControlRoom at the quest's end
        }
        UnityEngine.Object.Destroy(office);
        Assert.Equal(MLConstantEnum.Tutorial.TP_TQ_COMP, MLTutorialManager.GetTutorialStatus());
        Assert.Equal(4000000, Global.param.user.user_detail.tutorial_progress);
        Assert.False(MLTutorialManager.IsFinishedMainTutorial());

        // Tutorial_ControlRoom's last step, then Tutorial_OperSelect's completion.
        Step(d => MLTutorialManager.CompleteStatus(d));
        Step(d => MLTutorialManager.SetStatus(MLConstantEnum.Tutorial.TP_END, () => MLTutorialManager.MainTutorialComplete(d)));
        Assert.True(MLTutorialManager.IsFinishedMainTutorial());
        Assert.False(MLTutorialManager.IsTutorial());
        Assert.False(MLTutorialManager.IsBusy());
        Assert.Equal(1, Global.param.user.user.status);
        Application.logMessageReceived -= caught;
        Assert.Empty(thrown);
    }

    static T Child<T>(GameObject parent, string name) where T : Component { return BootTitleStart.Child<T>(parent.transform, name); }
    static T Child<T>(Component parent, string name) where T : Component { return BootTitleStart.Child<T>(parent, name); }

    // The operator's parts that its scene holds: the character clip and the line window with its labels.
    static AdvWindowController Operator(MLAdvManager adv)
    {
        adv.m_CharaMc = Child<UICharaMovieClipBehaviour>(adv, "Chara");
        var window = adv.m_AdvWindowController = Child<AdvWindowController>(adv, "Window");
        window.m_tx_message = Child<UILabel>(window, "Message");
        window.m_tx_name = Child<UILabel>(window, "Name");
        window.m_sp_bg = Child<UISprite>(window, "Bg");
        return window;
    }

    // A master line of operator oprid_00001 for a timing, valid from 2000 until its end date.
    static NR_parts_mst_serif Line(string id, string timing, long no, string message, string end = "2099-12-31 23:59:59")
    {
        var line = new NR_parts_mst_serif();
        line.initialize(new Dictionary<object, object> {
            { "serif_id", id }, { "type", 1L }, { "relate_id", "oprid_00001" }, { "timing_id", timing }, { "no", no },
            { "start_hour", null }, { "end_hour", null }, { "name", "Ope" }, { "message", message }, { "voice_file", "" },
            { "face", "normal" }, { "start_date", "2000-01-01 00:00:00" }, { "end_date", end } });
        return line;
    }

    // The modal of that kind the modal manager has opened.
    static T Shown<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(m => m.gameObject.activeInHierarchy);
    }

    // A tutorial step that calls back once the server has answered.
    void Step(Action<Action> step)
    {
        bool done = false;
        step(() => done = true);
        Assert.True(BootTitleStart.Wait(game, () => done));
    }

    // A request as the panels send it: its answer, which must not be a refusal ("ng", a header only).
    T Answer<T>(Action<Action<T>> send) where T : NR_Base_response_parts
    {
        T res = null;
        send(r => res = r);
        Assert.True(BootTitleStart.Wait(game, () => res != null));
        Assert.True(res.header.status == "ok", res.header.error_message);
        return res;
    }

    [Fact]
    public void TutorialQuestAdvancesLocallyAndTheSkipJumpsToQuestsComplete()
    {
        MLTutorialManager.StartTutorialQuest(MLConstantEnum.Tutorial.TP_TQ3_START);
        Assert.True(MLTutorialManager.IsTutorial());
        Assert.Equal(TutotialQuest.TQ_3, MLTutorialManager.GetTutorialQuest());
        for (int i = 0; i < 3; i++) MLTutorialManager.CompleteStatus();
        // TP_TQ3_DUNGEON2 (355) lies between DUNGEON and GO_HUNTER_OFFICE in the enum's order.
        Assert.Equal(MLConstantEnum.Tutorial.TP_TQ3_DUNGEON, MLTutorialManager.GetTutorialStatus());
        MLTutorialManager.CompleteStatus();
        Assert.Equal(MLConstantEnum.Tutorial.TP_TQ3_DUNGEON2, MLTutorialManager.GetTutorialStatus());
        Assert.True(MLTutorialManager.ShouldRunStatus(MLConstantEnum.Tutorial.TP_TQ3_DUNGEON2));
        Assert.False(MLTutorialManager.ShouldRunStatus(MLConstantEnum.Tutorial.TP_TQ3_DUNGEON));

        // MyPageScene's skip answer: SetStatus(TP_TQ_COMP), which outside the main tutorial stays local.
        int progress = Global.param.user.user_detail.tutorial_progress;
        bool skipped = false;
        MLTutorialManager.SetStatus(MLConstantEnum.Tutorial.TP_TQ_COMP, () => skipped = true);
        Assert.True(skipped);
        Assert.Equal(MLConstantEnum.Tutorial.TP_TQ_COMP, MLTutorialManager.GetTutorialStatus());
        Assert.Equal(TutotialQuest.NONE, MLTutorialManager.GetTutorialQuest());
        Assert.Equal(progress, Global.param.user.user_detail.tutorial_progress);

        MLTutorialManager.EndTutorialQuest(MLConstantEnum.Tutorial.TP_TQ3_END);
        Assert.False(MLTutorialManager.IsTutorial());
    }

    // TQ3 as its controller plays it: the map's arrow step, with no marker camera in the scene, points at its fixed place;
    // the first dungeon state holds while its battle script plays, so that battle starts as the first (try 1, not 2).
    [Fact]
    public void TutorialQuest3PointsTheMapArrowAndHoldsTheFirstBattle()
    {
        bool encount = MLDebugDungeon.Encount.m_use;
        MLTutorialManager.StartTutorialQuest(MLConstantEnum.Tutorial.TP_TQ3_START);
        TQ_MainControl.CreateIfTutorial_OR_DestroyIfNot();
        TQ3_Control tq3 = null;
        Assert.True(game.RunUntil(() => (tq3 = TQ_MainControl.V.m_TQ3c) != null, 10));
        game.RunUntil(() => false, 2);
        try
        {
            MLTutorialManager.CompleteStatus();   // TP_TQ3_GO_MAP: the map script
            game.RunUntil(() => false, 2);
            TQ_MainControl.Map_DoneSceneChanged = true;
            Assert.True(BootTitleStart.Wait(game, () => MLTutorialManager.GetArrowObject(tq3.ArrowId) != null));
            Assert.Null(GameObject.Find("Camera_Markes"));

            tq3.Init();
            var sm = (SimpleStateMachine)typeof(TQ3_Control).GetField("m_sm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tq3);
            sm.Goto((Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), tq3, "S_REQ_TQ3_DUNGEON"));
            game.RunUntil(() => false, 3);
            Assert.True(TQ_MainControl.Battle_TQ3_First);
            Assert.False(TQ_MainControl.Battle_TQ3_Second);
        }
        finally
        {
            tq3.Init();
            TQ_MainControl.ResetFlags();
            TQ_MainControl.Delete_IfExists();
            MLTutorialManager.EndTutorialQuest(MLConstantEnum.Tutorial.TP_TQ3_END);
            MLTutorialGUI.RemoveBallon();
            MLDebugDungeon.Encount.m_use = encount;
        }
    }

    [Fact]
    public void OptionsSaveSoundAndNoticeSettingsThatTheNextOpeningShows()
    {
        OptionInnerUi ui = BootTitleStart.Options();
        ui.Init();
        ui.SeUse(false);
        ui.VoiceValue(0.9f);
        ui.CampaignNotification(false);
        ui.Save();
        Assert.True(BootTitleStart.Wait(game, () => ui.GetComponent<InteractionServerNotification>() == null));

        OptionInnerUi again = BootTitleStart.Options();
        again.Init();
        Assert.False(again.soundButtons[1].value);
        Assert.True(again.soundButtons[0].value);
        Assert.Equal(0.9f, again.soundSlaiders[2].value, 3);
        Assert.False(again.noticeButtons[3].value);
        Assert.True(again.noticeButtons[0].value);
        Assert.False(AudioManager.LoadSoundData().soundUseFlgs[1]);
        again.SeUse(true);
        again.VoiceValue(0.5f);
        again.CampaignNotification(true);
        again.Save();
        Assert.True(BootTitleStart.Wait(game, () => again.GetComponent<InteractionServerNotification>() == null));
        UnityEngine.Object.Destroy(ui.gameObject);

        // Replaying the opening movie hides the menu behind it until the movie ends.
        again.m_MovieBackBlocker = Child<UIPanel>(again, "Blocker");
        again.PlayOpningMovie();
        Assert.Equal(1f, again.m_MovieBackBlocker.alpha);
        Assert.True(BootTitleStart.Wait(game, () => again.m_MovieBackBlocker.alpha == 0f));

        // Clearing the cache waits for the party loader (the title's party load still going on), then returns to the
        // title.
        BootTitleStart.StartPartyLoad(game, null);
        again.generalModal = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot")).GetComponentInChildren<UIModalGeneralPurpose>();
        again.CleanCache();
        UnityEngine.Object.FindObjectsOfType<UIModalPassingDataForGeneralConfirm>().Single(c => c.gameObject.activeInHierarchy).CloseOK();
        Assert.True(BootTitleStart.Wait(game, () => Application.loadedLevelName == "TitleScene"));
        // The clear came as the last tank was saved, whose motion files its loader was still fetching: that loader stays
        // stuck on the request it lost. The tests after this one get new model utilities, as at a run's start.
        BootTitleStart.FreshModels();
    }

    [Fact]
    public void SoundVolumeRules_BgmAtSeventyPercentSilentWhenOffAndDuckedUnderVoices()
    {
        OptionInnerUi ui = BootTitleStart.Options();
        ui.Init();
        ui.BgmValue(0.8f);
        Assert.Equal(0.56f, AudioManager.BGM.volume, 3);
        AudioManager.SetVolume_atVoicePlaying(true);
        Assert.Equal(0.32f, AudioManager.BGM.volume, 3);
        AudioManager.SetVolume_atVoicePlaying(false);
        Assert.Equal(0.56f, AudioManager.BGM.volume, 3);

        ui.BgmUse(false);
        ui.BgmValue(0.6f);
        Assert.Equal(0f, AudioManager.BGM.volume);
        AudioManager.SetVolume_atVoicePlaying(false);
        Assert.Equal(0f, AudioManager.BGM.volume);
        ui.BgmUse(true);
        Assert.Equal(0.42f, AudioManager.BGM.volume, 3);

        ui.SeUse(false);
        Assert.Equal(0f, AudioManager.SE.volume);
        ui.SeUse(true);
        Assert.Equal(AudioManager.GetVolume(AudioManager.AUDIO_TYPE.SE), AudioManager.SE.volume);
        AudioManager.SetAudioOption(AudioManager.LoadSoundData());
        UnityEngine.Object.Destroy(ui.gameObject);
    }

    // The title's and intro's panel manager, asked for a second switch while the first still runs (a quick second tap).
    [Fact]
    public void APanelSwitchAskedForDuringAnotherLeavesNoBlockerOrLoadingBehind()
    {
        Assert.True(game.RunUntil(() => !MLSceneManager.isChangingScene()));
        var root = new GameObject("Panels");
        root.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(root);
        var panels = root.AddComponent<ML_PanelManager>();
        panels.m_Panels.Add(Child<ML_UIPanelBaseEmpty>(root, "A"));
        panels.m_Panels.Add(Child<ML_UIPanelBaseEmpty>(root, "B"));
        root.SetActive(true);
        InteractionBlocker.Reset(); MLLoading.Reset();
        panels.PanelChangeByIndex(1);
        panels.PanelChangeByIndex(0);
        Assert.True(game.RunUntil(() => !InteractionBlocker.active && !MLLoading.active, 600));
        UnityEngine.Object.Destroy(root);
    }

    [Fact]
    public void OperatorLinesAreTypedWithoutCuesAndTapsStepThroughThem()
    {
        var serif = new List<NR_parts_mst_serif>();
        foreach (var (id, no, message) in new[] { ("srf_t1", 1L, "[happy]Hello~ hunter*!"), ("srf_t2", 2L, "Ready[shy]?") })
            serif.Add(Line(id, "MYPAGE_TOP", no, message));
        serif.Add(Line("srf_p1", "MYPAGE_GO_BAR_BTN", 1L, "Old", "2001-01-01 00:00:00"));
        Global.param.master.SetMstSerifList(serif.ToArray());

        var root = new GameObject("AdvTest");
        root.SetActive(false);
        var adv = root.AddComponent<MLAdvManager>();
        var window = new GameObject("Window");
        window.transform.parent = root.transform;
        var ctrl = window.AddComponent<AdvWindowController>();
        ctrl.m_tx_message = BootTitleStart.Child<UILabel>(ctrl, "Message");
        ctrl.m_tx_name = BootTitleStart.Child<UILabel>(ctrl, "Name");
        ctrl.m_sp_bg = BootTitleStart.Child<UISprite>(ctrl, "Bg");
        adv.m_AdvWindowController = ctrl;
        root.SetActive(true);
        adv.Initialize();

        bool finished = false;
        Assert.Equal("srf_t1", adv.SendLines(MLConstantEnum.SERIF.MYPAGE_TOP, "oprid_00001", () => finished = true));
        var shown = new List<string>();
        Assert.True(game.RunUntil(() => { shown.Add(ctrl.m_tx_message.text); return ctrl.PageWait; }, 600));
        Assert.Equal("Hello hunter!", ctrl.m_tx_message.text);
        Assert.Equal("Ope", ctrl.m_tx_name.text);
        // The typing pauses where the cues were: '~' (1 s) after "Hello", '*' (0.5 s) after "Hello hunter".
        Func<string, int> frames = text => shown.FindAll(t => t == text).Count;
        Assert.True(frames("Hello") > frames("Hello hunter") + 10);
        Assert.True(frames("Hello hunter") > frames("Hello hunte") + 10);

        Assert.False(finished);
        ctrl.SendMessage("OnClick");
        // The last line ends the talk by itself once typed (no voice playing): the callback runs, no page wait.
        Assert.True(game.RunUntil(() => finished, 600));
        Assert.Equal("Ready?", ctrl.m_tx_message.text);

        // A timing whose one line is past its dates picks no line: the talk ends with nothing shown.
        finished = false;
        Assert.Null(adv.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_BAR_BTN, "oprid_00001", () => finished = true));
        Assert.True(game.RunUntil(() => finished, 600));
        UnityEngine.Object.Destroy(root);
    }

    // A click-to-end line (as a my page footer button sends it) while the operator's touch actions run stops them only
    // until the line ends: the touch handler is back afterwards.
    [Fact]
    public void AClickToEndLineStopsTheOperatorsTouchActionsOnlyUntilItEnds()
    {
        Global.param.master.SetMstSerifList(new[] { Line("srf_c1", "MYPAGE_GO_MENU_BTN", 1L, "Go") });
        var root = new GameObject("AdvTest");
        root.SetActive(false);
        var adv = root.AddComponent<MLAdvManager>();
        Operator(adv);
        root.SetActive(true);
        adv.Initialize();
        adv.StartOparatorExAction();

        bool finished = false;
        adv.SendLines(MLConstantEnum.SERIF.MYPAGE_GO_MENU_BTN, "oprid_00001", () => finished = true, true, false, true, true);
        Assert.Null(adv.m_CharaMc.CharaTouchAction);
        Assert.True(game.RunUntil(() => finished && !InteractionBlocker.active, 600));
        Assert.NotNull(adv.m_CharaMc.CharaTouchAction);
        UnityEngine.Object.Destroy(root);
    }

    // The character clip loaded without a completion callback still runs its own set-up once loaded (the face set to
    // normal, its blinks started).
    [Fact]
    public void ACharacterClipLoadedWithoutACallbackStillSetsItselfUp()
    {
        var root = new GameObject("Clip");
        root.AddComponent<MeshRenderer>();   // as its prefab carries one
        var clip = root.AddComponent<pumpkin.display.ML_NguiCharaMC>();
        clip.m_AnimState = pumpkin.display.ML_NguiCharaMC.ANIM.Blink;
        clip.LoadSWFByAssetBundle("99_resouse", "s_mc_char_008");
        Assert.True(game.RunUntil(() => !clip.m_bLoading, 600));
        Assert.Equal(pumpkin.display.ML_NguiCharaMC.ANIM.Normal, clip.m_AnimState);
        UnityEngine.Object.Destroy(root);
    }

    // The intro's panel manager swapping sub-panels in one go: the old one hidden, the new one shown.
    [Fact]
    public void SubPanelsSwappedInOneGoHideTheOldAndShowTheNew()
    {
        var root = new GameObject("Panels");
        root.SetActive(false);
        UnityEngine.Object.DontDestroyOnLoad(root);
        var panels = root.AddComponent<ML_PanelManager>();
        panels.m_Panels.Add(Child<ML_UIPanelBaseEmpty>(root, "A"));
        var old = Child<ML_UIPanelBaseEmpty>(root, "Old").GetComponent<ML_UIPanelControler>();
        var next = Child<ML_UIPanelBaseEmpty>(root, "New").GetComponent<ML_UIPanelControler>();
        root.SetActive(true);
        panels.ShowSubPanels(new List<ML_UIPanelBase> { old.GetComponent<ML_UIPanelBase>() });
        Assert.True(game.RunUntil(() => old.m_bEnable, 120));
        panels.HidePanels(0, new List<ML_UIPanelBase> { old.GetComponent<ML_UIPanelBase>() });
        panels.ShowSubPanels(new List<ML_UIPanelBase> { next.GetComponent<ML_UIPanelBase>() });
        Assert.True(game.RunUntil(() => next.m_bEnable && !old.m_bEnable, 120));
        UnityEngine.Object.Destroy(root);
    }
}

static class BootTitleStart
{
    static bool done;

    // Runs frames until the condition holds, giving the game server stand-in time to answer (at most ~20 s).
    public static bool Wait(GameSession game, Func<bool> cond)
    {
        return game.RunUntil(() => { if (cond()) return true; Thread.Sleep(2); return false; }, 8000);
    }

    // The option panel's controls, as its prefab carries them: BGM/SE/voice switches and volumes, four notice switches.
    public static OptionInnerUi Options()
    {
        var ui = new GameObject("Option").AddComponent<OptionInnerUi>();
        ui.soundButtons = new UIToggle[3];
        ui.soundSlaiders = new UISlider[3];
        ui.noticeButtons = new UIToggle[4];
        for (int i = 0; i < 3; i++)
        {
            ui.soundButtons[i] = Child<UIToggle>(ui, "Sound" + i);
            ui.soundSlaiders[i] = Child<UISlider>(ui, "Volume" + i);
        }
        for (int i = 0; i < 4; i++) ui.noticeButtons[i] = Child<UIToggle>(ui, "Notice" + i);
        return ui;
    }

    // The model store empty and the model utilities new, as at a run's start (the other tests' model loads used them).
    public static void FreshModels()
    {
        AvatarAssemblerAPI.AvatarsDatas.DeleteAllData();
        TankAssemblerAPI.TankDatas.DeleteAllData();
        typeof(AvatarDataUtil).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(TankDataUtil).GetField("instace", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // END_INIT_SP's party load as at a run's start: runs until the loader works on the main team.
    public static void StartPartyLoad(GameSession game, Action loaded)
    {
        FreshModels();
        PartyLoadAPI.Load(loaded);
        Assert.True(Wait(game, () => PartyLoadAPI.HowMany() > 0));
    }

    // TitleScene entered as the logo scene leaves for it. The host builds the scene's root with TitleScene; the rest of
    // what the scene holds is added here as the root is built: a UI root, the fade, the ID and version labels, the modal
    // manager with the terms modal, and the panel manager with the title panel (its dust clip and buttons).
    public static TitleScene OpenTitle(GameSession game)
    {
        Assert.True(game.RunUntil(() => !MLSceneManager.isChangingScene()));
        var build = EngineHost.SceneBuilder;
        TitleScene title = null;
        EngineHost.SceneBuilder = name =>
        {
            var root = build(name);
            if (name != "TitleScene") return root;
            title = root.GetComponent<TitleScene>();
            Child<UIRoot>(title, "UI Root");
            var fade = Child<TweenAlpha>(title, "Fade").gameObject.AddComponent<SimpleFadeObject>();
            fade.m_TweenAlpha = fade.GetComponent<TweenAlpha>();
            title.m_FadeObject = fade;
            title.m_TxUserId = Child<UILabel>(title, "UserId");
            title.m_TxVer = Child<UILabel>(title, "Ver");
            title.m_ModalManager = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Common/NGUI/UIModalRoot"), root.transform).GetComponentInChildren<UIModalManager>();
            var prefabs = new GameObject("Prefabs").transform;
            prefabs.parent = root.transform;
            prefabs.gameObject.SetActive(false);
            var agree = Child<ModalAgreeNgui>(prefabs, "Agree");
            agree.gameObject.AddComponent<UIPanel>();
            title.m_ModalAgree = agree.GetComponent<UIModal>();
            var panels = title.m_PanelManger = Child<ML_PanelManager>(title, "Panels");
            panels.m_RootPanel = panels.gameObject.AddComponent<UIPanel>();
            var top = Child<Panel_Title>(panels, "Title");
            top.m_TitleScene = title;
            top.m_ModalManager = title.m_ModalManager;
            top.m_FadeObject = fade;
            top.m_BtnRepair = Child<UIButton>(top, "Repair");
            top.m_BtnGoogleGame = Child<UIButton>(top, "Achievements");
            top.m_BtnSignIn = Child<UIButton>(top, "SignIn");
            top.m_BtnSignOut = Child<UIButton>(top, "SignOut");
            top.m_McSandAnim = Child<UIMovieClipBehaviour>(top, "Dust");
            top.m_SandAnimManager = top.gameObject.AddComponent<MLSandAnimManager>();
            panels.m_Panels.Add(top);
            return root;
        };
        try
        {
            MLSceneManager.ChangeScene("TitleScene");
            Assert.True(Wait(game, () => title != null && !MLSceneManager.isChangingScene()));
        }
        finally { EngineHost.SceneBuilder = build; }
        return title;
    }

    public static T Child<T>(Component parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<T>();
    }

    // TitleScene's steps from BEFORE_OPENTITLE through END_INIT_SP, as the scene calls them, on the device a previous
    // run left to the stored user (END_INIT_SP's party load: StartPartyLoad).
    public static void Run(GameSession game)
    {
        if (done) return;
        Assert.True(game.RunUntil(() => game.Scenes.Contains("LogoScene"), 300));
        FacilityLogin.UseStoredUser();
        Start(game);
        Effect3DAPI.EeffectInit();
        Battle2Save.Init();
        AudioManager.Init();
        bool loaded = false;
        AudioManager.LoadDatas(() => MoviePlayerController.LoadDatas(() => loaded = true));
        Assert.True(Wait(game, () => loaded));
        Boot.mst_bParamInitialize = true;
        done = true;
    }

    // The title after the Start tap: fresh user/master stores, master data, then the LOGIN step (an account is made when
    // no player id is stored, and its id kept); then the scene change's tutorial check.
    public static NReq_base_login.ResponseData Start(GameSession game)
    {
        Global.param.Init();
        bool master = false;
        RequestMasterData.StartRequest(() => master = true);
        Assert.True(Wait(game, () => master));
        NReq_base_login.ResponseData login = null;
        int create = Global.param.GetPlayerId() == -1 ? 1 : 0;
        Global.param.CreateDeviceToken();
        Global.param.RequestLogin(create, res => login = res);
        Assert.True(Wait(game, () => login != null));
        if (create == 1) Global.param.SavePlayerId(login.user.player_id);
        MLTutorialManager.Initialize(false, MLConstantEnum.Tutorial.TP_END);
        return login;
    }

    // A first boot: a new install (the program started afresh), its device id made at the title, no player id.
    public static NReq_base_login.ResponseData FirstBoot(GameSession game)
    {
        MLTutorialManager.AbortTutorial();
        Global.param.DeleteDevideId();
        Global.param.CreateDeviceId();
        return Start(game);
    }
}
