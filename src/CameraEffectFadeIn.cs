/*
 * Starts an Image fully opaque and lowers its alpha to zero while fadeIn is set, or raises it from
 * zero to one after FadeOut, disabling itself once the target is passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraEffectFadeIn : MonoBehaviour {

    Image fadeInImage;
    public float decayRate;
    Color color;
    public bool fadeIn = true;


    void Start()
    {
        fadeInImage = GetComponent<Image>();
        color = fadeInImage.color;
        color.a = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeIn)
        {
            if (color.a > 0)
            {
                color.a -= decayRate * Time.deltaTime;
            }
            else
            {
                enabled = false;
            }
        }
        else
        {
            if (color.a < 1)
            {
                color.a += decayRate * Time.deltaTime;
            }
            else
            {
                enabled = false;
            }
        }
        fadeInImage.color = color;
    }

    public void FadeOut()
    {
        fadeIn = false;
        // Resetting alpha makes every fade-out start from fully transparent, whatever alpha the
        // fade-in had reached.
        color.a = 0f;
        enabled = true;
    }
}
