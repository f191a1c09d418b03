/*
 * Destroys its GameObject on Start when GameModeInfo.couchMode equals destroyIfCouchMode.
 */
using UnityEngine;

public class CouchModeDestruction : MonoBehaviour {

    public bool destroyIfCouchMode;

    // Use this for initialization
    void Start()
    {
        if (FindObjectOfType<GameModeInfo>().couchMode == destroyIfCouchMode)
        {
            Destroy(gameObject);
        }
    }
}
