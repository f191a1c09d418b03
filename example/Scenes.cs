/*
 * Builds each scene in code: Register binds three scene names to builders, and each builder
 * creates GameObjects, adds components and sets their public fields. Small helpers make labels,
 * gaze buttons, sounds, the main camera, screen effects, HUD groups, counters and enemy prefabs,
 * and the menu and both game modes share the camera and ambience helpers. Game(true) and
 * Game(false) differ in the handler type and its numbers, the network and Soundy objects, and the
 * spawning AI. Names and tags set here are how other code finds these objects, as Player does with
 * Launcher and Camera.main does with MainCamera.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the scene files would: their objects, components and field values. Art and
/// sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register(bool useBluetooth)
    {
        // The names must match those the game loads by; the menu builder keeps the useBluetooth
        // given at start for every later menu load.
        Engine.RegisterScene("MenuScene", () => Menu(useBluetooth));
        Engine.RegisterScene("GameSceneSingleplayer", () => Game(false));
        Engine.RegisterScene("GameScene", () => Game(true));
    }

    static Color Grey = new Color(0.6f, 0.6f, 0.6f);

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    static Text Label(string name, string text, Vector3 position, Transform parent = null)
    {
        Text label = Make(name, position, parent).AddComponent<Text>();
        label.text = text;
        label.color = Grey;
        return label;
    }

    /// <summary>A gaze button: its text, and its progress bar as a child.</summary>
    static T Button<T>(string name, string text, Vector3 position, Transform parent = null) where T : UIElement, new()
    {
        Text label = Label(name, text, position, parent);
        T button = label.gameObject.AddComponent<T>();
        Image progress = Make(name + "Progress", position, label.transform).AddComponent<Image>();
        progress.color = Grey;
        // UIElement declares neither holdTime nor progressImage, so they are set by name: each T
        // passed here needs public fields with exactly those names, or GetField returns null and
        // SetValue throws. Every button gets a hold time of 2.
        typeof(T).GetField("holdTime").SetValue(button, 2f);
        typeof(T).GetField("progressImage").SetValue(button, progress);
        return button;
    }

    static AudioSource Sound(string name, Transform parent = null)
    {
        // Playing a source prints its object's name, so these names are what the output shows as
        // sounds.
        return Make(name, Vector3.zero, parent).AddComponent<AudioSource>();
    }

    static Camera MainCamera(Transform parent = null)
    {
        GameObject go = Make("Main Camera", Vector3.zero, parent);
        // Camera.main finds the camera by this tag; Player.Aim turns Camera.main, and GazeHandler
        // on the same object measures gaze from its forward, so a look command moves the gaze.
        go.tag = "MainCamera";
        go.AddComponent<GazeHandler>();
        return go.AddComponent<Camera>();
    }

    static T Effect<T>(string name) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, Vector3.zero);
        Image image = go.AddComponent<Image>();
        image.color = new Color(0, 0, 0, 0);
        return go.AddComponent<T>();
    }

    static void Ambience(Camera camera)
    {
        Effect<CameraEffectFadeIn>("FadeIn").decayRate = 1;
        Label("FPSDisplay", "", new Vector3(0, -3, 5)).gameObject.AddComponent<FPSDisplay>().timeToCount = 1;

        GameObject owlObject = Make("Owl", new Vector3(-8, 6, 10));
        // The owl's three sources and the storm's two are added to the same object before their
        // scripts.
        for (int i = 0; i < 3; i++) owlObject.AddComponent<AudioSource>();
        Owl owl = owlObject.AddComponent<Owl>();
        owl.minHootTime = 8;
        owl.maxHootTime = 20;

        GameObject stormObject = Make("Thunder", new Vector3(0, 30, 0));
        for (int i = 0; i < 2; i++) stormObject.AddComponent<AudioSource>();
        ThunderstormEffect storm = stormObject.AddComponent<ThunderstormEffect>();
        storm.lightiningLit = new Material("LightningLit");
        storm.lightningDark = new Material("LightningDark");
        GameObject[] backgrounds = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The backgrounds ring the origin 40 units out at height 5, a quarter turn apart: i =
            // 0 stands at (0, 5, 40), and each next i turns that point 90 degrees about the
            // vertical axis.
            backgrounds[i] = Make("LightningBackground" + (i + 1), Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 5, 40));
            backgrounds[i].AddComponent<MeshRenderer>().sharedMaterial = storm.lightningDark;
        }
        storm.lightningBackground1 = backgrounds[0];
        storm.lightningBackground2 = backgrounds[1];
        storm.lightningBackground3 = backgrounds[2];
        storm.lightningBackground4 = backgrounds[3];
        storm.minThunderStrikeTime = 10;
        storm.maxThunderStrikeTime = 30;
        storm.lightningDuration = 0.3f;

        RotatingDisplay display = Make("RotatingDisplay", new Vector3(0, 0, 0)).AddComponent<RotatingDisplay>();
        display.player = camera.transform;
        display.rotationSpeed = 2;
    }

    static void Menu(bool useBluetooth)
    {
        // Made once, with the first menu, and kept across scenes.
        if (Object.FindObjectOfType<GameModeInfo>() == null)
        {
            Make("GameModeInfo", Vector3.zero).AddComponent<GameModeInfo>();
            // The network manager and the Bluetooth server share this object; NetworkCallEmitter
            // and NetworkCallReceiver find each with FindObjectOfType, and useBluetooth stays as
            // the first menu set it.
            GameObject network = Make("NetworkManager", Vector3.zero);
            network.AddComponent<Manager>().useBluetooth = useBluetooth;
            network.AddComponent<HostBluetoothServer>();
        }

        Camera camera = MainCamera();
        Make("MenuHandler", Vector3.zero).AddComponent<MenuHandler>();
        // From the camera at the origin, (-1.5, 0.5, 5) lies about 17.5 degrees off the +z axis,
        // past GazeHandler's default 10, so looking along +z selects no menu button; look -1.5 0.5
        // 5 aims straight at this one.
        Button<StartGameButtonSP>("StartGameButtonSP", "Single Player", new Vector3(-1.5f, 0.5f, 5));
        Button<StartGameButtonMP>("StartGameButtonMP", "Multiplayer", new Vector3(1.5f, 0.5f, 5));
        Button<CouchModeButton>("CouchModeButton", "Couch Mode Off", new Vector3(-1.5f, -1, 5));
        Button<ShowCreditsButton>("ShowCreditsButton", "Credits", new Vector3(1.5f, -1, 5));
        Label("Credits", "", new Vector3(0, 2.5f, 6)).gameObject.AddComponent<Credits>().displayTime = 3;
        Label("Highscore", "", new Vector3(0, 1.8f, 5)).gameObject.AddComponent<DisplayHighscore>();
        // Both descriptions sit at the same spot and differ only in activeOnBluetooth, one for
        // each transport.
        Label("LanDescription", "Multiplayer over LAN: your partner joins from the same network", new Vector3(0, -2, 5))
            .gameObject.AddComponent<DisableNetworkDescription>().activeOnBluetooth = false;
        Label("BluetoothDescription", "Multiplayer over Bluetooth: pair your partner's phone first", new Vector3(0, -2, 5))
            .gameObject.AddComponent<DisableNetworkDescription>().activeOnBluetooth = true;
        GameObject loading = Make("PromptLoading", new Vector3(0, 0, 3));
        // The loading text is a child of this Canvas, so Player.Shown reports it hidden whenever
        // the Canvas is disabled.
        loading.AddComponent<Canvas>();
        loading.AddComponent<PromptLoading>();
        Label("LoadingMessage", "Loading...", new Vector3(0, 0, 3), loading.transform);
        Ambience(camera);
    }

    static GameObject Hud(string name, string text)
    {
        GameObject hud = Make(name, Vector3.zero);
        if (text != null) Label(name + "Text", text, new Vector3(0, 1.5f, 5), hud.transform);
        return hud;
    }

    static GameObject Counter<T>(string name, Vector3 position) where T : MonoBehaviour, new()
    {
        Text text = Label(name, "", position);
        text.gameObject.AddComponent<T>();
        return Engine.Prefab(text.gameObject);
    }

    static GameObject Enemy<T>(string name) where T : MobBehaviour, new()
    {
        GameObject go = Make(name, Vector3.zero);
        // EnemyType2 alone gets a MeshCollider; both kinds act as spheres, here of radius 1.
        Collider body = typeof(T) == typeof(EnemyType2) ? go.AddComponent<MeshCollider>() : go.AddComponent<Collider>();
        body.radius = 1;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(name);
        // Player.Show prints the type as the class name from its tenth character on: EnemyType1
        // gives 1, so the four types read 1 to 4.
        T mob = go.AddComponent<T>();
        mob.soundChance = 2;
        mob.minSoundTime = 1;
        mob.maxSoundTime = 6;
        mob.impactStrenght = 1;
        mob.distanceToDeath = 1.5f;
        mob.sounds = new[] { Sound(name + "Moan", go.transform), Sound(name + "Growl", go.transform) };
        // Both impact sounds share the name CardboardImpact, so the output cannot tell them apart.
        mob.cardboardImpacts = new[] { Sound("CardboardImpact", go.transform), Sound("CardboardImpact", go.transform) };
        mob.transformSound = Sound(name + "Transform", go.transform);
        mob.healthDisplay = Make("HealthDisplay", new Vector3(0, 2.2f, 0), go.transform);
        return Engine.Prefab(go);
    }

    static void Game(bool multiplayer)
    {
        GameObject handlerObject = Make("GameHandler", Vector3.zero);
        GameObject tripod = Make("CameraTripod", Vector3.zero);
        Camera camera = MainCamera(tripod.transform);
        // Player.Aim finds this object by the name Launcher to turn the controller with the head;
        // it sits below and in front of the camera, both under the tripod.
        Transform launcher = Make("Launcher", new Vector3(0.3f, -0.4f, 0.3f), tripod.transform).transform;

        GameObject laserObject = Make("BentLaser", Vector3.zero);
        laserObject.AddComponent<LineRenderer>();
        BentLaser laser = laserObject.AddComponent<BentLaser>();
        laser.fireStrenght = 20;
        laser.iterations = 30;
        laser.displayLength = 1;
        laser.launcher = launcher;

        GameObject projectile = Make("Projectile", Vector3.zero);
        // Enemies check this tag on collision. Physics pairs two colliders only when one has a
        // Rigidbody; enemies have none, so they collide with the shot, which moves by its velocity
        // and falls.
        projectile.tag = "Projectile";
        projectile.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<Collider>().radius = 0.2f;
        ProjectileBehaviour shot = projectile.AddComponent<ProjectileBehaviour>();
        shot.timeUntillDespawn = 1.5f;
        shot.despawnRate = 1;
        shot.inflationRate = 2;
        Engine.Prefab(projectile);

        GameObject waiting = Hud("HUDWaiting", null);
        Button<PlayButton>("PlayButton", "Play", new Vector3(-1.5f, 0, 5), waiting.transform);
        // HUDWaiting and HUDReplay each hold an ExitButton, so Player.Find by that name returns
        // whichever FindObjectsOfType lists first.
        Button<ExitButton>("ExitButton", "Exit", new Vector3(1.5f, 0, 5), waiting.transform);
        GameObject replay = Hud("HUDReplay", null);
        Button<ReplayButton>("ReplayButton", "Replay", new Vector3(-1.5f, 0, 5), replay.transform);
        Button<ExitButton>("ExitButton", "Exit", new Vector3(1.5f, 0, 5), replay.transform);
        GameObject defeat = Engine.Prefab(Hud("HUDDefeat", "Defeat"));
        GameObject ammunition = Counter<UpdateAmmunitionDisplay>("HUDAmmunation", new Vector3(-2, -1.5f, 4));
        Engine.Prefab(waiting);
        Engine.Prefab(replay);

        if (multiplayer)
        {
            // Multiplayer: ammunition 200, a total time of 120 shown by a time-remaining counter,
            // victory and defeat HUDs, and the network objects that talk to the partner.
            GameHandlerMP handler = handlerObject.AddComponent<GameHandlerMP>();
            handler.ammunition = 200;
            handler.fireStrenght = 20;
            handler.totalTime = 120;
            handler.defaultMoveSpeed = 1;
            handler.checkClientConnectionIntervall = 1;
            handler.projectile = projectile;
            handler.launcher = launcher;
            handler.HUDAmmunation = ammunition;
            handler.HUDTimeRemaining = Counter<UpdateTimerDisplay>("HUDTimeRemaining", new Vector3(2, -1.5f, 4));
            handler.HUDWaiting = waiting;
            handler.HUDVictory = Engine.Prefab(Hud("HUDVictory", "Victory"));
            handler.HUDDefeat = defeat;
            handler.HUDReplay = replay;
            Make("NetworkCallEmitter", Vector3.zero).AddComponent<NetworkCallEmitter>();
            Make("NetworkDiscovery", Vector3.zero).AddComponent<NetworkDiscovery>();
            // NetworkCallReceiver looks up all three spawners in its Start and registers the LAN
            // call handler; all three are built further on in this method.
            Make("NetworkCallReceiver", Vector3.zero).AddComponent<NetworkCallReceiver>();
            GameObject soundyObject = Make("Soundy", Vector3.zero);
            soundyObject.AddComponent<AudioSource>();
            soundyObject.AddComponent<AudioSource>();
            Soundy soundy = soundyObject.AddComponent<Soundy>();
            soundy.minDistance = 5;
            soundy.maxDistance = 15;
            Engine.Prefab(soundyObject);
            // SoundySpawning holds the Soundy component on soundyObject itself.
            Make("SoundySpawning", Vector3.zero).AddComponent<SoundySpawning>().soundy = soundy;
        }
        else
        {
            // Single player: ammunition 30, a time-passed counter instead of time remaining, no
            // victory HUD, and SpawningAI in place of the partner.
            GameHandlerSP handler = handlerObject.AddComponent<GameHandlerSP>();
            handler.ammunition = 30;
            handler.fireStrenght = 20;
            handler.defaultMoveSpeed = 1;
            handler.projectile = projectile;
            handler.launcher = launcher;
            handler.HUDAmmunation = ammunition;
            handler.HUDTimePassed = Counter<UpdateTimerDisplay>("HUDTimePassed", new Vector3(2, -1.5f, 4));
            handler.HUDWaiting = waiting;
            handler.HUDDefeat = defeat;
            handler.HUDReplay = replay;
            SpawningAI ai = Make("SpawningAI", Vector3.zero).AddComponent<SpawningAI>();
            ai.spawnCost = 5;
            ai.ammunitionUpgrade = 10;
        }

        MobSpawning mobs = Make("MobSpawning", Vector3.zero).AddComponent<MobSpawning>();
        mobs.spawnDistance = 20;
        mobs.enemyType1 = Enemy<EnemyType1>("EnemyType1");
        mobs.enemyType2 = Enemy<EnemyType2>("EnemyType2");
        // The enemy fields hold what Engine.Prefab returned, so per-type settings go through
        // GetComponent on that object.
        mobs.enemyType2.GetComponent<EnemyType2>().flickerSpeed = 0.02f;
        mobs.enemyType3 = Enemy<EnemyType3>("EnemyType3");
        mobs.enemyType3.GetComponent<EnemyType3>().transformMaterial = new Material("Transformed");
        mobs.enemyType4 = Enemy<EnemyType4>("EnemyType4");

        PowerUpSpawning powerUps = Make("PowerUpSpawning", Vector3.zero).AddComponent<PowerUpSpawning>();
        powerUps.rotationSpeed = 180;
        powerUps.powerUpMobSpeed = 0.3f;
        powerUps.cameraTripod = tripod;
        powerUps.walls = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject wall = Make("Wall", Quaternion.Euler(0, 90 * i, 0) * new Vector3(0, 0, 4));
            wall.AddComponent<Collider>().radius = 1.5f;
            wall.AddComponent<AudioSource>();
            wall.AddComponent<PlaySoundOnImpact>();
            // Four walls ring the player 4 units out, a quarter turn apart, with radius 1.5; while
            // inactive, Physics.Step skips them and they collide with nothing.
            wall.SetActive(false);
            powerUps.walls[i] = wall;
        }

        AudioController audio = Make("AudioController", Vector3.zero).AddComponent<AudioController>();
        audio.gameEndSound = Sound("GameEndSound");
        audio.powerUpSound = Sound("PowerUpSound");

        Effect<CameraEffectDeath>("DeathFlash").decayRate = 1;
        CameraEffectDarken darken = Effect<CameraEffectDarken>("Darken");
        darken.darkness = 0.8f;
        darken.decayRate = 0.5f;
        GameObject prompt = Make("PromptExit", new Vector3(0, 0, 3));
        prompt.AddComponent<Canvas>();
        prompt.AddComponent<PromptExit>().promptTime = 3;
        Label("ExitMessage", "Press again to exit", new Vector3(0, 0, 3), prompt.transform);

        // Reaches every shot that falls below the floor.
        Collider garbage = Make("GarbageDisposal", new Vector3(0, -1020, 0)).AddComponent<Collider>();
        // The sphere's top is at y = -1020 + 1000 = -20; with its 0.2 radius, a shot straight
        // above the centre touches it once it drops below y = -19.8, and the shot's Rigidbody
        // makes the pair count.
        garbage.radius = 1000;
        garbage.gameObject.AddComponent<GarbageDisposal>();

        // The seated player can't turn round: what stands behind is only there when standing.
        Make("StandingOnlyFence", new Vector3(0, 0, -6)).AddComponent<CouchModeDestruction>().destroyIfCouchMode = true;
        // The pillow takes the opposite flag to the fence and sits in front of and below the
        // player rather than behind.
        Make("CouchOnlyPillow", new Vector3(0, -1, 1)).AddComponent<CouchModeDestruction>().destroyIfCouchMode = false;

        // Ambience hands the camera's transform to the rotating display, so it comes after
        // MainCamera.
        Ambience(camera);
    }
}
