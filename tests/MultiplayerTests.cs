/*
 * Tests of the multiplayer scene, with a Partner standing in for the second player's app over LAN
 * or Bluetooth. The Multiplayer helper loads the game scene from the menu, and the partner joins
 * after it, because joining needs the discovery broadcast and an active server, or a hosted
 * Bluetooth server. Host messages are read back from the partner's map by their first word, so
 * each check sees only the latest message of its kind. The tests cover the host restart on load,
 * calls that act only in PLAY, round reports, replay and the partner leaving.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class MultiplayerTests
{
    static Partner partner { get { return Player.partner; } }

    /// <summary>
    /// Returns the last message whose first word is kind, or null if no message of that kind has
    /// arrived.
    /// </summary>
    static string Got(string kind) { return partner.received.TryGetValue(kind, out string m) ? m : null; }

    static void Multiplayer(bool bluetooth = false)
    {
        Game.Menu(bluetooth);
        Player.Look("StartGameButtonMP");
        Player.Click();
        Player.Wait(2.1f);
        Assert.Equal("GameScene", Engine.SceneName);
    }

    [Fact]
    public void MultiplayerStopsTheOldHostStartsANewOneAndLoads()
    {
        Game.Menu();
        Game.Find<Manager>().StartHost();
        // An extra connection is added to the running host. After the click the server is active
        // with a single connection, so the old host was stopped and a new one started.
        NetworkServer.connections.Add(new NetworkConnection());
        Player.Look("StartGameButtonMP");
        Player.Click();
        Assert.Equal("Loading...", Game.Text("StartGameButtonMP"));
        Assert.True(NetworkServer.active);
        Assert.Single(NetworkServer.connections);
        Player.Wait(1.9f);
        Assert.Equal("MenuScene", Engine.SceneName);
        Player.Wait(0.2f);
        Assert.Equal("GameScene", Engine.SceneName);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HostingLetsThePartnerJoinOnlyFromTheGameScene(bool bluetooth)
    {
        Game.Menu(bluetooth);
        Game.Find<Manager>().StartHost();
        // A started host alone is not enough: before the game scene loads, the join fails over
        // either link.
        Assert.False(partner.Join());
        Multiplayer(bluetooth);
        // Discovery runs only for LAN; over Bluetooth it stays off.
        Assert.Equal(!bluetooth, Game.Find<NetworkDiscovery>().running);
        Assert.True(partner.Join());
        Engine.Frame();
        // One frame after joining, the host has sent an UpdateTime message.
        Assert.StartsWith("UpdateTime", Got("UpdateTime"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PartnerCallsActOnlyDuringPlay(bool bluetooth)
    {
        Multiplayer(bluetooth);
        partner.Join();
        partner.Send("SpawnMob 2 4 17");
        partner.Send("SpawnSoundy 1");
        partner.Send("ActivatePowerUp 3");
        Engine.Frame();
        // Before Play the three calls are ignored: no mob, Soundy or wall objects appear.
        Assert.Empty(Object.FindObjectsOfType<MobBehaviour>());
        Assert.Null(Game.Find<Soundy>());
        Assert.Null(Game.Find<PlaySoundOnImpact>());

        Game.Find<GameModeInfo>().couchMode = true;
        Game.Play();
        // Starting play sends the partner UsePowerUp 5.
        Assert.Equal("UsePowerUp 5", Got("UsePowerUp"));
        partner.Send("SpawnMob 2 4 17");
        partner.Send("SpawnSoundy 1");
        partner.Send("ActivatePowerUp 3");
        Engine.Frame();
        MobBehaviour mob = Game.Find<MobBehaviour>();
        // SpawnMob 2 4 17 gives a type-2 mob with id 17 at x about -20. The fields are type, side
        // and id, the same order Game.Spawn passes to SpawnMob.
        Assert.Equal(17, mob.id);
        Assert.IsType<EnemyType2>(mob);
        Assert.Equal(-20, mob.transform.position.x, 1);
        Assert.True(Game.Find<Soundy>().transform.position.z >= 5);
        Assert.NotNull(Game.Find<PlaySoundOnImpact>());
    }

    [Fact]
    public void RoundCountsDownReportsToThePartnerAndOnlyTheFirstStopActs()
    {
        Multiplayer();
        partner.Join();
        // A totalTime of 3 ends the round with Victory after three seconds. The time remaining
        // shows 00:02 right after the start and 00:01 a second later.
        Game.Find<GameHandlerMP>().totalTime = 3;
        Game.Play();
        // Ammunition starts at 200 here. Each shot is reported, giving 199 after one click, along
        // with the gaze as three numbers.
        Assert.Equal("UpdateAmmunition 200", Got("UpdateAmmunition"));
        Player.Look(new Vector3(0, 0, 1));
        Player.Click();
        Assert.Equal("00:02", Game.Text("HUDTimeRemaining"));
        Assert.Equal("UpdateAmmunition 199", Got("UpdateAmmunition"));
        Assert.Equal("UpdateGaze 0 0 1", Got("UpdateGaze"));
        // The mob gets id 5 so the reports can be matched: one hit sends TransformMob 5 and ten
        // more send DestroyMob 5.
        MobBehaviour mob = Game.Spawn(3, 1, 10, 5);
        Game.Hit(mob);
        Assert.Equal("TransformMob 5", Got("TransformMob"));
        for (int i = 0; i < 10; i++) Game.Hit(mob);
        Assert.Equal("DestroyMob 5", Got("DestroyMob"));
        Player.Wait(1);
        Assert.Equal("00:01", Game.Text("HUDTimeRemaining"));
        Player.Wait(2);
        Assert.Equal(GameHandler.GAMESTATES.STOP, GameHandler.gameState);
        Assert.Equal("Victory", Game.Text("HUDVictoryText"));
        Assert.Equal("Stop False", Got("Stop"));

        // Calling Stop again after the round has ended changes nothing: no Defeat text appears,
        // there is still one end sound, and the partner's last Stop message is the same.
        Game.Find<GameHandlerMP>().Stop(false);
        Engine.Frame();
        Assert.Null(Game.Text("HUDDefeatText"));
        Assert.Equal(1, Game.Played("GameEndSound"));
        Assert.Equal("Stop False", Got("Stop"));
    }

    [Fact]
    public void ReplayReportsRemovedMobsAndTakesDownOnlyTheShownResult()
    {
        Multiplayer();
        partner.Join();
        Game.Find<GameHandlerMP>().totalTime = 1;
        Game.Play();
        Player.Wait(1.1f);
        Assert.Equal("Victory", Game.Text("HUDVictoryText"));
        Player.Look("ReplayButton");
        Player.Click();
        Engine.Frame();
        Assert.Null(Game.Text("HUDVictoryText"));
        Assert.Equal("Replay", Got("Replay"));
        Assert.Equal(GameHandler.GAMESTATES.WAIT, GameHandler.gameState);

        Game.Find<GameHandlerMP>().totalTime = 100;
        Game.Play();
        // A type-1 mob with id 9, spawned 3 away, reaches the player within 2 seconds, which gives
        // Defeat and Stop True.
        Game.Spawn(1, 1, 3, 9);
        Player.Wait(2);
        Assert.Equal("Defeat", Game.Text("HUDDefeatText"));
        Assert.Equal("Stop True", Got("Stop"));
        Player.Look("ReplayButton");
        Player.Click();
        Engine.Frame();
        Assert.Null(Game.Text("HUDDefeatText"));
        // Replay removes the leftover mob and reports it by id. Only the shown Defeat text is
        // taken down, and the Play button returns.
        Assert.Equal("DestroyMob 9", Got("DestroyMob"));
        Assert.NotNull(Player.Find("PlayButton"));
    }

    [Fact]
    public void PartnerLeavingOverLanExitsToTheMenuAndStopsTheBroadcast()
    {
        Multiplayer();
        partner.Join();
        // After a LAN leave the host stays in the game scene for 3 seconds. Once play has run 1.1
        // seconds, fadeIn is false and the broadcast has stopped. Two seconds later the menu is
        // loaded and the server is stopped.
        partner.Leave();
        Player.Wait(3);
        Assert.Equal("GameScene", Engine.SceneName);
        Game.Play();
        Player.Wait(1.1f);
        Assert.False(Game.Find<CameraEffectFadeIn>().fadeIn);
        Assert.False(Game.Find<NetworkDiscovery>().running);
        Player.Wait(2);
        Assert.Equal("MenuScene", Engine.SceneName);
        Assert.False(NetworkServer.active);

        Multiplayer(true);
        partner.Join();
        Game.Play();
        // A Bluetooth leave, even during play, still leaves the game scene loaded after 3.5
        // seconds.
        partner.Leave();
        Player.Wait(3.5f);
        Assert.Equal("GameScene", Engine.SceneName);
    }
}
