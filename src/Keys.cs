/*
 * Names of the PlayerPrefs keys used for stored high scores.
 */
using UnityEngine;

public class Keys : MonoBehaviour {

	/// <summary>
	/// DisplayHighscore reads the formatted high-score string under this key.
	/// </summary>
	public static string HIGHSCORE_STRING_KEY = "HIGHSCORE STRING";
	public static string HIGHSCORE_KEY = "HIGHSCORE";
}
