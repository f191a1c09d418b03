/*
 * Plays a random AudioSource from its own object, then waits a random delay between minHootTime
 * and maxHootTime seconds before the next one.
 */
using UnityEngine;

public class Owl : MonoBehaviour
{

    AudioSource[] hoots;
    public int minHootTime;
    public int maxHootTime;
    float timer;

    // Use this for initialization
    void Start()
    {
        hoots = GetComponents<AudioSource>();
        timer = NextHoot();
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            int n = Random.Range(0, hoots.Length);
            hoots[n].Play();
            timer = NextHoot();
        }
    }

    float NextHoot()
    {
        // Both bounds are ints, so the delay is a whole number of seconds and maxHootTime itself
        // is never chosen.
        return Random.Range(minHootTime, maxHootTime);
    }
}
