/*
 * Opens the mission map and registers it as a back step. Each open hides every EventIcon, then
 * lets each MissionTree show its own.
 */
using UnityEngine;

public class MissionMap : MonoBehaviour 
{
	public static MissionMap Instance;

    public PlayMakerFSM CloseFSM;

	public void Awake()
	{
		Instance = this;
	}

	public void OnShow()
	{
		gameObject.SetActive (true);

		// Icons are hidden first so that only those the trees re-enable stay visible.
		EventIcon[] eventIconArray=transform.GetComponentsInChildren<EventIcon>();
		
		foreach(EventIcon each in eventIconArray)
		{
			each.gameObject.SetActive(false);
		}
        
		MissionTree[] missionTreeArray=transform.GetComponentsInChildren<MissionTree> ();

		foreach(MissionTree eachTree in missionTreeArray)
		{
			eachTree.ShowEventIcon ();
		}
	}

	void OnEnable()
	{
		OnShow ();
		// OnShow calls SetActive(true), which has no effect here because the object is already
		// active during OnEnable.
		GameManager.Instance.addBackStep(this.gameObject);
	}

	void OnDisable()
	{
		GameManager.Instance.popBackStep();
	}

	public void KeyDown(KeyCode key)
	{
		if(key == KeyCode.Escape && CloseFSM!=null)
		{
			CloseFSM.SendEvent("NGUI / ON CLICK");
		}
	}

}
