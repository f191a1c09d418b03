/*
 * Destroys any object that collides with this one.
 */
using UnityEngine;

public class GarbageDisposal : MonoBehaviour {

    void OnCollisionEnter(Collision collision)
    {
        Destroy(collision.gameObject);
    }
}
