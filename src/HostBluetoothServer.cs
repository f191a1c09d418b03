using UnityEngine;

/// <summary>
/// Hosts the Bluetooth server that the partner's app joins, and passes text to it.
/// </summary>
public class HostBluetoothServer : MonoBehaviour
{
    public string serverName = "GameHost";

    private BluetoothServer server;

    public void HostServer()
    {
        StopHosting();
        server = BluetoothServer.Listen(serverName);
        print("Bluetooth server hosted as " + serverName);
    }

    public void StopHosting()
    {
        if (server != null)
        {
            server.Close();
            server = null;
            print("Bluetooth server stopped");
        }
    }

    public void Send(string message)
    {
        if (server != null)
        {
            server.Send(message);
        }
    }

    /// <summary>
    /// The next text the partner sent, or null when there is none.
    /// </summary>
    public string ReadMessage()
    {
        return server != null ? server.Read() : null;
    }
}
