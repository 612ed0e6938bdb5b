// Test helpers: the game server stand-in started as its own process on 127.0.0.1, and one run of the game
// started as the engine starts it (example/'s GameHost), shared by the tests of the "game" collection.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class GameServer : IDisposable
{
    readonly Process process;
    public readonly string Url;

    public GameServer()
    {
        // Picks the GameServer.dll under stubs/GameServer/bin with the newest write time, so the
        // latest build wins when several build folders hold one; First throws if there is none.
        string dll = Directory.GetFiles(Path.Combine(GameHost.RepositoryFolder(), "stubs", "GameServer", "bin"), "GameServer.dll", SearchOption.AllDirectories)
            .OrderByDescending(File.GetLastWriteTimeUtc).First();
        // Standard output is redirected so the loop below can read the server's start-up lines;
        // the server is run through the dotnet host with the dll path quoted and a single "0"
        // argument.
        process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 0") { RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false });
        for (string line; (line = process.StandardOutput.ReadLine()) != null; )
            if (line.Contains("listening on "))
            {
                Url = line.Substring(line.IndexOf("http://", StringComparison.Ordinal)).Trim();
                break;
            }
        if (Url == null)
            throw new InvalidOperationException("the game server stand-in did not start");
    }

    public void Dispose()
    {
        // Kill(true) ends the whole process tree; InvalidOperationException, raised when there is
        // no process left to kill, is swallowed so Dispose still goes on to release the handle.
        try { process.Kill(true); } catch (InvalidOperationException) { }
        process.Dispose();
    }
}

public sealed class GameSession : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly System.Collections.Generic.List<string> Scenes = new System.Collections.Generic.List<string>();
    /// <summary>
    /// Each session gets its own temp folder, named with a hyphen-free GUID, so runs don't share
    /// saved files.
    /// </summary>
    public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    public GameSession()
    {
        // Set before GameHost.Setup and the boot scene load, so it is already in place when they
        // run.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
        GameHost.Setup(DataFolder);
        // Records every "scene: " log line; Substring(7) drops that seven-character prefix, so
        // "scene: MapScene" adds "MapScene". Tests compare Scenes.Count before and after a change.
        Application.logMessageReceived += (message, stack, type) =>
        {
            if (message.StartsWith("scene: ", StringComparison.Ordinal))
                Scenes.Add(message.Substring(7));
        };
        EngineHost.LoadScene("BootScene");
    }

    // Runs frames until the condition holds; false when maxFrames ran out first.
    public bool RunUntil(Func<bool> done, int maxFrames = 3000)
    {
        // The condition is checked before each frame, so one that already holds costs no frame;
        // after maxFrames frames it is checked once more.
        for (int i = 0; i < maxFrames; i++)
        {
            if (done())
                return true;
            EngineHost.RunFrames(1);
        }
        return done();
    }

    public void Dispose()
    {
        // The engine is reset before the server stops; a folder that can't be deleted
        // (IOException) doesn't fail teardown.
        EngineHost.Reset();
        Server.Dispose();
        try { Directory.Delete(DataFolder, true); } catch (IOException) { }
    }
}

/// <summary>
/// One GameSession is shared by every test in the "game" collection, and with parallelization off
/// they run one at a time.
/// </summary>
[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameSession> { }
