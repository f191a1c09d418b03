// Stand-in for the second player's app, another program: it joins the host over LAN (only while the
// discovery broadcast runs and the server is active) or over Bluetooth (only while the server is
// hosted), sends calls as text, keeps the last message it got of each kind, and leaves.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Networking.NetworkSystem;

public class Partner
{
    readonly short msgType;
    readonly bool overBluetooth;
    NetworkConnection connection;
    BluetoothServer server;

    /// <summary>The last message of each kind (its first word) that the partner got.</summary>
    public readonly SortedDictionary<string, string> received = new SortedDictionary<string, string>();

    public Partner(short msgType, bool overBluetooth)
    {
        this.msgType = msgType;
        this.overBluetooth = overBluetooth;
    }

    public bool joined { get { return connection != null || server != null; } }

    public bool Join()
    {
        if (joined) return false;
        if (overBluetooth)
        {
            BluetoothServer found = BluetoothServer.listening;
            if (found == null || !found.Accept(Keep)) return false;
            server = found;
            return true;
        }
        bool broadcast = false;
        foreach (NetworkDiscovery discovery in Object.FindObjectsOfType<NetworkDiscovery>()) broadcast |= discovery.running;
        if (!broadcast || !NetworkServer.active) return false;
        connection = new NetworkConnection { deliver = (type, msg) => { if (type == msgType) Keep(((StringMessage)msg).value); } };
        NetworkServer.connections.Add(connection);
        return true;
    }

    public void Send(string call)
    {
        if (server != null) server.FromPartner(call);
        else if (connection != null) NetworkServer.Receive(connection, msgType, new StringMessage(call));
    }

    /// <summary>Over LAN the connection's entry turns null, as UNet leaves it.</summary>
    public void Leave()
    {
        if (server != null) server.Disconnect();
        int index = NetworkServer.connections.IndexOf(connection);
        if (connection != null && index >= 0) NetworkServer.connections[index] = null;
        connection = null;
        server = null;
    }

    void Keep(string message) { received[message.Split(' ')[0]] = message; }
}
