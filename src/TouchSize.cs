/*
 * Widens the capsule touch collider as the main camera zooms out, so units stay easy to touch on a
 * wide view.
 */
using UnityEngine;

public class TouchSize : MonoBehaviour {

    public CapsuleCollider TouchCollider;
    public float InitRadius = 0.1f;
    public Vector3 InitColliderSize;
    public float MaxMultiply = 1.0f;

	// Use this for initialization
	void Start () {
        TouchCollider = GetComponent<CapsuleCollider>();

        if (TouchCollider != null)
        {
            // Radius read once, at scale 1.
            InitRadius = TouchCollider.radius;
        }

        
	}
	
	// Update is called once per frame
	void FixedUpdate () {

        if (TouchCollider == null || Camera.main == null)
        {
            return;
        }

        float multiply = 1.0f;

        //minimap zoom out enhance;
        if (Camera.main.orthographicSize > 5.0f)
        {
            // Lerp clamps t to 0..1. For example, at size 27.5, t is 0.5 and the multiplier is
            // midway to MaxMultiply; at 50 or more it is MaxMultiply.
            multiply = Mathf.Lerp(1.0f, MaxMultiply, (Camera.main.orthographicSize - 5.0f) / 45.0f);
        }

        TouchCollider.radius = multiply * InitRadius;
        // Keeps the capsule's z centre equal to its radius.
        TouchCollider.center = new Vector3(TouchCollider.center.x, TouchCollider.center.y, TouchCollider.radius);
	}
}
