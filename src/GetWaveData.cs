/*
 * Copies the wave at WaveIndex from the owner's DefenceWaveData list into Reward, Delay and
 * EnemyLevel, and sets IsGet to show whether that index existed.
 */
using System;
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class GetWaveData : FsmStateAction
{
	public FsmInt WaveIndex;
	
	public FsmBool IsGet;

	public FsmInt Reward;

	public FsmFloat Delay;

	public FsmInt EnemyLevel;
	
	public GetWaveData(){}

	public override void OnEnter(){
		if (WaveIndex.Value < Owner.GetComponent<DefenceWaveData>().WaveDataList.Count) {
			IsGet.Value = true;
			WaveData waveData = Owner.GetComponent<DefenceWaveData>().WaveDataList[WaveIndex.Value];
			Reward.Value = waveData.TP;
			Delay.Value = waveData.Delay;
			EnemyLevel.Value = waveData.EnemyLevel;
		} else {
			// Past the end of the list only IsGet changes; Reward, Delay and EnemyLevel keep their
			// previous values.
			IsGet.Value = false;
		}
		Finish ();
	}
}
