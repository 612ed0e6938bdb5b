using UnityEngine;
using Xunit;

// The start: the first scene's Boot runs the game's one-time set-up, and BootScene moves on to LogoScene.
[Collection("game")]
public class StartTests
{
    readonly GameSession game;
    public StartTests(GameSession game) { this.game = game; }

    [Fact]
    public void BootSetsUpTheGameAndBootSceneChangesToTheLogo()
    {
        Assert.True(game.RunUntil(() => game.Scenes.Contains("LogoScene"), 300));
        Assert.Equal("BootScene", game.Scenes[0]);
        Assert.NotNull(Global.param);
        Assert.NotNull(HTTPNetworkManager.instance);
        Assert.NotNull(GameObject.Find("StaticUIRoot"));
        Assert.NotNull(GameObject.Find("StaticObject").GetComponent<StaticGameObject>());
    }
}
