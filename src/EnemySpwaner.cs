/*
 * Spawns enemy units around this object's position and keeps two static registries: every enabled
 * spawner in SpwanerList, and the union of the units they offer in AvailableSpwanUnitList, which
 * EnemyMainAI uses to choose and place units. Each spawner maps an offered unit to the prefab it
 * actually instantiates. For an entry whose UnitValue name is EGG, the offered unit is the
 * GameObject held in the egg's FSM variable, and spawning instantiates the egg itself. OnEnable
 * and OnDisable keep the registries in step with the spawner's enabled state.
 */
using System;
using System.Collections.Generic;

using HutongGames.PlayMaker;

using UnityEngine;

public class EnemySpwaner : MonoBehaviour {
		private const int SpwanRange = 4;
		
		public List<GameObject> UnitPrefabList = new List<GameObject> ();
		public List<Vector3> SpwanPointOffsetList = new List<Vector3>();
		
		private List<GameObject> mAvailableSpwanUnitLis = new List<GameObject>();
		private Dictionary<GameObject, GameObject> mUnitMatchDiction = new Dictionary<GameObject, GameObject> ();

		public static List<GameObject> AvailableSpwanUnitList = new List<GameObject> ();
		public static List<EnemySpwaner> SpwanerList = new List<EnemySpwaner>();

		private void OnEnable()
		{
				// The lists are built only on the first enable; every offered unit must be
				// distinct, since Dictionary.Add throws on a repeated key.
				if (mAvailableSpwanUnitLis.Count < 1) {
						foreach (GameObject uPrefab in UnitPrefabList) {
								if (uPrefab.GetComponent<UnitValue>().UnitName.CompareTo("EGG") == 0) {
										PlayMakerFSM fsm = uPrefab.GetComponent<PlayMakerFSM>();
					
										FsmGameObject spwanUnit = fsm.FsmVariables.FindFsmGameObject("생성할 유닛");

										// An egg with no unit in that variable is not offered at
										// all.
										if (spwanUnit != null && spwanUnit.Value != null) {
												mUnitMatchDiction.Add (spwanUnit.Value, uPrefab);
												mAvailableSpwanUnitLis.Add(spwanUnit.Value);
										}
								}
								else {
										mAvailableSpwanUnitLis.Add(uPrefab);
										mUnitMatchDiction.Add (uPrefab, uPrefab);
								}
						}
				}

				if (!SpwanerList.Contains (this)) {
						SpwanerList.Add (this);

						foreach(GameObject uPrefab in mAvailableSpwanUnitLis) {
								if (!AvailableSpwanUnitList.Contains(uPrefab))
									AvailableSpwanUnitList.Add(uPrefab);
						}
				}

		}

		private void OnDisable() 
		{
				if (SpwanerList.Contains (this)) {
						SpwanerList.Remove (this);
						
						// A prefab stays available while another enabled spawner offers it.
						foreach(GameObject uPrefab in mAvailableSpwanUnitLis) {
								if (AvailableSpwanUnitList.Contains(uPrefab) && !SpwanerList.Exists(esp => esp.canSpwan(uPrefab)))
									AvailableSpwanUnitList.Remove(uPrefab);
						}
				}
		}

		public bool spwanUnit(GameObject unitPrefab, int count) 
		{
				if (unitPrefab == null) return false;
				if (!mAvailableSpwanUnitLis.Contains (unitPrefab)) return false;

				Vector3 spwanOffset = Vector3.zero;

				for (int i = 0; i < count; ++i) {
						if (SpwanPointOffsetList.Count > 0) {
								spwanOffset = SpwanPointOffsetList[UnityEngine.Random.Range(0, SpwanPointOffsetList.Count)];
						}
						else {
								// The integer Range excludes its maximum, so each offset axis runs
								// from -4 to 3.
								spwanOffset = new Vector3(UnityEngine.Random.Range(-SpwanRange, SpwanRange), UnityEngine.Random.Range(-SpwanRange, SpwanRange), 0);
						}
						// Looks up the prefab to instantiate, which for an egg-backed unit is the
						// egg.
						GameObject.Instantiate(mUnitMatchDiction[unitPrefab], spwanOffset + this.transform.position, Quaternion.identity);
				}
				return true;
		}

		public bool canSpwan(GameObject unitPrefab)
		{
				if (mAvailableSpwanUnitLis.Contains(unitPrefab)) return true;
				else return false;
		}
}
