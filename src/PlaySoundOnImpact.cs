/*
 * Plays one randomly chosen AudioSource on this object each time something tagged Projectile
 * collides with it.
 */
using UnityEngine;

public class PlaySoundOnImpact : MonoBehaviour
{

    AudioSource[] sounds;

    // Use this for initialization
    void Start()
    {
        sounds = GetComponents<AudioSource>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Projectile")
        {
            int index = Random.Range(0, sounds.Length);
            sounds[index].Play();
        }
    }
}
