/*
 * Adds the Displayer prefab under the HUD root at start and points its DirectionDisplay at this
 * object's transform.
 */
using UnityEngine;

public class DirectionIndicator : MonoBehaviour
{
	public GameObject Displayer;

	// Use this for initialization
	void Start () 
	{
		if (Displayer == null)
		{
			return;
		}
		
		GameObject child = NGUITools.AddChild(HUDRoot.go, Displayer);
		DirectionDisplay displayer = child.GetComponent<DirectionDisplay>();
		if(displayer)
		{
			displayer.target = transform;
		}
	}
}
