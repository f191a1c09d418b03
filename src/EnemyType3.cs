/*
 * Enemy that needs one projectile hit to transform, after which it has 10 health, a new material
 * and takes normal hits; an untransformed one within 4 units of the origin is destroyed.
 */
using UnityEngine;

public class EnemyType3 : MobBehaviour
{

    public Material transformMaterial;

    void Start()
    {
        health = 1;
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        Refresh();
        // Refresh runs first, so if distanceToDeath exceeds 4, a live mob triggers the defeat
        // before it gets close enough to be removed here.
        if(Vector3.Distance(transform.position, Vector3.zero) < 4 && !transformed && !destroyed)
        {
            currentHealth = 0;
            Destroy();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Projectile" && collision.gameObject.GetComponent<ProjectileBehaviour>().Use())
        {
            if (transformed)
            {
                Hit();
            }
            else
            {
                Transform();
            }
        }
    }

    public override void Transform()
    {
        base.Transform();
        health = 10;
        currentHealth = health;
        GetComponent<MeshRenderer>().material = transformMaterial;
    }
}
