/*
 * A gaze-activated menu item that starts the game. Looking at it turns it white and counts down
 * from holdTime, with a progress bar that shrinks as time passes. When the countdown reaches zero,
 * GameHandler.Play is called. Fire calls Play immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : UIElement
{
    public float holdTime;
    public Image progressImage;

    private Color color;

    private Text text;
    private GameHandler gameHandler;

    private bool lookedAt;
    private float timer;

    private void Start()
    {
        text = gameObject.GetComponent<Text>();
        gameHandler = FindObjectOfType<GameHandler>();
        color = text.color;
        timer = holdTime;
    }

    private void Update()
    {
        if (lookedAt)
            timer -= Time.deltaTime;

        // With no loading guard here, Play is called on every frame while the timer stays at or
        // below zero.
        if(timer <= 0)
        {
            gameHandler.Play();
        }

        // Bar width is the fraction of holdTime left, clamped at 0.
        if (timer / holdTime > 0)
        {
            progressImage.transform.localScale = new Vector3(timer / holdTime, 1, 1);
        }
        else
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }
    }

    public override void OnLookAt()
    {
        lookedAt = true;
        text.color = Color.white;
        progressImage.color = Color.white;
    }

    public override void OnLookAway()
    {
        text.color = color;
        progressImage.color = color;
        lookedAt = false;
        // Looking away restores the colours and restarts the full hold.
        timer = holdTime;

        print("OnLookAway called on ExitButton");
    }

    public override void Fire()
    {
        gameHandler.Play();
    }
}
