using UnityEngine;

/// <summary>
/// Plays the sounds that belong to the round rather than to one object.
/// </summary>
public class AudioController : MonoBehaviour
{
    public AudioSource gameEndSound;
    public AudioSource powerUpSound;

    public void PlayGameEndSound()
    {
        gameEndSound.Play();
    }

    public void PlayPowerUpSound()
    {
        powerUpSound.Play();
    }
}
