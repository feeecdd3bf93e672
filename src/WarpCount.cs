/*
 * Shows WarpManager's current warp count, cut to an int, in the TextMesh on each physics step.
 */
using UnityEngine;

public class WarpCount : MonoBehaviour {
	void FixedUpdate()
	{
		int current = ( int )WarpManager.Instance.CurrentWarp;
		transform.GetComponent<TextMesh> ().text =  current.ToString();
	}
}
