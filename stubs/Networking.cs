// Stand-in for UNet (UnityEngine.Networking), which is part of the engine: an in-process host with
// no sockets. A partner (Partner.cs) joins by taking a connection; messages pass as objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public abstract class MessageBase { }

    public delegate void NetworkMessageDelegate(NetworkMessage netMsg);

    public class NetworkMessage
    {
        public short msgType;
        public NetworkConnection conn;
        internal MessageBase message;

        public TMsg ReadMessage<TMsg>() where TMsg : MessageBase, new() { return (TMsg)message; }
    }

    public class NetworkConnection
    {
        internal Action<short, MessageBase> deliver;

        public bool Send(short msgType, MessageBase msg)
        {
            if (deliver != null) deliver(msgType, msg);
            return true;
        }
    }

    public static class NetworkServer
    {
        static readonly Dictionary<short, NetworkMessageDelegate> handlers = new Dictionary<short, NetworkMessageDelegate>();

        public static bool active { get; private set; }

        /// <summary>The host's own connection first; a partner's entry turns null when it leaves.</summary>
        public static List<NetworkConnection> connections { get; } = new List<NetworkConnection>();

        public static void RegisterHandler(short msgType, NetworkMessageDelegate handler) { handlers[msgType] = handler; }

        public static bool SendToAll(short msgType, MessageBase msg)
        {
            foreach (NetworkConnection c in connections.ToArray()) if (c != null) c.Send(msgType, msg);
            return active;
        }

        internal static void Listen()
        {
            Shutdown();
            active = true;
            connections.Add(new NetworkConnection());
        }

        internal static void Shutdown()
        {
            active = false;
            connections.Clear();
            handlers.Clear();
        }

        /// <summary>A message from a client's connection reaches the handler registered for its type.</summary>
        internal static void Receive(NetworkConnection from, short msgType, MessageBase msg)
        {
            if (active && connections.Contains(from) && handlers.TryGetValue(msgType, out NetworkMessageDelegate handler))
                handler(new NetworkMessage { msgType = msgType, conn = from, message = msg });
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        static NetworkManager singleton;

        /// <summary>The first one is kept across scenes; a second one is destroyed.</summary>
        void Awake()
        {
            if (singleton != null && singleton != this)
            {
                Destroy(gameObject);
                return;
            }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartHost()
        {
            NetworkServer.Listen();
            Debug.Log("host started");
        }

        public void StopHost()
        {
            if (NetworkServer.active) Debug.Log("host stopped");
            NetworkServer.Shutdown();
        }
    }

    /// <summary>The LAN broadcast that lets a partner find the host.</summary>
    public class NetworkDiscovery : MonoBehaviour
    {
        public bool running;

        public bool Initialize() { return true; }

        public bool StartAsServer()
        {
            running = true;
            return true;
        }

        public void StopBroadcast() { running = false; }
    }
}

namespace UnityEngine.Networking.NetworkSystem
{
    public class StringMessage : MessageBase
    {
        public string value;

        public StringMessage() { }
        public StringMessage(string v) { value = v; }
    }
}
