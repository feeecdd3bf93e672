/*
 * Shows the mission-success reward and grants it when clicked. Show fills in the labels from
 * GameManager and restarts the entry tweens. In the free version, when a video ad is ready, Show
 * also reveals and animates the ad button. OnMouseDown adds the reward, clears it, saves and
 * closes. PlayAdmob does the same, then plays a video.
 */
using UnityEngine;

public class MissionSuccess : MonoBehaviour 
{
	public static MissionSuccess Instance=null;

	public UILabel ContentsLabel;
	public UILabel RewardsTPLabel;
	
	public GameObject Dim;

	public GameObject AdmobButton;

	public GameObject AdInfo;

	public UITweener[] ToShowTweenArray;



	void Awake()
	{
		Instance = this;
	}

	[ContextMenu("Show")]
	public void Show()
	{
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (true);
			
		this.transform.localPosition = new Vector3(20.0f,200.0f,0.0f);
		
		ContentsLabel.text = GameManager.RewardContents;
		RewardsTPLabel.text = "TP " + GameManager.RewardResource;

		for(int i=0;i<ToShowTweenArray.Length;i++)
		{
			ToShowTweenArray[i].enabled=true;
			ToShowTweenArray[i].ResetToBeginning();
			ToShowTweenArray[i].PlayForward();
		}

		//admob
		if(AdmobButton!=null)
		{
			// The ad button and its info panel are shown only when both conditions hold.
			bool isActive=( DefaultGameModule.IsFreeVersion && AdmobManager.IsVideoAvailable() );
			
			AdmobButton.SetActive(isActive);
			AdInfo.SetActive(isActive);
			
			if(isActive)
			{
				playTweenAll(AdmobButton);
				playTweenAll(AdInfo);
			}
		}
	}

	void playTweenAll(GameObject root)
	{
		// The true argument includes inactive children; the results also include the root's own
		// tweeners.
		UITweener[] tweenerArray=root.GetComponentsInChildren<UITweener>(true);
		
		for(int i=0;i<tweenerArray.Length;i++)
		{
			tweenerArray[i].enabled=true;
			tweenerArray[i].ResetToBeginning();
			tweenerArray[i].PlayForward();
		}
		
		tweenerArray=root.GetComponents<UITweener>();
		
		for(int i=0;i<tweenerArray.Length;i++)
		{
			tweenerArray[i].enabled=true;
			tweenerArray[i].ResetToBeginning();
			tweenerArray[i].PlayForward();
		}
	}
	
	public void OnMouseDown()
	{
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (false);
		
		if(GameManager.RewardResource!=0)
		{
			SaveLoadManager.addTechnicalPoint(GameManager.RewardResource);

			// Passes the same amount to AdmobManager before it is cleared below.
			AdmobManager.SetToEarnTP(GameManager.RewardResource);
		}
		
		GameManager.RewardResource = 0;
		SaveLoadManager.SaveSaveData();
		GameManager.Instance.onMissionSuccessClose();
	}


	//Ad Mob
	public void PlayAdmob()
	{
		// The reward is granted and the panel closed before the video is requested.
		OnMouseDown();

		AdmobManager.ShowVideo();
	}


	
}
