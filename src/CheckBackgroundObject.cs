/*
 * Asks the main camera's CameraMove component to check background objects, and does nothing when
 * that component is absent.
 */
using HutongGames.PlayMaker;
using UnityEngine;

[ActionCategory("StarRaid")]
public class CheckBackgroundObject : FsmStateAction
{
	public override void OnEnter()
	{
		if (Camera.main.GetComponent<CameraMove>() != null)
		{
			Camera.main.GetComponent<CameraMove>().checkBackgroundObjects();
		}
		base.Finish();
	}
}
