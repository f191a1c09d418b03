/*
 * Starts with health 2, refreshes each frame, and calls Hit on a Projectile collision whose Use
 * returns true.
 */
using UnityEngine;

public class EnemyType1 : MobBehaviour
{

    void Start()
    {
        health = 2;
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        Refresh();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Projectile" && collision.gameObject.GetComponent<ProjectileBehaviour>().Use())
        {
            Hit();
        }
    }
}
