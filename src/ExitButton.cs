/*
 * A gaze-activated menu item that exits through GameHandler. Looking at it turns it red and starts
 * a countdown from holdTime, and a progress bar shrinks as time passes. When the countdown reaches
 * zero, Exit is called, unless the GameHandler reports that it is loading. Fire does not exit
 * directly; it goes through PromptExit's confirmation step.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitButton : UIElement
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
        if(lookedAt)
            timer -= Time.deltaTime;

        // Once the timer is at or below zero, Exit is called on every frame for as long as the
        // GameHandler is not loading.
        if (timer <= 0 && !gameHandler.IsLoading())
        {
            gameHandler.Exit();
        }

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
        // Gaze is ignored while loading, so the countdown cannot start then.
        if (!gameHandler.IsLoading())
        {
            lookedAt = true;
            text.color = Color.red;
            progressImage.color = Color.red;
        }
    }

    public override void OnLookAway()
    {
        // While loading, the colours and timer are left as they are, but lookedAt is still
        // cleared, which stops the countdown.
        if (!gameHandler.IsLoading())
        {
            text.color = color;
            progressImage.color = color;
            timer = holdTime;
        }
 
        lookedAt = false;

        print("OnLookAway called on ExitButton");
    }

    public override void Fire()
    {
        FindObjectOfType<PromptExit>().PromptExitGame();
    }
}
