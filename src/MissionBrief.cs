/*
 * Shows a mission briefing panel and loads the next scene on accept. Show and Hide push and pop a
 * GameManager back step; Escape closes the panel through CloseFSM.
 */
using UnityEngine;

public class MissionBrief : MonoBehaviour 
{
	public static MissionBrief Instance;
	
	public UILabel RewardLabel;
    public UILabel MainTitleLabel;
    public UILabel MissionClassTitleLabel;
    public UILabel ContentsLabel;
	
	public PlayMakerFSM CloseFSM;

	public GameObject Dim;

	private void Awake()
	{
		Instance = this;
	}

	public void OnAccept()
	{
        GameManager.Instance.LoadNextScene();
	}

	public void Show()
	{		
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (true);
			
		GameManager.Instance.addBackStep(this.gameObject);
		
		// Moves the panel to its parent's origin.
		this.transform.localPosition = Vector3.zero;
	}

	public void Hide()
	{				
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (false);
			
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
