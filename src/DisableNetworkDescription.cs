/*
 * Shows this Text only when the Manager's useBluetooth setting matches activeOnBluetooth. It is
 * checked every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableNetworkDescription : MonoBehaviour
{
    private Manager manager;

    public bool activeOnBluetooth;

    private void Start()
    {
        manager = FindObjectOfType<Manager>();
    }

    private void Update()
    {
        // Equivalent to testing activeOnBluetooth == manager.useBluetooth.
        if((activeOnBluetooth && manager.useBluetooth) || (!activeOnBluetooth && !manager.useBluetooth))
        {
            GetComponent<Text>().enabled = true;
        }
        else
        {
            GetComponent<Text>().enabled = false;
        }
    }
}
