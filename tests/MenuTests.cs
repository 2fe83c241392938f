/*
 * Checks that each menu button loads its scene, or that Exit requests a quit. Each test opens a
 * scene, steps once so its objects can start, then clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Theory]
    [InlineData("Main Menu", "Play", "MainGame")]
    [InlineData("Loss Menu", "Play Again", "MainGame")]
    [InlineData("Loss Menu", "Main Menu", "Main Menu")]
    [InlineData("MainGame", "MainMenu", "Main Menu")]
    public void ButtonLoadsItsScene(string scene, string button, string loaded)
    {
        Table.Open(scene);
        Game.Step();
        Table.Click(button);
        Assert.Equal(loaded, SceneManager.activeScene);
    }

    [Fact]
    public void ExitQuits()
    {
        Table.Open("Main Menu");
        Game.Step();
        Table.Click("Exit");
        Assert.True(Application.quitRequested);
    }
}
