/*
 * Registers this upgrade panel as a GameManager back step while it is enabled. Escape then sends
 * CloseFSMEventName to CloseFSM.
 */
using UnityEngine;

public class LobyUpgrade : MonoBehaviour 
{
	public PlayMakerFSM CloseFSM;
	public string CloseFSMEventName;

	void OnEnable()
	{
		GameManager.Instance.addBackStep(this.gameObject);
	}

	void OnDisable()
	{
		// Pops on disable to match the push in OnEnable.
		GameManager.Instance.popBackStep();
	}

	public void KeyDown(KeyCode key)
	{
		if(key == KeyCode.Escape && CloseFSM!=null)
		{
			CloseFSM.SendEvent(CloseFSMEventName);
		}
	}
}
