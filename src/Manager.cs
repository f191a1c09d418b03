using UnityEngine.Networking;

/// <summary>
/// The network manager kept across scenes; useBluetooth picks Bluetooth over LAN for the partner.
/// </summary>
public class Manager : NetworkManager
{
    public bool useBluetooth;
}
