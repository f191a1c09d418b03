/*
 * A two-step exit confirmation. The first PromptExitGame shows this Canvas for promptTime seconds.
 * A second call within that window calls GameHandler.Exit. Update hides the Canvas and disables
 * this component when the window closes.
 */
using UnityEngine;

public class PromptExit : MonoBehaviour
{
    public float promptTime;
    private Canvas messageDisplay;
    private float timer;

    private void Start()
    {
        messageDisplay = GetComponent<Canvas>();
        messageDisplay.enabled = false;
    }

    private void Update()
    {
        // The timer starts at 0, so the first Update hides the Canvas and disables this component
        // until a prompt is requested.
        timer -= Time.deltaTime;

        if (timer <= 0)
        {
            messageDisplay.enabled = false;

            // Disabling the component stops Update, so the timer stops counting while no prompt is
            // shown.
            this.enabled = false;
        }
    }

    public void PromptExitGame()
    {
        if (timer > 0)
        {
            FindObjectOfType<GameHandler>().Exit();
        }
        else
        {
            timer = promptTime;

            // Re-enables Update so the window can count down.
            this.enabled = true;
            messageDisplay.enabled = true;
        }
    }
}
