/*
 * Asks the GooglePlayRTM singleton to find a match for one to two players, then finishes the
 * action at once.
 */
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;


[ActionCategory("StarRaid")]
public class FindMatch : FsmStateAction
{
	public FindMatch(){}
	public override void OnEnter(){
		int minPlayers = 1;
		int maxPlayers = 2;
		SA.Common.Pattern.Singleton<GooglePlayRTM>.Instance.FindMatch(minPlayers, maxPlayers);
		Finish ();
	}
}
