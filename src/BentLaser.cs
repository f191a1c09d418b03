/*
 * Draws an aiming line from the launcher using the LineRenderer on this object. While prediction
 * is on, the line follows a gravity-bent projectile path; otherwise it is a straight two-point
 * segment. TogglePrediction switches between the two modes by resizing the renderer, and Update
 * redraws the chosen mode every frame.
 */
using UnityEngine;

public class BentLaser : MonoBehaviour
{
    public float fireStrenght;
    [Range(1, 60)]
    public int iterations = 2;
    [Range(0, 1)]
    public float displayLength = 0.2f;
    public Color indicatorColor = new Color(1f, 1f, 1f, 0.25f);
    public bool noPrediction;
	public float unpredictedLength = 1.5f;
    public Transform launcher;

    private LineRenderer linerenderer;
    private Vector3[] positions;
    private bool predict;

    void Awake()
    {
        linerenderer = GetComponent<LineRenderer>();
        linerenderer.SetVertexCount(2);
        linerenderer.SetColors(indicatorColor, new Color(1f, 1f, 1f, 0f));
        // The path holds displayLength * iterations points, with the fraction dropped. For
        // example, iterations 60 and displayLength 0.5 give 30 points.
        positions = new Vector3[(int)(displayLength * iterations)];

    }

    void Update()
    {
        // Straight-line mode is used whenever noPrediction is set or prediction has not been
        // switched on.
        if(!noPrediction && predict)
            CalculatePath();
        else
            CalculateLine();
    }

    /// <summary>
    /// Steps the projectile forward by 1/iterations seconds per point, starting from the launcher
    /// at speed fireStrenght along its forward axis.
    /// </summary>
    void CalculatePath()
    {
        positions[0] = launcher.position;
        Vector3 forward = fireStrenght * launcher.forward;
        for(int i = 1; i < positions.Length; i++)
        {
            // The position update is exact for constant gravity: p += v*dt + ½g*dt², with dt =
            // 1/iterations. It uses the velocity from before this step.
            positions[i] = positions[i - 1] + forward / iterations + 0.5f * Physics.gravity * Mathf.Pow(1f / iterations, 2);
            // Velocity is updated after the position, so the next point uses the new velocity.
            forward += Physics.gravity / iterations;
        }
        linerenderer.SetPositions(positions);
    }

    void CalculateLine()
    {
        linerenderer.SetPosition(0, launcher.position);
        // The straight segment runs unpredictedLength units along the launcher's forward axis.
        linerenderer.SetPosition(1, launcher.position + launcher.forward * unpredictedLength);
    }

    public void TogglePrediction(bool predict)
    {
        if(noPrediction)
            return;

        if (predict)
        {
            // The vertex count follows the same formula as the positions array, so SetPositions in
            // CalculatePath fills every vertex.
            linerenderer.SetVertexCount((int)(displayLength * iterations));
            this.predict = true;
        }
        else
        {
            linerenderer.SetVertexCount(2);
            this.predict = false;
        }
    }
}
