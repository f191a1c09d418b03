/*
 * Creates enemy instances on request. A location number from 1 to 4 is mapped to a direction along
 * the X or Z axis, and a type number from 1 to 4 selects one of four prefabs. Each new enemy's
 * MobBehaviour is set up with the shared default speed from GameHandler, that direction,
 * spawnDistance and the given id. Nothing is spawned unless the game is in the PLAY state.
 */
using UnityEngine;

public class MobSpawning : MonoBehaviour
{
    public GameObject enemyType1, enemyType2, enemyType3, enemyType4;
    public int spawnDistance;

    private float defaultMoveSpeed;

    private void Start()
    {
        // Read once at start, so every spawn uses the same base speed.
        defaultMoveSpeed = FindObjectOfType<GameHandler>().GetDefaultMoveSpeed();
    }

	public void SpawnMob(int type, int spawnLocation, int id)
	{
        // Only Spawn if in play state
	    if(GameHandler.gameState == GameHandler.GAMESTATES.PLAY)
        {
	        Vector3 spawnDirection = Vector3.zero;

	        // Location 1 is −Z, 2 is −X, 3 is +Z and 4 is +X. Any other value leaves the direction
	        // at zero.
	        switch (spawnLocation)
	        {
	            case 1:
	                spawnDirection = new Vector3(0, 0, -1);
	                break;
	            case 2:
	                spawnDirection = new Vector3(-1, 0, 0);
	                break;
	            case 3:
	                spawnDirection = new Vector3(0, 0, 1);
	                break;
	            case 4:
	                spawnDirection = new Vector3(1, 0, 0);
	                break;
	        }

	        // A type outside 1–4 matches no case, so nothing is created. SpawningAI relies on this
	        // when its weighted pick returns 0.
	        switch (type)
            {
                case 1:
                    MobBehaviour mobBehavior = Instantiate(enemyType1).GetComponent<MobBehaviour>();
                    mobBehavior.SetUp(defaultMoveSpeed, spawnDirection, spawnDistance, id);
                    break;
                case 2:
                    mobBehavior =Instantiate(enemyType2).GetComponent<MobBehaviour>();
                    mobBehavior.SetUp(defaultMoveSpeed, spawnDirection, spawnDistance, id);
                    break;
                case 3:
                    mobBehavior =Instantiate(enemyType3).GetComponent<MobBehaviour>();
                    mobBehavior.SetUp(defaultMoveSpeed, spawnDirection, spawnDistance, id);
                    break;
                case 4:
                    mobBehavior =Instantiate(enemyType4).GetComponent<MobBehaviour>();
                    mobBehavior.SetUp(defaultMoveSpeed, spawnDirection, spawnDistance, id);
                    break;
            }
        }
	}

}
