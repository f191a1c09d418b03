/*
 * Gaze-activated menu button that calls MenuHandler.StartGame with argument 1 once it has been
 * looked at without a break for holdTime seconds, or at once when Fire is called. OnLookAt and
 * OnLookAway switch the countdown and the white highlight on and off, and Update drains the timer
 * and sizes the progress bar. All of these rely on menuHandler, which is only set in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGameButtonMP : UIElement
{
    public float holdTime;
    public Image progressImage;

    Color color;
    Text text;
    MenuHandler menuHandler;
    bool lookedAt;
    float timer;

    void Start()
    {
        text = gameObject.GetComponent<Text>();
        menuHandler = FindObjectOfType<MenuHandler>();
        color = text.color;
        timer = holdTime;
    }

    void Update()
    {
        if (lookedAt)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            menuHandler.StartGame(1);
            text.text = "Loading...";
        }
        // The bar's x scale is the fraction of time still left, so it shrinks from 1 to 0; for
        // example, with holdTime 2, after 0.5 s of looking the timer is 1.5 and the scale is 0.75.
        if (timer / holdTime > 0)
        {
            progressImage.transform.localScale = new Vector3(timer / holdTime, 1, 1);
        }
        else
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }
        if (menuHandler.IsLoading())
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }

    }

    public override void OnLookAt()
    {
        if (!menuHandler.IsLoading())
        {
            text.color = Color.white;
            progressImage.color = Color.white;
            lookedAt = true;
        }
    }

    public override void OnLookAway()
    {
        if (!menuHandler.IsLoading())
        {
            text.color = color;
            progressImage.color = color;
            timer = holdTime;
            lookedAt = false;
        }
        print("OnLookAway called on ExitButton");
    }

    public override void Fire()
    {
        menuHandler.StartGame(1);
        text.text = "Loading...";
    }
}
