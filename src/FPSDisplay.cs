/*
 * Counts frames over a window of timeToCount seconds, then writes the average frame rate to the
 * Text and starts a new window.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour
{
    private Text text;
    private string display;

    private int fps;
    private int frameCount;
    private float timer;
    public float timeToCount;

    private void Start()
    {
        text = GetComponent<Text>();

        timer = timeToCount;
        frameCount = 0;
    }

    private void Update()
    {
        timer -= Time.deltaTime;
        ++frameCount;

        if (timer <= 0)
        {
            // Frames divided by the window length. For example, 30 frames over 0.5 seconds gives
            // 60. The result is truncated to an integer.
            fps = (int)(frameCount * (1 / timeToCount));
            display = "FPS: " + fps;
            text.text = display;

            timer = timeToCount;
            frameCount = 0;
        }
    }
}
