/*
 * Gaze-activated button that calls MenuHandler.StartGame with argument 2 after holdTime seconds of
 * unbroken looking, or at once when Fire is called. The timer only drains while lookedAt is set,
 * and once MenuHandler reports loading, the highlight and the countdown reset no longer change.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartGameButtonSP : UIElement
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
            menuHandler.StartGame(2);
            text.text = "Loading...";
        }
        if (timer / holdTime > 0)
        {
            progressImage.transform.localScale = new Vector3(timer / holdTime, 1, 1);
        }
        else
        {
            progressImage.transform.localScale = new Vector3(0, 1, 1);
        }
        // Loading overrides the fraction above and hides the bar even if the timer has time left,
        // for example after Fire has started the load.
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
            // Looking away restarts the full hold, so short glances never add up to a start.
            timer = holdTime;
            lookedAt = false;
        }
        print("OnLookAway called on ExitButton");
    }

    public override void Fire()
    {
        menuHandler.StartGame(2);
        text.text = "Loading...";
    }
}
