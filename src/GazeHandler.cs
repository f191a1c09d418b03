using UnityEngine;

/// <summary>
/// On the main camera: the gaze button nearest to the line of sight, within maxAngle, is the one
/// looked at, and the controller's click fires it.
/// </summary>
public class GazeHandler : MonoBehaviour
{
    public float maxAngle = 10;

    private UIElement lookedAt;

    private void Update()
    {
        UIElement nearest = null;
        float nearestAngle = maxAngle;

        foreach (UIElement element in FindObjectsOfType<UIElement>())
        {
            float angle = Vector3.Angle(transform.forward, element.transform.position - transform.position);
            if (angle <= nearestAngle)
            {
                nearest = element;
                nearestAngle = angle;
            }
        }

        // A destroyed button compares equal to null, so it is dropped without a call.
        if (nearest != lookedAt)
        {
            if (lookedAt != null)
            {
                lookedAt.OnLookAway();
            }

            lookedAt = nearest;

            if (lookedAt != null)
            {
                lookedAt.OnLookAt();
            }
        }

        if (GvrController.ClickButtonDown && lookedAt != null)
        {
            lookedAt.Fire();
        }
    }
}
