/*
 * Opens the Android app rating page for RateUrlAndroid, then finishes at once.
 */
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class RateUs : FsmStateAction
{
	public FsmString RateUrlAndroid;
	public RateUs(){}
	public override void OnEnter(){
		AndroidNativeUtility.OpenAppRatingPage(RateUrlAndroid.Value);
		Finish ();
	}
}
