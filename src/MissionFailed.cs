/*
 * Shows the consolation reward after a failed mission, which rises with how long the mission
 * lasted, and grants it on click. Show works out and displays the amount; OnMouseDown adds it,
 * clears the pending reward, saves and closes.
 */
using UnityEngine;

public class MissionFailed : MonoBehaviour 
{
	public static MissionFailed Instance=null;
	
	public UILabel RewardsDetailLabel;
	
	private int mReward=0;
	
	public GameObject Dim;

	public int RewardStartTime=300;
	public float RewardStartRate=0.1f;
	public int RewardMaxTime=1800;
	public float RewardMaxRate=0.6f;

	void Awake()
	{
		Instance=this;
	}

	public void Show()
	{
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (true);
		
		this.transform.localPosition = Vector3.zero;
		
		mReward = 0;
		RewardsDetailLabel.text = "0 TP";
		
		if(GameManager.RewardResource!=0)
		{
			// Elapsed time beyond RewardStartTime, normalized over the span to RewardMaxTime.
			float currentRate=GameManager.MissionFailTime - RewardStartTime;

			if(currentRate > 0)
			{
				currentRate/=(RewardMaxTime-RewardStartTime);

				// With a reward of 1000 and a fail time of 1050, t = 750/1500 = 0.5, so Lerp(100,
				// 600, 0.5) gives 350. Lerp clamps t, so 1800 or more gives 600. A time of 300 or
				// less gives 0.
				mReward = (int)Mathf.Lerp(GameManager.RewardResource * RewardStartRate, GameManager.RewardResource * RewardMaxRate, currentRate);

				RewardsDetailLabel.text = mReward + " TP";
			}
		}
		
		SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Mission", "Fail", "TP", mReward);
	}
	
	public void OnMouseDown()
	{
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (false);
		
		if(mReward > 0)
		{
			SaveLoadManager.addTechnicalPoint(mReward);
		}
		
		mReward = 0;
		// Clearing the pending reward before saving keeps it from being granted again.
		GameManager.RewardResource = 0;
		SaveLoadManager.SaveSaveData();
		
		GameManager.Instance.onMissionSuccessClose();
	}
}
