/*
 * Shows this Canvas once a requested delay has passed, and leaves it on. After showing it, the
 * component disables itself, so Update stops running.
 */
using UnityEngine;

public class PromptLoading : MonoBehaviour
{
    private bool display;
    private Canvas messageDisplay;
    private float timer;

    private void Start()
    {
        messageDisplay = GetComponent<Canvas>();
        messageDisplay.enabled = false;
    }

    private void Update()
    {
        timer -= Time.deltaTime;

        // display keeps the Canvas hidden until DisplayLoadingMessage has been called, even though
        // the timer is already at or below zero.
        if (timer <= 0 && display == true)
        {
            messageDisplay.enabled = true;


            this.enabled = false;
        }
    }

    public void DisplayLoadingMessage(float delay)
    {
        timer = delay;
        display = true;
    }
}
