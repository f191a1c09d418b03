using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

/// <summary>
/// Hands the partner's calls to the spawners: "SpawnMob TYPE SIDE ID", "SpawnSoundy SIDE" and
/// "ActivatePowerUp TYPE", text in the emitter's form, over LAN or through the Bluetooth server.
/// </summary>
public class NetworkCallReceiver : MonoBehaviour
{
    private Manager manager;
    private HostBluetoothServer bluetoothServer;
    private MobSpawning mobSpawning;
    private SoundySpawning soundySpawning;
    private PowerUpSpawning powerUpSpawning;

    private void Start()
    {
        manager = FindObjectOfType<Manager>();
        bluetoothServer = FindObjectOfType<HostBluetoothServer>();
        mobSpawning = FindObjectOfType<MobSpawning>();
        soundySpawning = FindObjectOfType<SoundySpawning>();
        powerUpSpawning = FindObjectOfType<PowerUpSpawning>();

        NetworkServer.RegisterHandler(NetworkCallEmitter.CALL_MSG, OnNetworkCall);
    }

    private void Update()
    {
        if (manager.useBluetooth)
        {
            string message = bluetoothServer.ReadMessage();
            while (message != null)
            {
                Call(message);
                message = bluetoothServer.ReadMessage();
            }
        }
    }

    private void OnNetworkCall(NetworkMessage netMsg)
    {
        Call(netMsg.ReadMessage<StringMessage>().value);
    }

    private void Call(string message)
    {
        string[] words = message.Split(' ');

        // The spawners themselves act only during play.
        switch (words[0])
        {
            case "SpawnMob":
                mobSpawning.SpawnMob(int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
                break;
            case "SpawnSoundy":
                soundySpawning.SpawnSoundy(int.Parse(words[1]));
                break;
            case "ActivatePowerUp":
                powerUpSpawning.ActivatePowerUp(int.Parse(words[1]));
                break;
        }
    }
}
