/*
 * Tests of a single-player round: defeat and its effects, the best time, replay resetting the
 * spawner, exit by hold or by prompt, power-ups, scene effects and couch mode. Defeat spawns a
 * close mob and steps frames until the state leaves PLAY, then runs one more frame. The couch mode
 * test reaches private SpawningAI methods by reflection, so renaming GetPowerUpType or SpawnMob
 * breaks it.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    static void Defeat(int distance)
    {
        Game.Spawn(1, 1, distance);
        while (GameHandler.gameState == GameHandler.GAMESTATES.PLAY) Engine.Frame();
        // The extra frame runs after the state change, so the stop's effects can appear before the
        // caller checks them.
        Engine.Frame();
    }

    [Fact]
    public void DefeatStopsMobsFlashesAndKeepsOnlyABetterTime()
    {
        Game.Singleplayer();
        Game.Play();
        Player.Wait(3);
        MobBehaviour mob = Game.Spawn(4, 2, 10);
        Defeat(4);
        Assert.Equal(GameHandler.GAMESTATES.STOP, GameHandler.gameState);
        Assert.True(Game.Find<CameraEffectDeath>().GetComponent<Image>().color.a > 0.9f);
        Assert.Equal(1, Game.Played("GameEndSound"));
        // In STOP the aim line has two points, against thirty during play.
        Assert.Equal(2, Game.Find<LineRenderer>().positionCount);
        Assert.Equal("Defeat", Game.Text("HUDDefeatText"));
        Assert.NotNull(Player.Find("ReplayButton"));
        Assert.Null(Game.Text("HUDAmmunation"));
        // Mobs freeze after the defeat: the position is unchanged a second later, and a hit no
        // longer lowers the type-4 mob's health of 8.
        Vector3 where = mob.transform.position;
        Player.Wait(1);
        Assert.Equal(where, mob.transform.position);
        Game.Hit(mob);
        Assert.Equal(8, Player.Health(mob));
        // The first defeat stores the survival time as 00:05.
        Assert.Equal("00:05", PlayerPrefs.GetString(Keys.HIGHSCORE_STRING_KEY, null));

        Player.Look("ReplayButton");
        Player.Click();
        Assert.Equal(GameHandler.GAMESTATES.PLAY, GameHandler.gameState);
        // The replayed round ends sooner, and the stored time stays 00:05.
        Defeat(3);
        Assert.Equal("00:05", PlayerPrefs.GetString(Keys.HIGHSCORE_STRING_KEY, null));
    }

    [Fact]
    public void ReplayResetsSpawnerRemovesMobsAndPlaysAtOnce()
    {
        Game.Singleplayer();
        Game.Play();
        Player.Wait(4);
        Defeat(3);
        Player.Look("ReplayButton");
        // Holding on Replay plays at once: the state is PLAY, ammunition is back to 30, the time
        // reads 00:00, and neither the button nor the Defeat text is shown.
        Player.Wait(2.1f);
        Assert.Equal(GameHandler.GAMESTATES.PLAY, GameHandler.gameState);
        Assert.Null(Player.Find("ReplayButton"));
        Assert.Null(Game.Text("HUDDefeatText"));
        Assert.Equal("30", Game.Text("HUDAmmunation"));
        Assert.Equal("00:00", Game.Text("HUDTimePassed"));
        // The old mobs are gone and none spawn through 2 + 2.7 = 4.7 seconds, but one exists by
        // 5.1, close to the first spawn at 5 seconds measured in SingleplayerTests.
        Player.Wait(2);
        Assert.Empty(Object.FindObjectsOfType<MobBehaviour>());
        Player.Wait(2.7f);
        Assert.Empty(Object.FindObjectsOfType<MobBehaviour>());
        Player.Wait(0.4f);
        Assert.Single(Object.FindObjectsOfType<MobBehaviour>());
    }

    [Fact]
    public void ExitByHoldOrByPromptConfirmedInTime()
    {
        Game.Singleplayer();
        Player.Look("ExitButton");
        // During the hold on Exit, fadeIn turns false near 2 seconds. The scene is still loaded at
        // 3.95 seconds and the menu is loaded by 4.15.
        Player.Wait(2.05f);
        Assert.False(Game.Find<CameraEffectFadeIn>().fadeIn);
        Player.Wait(1.9f);
        Assert.Equal("GameSceneSingleplayer", Engine.SceneName);
        Player.Wait(0.2f);
        Assert.Equal("MenuScene", Engine.SceneName);

        Player.Look("StartGameButtonSP");
        Player.Click();
        Player.Wait(2.1f);
        Player.Look("ExitButton");
        Player.Click();
        // A click shows a prompt that is gone by 3.1 seconds. Player.App brings it back, and a
        // second App 2.5 seconds later returns to the menu without requesting quit.
        Assert.Equal("Press again to exit", Game.Text("ExitMessage"));
        Player.Look(new Vector3(0, 1, 0));
        Player.Wait(3.1f);
        Assert.Null(Game.Text("ExitMessage"));
        Player.App();
        Assert.NotNull(Game.Text("ExitMessage"));
        Player.Wait(2.5f);
        Player.App();
        Player.Wait(2.1f);
        Assert.Equal("MenuScene", Engine.SceneName);
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void PowerUpsSlowMobsTurnTheTripodAndDarkenWithWalls()
    {
        Game.Singleplayer();
        Game.Play();
        PowerUpSpawning powerUps = Game.Find<PowerUpSpawning>();
        MobBehaviour mob = Game.Spawn(4, 1);
        Engine.Frame();
        // Power-up 1 slows the mob to 0.3 units per second for 5 seconds. After 4.9 seconds z has
        // dropped 0.3 × 4.9 ≈ 1.47; after 6 seconds it has dropped 0.3 × 5 + 1 = 2.5, the last
        // second at full speed.
        powerUps.ActivatePowerUp(1);
        float z = mob.transform.position.z;
        Player.Wait(4.9f);
        Assert.Equal(z - 0.3f * 4.9f, mob.transform.position.z, 1);
        Player.Wait(1.1f);
        Assert.Equal(z - 0.3f * 5 - 1, mob.transform.position.z, 1);

        Vector3 before = Camera.main.transform.forward;
        // Power-up 2 turns the camera around by 175 to 180 degrees within 1.5 seconds.
        powerUps.ActivatePowerUp(2);
        Player.Wait(1.5f);
        Assert.InRange(Vector3.Angle(Camera.main.transform.forward, before), 175, 180);

        // Power-up 3 darkens the view to alpha about 0.8 and puts up four walls, which are gone
        // after about 10 seconds. Each of the three activations so far has played the power-up
        // sound.
        powerUps.ActivatePowerUp(3);
        Player.Wait(5);
        Assert.Equal(0.8f, Game.Find<CameraEffectDarken>().GetComponent<Image>().color.a, 1);
        Assert.Equal(4, Object.FindObjectsOfType<PlaySoundOnImpact>().Length);
        Player.Wait(5.1f);
        Assert.Empty(Object.FindObjectsOfType<PlaySoundOnImpact>());
        Assert.Equal(3, Game.Played("PowerUpSound"));

        // A new power-up ends the running one: the walls come down, the mobs walk at full speed.
        powerUps.ActivatePowerUp(3);
        powerUps.ActivatePowerUp(1);
        Assert.Empty(Object.FindObjectsOfType<PlaySoundOnImpact>());
        powerUps.ActivatePowerUp(2);
        z = mob.transform.position.z;
        Player.Wait(1);
        Assert.Equal(z - 1, mob.transform.position.z, 1);
    }

    [Fact]
    public void SceneFadesInWithOwlThunderFpsAndTurningDisplay()
    {
        Game.Singleplayer();
        Image fade = Game.Find<CameraEffectFadeIn>().GetComponent<Image>();
        Assert.True(fade.color.a > 0.9f);
        // Looking along x, the fade is done after 1.1 seconds, and within three more seconds the
        // rotating display faces the same way.
        Player.Look(new Vector3(1, 0, 0));
        Player.Wait(1.1f);
        Assert.Equal(0, fade.color.a, 1);
        Assert.StartsWith("FPS: 6", Game.Text("FPSDisplay"));
        Player.Wait(3);
        Assert.True(Vector3.Angle(Game.Find<RotatingDisplay>().transform.forward, new Vector3(1, 0, 0)) < 5);
        MeshRenderer background = Player.Find("LightningBackground1").GetComponent<MeshRenderer>();
        while (Game.Played("Thunder") == 0) Engine.Frame();
        Assert.Equal("LightningLit", background.sharedMaterial.name);
        Player.Wait(0.4f);
        Assert.Equal("LightningDark", background.sharedMaterial.name);
        Player.Wait(20);
        Assert.True(Game.Played("Owl") > 0);
    }

    [Fact]
    public void CouchModeSpawnsNeverFromBehindAndSwapsTheTurnPowerUp()
    {
        Game.Singleplayer(true);
        Game.Play();
        SpawningAI ai = Game.Find<SpawningAI>();
        // Over 100 draws in couch mode the private GetPowerUpType must never return 2. After 100
        // direct SpawnMob calls, every mob must have z above -1.
        MethodInfo powerUpType = typeof(SpawningAI).GetMethod("GetPowerUpType", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 100; i++) Assert.NotEqual(2, (int)powerUpType.Invoke(ai, null));
        MethodInfo spawnMob = typeof(SpawningAI).GetMethod("SpawnMob", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 100; i++) spawnMob.Invoke(ai, null);
        foreach (MobBehaviour mob in Object.FindObjectsOfType<MobBehaviour>())
            Assert.True(mob.transform.position.z > -1);
    }
}
