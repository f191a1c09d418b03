/*
 * Plays one random AudioSource on start and destroys itself after timeTillDeath seconds; SetUp
 * moves it along direction by a random whole-number distance from minDistance up to, but not
 * including, maxDistance.
 */
using UnityEngine;

public class Soundy : MonoBehaviour {

    AudioSource[] sounds;
    public int minDistance;
    public int maxDistance;
    public float timeTillDeath = 5;

	// Use this for initialization
	void Start () {
        sounds = GetComponents<AudioSource>();
        int index = Random.Range(0, sounds.Length);
        sounds[index].Play();
	}

    public void SetUp(Vector3 direction)
    {
        transform.position += direction * Random.Range(minDistance, maxDistance);
    }
	
	// Update is called once per frame
	void Update () {
        timeTillDeath -= Time.deltaTime;
        if(timeTillDeath <= 0)
        {
            Destroy(gameObject);
        }
	}
}
