/*
 * Runs timed power-ups in the single-player game. ActivatePowerUp first ends any running effect of
 * type 1 or 3, records the new type, and starts it. Update then calls that type's update method
 * every frame until its time is up. Type 1 slows every enemy for 5 seconds, type 2 spins the
 * camera for 1 second, and type 3 darkens the view and raises walls for 10 seconds.
 */
using UnityEngine;

public class PowerUpSpawning : MonoBehaviour
{
    private int type;
    private float timeRemaining;
    private float duration;
    private bool powerUpActive;

    public float rotationSpeed;
    public float powerUpMobSpeed;
    /// <summary>
    /// Speed that mobs get back when power-up 1 ends. It is taken from GameHandler at start.
    /// </summary>
    private float defaultMobSpeed;

    public float powerUpRange;
    private float defaultRange;

	public GameObject cameraTripod;

    public GameObject[] walls;

    private AudioController audioController;

    private void Start()
    {
        audioController = FindObjectOfType<AudioController>();
        defaultMobSpeed = FindObjectOfType<GameHandler>().GetDefaultMoveSpeed();
    }

    private void Update()
    {
        // The countdown runs every frame, even with no power-up active. It is reset only when a
        // power-up starts.
        timeRemaining -= Time.deltaTime;

        if(powerUpActive)
        {
            switch (type)
            {
                case 1:
                    UpdatePowerUp1();
                    break;
                case 2:
                    UpdatePowerUp2();
                    break;
                case 3:
                    UpdatePowerUp3();
                    break;
                case 4:
                    UpdatePowerUp4();
                    break;
                default:
                    break;
            }
        }
    }

    public void ActivatePowerUp(int type)
    {
        if (GameHandler.gameState == GameHandler.GAMESTATES.PLAY)
        {
            print("PowerUp activated");
            audioController.PlayPowerUpSound();

            // A power-up still running is ended first, so its slowdown or walls are undone.
            if (powerUpActive)
            {
                // Setting the time to zero makes the update method below do its ending work right
                // away. Type 2 has no ending work, so its spin simply stops.
                timeRemaining = 0;
                if (this.type == 1)
                {
                    UpdatePowerUp1();
                }
                else if (this.type == 3)
                {
                    UpdatePowerUp3();
                }
            }

            this.type = type;

            switch (type)
            {
                case 1:
                    ActivatePowerUp1();
                    break;
                case 2:
                    ActivatePowerUp2();
                    break;
                case 3:
                    ActivatePowerUp3();
                    break;
                case 4:
                    ActivatePowerUp4();
                    break;
                default:
                    break;
            }
        }
    }

    // power up 1 changes the speed of all mobs
    private void ActivatePowerUp1()
    {
        duration = 5;
        timeRemaining = duration;

        powerUpActive = true;

        // Only enemies present now are slowed. Ones spawned later get the default speed from
        // MobSpawning.
        MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
        foreach (MobBehaviour mob in mobs)
        {
            mob.ChangeSpeed(powerUpMobSpeed);
        }
    }
    private void UpdatePowerUp1()
    {
        // The speed is restored only in the PLAY state. In any other state the power-up stays
        // active and is retried each frame.
        if (timeRemaining <= 0 && GameHandler.gameState == GameHandler.GAMESTATES.PLAY)
        {
            MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
            foreach (MobBehaviour mob in mobs)
            {
                mob.ChangeSpeed(defaultMobSpeed);
            }
            powerUpActive = false;
        }
    }

    // power up 2 rotates the camera around itself
    private void ActivatePowerUp2()
    {
        duration = 1;
        timeRemaining = duration;

        powerUpActive = true;
    }
    private void UpdatePowerUp2()
    {
        // Spins the tripod around its own Y axis at rotationSpeed degrees per second for about one
        // second. For example, 180 gives roughly half a turn.
        cameraTripod.transform.Rotate(new Vector3(0, rotationSpeed * Time.deltaTime, 0));

        if(timeRemaining <= 0)
        {
            powerUpActive = false;
        }
    }

    // power up 3 darkens the screen and creates walls
    private void ActivatePowerUp3()
    {
        duration = 10;
        timeRemaining = duration;

        powerUpActive = true;

        // The darken effect is given the same duration as the walls.
        FindObjectOfType<CameraEffectDarken>().Darken(duration);

        foreach (GameObject wall in walls)
        {
            wall.SetActive(true);
        }
    }
    private void UpdatePowerUp3()
    {
        // Ending deactivates every wall in the array.
        if (timeRemaining <= 0)
        {
            foreach (GameObject wall in walls)
            {
                wall.SetActive(false);
            }

            powerUpActive = false;
        }
    }

	private void ActivatePowerUp4()
	{
		
	}
	private void UpdatePowerUp4()
	{
		
	}
}
