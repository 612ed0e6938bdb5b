// The host's part of the start: what the engine does before and around the game's own code. It sets the data
// folder, points the game server host at the stand-in, builds the first scene (Boot + BootScene on one object,
// as the engine's first scene holds them) and runs frames. Scenes are not written: a scene is a root object
// named after it, carrying the scene's class.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameHost
{
    // Scene names whose class has another name; every other scene's class is its name.
    static readonly Dictionary<string, string[]> SceneClasses = new Dictionary<string, string[]>
    {
        { "BootScene", new[] { "Boot", "BootScene" } },
        { "MenuScene", new[] { "MenuMain" } },
        { "DungeonPreScene", new[] { "DungeonPreScene", "DungeonInit" } },
        { "Atavar_Tank_Make", new[] { "PartyScene" } },
        { "DBViewerScene", new[] { "DBViewerScene", "DBViewerSetup", "DBViewerViewTable", "DBViewerTestAPI" } },
        { "DebugEnv", new[] { "DebubEnvScene" } },
        { "BelsarixTestTop", new[] { "BelsarixTestScene" } },
        { "SceneChangeTest02", new[] { "BelsarixSceneChangeTest02" } },
    };

    public static string RepositoryFolder()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj")))
                return dir.FullName;
        return Directory.GetCurrentDirectory();
    }

    public static void Setup(string dataFolder)
    {
        EngineHost.Reset();
        EngineHost.DataFolder = dataFolder;
        EngineHost.ResourcesFolder = Path.Combine(RepositoryFolder(), "src", "Resources");
        EngineHost.SceneBuilder = BuildScene;
    }

    public static GameObject BuildScene(string name)
    {
        string[] classes;
        if (!SceneClasses.TryGetValue(name, out classes))
            classes = new[] { name };
        var types = new List<Type>();
        foreach (var c in classes)
        {
            var type = typeof(NR_Base).Assembly.GetType(c);
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("scene " + name + ": no class " + c);
                return null;
            }
            types.Add(type);
        }
        var root = new GameObject(name);
        foreach (var type in types)
            root.AddComponent(type);
        return root;
    }

    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 900;
        string first = args.Length > 1 ? args[1] : "BootScene";
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:8080/");
        Setup(Path.Combine(RepositoryFolder(), "data"));
        EngineHost.LoadScene(first);
        EngineHost.RunFrames(1);
        var roots = new List<string>();
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                roots.Add(t.name);
        Console.WriteLine("host: after the first frame: " + string.Join(", ", roots));
        int ran = 1 + EngineHost.RunUntilQuit(frames - 1);
        Console.WriteLine("host: " + ran + " frames run" + (EngineHost.QuitRequested ? ", the game quit" : ""));
        return 0;
    }
}
