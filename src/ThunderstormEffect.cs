/*
 * Simulates lightning: at random whole-second intervals between minThunderStrikeTime and
 * maxThunderStrikeTime, it plays a random thunder AudioSource and switches four background
 * renderers to the lit material. It returns them to the dark material once lightningDuration has
 * passed.
 */
using UnityEngine;

public class ThunderstormEffect : MonoBehaviour {

    AudioSource[] thunderStrikes;
    public Material lightiningLit;
    public Material lightningDark;
    public GameObject lightningBackground1;
    public GameObject lightningBackground2;
    public GameObject lightningBackground3;
    public GameObject lightningBackground4;
    public int minThunderStrikeTime;
    public int maxThunderStrikeTime;
    public float lightningDuration;
    float thunderStrikeTimer;
    float lightningTimer;

    // Use this for initialization
    void Start()
    {
        thunderStrikes = GetComponents<AudioSource>();
        thunderStrikeTimer = NextThunderStrike();
    }

    // Update is called once per frame
    void Update()
    {
        thunderStrikeTimer -= Time.deltaTime;
        // Both timers count down every frame; lightningTimer stays at or below zero between
        // strikes, so the dark branch keeps running.
        lightningTimer -= Time.deltaTime;

        if (thunderStrikeTimer <= 0)
        {
            int n = Random.Range(0, thunderStrikes.Length);
            thunderStrikes[n].Play();

            // This restarts the flash window; if lightningDuration is 0 or less, the dark branch
            // below reverts the lit material in the same frame.
            lightningTimer = lightningDuration;

            lightningBackground1.GetComponent<MeshRenderer>().material = lightiningLit;
            lightningBackground2.GetComponent<MeshRenderer>().material = lightiningLit;
            lightningBackground3.GetComponent<MeshRenderer>().material = lightiningLit;
            lightningBackground4.GetComponent<MeshRenderer>().material = lightiningLit;

            thunderStrikeTimer = NextThunderStrike();
        }

        // This runs on every frame without an active flash and reassigns the dark material to all
        // four backgrounds each time.
        if(lightningTimer <= 0)
        {
            lightningBackground1.GetComponent<MeshRenderer>().material = lightningDark;
            lightningBackground2.GetComponent<MeshRenderer>().material = lightningDark;
            lightningBackground3.GetComponent<MeshRenderer>().material = lightningDark;
            lightningBackground4.GetComponent<MeshRenderer>().material = lightningDark;
        }
        
    }

    float NextThunderStrike()
    {
        // With ints, the maximum is excluded, so with min 5 and max 10 the next strike comes after
        // 5 to 9 seconds.
        return Random.Range(minThunderStrikeTime, maxThunderStrikeTime);
    }
}
