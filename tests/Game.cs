/*
 * Helpers shared by the test classes that move through the scenes as a player would: open the
 * menu, enter the single-player scene, start play, spawn a mob and single it out, hit it, and
 * count played sounds. Each helper advances the engine by frames or waits, so they must be called
 * in scene order; for example, Play works only after Singleplayer has loaded its scene. Parallel
 * test runs are switched off for the assembly because tests share static state such as
 * GameHandler.gameState and NetworkServer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's scenes as a player would, for the tests.</summary>
static class Game
{
    public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    public static string Text(string name)
    {
        GameObject go = Player.Find(name);
        // Returns null both when the object is missing and when its Text is not shown, so a test
        // can assert hidden text with Assert.Null.
        return go == null || !Player.Shown(go.GetComponent<Text>()) ? null : go.GetComponent<Text>().text;
    }

    public static void Menu(bool bluetooth = false)
    {
        Player.Start(7, bluetooth);
        Engine.Frame();
    }

    /// <summary>From the menu into the single-player scene, waiting.</summary>
    public static void Singleplayer(bool couchMode = false)
    {
        Menu();
        Find<GameModeInfo>().couchMode = couchMode;
        Player.Look("StartGameButtonSP");
        Player.Click();
        Player.Wait(2.1f);
        Assert.Equal("GameSceneSingleplayer", Engine.SceneName);
    }

    public static void Play()
    {
        Player.Look("PlayButton");
        Player.Click();
        Assert.Equal(GameHandler.GAMESTATES.PLAY, GameHandler.gameState);
    }

    public static MobBehaviour Spawn(int type, int side, int distance = 20, int id = 0)
    {
        // The existing mobs are snapshotted first so the new one can be found by difference; the
        // result is null if SpawnMob created none.
        var before = new HashSet<MobBehaviour>(Object.FindObjectsOfType<MobBehaviour>());
        MobSpawning spawning = Find<MobSpawning>();
        spawning.spawnDistance = distance;
        spawning.SpawnMob(type, side, id);
        foreach (MobBehaviour mob in Object.FindObjectsOfType<MobBehaviour>())
            if (!before.Contains(mob)) return mob;
        return null;
    }

    /// <summary>A projectile dropped onto the mob: one touch.</summary>
    public static void Hit(MobBehaviour mob)
    {
        GameObject prefab = Find<GameHandlerSP>() != null ? Find<GameHandlerSP>().projectile : Find<GameHandlerMP>().projectile;
        Object.Instantiate(prefab).transform.position = mob.transform.position;
        Engine.Frame();
    }

    public static int Played(string name)
    {
        int count = 0;
        foreach (AudioSource sound in Object.FindObjectsOfType<AudioSource>()) if (sound.name == name) count += sound.playCount;
        return count;
    }
}
