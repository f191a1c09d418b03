/*
 * Flickering enemy with 3 health: its material alpha bounces between 0 and 1 in flickerSpeed
 * steps, and its collider is off while alpha is below 0.3, so projectiles only collide with it
 * while it is mostly visible.
 */
using UnityEngine;

public class EnemyType2 : MobBehaviour
{

    public float flickerSpeed;

    private Material material;
    private MeshCollider collisionBody;
    private bool alphaRising = false;

    void Start()
    {
        health = 3;
        currentHealth = health;
        material = GetComponent<MeshRenderer>().material;
        collisionBody = GetComponent<MeshCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Steps are per frame, not scaled by Time.deltaTime, so the flicker rate follows the frame
        // rate. When the falling step takes alpha to 0 or below, the second block runs in the same
        // frame and steps it back up.
        if (material.color.a >= 1 || !alphaRising)
        {
            alphaRising = false;
            material.color = new Color(material.color.r, material.color.g, material.color.b, material.color.a - flickerSpeed);
        }

        if (material.color.a <= 0 || alphaRising)
        {
            alphaRising = true;
            material.color = new Color(material.color.r, material.color.g, material.color.b, material.color.a + flickerSpeed);
        }

        if (material.color.a < 0.3)
        {
            collisionBody.enabled = false;
        }
        else
        {
            collisionBody.enabled = true;
        }
        Refresh();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Projectile" && collision.gameObject.GetComponent<ProjectileBehaviour>().Use())
        {
            Hit();
            print(collision.gameObject.name);
        }
    }
}
