/*
 * Draws an ellipse outline with a LineRenderer in local space, deriving the point count from the
 * radii when segments is negative; each physics step it rescales the line width by the main
 * camera's orthographic size so the outline keeps a steady on-screen thickness.
 */
using UnityEngine;

public class Circle : MonoBehaviour {
    public Color LineColor = new Color(1.0f, 0.0f, 0.0f, 0.4f);
    public float lineWidth = 0.003f;
    public int segments;
    public float xradius;
    public float yradius;

    protected LineRenderer line;

    public virtual void Start() {
        // E.g. radii 10 and 6 give 16 segments, while small radii fall back to 14.
        if (segments < 0) segments = Mathf.Max((int)((xradius + yradius) * 1.0f), 14);

        line = gameObject.GetComponent<LineRenderer>();
        if (line == null) {
            line = gameObject.AddComponent<LineRenderer>();
        }

        // The extra vertex repeats the first point so the loop closes.
        line.SetVertexCount(segments + 1);
        line.useWorldSpace = false;
        CreatePoints();
        transform.GetComponent<Renderer>().material.SetColor("_Color", LineColor);
        GetComponent<Renderer>().receiveShadows = false;
        GetComponent<Renderer>().castShadows = false;
    }

    void CreatePoints () {
        float x;
        float y;
        float z = 0f;

        float angle = 20f;
        
        for (int i = 0; i < (segments + 1); i++) {
            // Sine for x and cosine for y go clockwise from the top, starting 20 degrees in.
            x = Mathf.Sin (Mathf.Deg2Rad * angle) * xradius;
            y = Mathf.Cos (Mathf.Deg2Rad * angle) * yradius;
            
            line.SetPosition(i, new Vector3(x, y, z));
            angle += (360f / segments);
        }
    }

    void FixedUpdate () {
        if (Camera.main == null) return;
        float width = Camera.main.orthographicSize * lineWidth;
        line.SetWidth(width, width);
    }
}
