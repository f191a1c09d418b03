using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

/// <summary>
/// Sends the round to the partner's app. Each call is one text message, its name then its values
/// separated by spaces, over Bluetooth when the manager says so, else to every LAN client.
/// </summary>
public class NetworkCallEmitter : MonoBehaviour
{
    /// <summary>The message type of the calls over LAN, in both directions.</summary>
    public const short CALL_MSG = 1000;

    private Manager manager;
    private HostBluetoothServer bluetoothServer;

    private void Start()
    {
        manager = FindObjectOfType<Manager>();
        bluetoothServer = FindObjectOfType<HostBluetoothServer>();
    }

    public void UpdateTime(float timeRemaining)
    {
        Send("UpdateTime", timeRemaining);
    }

    public void UpdateGaze(Vector3 gaze)
    {
        Send("UpdateGaze", gaze.x, gaze.y, gaze.z);
    }

    public void UpdateAmmunition(int ammunition)
    {
        Send("UpdateAmmunition", ammunition);
    }

    public void DestroyMob(int id)
    {
        Send("DestroyMob", id);
    }

    public void TransformMob(int id)
    {
        Send("TransformMob", id);
    }

    public void UsePowerUp(int type)
    {
        Send("UsePowerUp", type);
    }

    public void Stop(bool victory)
    {
        Send("Stop", victory);
    }

    public void Replay()
    {
        Send("Replay");
    }

    private void Send(string call, params object[] values)
    {
        string message = call;
        foreach (object value in values)
        {
            message += " " + System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        if (manager.useBluetooth)
        {
            bluetoothServer.Send(message);
        }
        else
        {
            NetworkServer.SendToAll(CALL_MSG, new StringMessage(message));
        }
    }
}
