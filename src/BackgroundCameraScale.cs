/*
 * Sets the camera's orthographic size to 9.6 when height divided by width truncates to 1.60 (for
 * example 1920 by 1200), then removes this component.
 */
using UnityEngine;

public class BackgroundCameraScale : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        float ratio = Screen.height / (float)Screen.width * 100;
        if ((int)ratio == 160)
        {
            GetComponent<Camera>().orthographicSize = 9.6f;
        }

        Destroy(this);
    }
}
