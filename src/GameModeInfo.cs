/*
 * Holds the couch-mode flag and keeps it alive across scene loads, so menu and game scenes read
 * the same value.
 */
using UnityEngine;

public class GameModeInfo : MonoBehaviour
{
    public bool couchMode;

    private void Start()
    {
        // Keeps this component's GameObject alive when a new scene loads.
        DontDestroyOnLoad(this);
    }
}
