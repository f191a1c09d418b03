/*
 * Handles a projectile's lifetime and its single hit: the prefab's x scale is taken as full size,
 * and the object starts at zero scale and inflates to it. After timeUntillDespawn seconds it
 * shrinks at despawnRate and is destroyed. Use returns true only on its first call, so enemy
 * scripts that check it count each projectile once.
 */
using UnityEngine;

public class ProjectileBehaviour : MonoBehaviour {

    public float timeUntillDespawn;
    public float despawnRate;
    public float inflationRate;
    float timer;
    bool used;
    float reduction;
    float increase;
    float maxScale;
    

    // Use this for initialization
    void Start () {
        timer = timeUntillDespawn;
        maxScale = transform.localScale.x;
        transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	    
        timer -= Time.deltaTime;
        if(timer > 0) {
            if (transform.localScale.x < maxScale)
            {
                increase = inflationRate * Time.deltaTime;
                transform.localScale += new Vector3(increase, increase, increase);
                if (transform.localScale.x > maxScale)
                {
                    // The clamp keeps the last growth step from pushing the scale past maxScale.
                    transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                }
            }
        }
        if(timer <= 0)
        {
            reduction = despawnRate * Time.deltaTime;
            transform.localScale -= new Vector3(reduction, reduction, reduction);
        }
        // The object is destroyed only once shrinking has taken its x scale to zero or below.
        if(transform.localScale.x <= 0 && timer <= 0)
        {
            Destroy(gameObject);
        }
    }

    public bool Use()
    {
        if (!used)
        {
            used = true;
            return true;
        }
        return false;
    }
}
