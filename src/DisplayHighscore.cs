/*
 * Shows the stored high-score string once, when the object starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayHighscore : MonoBehaviour
{
    Text text;

	void Start ()
    {
        text = GetComponent<Text>();

        // Falls back to "00:00" when nothing has been saved under the key.
        text.text = PlayerPrefs.GetString(Keys.HIGHSCORE_STRING_KEY, "00:00");
	}	
}
