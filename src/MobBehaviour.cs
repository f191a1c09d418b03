/*
 * Base for enemies that travel in a straight line toward the origin: SetUp places the mob
 * spawnDistance back along moveDirection, and subclasses call Refresh every frame. Refresh moves
 * the mob, scales its health display, tries a random sound once, and calls Stop(false) on the
 * scene's GameHandler when the mob gets within distanceToDeath. Hit, Transform and Destroy report
 * to that handler, which relays ids through the emitter in multiplayer. The handler's Stop freezes
 * mobs through ChangeSpeed and setVulnerability.
 */
using UnityEngine;

public class MobBehaviour : MonoBehaviour
{

    public int id; //ID set by spawning ai, used to identify the mob when destroyed/transformed by player

    public int soundChance; //Chance of sound playing, calculated by 1 / soundChance, so high number gives lower chance
    public float minSoundTime; //Upper and lower bounds for a range where sound can be played
    public float maxSoundTime; //Upper and lower bounds for a range where sound can be played
    public float impactStrenght;
    public AudioSource[] sounds;
    public AudioSource[] cardboardImpacts;
    public AudioSource transformSound;
    public GameObject healthDisplay;
    public float distanceToDeath;

    protected float moveSpeed;
    protected float soundTimer;
    protected int health;
    protected int currentHealth;
    protected bool transformed;
    protected bool soundPlayed;
    protected bool destroyed;
    protected Vector3 moveDirection;
    protected Quaternion destroyedRotation;
    protected Quaternion normalRotation;

    protected GameHandler gameHandler;
    protected bool vulnerable = true;


    /// <summary>
    /// Refresh, Hit and Transform depend on the values set here. Example: moveDirection (0,0,1) and
    /// spawnDistance 30 place the mob at (0,0,-30) facing +z, heading for the origin.
    /// </summary>
    public void SetUp(float moveSpeed, Vector3 moveDirection, int spawnDistance, int id)
    {
        this.id = id;
        this.moveDirection = moveDirection;

        this.moveSpeed = moveSpeed;

        transform.position = moveDirection * -1 * spawnDistance;
        transform.forward = moveDirection;
        normalRotation = transform.rotation;
        // Tilted -90 degrees about local x; Refresh eases toward this pose once the mob is
        // destroyed.
        destroyedRotation = transform.rotation * Quaternion.Euler(new Vector3(-90, 0, 0));


        gameHandler = FindObjectOfType<GameHandler>();

        // A sound is tried once per mob, after a random delay in this range.
        soundTimer = Random.Range(minSoundTime, maxSoundTime);
    }

    public void Refresh()
    {
        if (destroyed)
        {
            // A destroyed mob stops moving and only tips over until its object is removed.
            transform.rotation = Quaternion.Slerp(transform.rotation, destroyedRotation, Time.deltaTime * 10);
        }
        else
        {
            transform.position += moveDirection * moveSpeed * Time.deltaTime;
            transform.rotation = Quaternion.Slerp(transform.rotation, normalRotation, Time.deltaTime * 5);
            // The cast avoids integer division: 2 of 3 health gives a scale of 0.667 on every
            // axis.
            float ratio = (float)currentHealth / health;
            healthDisplay.transform.localScale = new Vector3(ratio, ratio, ratio);

            UpdateSound();

            // The STOP check stops a mob already inside the radius from calling Stop and replaying
            // the death flash every frame.
            if (Vector3.Distance(transform.position, Vector3.zero) < distanceToDeath && GameHandler.gameState != GameHandler.GAMESTATES.STOP)
            {
                gameHandler.Stop(false);
                FindObjectOfType<CameraEffectDeath>().PlayEffect();
            }
        }
    }

    public void UpdateSound()
    {
        soundTimer -= Time.deltaTime;
        if(soundTimer <= 0 && !soundPlayed)
        {
            // With ints, Random.Range excludes its upper bound, so this picks from 0 to
            // soundChance-1, a 1 in soundChance chance; soundPlayed then makes it the only
            // attempt.
            if(Random.Range(0, soundChance) == 0)
            {
                sounds[Random.Range(0, sounds.Length)].Play();
            }
            soundPlayed = true;
        }
    }

    public void Hit()
    {

        if (vulnerable)
        {
            currentHealth--;

            // Each hit knocks the mob back 18 degrees, and Refresh slerps it back to
            // normalRotation.
            transform.Rotate(new Vector3(-18, 0, 0));
            // Destroy runs only on the hit that brings a live mob's health to exactly zero.
            if (!destroyed && currentHealth == 0)
            {
                Destroy();
            }

            cardboardImpacts[Random.Range(0, cardboardImpacts.Length)].Play();
        }
    }

    public virtual void Transform()
    {
        transformed = true;
        gameHandler.TransformMob(id);
        if (transformSound != null)
        {
            transformSound.Play();
        }
    }

    public void setVulnerability(bool vulnerable)
    {
        this.vulnerable = vulnerable;
    }

    public void ChangeSpeed(float moveSpeed)
    {
        this.moveSpeed = moveSpeed;
    }

    /// <summary>
    /// Reports the id first, keeps the object for 2 seconds so the tip-over in Refresh can play,
    /// and removes the health display at once.
    /// </summary>
    public void Destroy()
    {
        destroyed = true;
        gameHandler.DestroyMob(id);
        Destroy(gameObject, 2);
        Destroy(healthDisplay.gameObject);
    }
}
