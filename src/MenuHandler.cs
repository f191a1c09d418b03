/*
 * Drives the main menu. It handles quitting, shutting down servers when the menu is re-entered,
 * and starting a game. StartGame fades the screen, schedules the loading message, and after two
 * seconds loads either the multiplayer scene, with a fresh host started, or the single-player
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuHandler : MonoBehaviour
{
    /// <summary>
    /// Static, so the value survives scene loads. Every menu load after the first stops both the
    /// network host and the Bluetooth server.
    /// </summary>
    public static bool FIRSTLOAD = true;
    private bool loading;

    void Start()
    {
		if (!FIRSTLOAD) {
			TerminateServer();
            TerminateBluetoothServer();
		}

      	FIRSTLOAD = false;
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Exit Game
            Application.Quit();
        }

    }

    public void InstantiateServer()
    {
        FindObjectOfType<Manager>().StartHost();
    }

    public void TerminateServer()
    {
        FindObjectOfType<Manager>().StopHost();
    }

    public void InitializeBluetoothServer()
    {
        FindObjectOfType<HostBluetoothServer>().HostServer();
    }

    public void TerminateBluetoothServer()
    {
        FindObjectOfType<HostBluetoothServer>().StopHosting();
    }

    public void StartGame(int type)
    {
        // loading blocks repeated calls, so only one game start and scene load is scheduled.
        if(!loading)
        {
            loading = true;

            // Any running host is stopped before a new one is started for type 1.
            TerminateServer();

            FindObjectOfType<CameraEffectFadeIn>().FadeOut();
            // The loading message appears after two seconds, the same delay as the scene load
            // below.
            FindObjectOfType<PromptLoading>().DisplayLoadingMessage(2);

            if (type == 1)
            {
                InstantiateServer();

                // Invoke looks the method up by name, so renaming LoadMultiplayer or
                // LoadSingleplayer breaks these calls without a compile error.
                Invoke("LoadMultiplayer", 2);
            }

            if (type == 2)
            {
                Invoke("LoadSingleplayer", 2);
            }
        }
    }

    private void LoadMultiplayer()
    {
        SceneManager.LoadSceneAsync("GameScene");
    }

    private void  LoadSingleplayer()
    {
        SceneManager.LoadSceneAsync("GameSceneSingleplayer");
    }

    public bool IsLoading()
    {
        return loading;
    }
}
