/*
 * Runs the host side of a networked round: Awake starts either a Bluetooth server or network
 * discovery, then the static gameState moves through WAIT, PLAY and STOP. During PLAY, clicks fire
 * projectiles from launcher, and a countdown from totalTime ends the round as a victory, while a
 * mob reaching the player calls Stop(false). Destroy and transform events from mobs, plus time,
 * gaze and ammunition, are forwarded through NetworkCallEmitter. HUD prefabs are spawned and
 * destroyed per state, and a dropped connection or Exit fades out and loads MenuScene.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class GameHandlerMP : GameHandler
{

    public int ammunition = 200;
    public int fireStrenght = 20;
    public float totalTime; //seconds
    public float defaultMoveSpeed;

    /// <summary>
    /// Counts down from totalTime during PLAY; it is sent to the emitter every frame, whatever the
    /// state.
    /// </summary>
    float timeRemaining;
    int currentAmmunition;

    public GameObject projectile;
    /// <summary>
    /// Set once Exit begins the scene change; it turns later Exit calls and connection checks into
    /// no-ops.
    /// </summary>
    bool loading = false;

    /// <summary>
    /// Seconds between checks for a dropped client, made only during PLAY and STOP.
    /// </summary>
    public float checkClientConnectionIntervall;
    float checkClientConnectionTimer;

    public GameObject HUDAmmunation;
    public GameObject HUDTimeRemaining;
    public GameObject HUDWaiting;
    public GameObject HUDVictory;
    public GameObject HUDDefeat;
    public GameObject HUDReplay;

    public Transform launcher;

    /// <summary>
    /// Live instances of the HUD prefabs above, kept so that each state change can destroy what the
    /// previous state spawned.
    /// </summary>
    GameObject HUDAmmunationCurrent;
    GameObject HUDTimeRemainingCurrent;
    GameObject HUDWaitingCurrent;
    GameObject HUDVictoryCurrent;
    GameObject HUDDefeatCurrent;
    GameObject HUDReplayCurrent;

    Camera mainCamera;
    NetworkCallEmitter networkCallEmitter;
    AudioController audioController;

    // Use this for initialization
    void Awake()
    {
        // Awake runs before Start, so hosting begins before the round enters WAIT.
        if (FindObjectOfType<Manager>().useBluetooth)
        {
            FindObjectOfType<HostBluetoothServer>().HostServer();
        }
        else
        {
            FindObjectOfType<NetworkDiscovery>().Initialize();
            FindObjectOfType<NetworkDiscovery>().StartAsServer();
        }


    }

    void Start()
    {
        mainCamera = Camera.main;
        networkCallEmitter = FindObjectOfType<NetworkCallEmitter>();
        audioController = FindObjectOfType<AudioController>();
        // gameState is static, so MobBehaviour reads it directly to skip its game-over check once
        // STOP is reached.
        gameState = GAMESTATES.NEW;

        Wait();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }

        print(NetworkServer.connections.Contains(null));

        if (gameState == GAMESTATES.PLAY)
        {

            if (GvrController.ClickButtonDown)
            {
                ShootProjectile();
            }
            // Surviving until the countdown reaches zero ends the round as a victory.
            timeRemaining -= Time.deltaTime;
            if (timeRemaining <= 0)
            {
                Stop(true);
            }
        }

        // The check is skipped in NEW and WAIT, so no client connection is needed before Play.
        if (gameState == GAMESTATES.PLAY || gameState == GAMESTATES.STOP)
        {
            checkClientConnectionTimer -= Time.deltaTime;
            if (checkClientConnectionTimer <= 0)
            {
                CheckForClient();
                checkClientConnectionTimer = checkClientConnectionIntervall;
            }
        }


        if (GvrController.AppButtonDown)
        {
            FindObjectOfType<PromptExit>().PromptExitGame();
        }

        // These are sent every frame in every state, so the emitter gets the remaining time and
        // the camera's forward vector even while waiting.
        networkCallEmitter.UpdateTime(timeRemaining);
        networkCallEmitter.UpdateGaze(mainCamera.transform.forward);
    }

    public override string GetTime()
    {
        // Example: timeRemaining 125.7 truncates to 125, giving min 2 and sec 5, formatted as
        // "02:05"; 100 or more minutes print with three digits.
        int min = (int)timeRemaining / 60;
        int sec = (int)timeRemaining - (min * 60);

        string textMin = min < 10 ? "0" + min.ToString() : min.ToString();
        string textSec = sec < 10 ? "0" + sec.ToString() : sec.ToString();


        return textMin + ":" + textSec;
    }

    public override string GetAmmunition()
    {
        return currentAmmunition.ToString();
    }

    public override float GetDefaultMoveSpeed()
    {
        return defaultMoveSpeed;
    }

    void ShootProjectile()
    {
        // A click with no ammunition left is ignored; each shot sends the new count through the
        // emitter.
        if (currentAmmunition > 0)
        {
            GameObject clone = Instantiate(projectile);
            clone.transform.position = launcher.position;
            Rigidbody rigidbody = clone.GetComponent<Rigidbody>();
            // Speed equals fireStrenght units per second along the launcher's forward direction.
            rigidbody.velocity = launcher.transform.forward * fireStrenght;
            currentAmmunition--;
            networkCallEmitter.UpdateAmmunition(currentAmmunition);
        }
    }

    public override void DestroyMob(int id)
    {
        networkCallEmitter.DestroyMob(id);
    }

    public override void TransformMob(int id)
    {
        networkCallEmitter.TransformMob(id);
    }

    public override void Wait()
    {
        HUDWaitingCurrent = Instantiate(HUDWaiting);
        gameState = GAMESTATES.WAIT;
    }

    public override void Play()
    {
        // The guard stops a repeated call during PLAY from respawning the HUDs or resetting
        // ammunition and time.
        if (gameState != GAMESTATES.PLAY)
        {
            Destroy(HUDWaitingCurrent);
            HUDAmmunationCurrent = Instantiate(HUDAmmunation);
            HUDTimeRemainingCurrent = Instantiate(HUDTimeRemaining);

            // In couch mode, UsePowerUp(5) goes through the emitter as the round opens.
            if (FindObjectOfType<GameModeInfo>().couchMode)
            {
                networkCallEmitter.UsePowerUp(5);
            }

            currentAmmunition = ammunition;
            networkCallEmitter.UpdateAmmunition(currentAmmunition);
            

            FindObjectOfType<BentLaser>().TogglePrediction(true);

            timeRemaining = totalTime;

            gameState = GAMESTATES.PLAY;
        }
    }

    public override void Stop(bool victory)
    {
        // Only the first Stop of a round takes effect, whether it comes from the timer (victory)
        // or a mob within distanceToDeath (defeat).
        if (gameState != GAMESTATES.STOP)
        {
            Destroy(HUDAmmunationCurrent);
            Destroy(HUDTimeRemainingCurrent);

            audioController.PlayGameEndSound();

            FindObjectOfType<BentLaser>().TogglePrediction(false);

            MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
            // Every mob is frozen and made invulnerable, so hits during STOP no longer change
            // health.
            foreach (MobBehaviour mob in mobs)
            {
                mob.ChangeSpeed(0);
                mob.setVulnerability(false);
            }

            if (victory)
            {
                HUDVictoryCurrent = Instantiate(HUDVictory);
                HUDReplayCurrent = Instantiate(HUDReplay);
            }
            else
            {
                HUDDefeatCurrent = Instantiate(HUDDefeat);
                HUDReplayCurrent = Instantiate(HUDReplay);
            }

            // The emitter receives the inverse flag, true when the host lost.
            networkCallEmitter.Stop(!victory);

            gameState = GAMESTATES.STOP;
        }
    }

    public override void Replay()
    {
        Destroy(HUDReplayCurrent);
        // A destroyed Unity object compares equal to null, so a victory HUD left from an earlier
        // round does not stop this round's defeat HUD from being removed.
        if (HUDVictoryCurrent != null)
        {
            Destroy(HUDVictoryCurrent);
        }
        else
        {
            Destroy(HUDDefeatCurrent);
        }

        MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
        foreach (MobBehaviour mob in mobs)
        {
            // Each mob's Destroy reports its id to the emitter before the object is removed 2
            // seconds later.
            mob.Destroy();
        }

        networkCallEmitter.Replay();
        // Replay returns to WAIT, so Play must be called again to start the next round.
        Wait();
    }

    public override void Exit()
    {
        if (!loading)
        {
            print("loading menu");
            // Broadcasting stops, the screen fades to opaque, and MenuScene loads after 2 seconds,
            // leaving time for the fade; loading then blocks repeat calls.
            FindObjectOfType<NetworkDiscovery>().StopBroadcast();
            FindObjectOfType<CameraEffectFadeIn>().FadeOut();
            Invoke("LoadMenuScene", 2);
            loading = true;
        }
    }

    private void LoadMenuScene()
    {
        SceneManager.LoadSceneAsync("MenuScene");
    }

    void CheckForClient()
    {
        if (!loading)
        {
            // A null entry in NetworkServer.connections counts as a dropped client and ends the
            // session through Exit.
            if (NetworkServer.connections.Contains(null))
            {
                Exit();
            }
        }
    }


    public override bool IsLoading()
    {
        return loading;
    }
}
