/*
 * A mission-map icon for one stage. It tints the icon white when the stage was cleared and hides
 * itself when flagged for the free version. On mouse-up it writes the next mission's setup into
 * static GameManager fields. It then fills either the MVMBrief or MissionBrief panel. Each text
 * field is used as a localization key when one exists, and otherwise as the literal text.
 */
using UnityEngine;

public class EventIcon : MonoBehaviour
{
	public string StageSceneName;
	public float RewardResource;
	public int Difficulty;
	public GameObject AfterMissionFsmPrefab;

	public bool IsUseMVMBriefing = false;

	public string MainTitleLabel = string.Empty;

	public string MissionClassTitleLabel = string.Empty;

	public string ContentsLabel = "레이더에 적 함대가 포착되었습니다.\n블루스타의 생존함대를 노리기 위한 별동함대로 보입니다.\n다행히도 적은 우리를 발견하지 못한 것 같습니다.\n함장님. 지금 공격하면 적의 후방으로 접근하여 효과적으로 기습할 수 있을 것으로 보입니다.";

	public string RewardContentsLabel = "Mission success brief";

	public bool IsForceCleared = false;
	
	// 최초 몇 레벨 이후에 해금? 1부터 시작
	[Header("최초 미션 레벨")]
	public int MissionPreopenLevel = 7;

	public float IncreaseRewardResourceRate = 0.1f;

	public int InitEnemyLevelForScenario = 0;

	public bool IsIgnoreInFreeVersion = false;

	void Start ()
	{
		// Clearing a stage collapses each child's TweenColor from-colour into its to-colour, so
		// the tween no longer changes colour.
		if( SaveLoadManager.isClearStage( StageSceneName ) )
		{
			// 클리어한 경우 아이콘 하얀 색상으로 틴트
			for(int i = 0; i < this.transform.childCount; i++)
			{
				TweenColor tweenColor = this.transform.GetChild(i).GetComponent<TweenColor>();
				if( tweenColor != null ) {
					tweenColor.from = tweenColor.to;
				}
			}
		}
	}

	void OnEnable()
	{
		if (IsIgnoreInFreeVersion == true)
		{
			// Icons flagged IsIgnoreInFreeVersion turn themselves off each time they are enabled.
			this.gameObject.SetActive(false);
		}
	}

	public void OnMouseUp()
	{
		GameManager.SetNextScene( StageSceneName );
		// The cast truncates: RewardResource 101 at rate 1.5 gives 151.5, which becomes 151.
		GameManager.RewardResource = (int)(RewardResource * DefaultGameModule.RewardTPRate);

		if( Localization.Exists(RewardContentsLabel) )
			GameManager.RewardContents = Localization.Get(RewardContentsLabel);
		else
			GameManager.RewardContents = RewardContentsLabel;

		// The previous mission's outcome flags are reset before the next mission starts.
		GameManager.IsMissionClear = false;
		GameManager.IsMissionFail = false;
		GameManager.AfterMissionFsmPrefab = AfterMissionFsmPrefab;
		// This default enemy level is overwritten in the MVM branch below.
		GameManager.EnemyLevel = InitEnemyLevelForScenario;

		// Mission Select Map 에서 해당 함수 참조함
		if( IsUseMVMBriefing )
		{
			UIPlayTween playTween = GetComponent<UIPlayTween>();
			// The MVM branch uses the stage's saved clear level, floored at MissionPreopenLevel -
			// 1. With the default 7, a saved level of 2 becomes 6.
			GameManager.EnemyLevel = SaveLoadManager.GetClearStageLevel(StageSceneName);

			if( GameManager.EnemyLevel < MissionPreopenLevel - 1 ) {
				GameManager.EnemyLevel = MissionPreopenLevel -1;
			}

			MVMBrief.Instance.ResourceIncreaseRate = IncreaseRewardResourceRate;

			MVMBrief.Instance.Show();
			// The tween target must point at the brief panel before Play, or the icon's tween
			// would play on its old target.
			playTween.tweenTarget = MVMBrief.Instance.gameObject;
			playTween.Play(true);

			MVMBrief.Instance.MissionRewardLabel.text = "TP " + GameManager.RewardResource;

			if( Localization.Exists(MainTitleLabel) )
				MVMBrief.Instance.MainTitleLabel.text = Localization.Get(MainTitleLabel);
			else
				MVMBrief.Instance.MainTitleLabel.text = MainTitleLabel;

			if( Localization.Exists(MissionClassTitleLabel) )
				MVMBrief.Instance.MissionClassTitleLabel.text = Localization.Get(MissionClassTitleLabel);
			else
				MVMBrief.Instance.MissionClassTitleLabel.text = MissionClassTitleLabel;

			if( Localization.Exists(ContentsLabel) )
				MVMBrief.Instance.ContentsLabel.text = Localization.Get(ContentsLabel);
			else
				MVMBrief.Instance.ContentsLabel.text = ContentsLabel;
		}
		else
		{
			MissionBrief.Instance.Show();
			MissionBrief.Instance.RewardLabel.text = "TP " + GameManager.RewardResource;

			if( Localization.Exists(MainTitleLabel) )
				MissionBrief.Instance.MainTitleLabel.text = Localization.Get(MainTitleLabel);
			else
				MissionBrief.Instance.MainTitleLabel.text = MainTitleLabel;

			if( Localization.Exists(MissionClassTitleLabel) )
				MissionBrief.Instance.MissionClassTitleLabel.text = Localization.Get(MissionClassTitleLabel);
			else
				MissionBrief.Instance.MissionClassTitleLabel.text = MissionClassTitleLabel;

			if( Localization.Exists(ContentsLabel) )
				MissionBrief.Instance.ContentsLabel.text = Localization.Get(ContentsLabel);
			else
				MissionBrief.Instance.ContentsLabel.text = ContentsLabel;
		}
	}
}
