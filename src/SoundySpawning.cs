/*
 * Creates a Soundy when the game is in the PLAY state. The location number, 1 to 4, picks the
 * direction passed to its SetUp.
 */
using UnityEngine;

public class SoundySpawning : MonoBehaviour
{
    public Soundy soundy;

    public void SpawnSoundy(int spawnLocation)
    {
        if (GameHandler.gameState == GameHandler.GAMESTATES.PLAY)
        {
            // Location 1 is +Z, 2 is +X, 3 is −Z and 4 is −X. This is the reverse of MobSpawning's
            // mapping. Other values create nothing.
            switch (spawnLocation)
            {
                case 1:
                    Soundy newSoundy = Instantiate(soundy);
                    newSoundy.SetUp(new Vector3(0, 0, 1));
                    break;
                case 2:
                    newSoundy = Instantiate(soundy);
                    newSoundy.SetUp(new Vector3(1, 0, 0));
                    break;
                case 3:
                    newSoundy = Instantiate(soundy);
                    newSoundy.SetUp(new Vector3(0, 0, -1));
                    break;
                case 4:
                    newSoundy = Instantiate(soundy);
                    newSoundy.SetUp(new Vector3(-1, 0, 0));
                    break;
            }
        }
    }
}
