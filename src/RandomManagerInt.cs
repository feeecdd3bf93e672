/*
 * Stores a random integer between min and max in storeResult.
 */
using System;
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;



[ActionCategory("StarRaid")]
public class RandomManagerInt : FsmStateAction
{
	[RequiredField]
	public FsmInt min;
	
	[RequiredField]
	public FsmInt max;
	
	[UIHint(UIHint.Variable)]
	[RequiredField]
	public FsmInt storeResult;

	public bool inclusiveMax;
	
	public override void Reset()
	{
		min = 0;
		max = 100;
		storeResult = null;
		inclusiveMax = false;
	}
	
	public override void OnEnter()
	{
		// Unity's integer Random.Range excludes its upper bound, so inclusiveMax adds one; with
		// the defaults of 0 and 100, results span 0–99, or 0–100 when inclusive.
		storeResult.Value = inclusiveMax
			? UnityEngine.Random.Range(min.Value, max.Value + 1)
				: UnityEngine.Random.Range(min.Value, max.Value);
		Finish();
	}
}
