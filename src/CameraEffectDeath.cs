/*
 * Flashes a UI Image: PlayEffect sets its alpha to full, and Update lowers it by decayRate per
 * second until it reaches zero, writing the colour back each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraEffectDeath : MonoBehaviour
{

    Image flashImage;
    public float decayRate;
    Color color;


    void Start()
    {
        flashImage = GetComponent<Image>();
        color = flashImage.color;
        color.a = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(color.a > 0)
        {
            color.a -= decayRate * Time.deltaTime;
        }
        flashImage.color = color;
    }

    public void PlayEffect()
    {
        color.a = 1;
    }
}
