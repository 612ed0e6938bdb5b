// Debug and test tools: each tool's scene is built by name through the game's own scene change,
// and the tools' own logic (DB viewer, API tester, log viewer, environment switches, restore-file delete) runs
// against the running game and the game server stand-in. Private state is read where the tool only draws it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("game")]
public class DebugToolTests
{
    readonly GameSession game;
    public DebugToolTests(GameSession game) { this.game = game; DebugBoot(); }

    // Scene name -> the class(es) its root carries.
    static readonly string[][] DebugScenes =
    {
        new[] { "DebugMenuScene", "DebugMenuScene" },
        new[] { "TestMenuScene", "TestMenuScene" },
        new[] { "DungeonDbgSelScene", "DungeonDbgSelScene" },
        new[] { "Battle2DbgSelScene", "Battle2DbgSelScene" },
        new[] { "Battle2DbgSelScene2", "Battle2DbgSelScene2" },
        new[] { "MapDebugSelScene", "MapDebugSelScene" },
        new[] { "FlashTestScene", "FlashTestScene" },
        new[] { "VenderTest", "VenderTest" },
        new[] { "TGSMenuScene", "TGSMenuScene" },
        new[] { "BelsarixTestTop", "BelsarixTestScene" },
        new[] { "BelsarixUniSwf", "BelsarixUniSwf" },
        new[] { "BelsarixNguiTest", "BelsarixNguiTest" },
        new[] { "BelsarixCommTest", "BelsarixCommTest" },
        new[] { "SceneChangeTest02", "BelsarixSceneChangeTest02" },
        new[] { "RalvidexTestSceneForNGUI", "RalvidexTestSceneForNGUI" },
        new[] { "RalvidexTestSceneForUniSwf", "RalvidexTestSceneForUniSwf" },
        new[] { "ZendadexTestScene", "ZendadexTestScene" },
        new[] { "ZendadexTestNGUI", "ZendadexTestNGUI" },
        new[] { "DBViewerScene", "DBViewerScene", "DBViewerSetup" },
        new[] { "DebugEnv", "DebubEnvScene" },
        new[] { "ValViewer", "ValViewer" },
        new[] { "LogViewer", "LogViewer" },
    };

    // DebugMenuScene opens these with Application.LoadLevel; the rest with MLSceneManager.ChangeScene.
    static readonly string[] LoadedByLoadLevel = { "DBViewerScene", "DebugEnv", "ValViewer", "LogViewer" };

    static Type GameType(string name) => typeof(NR_Base).Assembly.GetType(name);
    static object Get(object o, string field) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
    static void Set(object o, string field, object v) => o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(o, v);

    // The debug build's boot (Boot.Awake): ServerParam's dummy initialisation (base/start, master data, login),
    // after which the parameters count as initialised. Runs once the start's own scene changes are over.
    void DebugBoot()
    {
        string last = null;
        int same = 0;
        game.RunUntil(() =>
        {
            same = Application.loadedLevelName == last && !MLSceneManager.isChangingScene() ? same + 1 : 0;
            last = Application.loadedLevelName;
            return same >= 60 && last != "BootScene";
        });
        if (Boot.mst_bParamInitialize && Global.param.user.user_detail != null)
            return;
        bool done = false;
        Global.param.InitializeBootDummy(HTTPNetworkManager.instance, () => Boot.mst_bParamInitialize = done = true);
        Wait(() => done);
    }

    // Runs frames until isDone, in real time too: the answers come over HTTP.
    void Wait(Func<bool> isDone)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!game.RunUntil(isDone, 10) && clock.ElapsedMilliseconds < 15000)
            System.Threading.Thread.Sleep(2);
        Assert.True(isDone(), "no answer");
    }

    // Changes scene as the debug menus do and returns the new scene's root as soon as the host has built it
    // (Awake has run, Start has not). A scene whose own fault sends the game to ErrorScene can take the place
    // of the next change: it is asked again then.
    GameObject Open(string scene)
    {
        for (int attempt = 0; attempt < 3; attempt++)
        {
            int built = game.Scenes.Count;
            if (LoadedByLoadLevel.Contains(scene))
                Application.LoadLevel(scene);
            else
                MLSceneManager.ChangeScene(scene);
            if (game.RunUntil(() => game.Scenes.Count > built && game.Scenes.Last() == scene, 600))
                return GameObject.Find(scene);
        }
        throw new Xunit.Sdk.XunitException("not loaded: " + scene);
    }

    // The viewers' back button: Application.LoadLevel("DebugMenuScene").
    void Back()
    {
        int built = game.Scenes.Count;
        Application.LoadLevel("DebugMenuScene");
        Assert.True(game.RunUntil(() => game.Scenes.Skip(built).Contains("DebugMenuScene"), 60));
    }

    [Fact]
    public void EachDebugSceneIsBuiltByNameWithItsClass()
    {
        foreach (var scene in DebugScenes)
        {
            var root = Open(scene[0]);
            foreach (var cls in scene.Skip(1))
                Assert.True(root.GetComponent(GameType(cls)) != null, scene[0] + " lacks " + cls);
            // The game finds a scene's class by the loaded scene's name (MLSceneBase.LoadScene).
            if (typeof(MLSceneBase).IsAssignableFrom(GameType(scene[1])))
                Assert.IsType(GameType(scene[1]), MLSceneManager.GetNowLoadedScene());
        }
        Back();
    }

    [Fact]
    public void DBViewerBrowsesMasterAndUserTables()
    {
        var root = Open("DBViewerScene");
        game.RunUntil(() => false, 2);
        var viewer = root.GetComponent<DBViewerViewTable>();
        // The lists DBViewerSetup offers: the tables of Global.param.master / .user, read by reflection.
        foreach (var db in new object[] { Global.param.master, Global.param.user })
        {
            bool master = db == Global.param.master;
            var tables = db.GetType().GetProperties().Where(p => p.Name != "character_weapon_model_list")
                .Select(p => p.GetValue(db, null)).Where(v => v is System.Collections.IDictionary d && d.Count > 0).ToList();
            Assert.NotEmpty(tables);
            foreach (System.Collections.IDictionary table in tables)
            {
                Assert.True(viewer.ViewTable(master, table), table.GetType().ToString());
                var keys = DBViewerUtil.GetDicKeys(table);
                Assert.Equal(table.Count, keys.Count);
                foreach (var key in keys)
                    Assert.True(DBViewerUtil.GetDicValue(table, key, master) != null, table.GetType() + " " + key);
            }
        }
        // A single record (NR_parts_*) is shown as its own fields.
        Assert.True(viewer.ViewTable(false, Global.param.user.user_param));
        Back();
    }

    [Fact]
    public void DBViewerTestAPICallsAnNReqWRAPMethodWithTheTypedValues()
    {
        var api = Open("DBViewerScene").GetComponent<DBViewerTestAPI>();
        game.RunUntil(() => false, 2);
        var team = Global.param.user.user_team_list.Values.First();
        string name = "T" + DateTime.Now.Ticks % 100000;
        bool back = false;
        api.StartTest(typeof(NReqWRAP).GetMethod("organizeteam_set_team_name"),
            "public static void organizeteam_set_team_name(long user_team_id, string team_name, Action doneCallback)", () => back = true);
        game.RunUntil(() => false, 3);
        Assert.Equal(new[] { "long", "string" }, (string[])Get(api, "m_calltypes"));
        Assert.Equal(new[] { "0", "?" }, (string[])Get(api, "m_callparam"));

        // What the text fields and the issue button do.
        var sm = (SimpleStateMachine)Get(api, "m_sm");
        Action<bool> issue = (Action<bool>)Delegate.CreateDelegate(typeof(Action<bool>), api, "S_ISSUEAPI");
        Set(api, "m_callparam", new[] { "x", name });
        sm.Goto(issue);
        game.RunUntil(() => false, 3);
        Assert.Equal("入力エラー", Get(api, "m_result"));

        Set(api, "m_callparam", new[] { team.user_team_id.ToString(), name });
        sm.Goto(issue);
        Wait(() => ((string)Get(api, "m_result")).StartsWith("organizeteam_set_team_name"));
        Assert.Equal(name, Global.param.user.user_team_list[team.user_team_id].name);
        Assert.False(back);
        Back();
    }

    [Fact]
    public void LogViewerListsTheNewestLogsFirstAndShowsTheNewest()
    {
        string dir = RaLogUtil.LogDir;
        Assert.True(Directory.Exists(dir));
        File.WriteAllText(Path.Combine(dir, "20240101-000000.log"), "old\n");
        File.WriteAllText(Path.Combine(dir, "20240102-000000.log"), "first\nsecond\n" + new string('x', 600));
        File.WriteAllText(Path.Combine(dir, "20240103-000000.txt"), "not a log");
        var viewer = Open("LogViewer").GetComponent<LogViewer>();
        game.RunUntil(() => false, 2);
        var list = (System.Collections.Generic.List<string>)Get(viewer, "m_LogList");
        Assert.Equal(new[] { "20240102-000000.log", "20240101-000000.log" }, list.Select(n => n.TrimStart('/')).Take(2));
        Assert.Equal(2, list.Count(n => n.StartsWith("/2024") || n.StartsWith("2024")));
        // Newest lines on top; a line over 500 characters is cut.
        Assert.Equal(new string('x', 500) + " ...\nsecond\nfirst", Get(viewer, "m_log_text"));
        Back();
    }

    [Fact]
    public void DebugEnvHostSwitchStepsThroughTheListedHostsAndResets()
    {
        string host = MLDebugHost.APP_HOST;
        var listed = typeof(MLDebugHostList).GetFields().Select(f => f.Name).Where(n => n.StartsWith("APP_HOST_")).OrderBy(n => n).ToList();
        var seen = new System.Collections.Generic.List<string>();
        for (int i = 0; i < listed.Count; i++)
        {
            MLDebugHost.CUR_APP_HOST_NAME = "change";   // the host button
            seen.Add(PlayerPrefs.GetString("KEY_APP_HOST"));
        }
        Assert.Equal(listed, seen.OrderBy(n => n));
        MLDebugHost.CUR_APP_HOST_NAME = "change";       // past the last: back to none
        Assert.False(PlayerPrefs.HasKey("KEY_APP_HOST"));

        PlayerPrefs.SetString("KEY_APP_HOST", "APP_HOST_NO_SUCH_FIELD");
        MLDebugHost.CUR_APP_HOST_NAME = "change";       // a stale choice restarts at the first
        Assert.Equal(seen[0], MLDebugHost.CUR_APP_HOST_NAME);
        // A release build keeps its own host whatever is chosen (Boot reads it on the reboot).
        Assert.Equal(host, MLDebugHost.APP_HOST);

        MLDebugHost.CUR_RESOURCE_HOST_NAME = "change";
        Assert.True(PlayerPrefs.HasKey("KEY_RESOURCE_HOST"));
        MLDebugHost.ClearSaveData();                    // "Reset environment"
        Assert.False(PlayerPrefs.HasKey("KEY_APP_HOST") || PlayerPrefs.HasKey("KEY_RESOURCE_HOST"));
    }

    [Fact]
    public void DeleteRestoreFilesRemovesWhatTheDebugMenuReportsAsRestorable()
    {
        MapRestore.Save();
        DungeonRestore.Save();
        Assert.True(MapRestore.ExistsFile() && DungeonRestore.ExistsFile() && MLLocalCharaData.ExistsFile());
        var menu = Open("DebugMenuScene").GetComponent<DebugMenuScene>();
        game.RunUntil(() => false, 2);
        Assert.True((bool)Get(menu, "m_bExistRestoreFiles"));

        MLResumeControl.DeleteAllRestoreFiles();        // the "Delete Restore Files" button of TestMenuScene / DebugMenuScene / DebugEnv
        Assert.False(MapRestore.ExistsFile() || DungeonRestore.ExistsFile() || Battle2Restore.ExistsFile() || MLLocalCharaData.ExistsFile());
        menu = Open("DebugMenuScene").GetComponent<DebugMenuScene>();
        game.RunUntil(() => false, 2);
        Assert.False((bool)Get(menu, "m_bExistRestoreFiles"));
    }
}
