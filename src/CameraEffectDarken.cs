/*
 * Fades a UI Image's alpha up toward darkness while a countdown runs, then back down to zero,
 * after which the component disables itself; Darken restarts the countdown and re-enables Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraEffectDarken : MonoBehaviour {

    Image fadeInImage;
    [Range(0, 1)]
    public float darkness;
    public float decayRate;
    float timer;
    Color color;


    void Start()
    {
        fadeInImage = GetComponent<Image>();
        color = fadeInImage.color;
        color.a = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer > 0)
        {
            if (color.a < darkness)
            {
                color.a += decayRate * Time.deltaTime;
            }
        }
        else
        {
            if (color.a > 0)
            {
                color.a -= decayRate * Time.deltaTime;
            }
            else
            {
                // The timer starts at zero, so this also runs on the first frame and leaves the
                // effect idle unless Darken has already run.
                enabled = false;
            }
        }
        fadeInImage.color = color;
    }

    public void Darken(float time)
    {
        timer = time;
        enabled = true;
    }
}
