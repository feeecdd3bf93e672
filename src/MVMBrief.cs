/*
 * Drives the level-select briefing. Show builds one icon per level, numbered 1 to EnemyLevel+1.
 * Update previews the reward for whichever icon is centered. OnAccept commits that level and its
 * scaled reward to GameManager, then loads the next scene. Show and Hide push and pop a
 * GameManager back step.
 */
using UnityEngine;

public class MVMBrief : MonoBehaviour 
{
	public static MVMBrief Instance=null;

    public UILabel MissionRewardLabel;
    public UILabel MainTitleLabel;
    public UILabel MissionClassTitleLabel;
    public UILabel ContentsLabel;
	
	public PlayMakerFSM CloseFSM;
    public UICenterOnChild CenterOnChild;
    public GameObject LevelIcon;
    
    /// <summary>
    /// Set by OnAccept so Update stops rewriting the reward label once loading starts.
    /// </summary>
    private bool mIsSceneLoading=false;
	
	public GameObject Dim;
	
	//각 레벨당 자원 증가율
	[HideInInspector]public float ResourceIncreaseRate=0.1f;

	private void Awake()
	{
		Instance = this;
	}

	public void OnAccept()
	{
        // The centered icon's name is the level number given to it in Show.
        string currentCenteredObjName=CenterOnChild.centeredObject.name;
        
        try
        {
            GameManager.EnemyLevel=int.Parse(currentCenteredObjName);
            
            float currentReward=GameManager.RewardResource;
            
            // Level 3 scales the reward by 1 - 2 × 0.2 = 0.6. Level 8 at rate 0.1 scales it by
            // 1.3. Level 5 leaves it unchanged.
            if(GameManager.EnemyLevel <=5) 
            {
                currentReward*=1.0f - (5 - GameManager.EnemyLevel)*0.2f;
            }
            else
            {
                currentReward*=1.0f + (GameManager.EnemyLevel-5) * ResourceIncreaseRate;
            }
            
            // Overwrites the base reward with the scaled, rounded value.
            GameManager.RewardResource=Mathf.RoundToInt(currentReward);
            
            MissionRewardLabel.text=GameManager.RewardResource + " TP";
        }
        catch(System.Exception ex)
        {
            
        }


        // Reached even when parsing fails; EnemyLevel and the reward then stay as they were.
        mIsSceneLoading=true;

		GameManager.Instance.LoadNextScene ();
	}
	
	/// <summary>
	/// Uses the same formula as OnAccept but only shows the result, leaving GameManager unchanged.
	/// </summary>
	public void Update()
    {
        if(mIsSceneLoading)
            return;
        
        string currentCenteredObjName=CenterOnChild.centeredObject.name;
        
        try
        {
            int level=int.Parse(currentCenteredObjName);
            
            float currentReward=GameManager.RewardResource;
            
            if(level <=5) 
            {
                currentReward*=1.0f - (5 - level)*0.2f;
            }
            else
            {
                currentReward*=1.0f + (level-5) * ResourceIncreaseRate;
            }
            
            MissionRewardLabel.text=Mathf.RoundToInt(currentReward) + " TP";
        }
        catch(System.Exception ex)
        {
            
        }
    }

	public void Show()
	{
		if(Dim!=null)
			Dim.GetComponent<UIPlayTween>().Play (true);
			
		GameManager.Instance.addBackStep(this.gameObject);
		
		this.transform.localPosition = Vector3.zero;

		
        // Clears the previous icons, counting down from the last child.
        for(int i=Instance.CenterOnChild.transform.childCount-1;i>-1;i--)
        {
            Destroy(Instance.CenterOnChild.transform.GetChild(i).gameObject);
        }
        
        GameObject atCenterObj=null;

        // Builds EnemyLevel+1 icons named "1", "2", and so on, with two-digit labels such as "03".
        // The last icon, one above the current level, ends up centered.
        for(int i=0;i<GameManager.EnemyLevel+1;i++)
        {
            GameObject levelIcon =NGUITools.AddChild(Instance.CenterOnChild.gameObject, LevelIcon);
            levelIcon.name = (i+1) + "";
            levelIcon.transform.Find("LV").GetComponent<UILabel>().text = string.Format("{0:D2}", i+1);
            
            atCenterObj=levelIcon;
        }


        
        Instance.CenterOnChild.GetComponent<UIGrid>().Reposition();
        
        Instance.CenterOnChild.CenterOn(atCenterObj.transform);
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
			// Escape sends the same event as a click on CloseFSM.
			CloseFSM.SendEvent("NGUI / ON CLICK");
		}
	}
}
