/*
 * Draws an animated sine wave with a LineRenderer added at start. The line uses a yellow-to-red
 * gradient at full opacity, and every frame its points are recomputed from the elapsed time.
 */
using UnityEngine;

public class ZCTest : MonoBehaviour
{
    public Color c1 = Color.yellow;
    public Color c2 = Color.red;
    public int lengthOfLineRenderer = 20;

    void Start()
    {
        LineRenderer lineRenderer = gameObject.AddComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.widthMultiplier = 0.2f;
        // The point count is fixed here, so lengthOfLineRenderer must not grow after Start, or
        // Update writes past the last position.
        lineRenderer.numPositions = lengthOfLineRenderer;

        float alpha = 1f;
        Gradient gradient = new Gradient();
        gradient.SetKeys(
            new GradientColorKey[] { new GradientColorKey(c1, 0.0f), new GradientColorKey(c2, 1.0f) },
            new GradientAlphaKey[] { new GradientAlphaKey(alpha, 0.0f), new GradientAlphaKey(alpha, 1.0f) }
        );
        lineRenderer.colorGradient = gradient;

    }

    void Update()
    {
        LineRenderer lineRenderer = GetComponent<LineRenderer>();
        float t = Time.time;

        for (int i = 0; i < lengthOfLineRenderer; i++)
        {
            // Points are spaced 0.1 apart along X, and Y = sin(i + t) + 1 ranges from 0 to 2.
            // Example: i = 0 at t = 0 gives (0, 1, 0).
            lineRenderer.SetPosition(i, new Vector3(i * 0.1f, Mathf.Sin(i + t) + 1f, 0.0f));
        }
    }
}
