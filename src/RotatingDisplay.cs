/*
 * Gradually turns this object toward the player's horizontal facing direction, ignoring pitch.
 */
using UnityEngine;

public class RotatingDisplay : MonoBehaviour
{
    public Transform player;
    public float rotationSpeed;

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the turn rate does not
        // depend on the frame rate.
        transform.forward = Vector3.Slerp(transform.forward, new Vector3(player.forward.x, 0, player.forward.z), rotationSpeed * Time.deltaTime);
    }
}
