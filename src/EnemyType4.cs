using UnityEngine;

public class EnemyType4 : MobBehaviour
{

    // Use this for initialization

    void Start()
    {
        health = 8;
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        Refresh();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Use() marks the projectile as spent, so only the first mob it touches takes the hit.
        if (collision.gameObject.tag == "Projectile" && collision.gameObject.GetComponent<ProjectileBehaviour>().Use())
        {
            Hit();
            print(collision.gameObject.name);
        }
    }
}
