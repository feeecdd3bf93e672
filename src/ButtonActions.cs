using UnityEngine;
using System;

public class ButtonActions : MonoBehaviour {

	[HideInInspector]
	public PlayMakerFSM FSM = null;
	[HideInInspector]
	public String DestroyEventName = "ImageClose";

	/// <summary>
	/// Sends DestroyEventName to the assigned PlayMaker FSM, if there is one, then destroys this
	/// object.
	/// </summary>
	public void DestroySelf()
	{
		if( FSM != null )
			FSM.SendEvent(DestroyEventName);

		Destroy(gameObject);
	}
}
