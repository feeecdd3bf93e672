/*
 * Scales the object uniformly with the main camera's orthographic size; for example, size 500 at
 * Width 3 gives scale 1.5.
 */
using UnityEngine;

public class LineWidth : MonoBehaviour 
{
	public float Width=3.0f;

	void FixedUpdate()
	{
		float factor = Camera.main.orthographicSize * Width * 0.001f;
		
		transform.localScale = new Vector3(factor,factor,factor);
	}
}
