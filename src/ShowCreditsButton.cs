/*
 * A gaze-activated button that starts the credits. Looking at it counts down from holdTime, with a
 * shrinking progress bar. When the countdown reaches zero, Credits.Play is called. The bar is
 * forced to zero while the credits are playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowCreditsButton : UIElement
{
    public float holdTime;
    public Image progressImage;

    private Color color;
    private Text text;
    private Credits credits;

    private bool lookedAt;
    private float timer;

    private void Start()
    {
        text = gameObject.GetComponent<Text>();
        credits = FindObjectOfType<Credits>();
        color = text.color;
        timer = holdTime;
    }

    private void Update()
    {
        if (lookedAt)
            timer -= Time.deltaTime;

        if (timer <= 0)
        {
            // Play ignores calls while credits are running. If the gaze stays on the button with
            // the timer at zero, the credits start again once they end.
            credits.Play();
        }

        if (timer / holdTime > 0)
        {
            progressImage.transform.localScale = new Vector3(timer / holdTime, 1, 1);
        }
        else
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }

        // Overrides the fraction shown just above, so the bar stays empty during playback.
        if (credits.IsPlaying())
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    public override void OnLookAt()
    {
        text.color = Color.white;
        progressImage.color = Color.white;

        lookedAt = true;
    }

    public override void OnLookAway()
    {
        text.color = color;
        progressImage.color = color;
        timer = holdTime;

        lookedAt = false;

        print("OnLookAway called on Credits Button");
    }

    public override void Fire()
    {
        credits.Play();
    }
}
