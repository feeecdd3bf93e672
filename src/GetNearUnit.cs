/*
 * Searches the player or enemy search list for the unit nearest the owner, optionally filtered by
 * tag, and stores that unit's GameObject or null.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using SA.Common.Models;
using UnityEngine;

[ActionCategory("StarRaid")]
public class GetNearUnit : FsmStateAction
{
	public FsmBool TeamIsPlayer;

	public FsmGameObject ResultUnit;

	public FsmString Tag;

	public GetNearUnit(){}

	public override void OnEnter(){
		List<SearchInfo> list;
		Transform resultTrans = null;
		bool tagOption = false;
		if (TeamIsPlayer.Value) {
			list = GameManager.PlayerSearchInfoList;
		} else {
			list = GameManager.EnemySearchInfoList;
		}

		// A null or empty tag turns off the tag filter.
		if (Tag.Value != null && Tag.Value.Length > 0) {
			tagOption = true;
		}

		// Only units whose AttributeUtil.XZSqrMagnitude value is below 1000 can be chosen; if none
		// qualify, ResultUnit becomes null.
		float minLen = 1000;
		for (int i = 0; i < list.Count; i++) {
			SearchInfo info = list [i];
			if (info.OwnTransform == null)
				continue;
			if (info.Grade == UnitValue.ShipGrade.LAUNCHVEHICLE)
				continue;
			// Skips the owner's own entry so it is never chosen as its own nearest unit.
			if (info.OwnTransform == Owner.transform)
				continue;
			if (tagOption && info.OwnTransform.GetComponent<UnitValue>().TagForCount.CompareTo (Tag.Value) != 0) {
				continue;
			}
			float len = AttributeUtil.XZSqrMagnitude (Owner.transform.position, info.OwnTransform.position);
			if (len < minLen) {
				minLen = len;
				resultTrans = info.OwnTransform;
			}
		}
		if (resultTrans != null) {
			ResultUnit.Value = resultTrans.gameObject;
		} else {
			ResultUnit.Value = null;
		}
		Finish ();
	}
}
