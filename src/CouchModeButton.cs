/*
 * A gaze-activated menu item that toggles couch mode on the shared GameModeInfo. While the item is
 * looked at, a timer counts down from holdTime and a progress bar shrinks with it. When the timer
 * runs out, the mode flips once and the label and colours are updated. Fire flips the mode
 * immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class CouchModeButton : UIElement
{
    public float holdTime;
    public Image progressImage;

    private Color color;

    private Text text;
    private GameModeInfo gameModeInfo;

    /// <summary>
    /// activated stops repeated flips while the gaze stays on the item after the timer has run out.
    /// OnLookAway clears it.
    /// </summary>
    private bool lookedAt, activated;
    private float timer;

    private void Start()
    {
        text = gameObject.GetComponent<Text>();
        gameModeInfo = FindObjectOfType<GameModeInfo>();
        // Keeps the label's starting colour so it can be restored when couch mode is off.
        color = text.color;
        timer = holdTime;

        // The label starts out matching the stored mode, because GameModeInfo may already have
        // been changed in an earlier scene.
        if(gameModeInfo.couchMode)
        {
            text.text = "Couch Mode On";
            text.color = Color.white;
            progressImage.color = Color.white;
        }
        else
        {
            text.text = "Couch Mode Off";
            text.color = color;
            progressImage.color = color;
        }
    }

    private void Update()
    {
        if (lookedAt)
            timer -= Time.deltaTime;

        // The timer stays at or below zero after firing, so this check alone would flip the mode
        // every frame. The activated flag limits it to one flip per look.
        if(timer <= 0 && !activated)
        {
            gameModeInfo.couchMode = !gameModeInfo.couchMode;

            activated = true;

            if (gameModeInfo.couchMode)
            {
                text.text = "Couch Mode On";
                text.color = Color.white;
                progressImage.color = Color.white;
            }
            else
            {
                text.text = "Couch Mode Off";
                text.color = color;
                progressImage.color = color;
            }
        }

        // The bar's width is the remaining fraction of holdTime, clamped at 0. For example, with
        // holdTime 2 and 0.5 seconds left, the scale is 0.25.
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
    }

    public override void OnLookAway()
    {
        lookedAt = false;
        activated = false;
        // Looking away restarts the full hold.
        timer = holdTime;
    }

    public override void Fire()
    {
        gameModeInfo.couchMode = !gameModeInfo.couchMode;

        if (gameModeInfo.couchMode)
        {
            text.text = "Couch Mode On";
            text.color = Color.white;
            progressImage.color = Color.white;
        }
        else
        {
            text.text = "Couch Mode Off";
            text.color = color;
            progressImage.color = color;
        }

        // Fire also resets the countdown, so a gaze hold in progress starts over.
        timer = holdTime;
    }
}
