// Stand-in for the phone's Bluetooth radio, a device: a server listens under a name, takes one
// partner, and passes text both ways until it is closed. In-process; nothing is sent over the air.
using System;
using System.Collections.Generic;

public class BluetoothServer
{
    /// <summary>The server a partner in range finds, while it listens.</summary>
    public static BluetoothServer listening;

    public readonly string name;
    readonly Queue<string> received = new Queue<string>();
    Action<string> partner;

    BluetoothServer(string name) { this.name = name; }

    public bool connected { get { return partner != null; } }

    public static BluetoothServer Listen(string name)
    {
        listening = new BluetoothServer(name);
        return listening;
    }

    public void Send(string text) { if (partner != null) partner(text); }

    /// <summary>The next text the partner sent, or null.</summary>
    public string Read() { return received.Count > 0 ? received.Dequeue() : null; }

    public void Close()
    {
        if (listening == this) listening = null;
        partner = null;
        received.Clear();
    }

    // The partner's side of the link.
    internal bool Accept(Action<string> partnerInbox)
    {
        if (listening != this || partner != null) return false;
        partner = partnerInbox;
        return true;
    }

    internal void FromPartner(string text) { if (partner != null) received.Enqueue(text); }

    internal void Disconnect() { partner = null; }
}
