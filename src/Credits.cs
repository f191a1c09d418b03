/*
 * Shows a fixed sequence of credit texts on this object's Text component. Each text stays up for
 * displayTime seconds. Play starts from the first entry, and Update advances through them, then
 * hides the text when the list ends. IsPlaying lets other scripts check whether the sequence is
 * still running.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credits : MonoBehaviour
{
    private bool playing;
    private Text text;

    /// <summary>
    /// Filled in Start, so Play must not run before Start has run.
    /// </summary>
    private string[] credits = new string[6];

    public float displayTime;
    private float timer;

    private int currentCredit;

    private void Start()
    {
        text = GetComponent<Text>();
        timer = displayTime;

        credits[0] = "NIGHTOWL GAMES\npresents\nHaunted House";
        credits[1] = "Idea:\nAlex Morgan\nSam Carter";
        credits[2] = "Programming:\nAlex Morgan";
        credits[3] = "Art:\nAlex Morgan\nJamie Lee";
        credits[4] = "Testing, UX:\nRobin Hale\nChris Dale";
        credits[5] = "Music:\nDanse Macabre, The Escalation by Kevin MacLeod (incompetech.com)\nLicensed under Creative Commons: By Attribution 3.0 License\nhttp://creativecommons.org/licenses/by/3.0/";
    }

    private void Update()
    {
        if (playing)
        {
            text.enabled = true;

            timer -= Time.deltaTime;

            // When an entry's time is up, the index advances and the timer restarts. Past the last
            // of the six entries, playing is cleared, and the next Update hides the text.
            if (timer <= 0)
            {
                currentCredit++;
                timer = displayTime;

                if (currentCredit < credits.Length)
                {
                    text.text = credits[currentCredit];
                }
                else
                {
                    playing = false;
                }
            }
        }
        else
        {
            text.enabled = false;
        }
    }

    public void Play()
    {
        // A call during playback is ignored, so the sequence is never restarted partway through.
        if (!playing)
        {
            timer = displayTime;
            currentCredit = 0;
            text.text = credits[currentCredit];
            playing = true;
        }
    }

    public bool IsPlaying()
    {
        return playing;
    }
}
