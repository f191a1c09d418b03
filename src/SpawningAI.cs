/*
 * Paces single-player spawning. Every spawnDelay seconds it picks an enemy type by weighted
 * chance, sends it to a random location, and may trigger a power-up. Every 30 seconds it adds
 * ammunition through GameHandlerSP and, for the first four upgrades, tightens the pace. Timers
 * only run in the PLAY state. Reset restores the starting values.
 */
using UnityEngine;

public class SpawningAI : MonoBehaviour
{
    private float spawnDelay;
    private float upgradeDelay;

    private float spawnTimer;
    private float upgradeTimer;

    private float powerUpProbability;

    private int level;

    public int spawnCost;
    public int ammunitionUpgrade;

    /// <summary>
    /// Relative weights for picking each enemy type. Each spawn lowers the chosen type's weight by
    /// spawnCost, then raises every type by its increase.
    /// </summary>
    private int type1Value;
    private int type2Value;
    private int type3Value;
    private int type4Value;

    private int type1Increase;
    private int type2Increase;
    private int type3Increase;
    private int type4Increase;

    private int powerUp1Value;
    private int powerUp2Value;
    private int powerUp3Value;

    private bool couchMode;

    private MobSpawning mobSpawning;
    private PowerUpSpawning powerUpSpawning;
    private GameHandlerSP gameHandlerSP;

    private void Start()
    {
        mobSpawning = FindObjectOfType<MobSpawning>();
        powerUpSpawning = FindObjectOfType<PowerUpSpawning>();
        gameHandlerSP = FindObjectOfType<GameHandlerSP>();

        // Read once at start. Later changes to GameModeInfo have no effect here.
        couchMode = FindObjectOfType<GameModeInfo>().couchMode;

        Reset();
    }

    public void Reset()
    {
        level = 0;

        // Level 0 starts with a spawn every 5 seconds and no chance of a power-up.
        spawnDelay = 5;
        upgradeDelay = 30;

        spawnTimer = spawnDelay;
        upgradeTimer = upgradeDelay;

        powerUpProbability = 0;

        type1Value = 40;
        type2Value = 15;
        type3Value = 10;
        type4Value = 20;

        type1Increase = 15;
        type2Increase = 5;
        type3Increase = 3;
        type4Increase = 7;

        powerUp1Value = 10;
        powerUp2Value = 20;
        powerUp3Value = 30;
    }

    private void Update()
    {
        if (GameHandler.gameState == GameHandler.GAMESTATES.PLAY)
        {
            spawnTimer -= Time.deltaTime;
            upgradeTimer -= Time.deltaTime;

            // The upgrade is checked first, so a new spawnDelay applies to the next spawn
            // interval.
            if (upgradeTimer <= 0)
            {
                Upgrade();

                upgradeTimer = upgradeDelay;
            }

            if (spawnTimer <= 0)
            {
                SpawnMob();
                ActivatePowerUp();

                spawnTimer = spawnDelay;
            }
        }
    }

    private void SpawnMob()
    {
        int mobType = GetMobType();
        // Random.Range with integer bounds excludes the maximum, so this gives 1 to 4.
        int spawnLocation = Random.Range(1, 5);

        // In couch mode, location 3 is drawn again until another location comes up. In
        // MobSpawning, location 3 is the +Z direction.
        while(couchMode && spawnLocation == 3)
        {
            spawnLocation = Random.Range(1, 5);
        }

        mobSpawning.SpawnMob(mobType, spawnLocation, 0);

        type1Value += type1Increase;
        type2Value += type2Increase;
        type3Value += type3Increase;
        type4Value += type4Increase;
    }

    /// <summary>
    /// A cumulative weighted pick. With the starting weights 40/15/10/20, the total is 85. A draw
    /// of 0–39 gives type 1, 40–54 type 2, 55–64 type 3, and 65–84 type 4. If no range catches the
    /// draw, 0 is returned, and MobSpawning spawns nothing.
    /// </summary>
    private int GetMobType()
    {
        int randomNumber = Random.Range(0, type1Value + type2Value + type3Value + type4Value);
        int currentValue = type1Value;

        if (randomNumber < currentValue)
        {
            type1Value -= spawnCost;

            return 1;
        }

        currentValue += type2Value;

        if (randomNumber < currentValue)
        {
            type2Value -= spawnCost;

            return 2;
        }

        currentValue += type3Value;

        if (randomNumber < currentValue)
        {
            type3Value -= spawnCost;

            return 3;
        }

        currentValue += type4Value;

        if (randomNumber < currentValue)
        {
            type4Value -= spawnCost;

            return 4;
        }

       return 0;
    }

    private void ActivatePowerUp()
    {
        // The float Range includes both ends, so the draw is between 0 and 1. At level 0 the
        // probability is 0, so no power-up is triggered.
        float randomNumber = Random.Range(0, 1f);

        if (randomNumber < powerUpProbability)
        {
            int powerUpType = GetPowerUpType();

            powerUpSpawning.ActivatePowerUp(powerUpType);
        }
    }

    /// <summary>
    /// Weights 10/20/30 give a total of 60. Draws of 0–9 give type 1, 10–29 type 2, and 30–59 type
    /// 3. In couch mode the type-2 range yields type 1, so the camera never spins.
    /// </summary>
    private int GetPowerUpType()
    {
        int randomNumber = Random.Range(0, powerUp1Value + powerUp2Value + powerUp3Value);
        int currentValue = powerUp1Value;

        if (randomNumber < currentValue)
        {
            return 1;
        }

        currentValue += powerUp2Value;

        if (randomNumber < currentValue)
        {
            if (!couchMode)
            {
                return 2;
            }
            else
            {
                return 1;
            }
        }

        currentValue += powerUp3Value;

        if (randomNumber < currentValue)
        {
            return 3;
        }

        return 0;
    }

    private void Upgrade()
    {
        // Ammunition is added on every upgrade, including those after the last level change.
        gameHandlerSP.AddAmmunition(ammunitionUpgrade);

        // Levels 0 to 3 each step once. After four upgrades, about 120 seconds in, spawns come
        // every 2 seconds with a 9% power-up chance, and the settings stop changing.
        switch (level)
        {
            case 0:
                spawnDelay = 4;

                powerUpProbability = 0.03f;

                type1Increase = 13;
                type2Increase = 5;
                type3Increase = 3;
                type4Increase = 7;

                level++;
                break;
            case 1:
                spawnDelay = 3;

                powerUpProbability = 0.06f;

                type1Increase = 13;
                type2Increase = 6;
                type3Increase = 4;
                type4Increase = 8;

                level++;
                break;
            case 2:
                spawnDelay = 3;

                powerUpProbability = 0.09f;

                type1Increase = 10;
                type2Increase = 8;
                type3Increase = 5;
                type4Increase = 10;

                level++;
                break;
            case 3:
                spawnDelay = 2;

                powerUpProbability = 0.09f;
                type1Increase = 10;
                type2Increase = 8;
                type3Increase = 5;
                type4Increase = 10;

                level++;
                break;
            default:
                break;
        }
    }
}
