/*
 * Tests of the menu scene's gaze buttons and what they lead to: a hold on the single-player
 * button, couch mode flips, credits pages, the stored best time, which connection text shows,
 * Escape quitting, and a reloaded menu stopping a running host and Bluetooth server. Each test
 * starts the menu and then drives time with Player.Wait or Engine.Frame. Its asserts sit just
 * before and just after a timed step.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SinglePlayerHoldFadesShowsLoadingAndLoadsTheScene()
    {
        Game.Menu();
        Canvas loading = Player.Find("PromptLoading").GetComponent<Canvas>();
        Player.Look("StartGameButtonSP");
        // Just past the hold, at 2.05 seconds, the button already reads Loading... and fadeIn is
        // false, but the scene has not changed yet.
        Player.Wait(2.05f);
        Assert.Equal("Loading...", Game.Text("StartGameButtonSP"));
        Assert.False(Game.Find<CameraEffectFadeIn>().fadeIn);
        // At 2.05 + 1.9 = 3.95 seconds the menu is still loaded and the loading canvas is off. By
        // 4.1 seconds the single-player scene is loaded, so the load lands about two seconds after
        // the hold.
        Player.Wait(1.9f);
        Assert.False(loading.enabled);
        Assert.Equal("MenuScene", Engine.SceneName);
        Player.Wait(0.15f);
        Assert.True(loading.enabled);
        Assert.Equal("GameSceneSingleplayer", Engine.SceneName);
    }

    [Fact]
    public void CouchModeFlipsOncePerLookAndReachesTheGameScene()
    {
        Game.Menu();
        Player.Look("CouchModeButton");
        Player.Wait(2.1f);
        Assert.Equal("Couch Mode On", Game.Text("CouchModeButton"));
        // Staying on the button five more seconds must not flip it again, because only one flip
        // happens per look.
        Player.Wait(5);
        Assert.Equal("Couch Mode On", Game.Text("CouchModeButton"));
        // A click flips it back at once. The next flip by hold needs the gaze to leave the button
        // and return.
        Player.Click();
        Assert.Equal("Couch Mode Off", Game.Text("CouchModeButton"));
        Player.Look(new Vector3(0, 1, 0));
        Player.Wait(0.1f);
        Player.Look("CouchModeButton");
        Player.Wait(2.1f);
        Assert.Equal("Couch Mode On", Game.Text("CouchModeButton"));

        Player.Look("StartGameButtonSP");
        Player.Click();
        Player.Wait(2.1f);
        Assert.True(Game.Find<GameModeInfo>().couchMode);
        // One more frame lets the game scene apply couch mode: the standing-only fence is absent
        // and the couch-only pillow exists.
        Engine.Frame();
        Assert.Null(Player.Find("StandingOnlyFence"));
        Assert.NotNull(Player.Find("CouchOnlyPillow"));
    }

    [Fact]
    public void CreditsShowSixPagesOnceThenHide()
    {
        Game.Menu();
        Player.Look("ShowCreditsButton");
        Player.Click();
        Player.Look(new Vector3(0, 1, 0));
        Engine.Frame();
        Assert.StartsWith("NIGHTOWL GAMES", Game.Text("Credits"));
        Player.Wait(3);
        Assert.StartsWith("Idea:", Game.Text("Credits"));
        // Clicking again while the credits run does not restart them. At 3 + 2.1 = 5.1 seconds the
        // page still reads Idea:, at 15.6 it reads Music:, and 3 seconds later the text is hidden.
        Player.Look("ShowCreditsButton");
        Player.Click();
        Player.Look(new Vector3(0, 1, 0));
        Player.Wait(2.1f);
        Assert.StartsWith("Idea:", Game.Text("Credits"));
        Player.Wait(10.5f);
        Assert.StartsWith("Music:", Game.Text("Credits"));
        Player.Wait(3);
        Assert.Null(Game.Text("Credits"));
    }

    [Fact]
    public void BestTimeShowsStoredTextOrZero()
    {
        Game.Menu();
        Assert.Equal("00:00", Game.Text("Highscore"));
        // The menu scene is loaded again after the string is stored, and the text then shows that
        // string as is.
        PlayerPrefs.SetString(Keys.HIGHSCORE_STRING_KEY, "01:05");
        Engine.LoadScene("MenuScene");
        Engine.Frame();
        Assert.Equal("01:05", Game.Text("Highscore"));
    }

    [Theory]
    [InlineData(false, "LanDescription", "BluetoothDescription")]
    [InlineData(true, "BluetoothDescription", "LanDescription")]
    public void ConnectionTextFollowsTheManager(bool bluetooth, string shown, string hidden)
    {
        Game.Menu(bluetooth);
        Assert.NotNull(Game.Text(shown));
        Assert.Null(Game.Text(hidden));
    }

    [Fact]
    public void EscapeQuitsInTheMenuAndInTheGame()
    {
        Game.Menu();
        Player.Escape();
        Assert.True(Engine.QuitRequested);
        Game.Singleplayer();
        // QuitRequested is false again once the single-player scene runs, so the second Escape is
        // checked on its own.
        Assert.False(Engine.QuitRequested);
        Player.Escape();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackInTheMenuStopsHostAndBluetoothButNotAtFirst()
    {
        // Player.Start is called directly instead of Game.Menu. The first menu load therefore runs
        // with nothing hosted, and only the second load has to stop both the host and the
        // Bluetooth server.
        Player.Start(7, false);
        Game.Find<Manager>().StartHost();
        Game.Find<HostBluetoothServer>().HostServer();
        Player.Wait(0.1f);
        Assert.True(NetworkServer.active);
        Assert.NotNull(BluetoothServer.listening);
        Engine.LoadScene("MenuScene");
        Engine.Frame();
        Assert.False(NetworkServer.active);
        Assert.Null(BluetoothServer.listening);
    }
}
