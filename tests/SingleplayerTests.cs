/*
 * Tests of single-player play: starting by a hold on Play, the HUD's ammunition and elapsed time,
 * the aim line, shots and their lifetime, and spawn pacing over 150 seconds. Each test loads the
 * scene with Game.Singleplayer before anything else.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SingleplayerTests
{
    [Fact]
    public void PlayShowsFullAmmunitionCountingTimeAndBentAim()
    {
        Game.Singleplayer();
        Assert.Equal("Play", Game.Text("PlayButton"));
        Player.Look("PlayButton");
        Player.Wait(2.1f);
        Assert.Equal(GameHandler.GAMESTATES.PLAY, GameHandler.gameState);
        Assert.Null(Player.Find("PlayButton"));
        Assert.Equal("30", Game.Text("HUDAmmunation"));
        Assert.Equal("00:00", Game.Text("HUDTimePassed"));
        Player.Wait(1.1f);
        Assert.Equal("00:01", Game.Text("HUDTimePassed"));
        LineRenderer line = Game.Find<LineRenderer>();
        // The aim line has 30 points, and the last sits more than 3 units below the first, so it
        // bends down.
        Assert.Equal(30, line.positionCount);
        Assert.True(line.GetPosition(29).y < line.GetPosition(0).y - 3);
    }

    [Fact]
    public void ShotsInflateShrinkAndAreRemovedOrDisposed()
    {
        Game.Singleplayer();
        Game.Play();
        Player.Look(new Vector3(0, 0, 1));
        Player.Click();
        Assert.Equal("29", Game.Text("HUDAmmunation"));
        ProjectileBehaviour shot = Game.Find<ProjectileBehaviour>();
        // A shot aimed ahead has scale 0.3 at half a second, is smaller after 1.6 seconds and is
        // gone by 1.9.
        Player.Wait(0.5f);
        Assert.Equal(0.3f, shot.transform.localScale.x, 3);
        Player.Wait(1.1f);
        Assert.True(shot.transform.localScale.x < 0.3f);
        Player.Wait(0.3f);
        Assert.True(shot == null);

        // A shot aimed straight down is gone within a second.
        Player.Look(new Vector3(0, -1, 0));
        Player.Click();
        shot = Game.Find<ProjectileBehaviour>();
        Player.Wait(1);
        Assert.True(shot == null);

        // Two shots left 28, so AddAmmunition(-27) leaves 1. The first click fires and shows 0;
        // the second fires nothing, so only one projectile exists.
        Game.Find<GameHandlerSP>().AddAmmunition(-27);
        Player.Click();
        Player.Click();
        Assert.Equal("0", Game.Text("HUDAmmunation"));
        Assert.Single(Object.FindObjectsOfType<ProjectileBehaviour>());

        // With power-up 3's walls up and one shot added back, a shot at the wall plays the Wall
        // sound once.
        Game.Find<PowerUpSpawning>().ActivatePowerUp(3);
        Game.Find<GameHandlerSP>().AddAmmunition(1);
        Engine.Frame();
        Player.Look("Wall");
        Player.Click();
        Player.Wait(0.5f);
        Assert.Equal(1, Game.Played("Wall"));
    }

    [Fact]
    public void SpawningKeepsPaceUpgradesAndWeights()
    {
        Game.Singleplayer();
        Game.Play();
        var seen = new HashSet<MobBehaviour>();
        var times = new List<float>();
        var types = new HashSet<string>();
        var sides = new HashSet<Vector3>();
        float start = Time.time;
        while (Time.time - start < 150)
        {
            Engine.Frame();
            // No power-up sound may play in the first 29 seconds.
            if (Time.time - start < 29) Assert.Equal(0, Game.Played("PowerUpSound"));
            foreach (MobBehaviour mob in Object.FindObjectsOfType<MobBehaviour>())
            {
                // Each mob is stopped so that none reaches the player during the 150 seconds. Its
                // spawn time, type name and position are recorded once.
                mob.ChangeSpeed(0);
                if (seen.Add(mob))
                {
                    times.Add(Time.time - start);
                    types.Add(mob.GetType().Name);
                    sides.Add(mob.transform.position);
                }
            }
        }
        // The first mob appears at 5 seconds. The gap is still 5 seconds between the 5th and 6th,
        // 4 by the 8th and 9th, 3 by the 16th and 17th, and 2 at the end. Ammunition ends at 30 +
        // 4 × 10 = 70.
        Assert.Equal(5, times[0], 0);
        Assert.Equal(5, times[5] - times[4], 0);
        Assert.Equal(4, times[8] - times[7], 0);
        Assert.Equal(3, times[16] - times[15], 0);
        Assert.Equal(2, times[times.Count - 1] - times[times.Count - 2], 0);
        Assert.Equal(4, types.Count);
        Assert.Equal(4, sides.Count);
        Assert.Equal(30 + 4 * 10, int.Parse(Game.Text("HUDAmmunation")));
        Assert.Equal("02:30", Game.Text("HUDTimePassed"));
    }
}
