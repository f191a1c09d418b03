/*
 * Runs a single-player survival round: Start enters WAIT, and Play starts counting time upward
 * with a fixed ammunition stock. Stop is reached from MobBehaviour when a mob comes within
 * distanceToDeath; it freezes all mobs, shows the defeat HUD and saves the survival time to
 * PlayerPrefs if it beats the stored high score. Replay resets SpawningAI, destroys every mob and
 * calls Play directly, skipping WAIT, and AddAmmunition tops up the shot count.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHandlerSP : GameHandler
{

    public int ammunition;
    public int fireStrenght = 20;
    public float defaultMoveSpeed;

    /// <summary>
    /// Survival time in seconds; it doubles as the score compared with the stored high score.
    /// </summary>
    float timePassed;
    int currentAmmunition;

    public GameObject projectile;
    bool loading = false;

    public GameObject HUDAmmunation;
    public GameObject HUDTimePassed;
    public GameObject HUDWaiting;
    public GameObject HUDDefeat;
    public GameObject HUDReplay;

    public Transform launcher;

    GameObject HUDAmmunationCurrent;
    GameObject HUDTimePassedCurrent;
    GameObject HUDWaitingCurrent;
    GameObject HUDDefeatCurrent;
    GameObject HUDReplayCurrent;

    Camera mainCamera;
    AudioController audioController;
    SpawningAI spawningAI;


    // Use this for initialization

    void Start()
    {
        mainCamera = Camera.main;
        audioController = FindObjectOfType<AudioController>();
        spawningAI = FindObjectOfType<SpawningAI>();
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

        if (gameState == GAMESTATES.PLAY)
        {
            if (GvrController.ClickButtonDown)
            {
                ShootProjectile();
            }
            // Counts up only during PLAY, so time spent in WAIT or STOP adds nothing to the score.
            timePassed += Time.deltaTime;
        }

        if (GvrController.AppButtonDown)
        {
            FindObjectOfType<PromptExit>().PromptExitGame();
        }
    }

    public override string GetTime()
    {
        // Example: timePassed 75.9 truncates to 75, giving min 1 and sec 15, so the string is
        // "01:15".
        int min = (int)timePassed / 60;
        int sec = (int)timePassed - (min * 60);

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
        if (currentAmmunition > 0)
        {
            GameObject clone = Instantiate(projectile);
            clone.transform.position = launcher.position;
            Rigidbody rigidbody = clone.GetComponent<Rigidbody>();
            rigidbody.velocity = launcher.transform.forward * fireStrenght;
            // The count changes only here, in Play and in AddAmmunition; nothing is sent over a
            // network.
            currentAmmunition--;
        }
    }

    public override void Wait()
    {
        HUDWaitingCurrent = Instantiate(HUDWaiting);
        gameState = GAMESTATES.WAIT;
    }

    public override void Play()
    {
        print("Play called");
        // Ignored while already in PLAY; the null check covers calls from Replay, when the waiting
        // HUD is already gone.
        if (gameState != GAMESTATES.PLAY)
        {
            if(HUDWaitingCurrent != null)
            {
                Destroy(HUDWaitingCurrent);
            }
            HUDAmmunationCurrent = Instantiate(HUDAmmunation);
            HUDTimePassedCurrent = Instantiate(HUDTimePassed);

            FindObjectOfType<BentLaser>().TogglePrediction(true);

            currentAmmunition = ammunition;
            // Resetting to zero makes each round's score start fresh.
            timePassed = 0;

            gameState = GAMESTATES.PLAY;
        }
    }

    public override void Stop(bool victory)
    {
        if (gameState != GAMESTATES.STOP)
        {
            Destroy(HUDAmmunationCurrent);
            Destroy(HUDTimePassedCurrent);

            audioController.PlayGameEndSound();

            FindObjectOfType<BentLaser>().TogglePrediction(false);

            // Every mob is frozen and made invulnerable, so the board stays still while the defeat
            // HUD is shown.
            MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
            foreach (MobBehaviour mob in mobs)
            {
                mob.ChangeSpeed(0);
                mob.setVulnerability(false);
            }

            HUDDefeatCurrent = Instantiate(HUDDefeat);
            HUDReplayCurrent = Instantiate(HUDReplay);

            // The saved score defaults to 0, so the first round with any elapsed time sets it; the
            // formatted string is saved alongside for display.
            if (timePassed > PlayerPrefs.GetFloat(Keys.HIGHSCORE_KEY, 0))
            {
                PlayerPrefs.SetFloat(Keys.HIGHSCORE_KEY, timePassed);
                PlayerPrefs.SetString(Keys.HIGHSCORE_STRING_KEY, GetTime());
            }

            gameState = GAMESTATES.STOP;
        }
    }

    public override void Replay()
    {
        Destroy(HUDReplayCurrent);
        Destroy(HUDDefeatCurrent);
        // The spawner is reset and the board cleared before Play starts the next round at once.
        spawningAI.Reset();

        MobBehaviour[] mobs = FindObjectsOfType<MobBehaviour>();
        foreach (MobBehaviour mob in mobs)
        {
            mob.Destroy();
        }

        Play();
    }

    public override void Exit()
    {
        if (!loading)
        {
            // Fades to opaque and loads MenuScene after 2 seconds; loading blocks repeat calls.
            FindObjectOfType<CameraEffectFadeIn>().FadeOut();
            Invoke("LoadMenuScene", 2);
            loading = true;
        }
    }

    private void LoadMenuScene()
    {
        SceneManager.LoadSceneAsync("MenuScene");
    }

    public void AddAmmunition(int raise)
    {
        // No upper limit is applied to the count.
        currentAmmunition += raise;
    }

    public override bool IsLoading()
    {
        return loading;
    }
}
