/*
 * Copies the time string from GameHandler into this Text on every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateTimerDisplay : MonoBehaviour
{
    private GameHandler gameHandler;
    private Text text;

    private void Start()
    {
        gameHandler = FindObjectOfType<GameHandler>();
        text = GetComponent<Text>();
    }

    private void Update()
    {
        // GameHandler formats the string. This script only displays it.
        text.text = gameHandler.GetTime();
    }
}
