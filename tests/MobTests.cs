/*
 * Tests of how mobs behave once play has started in the single-player scene. They cover walking,
 * health and its display shrinking, tipping over and vanishing when destroyed, the hits each type
 * takes, the flickering type, and the transforming type. Mobs are made with Game.Spawn and hit
 * with Game.Hit, which places a projectile right on them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MobTests
{
    [Fact]
    public void MobWalksShrinksItsHealthAndTipsOverWhenDestroyed()
    {
        Game.Singleplayer();
        Game.Play();
        MobBehaviour prefab = Game.Find<MobSpawning>().enemyType1.GetComponent<MobBehaviour>();
        // The prefab's sound fields are changed before spawning so the copy takes them. After
        // destruction the test expects exactly one moan or growl.
        prefab.soundChance = 1;
        prefab.maxSoundTime = 2;
        MobBehaviour mob = Game.Spawn(1, 1, 8);
        Player.Wait(1);
        // Spawned 8 away, the mob has z about 7 after one second, a speed of about one unit per
        // second.
        Assert.Equal(7, mob.transform.position.z, 1);
        Player.Look(mob.gameObject.name);
        Player.Click();
        Player.Wait(0.5f);
        Assert.Equal(1, Player.Health(mob));
        // Type 1 takes 2 hits, so health 1 of 2 gives a display x scale of 0.5.
        Assert.Equal(0.5f, mob.healthDisplay.transform.localScale.x, 3);
        Assert.Equal(1, Game.Played("CardboardImpact"));
        Game.Hit(mob);
        Assert.Equal(0, Player.Health(mob));
        // At 1.9 seconds after the killing hit the mob still exists, tipped to face up, and its
        // health display is gone. It is destroyed by 2.1 seconds.
        Player.Wait(1.9f);
        Assert.True(mob != null);
        Assert.True(mob.healthDisplay == null);
        Assert.True(Vector3.Angle(mob.transform.forward, new Vector3(0, 1, 0)) < 10);
        Assert.Equal(1, Game.Played("EnemyType1Moan") + Game.Played("EnemyType1Growl"));
        Player.Wait(0.2f);
        Assert.True(mob == null);
    }

    [Theory]
    [InlineData(4, 8)]
    [InlineData(1, 2)]
    public void MobTypeTakesItsNumberOfHits(int type, int hits)
    {
        Game.Singleplayer();
        Game.Play();
        MobBehaviour mob = Game.Spawn(type, 2);
        // Taking hits - 1 hits leaves health at 1 and the last hit brings it to 0; for example,
        // type 4 takes 8.
        for (int i = 1; i < hits; i++) Game.Hit(mob);
        Assert.Equal(1, Player.Health(mob));
        Game.Hit(mob);
        Assert.Equal(0, Player.Health(mob));
    }

    [Fact]
    public void FlickeringMobCanOnlyBeHitWhileMostlyVisible()
    {
        Game.Singleplayer();
        Game.Play();
        MobBehaviour mob = Game.Spawn(2, 4);
        Material material = mob.GetComponent<MeshRenderer>().material;
        // The renderer's material must be a per-mob copy, not the prefab's shared one, so that one
        // mob's fade leaves other mobs untouched.
        Assert.NotSame(Game.Find<MobSpawning>().enemyType2.GetComponent<MeshRenderer>().sharedMaterial, material);
        while (material.color.a >= 0.2f) Engine.Frame();
        Game.Hit(mob);
        Assert.Equal(3, Player.Health(mob));
        Object.Destroy(Game.Find<ProjectileBehaviour>().gameObject);
        while (material.color.a < 0.5f) Engine.Frame();
        for (int i = 0; i < 3; i++) Game.Hit(mob);
        Assert.Equal(0, Player.Health(mob));
    }

    [Fact]
    public void TransformingMobTransformsOnFirstHitThenTakesTenOrVanishesClose()
    {
        Game.Singleplayer();
        Game.Play();
        MobBehaviour mob = Game.Spawn(3, 1, 6);
        Game.Hit(mob);
        // The first hit does not take health off. It swaps the material and sets health to 10.
        Assert.Equal(10, Player.Health(mob));
        Assert.Equal("Transformed", mob.GetComponent<MeshRenderer>().sharedMaterial.name);
        Assert.Equal(1, Game.Played("EnemyType3Transform"));
        for (int i = 0; i < 9; i++) Game.Hit(mob);
        Assert.Equal(1, Player.Health(mob));
        Game.Hit(mob);
        Assert.Equal(0, Player.Health(mob));

        // A second mob left alone 6 away still has health 1 at 1.9 seconds and 0 by 2.1 seconds,
        // while the state stays PLAY: it vanishes close by instead of ending the round.
        MobBehaviour untouched = Game.Spawn(3, 2, 6);
        Player.Wait(1.9f);
        Assert.Equal(1, Player.Health(untouched));
        Player.Wait(0.2f);
        Assert.Equal(0, Player.Health(untouched));
        Assert.Equal(GameHandler.GAMESTATES.PLAY, GameHandler.gameState);
    }
}
