/*
 * Builds GameManager.RewardContents from play time since level load and total score, each on its
 * own line, and adds AdditionalContents as a third line when it is non-empty.
 */
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class MakeRewardContentsForDefence : FsmStateAction
{
	public FsmString AdditionalContents;
	public MakeRewardContentsForDefence(){}
	public override void OnEnter(){
		GameManager.RewardContents = "Play Time : " + Time.timeSinceLevelLoad + "\n";
		GameManager.RewardContents += "Score : " + Statistics.Instance.getTotalScore ();
		if (AdditionalContents.Value.Length > 0) {
			GameManager.RewardContents += "\n" + AdditionalContents.Value;
		}
		Finish ();
	}
}
