/*
 * Runs a repair dock for ships. Units wait in a static queue shared by every dock, and an idle
 * dock takes the head entry in FixedUpdate and warps the ship in through callUnit. It then counts
 * the repair time down, raising health and lighting circles as it goes. When the time runs out,
 * the ship is warped out and destroyed while returnUnit warps a new one of its kind back beside
 * its former flagship, and the dock then waits 4 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

public class UnitRecover : MonoBehaviour {

	/// <summary>
	/// Because the list is static, all docks share one queue, and each entry goes to whichever dock
	/// is idle first.
	/// </summary>
	[HideInInspector]
	public static List<WaitUnitInfo>	RecoverWaitUnitList = new List<WaitUnitInfo>();	

	// 남은 수리 시간
	public TextMesh RemainTimeLabel;
	// 우주선 명
	public TextMesh ShipNameLabel;
	// 카운터 플레이 트윈
	public UIPlayTween LightCirclePlay;
	// 라이트 목록
	public Transform[] LightCircleList;

	float mWaitTime;

	WaitUnitInfo mCurrentUnitInfo;

	[Description("회복 속도의 배율")]
	public float RecoverSpeedScale = 1f;


	public static void addRecoverWaitUnit(UnitValue unitValue)
	{
		WaitUnitInfo info = new WaitUnitInfo();
		info.UnitName = unitValue.UnitName;
		info.UniqueId = unitValue.UniqueId;
		
		// Only a parent id longer than 5 characters is kept. When that parent still exists, its
		// offset to the ship and its facing are stored, so returnUnit can turn the offset by
		// however far the parent has turned since.
		if(unitValue.ParentUniqueId.Length > 5){
			info.ParentUniqueId = unitValue.ParentUniqueId;
			Transform ParentUnit = PlayerInfo.Instance.getUnitByUniqueId(unitValue.ParentUniqueId);
			if(ParentUnit != null){
				info.positionGab = ParentUnit.position - unitValue.transform.position;
				info.ParentAngle = ParentUnit.GetComponent<Destination>().LookAngle;
			}
		}
		
		RecoverWaitUnitList.Add(info);
	}

	/// <summary>
	/// Copies the queue, then puts each dock's ship under repair in front of it unless that
	/// UniqueId is also queued. Every insert goes to index 0, so docks appear in the reverse of the
	/// order they were found.
	/// </summary>
	public static List<WaitUnitInfo> getRecoverUnitToListWithCurrent()
	{
		UnitRecover[] unitRCs = GameObject.FindObjectsOfType<UnitRecover>();
		List<WaitUnitInfo> resultList = new List<WaitUnitInfo>();
		
		foreach(WaitUnitInfo info in RecoverWaitUnitList){
			resultList.Add(info);
		}

		foreach(UnitRecover rc in unitRCs){
			if(rc == null || rc.mCurrentUnitInfo == null){
				continue;
			}

			bool isAlreadyHaveIn = false;
			foreach(WaitUnitInfo info in RecoverWaitUnitList){
				if(info == null){
					continue;
				}
				
				if(info.UniqueId.CompareTo(rc.mCurrentUnitInfo.UniqueId) == 0){
					isAlreadyHaveIn = true;
					break;
				}
			}

			if(!isAlreadyHaveIn){
				resultList.Insert(0, rc.mCurrentUnitInfo);
			}
		}

		return resultList;
	}


	void FixedUpdate()
	{
		// After a finished repair, this 4 second pause runs out before the dock looks at the queue
		// again.
		if(mWaitTime > 0f){
			mWaitTime -= Time.fixedDeltaTime;
			return;
		}

		if(mCurrentUnitInfo == null){

			//  최우선 수리 대상
			if(RecoverWaitUnitList.Count > 0){
				// StartCoroutine runs callUnit up to its first yield right away. So
				// TargetUnitValue is set, or the entry is dropped if the ship is gone, before the
				// next step reads it.
				mCurrentUnitInfo = RecoverWaitUnitList[0];
				RecoverWaitUnitList.RemoveAt(0);
			
				StartCoroutine(callUnit());
			}
			return;
		}

		//  시간 차감
		mCurrentUnitInfo.TargetUnitValue.CurrentRemainRecoverTime -= Time.fixedDeltaTime * RecoverSpeedScale;

		//  시간 표시
		int viewTime = Mathf.FloorToInt(mCurrentUnitInfo.TargetUnitValue.CurrentRemainRecoverTime);

		if(RemainTimeLabel != null){
			RemainTimeLabel.text = viewTime.ToString();
		}

		//  현재 체력 표시
		float point = 1f - (mCurrentUnitInfo.TargetUnitValue.CurrentRemainRecoverTime / mCurrentUnitInfo.TargetUnitValue.DestroyRecoverTime);
		// Health rises with elapsed time. With DestroyRecoverTime 30 and 12 seconds left, point is
		// 0.6 and health is 60% of MaxHealthPoint.
		mCurrentUnitInfo.TargetUnitValue.HealthPoint = mCurrentUnitInfo.TargetUnitValue.MaxHealthPoint * point;
	

		//  라이트 표시
		if(LightCircleList != null){
			float remainTimePoint = mCurrentUnitInfo.TargetUnitValue.CurrentRemainRecoverTime / mCurrentUnitInfo.TargetUnitValue.DestroyRecoverTime;

			// The lit count grows as time runs out: a ratio of 1 gives -1 and none lit, 0.55 gives
			// 9 - 5 = 4, and 0.05 gives 9. Lights past the count are switched off.
			int remainLightCount = 9 - Mathf.FloorToInt(remainTimePoint * 10f);

			for(int i=0; i<LightCircleList.Length; i++){
				if(i < remainLightCount){
					LightCircleList[i].gameObject.SetActive(true);
				}else{
					LightCircleList[i].gameObject.SetActive(false);
				}
			}
		}

		//  다끝남.
		if(mCurrentUnitInfo.TargetUnitValue.CurrentRemainRecoverTime <= 0f){
			// Both coroutines start together. returnUnit creates the replacement at the dock at
			// once, while warpOut destroys the old ship 0.2 seconds later.
			StartCoroutine(warpOut(mCurrentUnitInfo.TargetUnitValue.transform));
			StartCoroutine(returnUnit(mCurrentUnitInfo));
		
			mCurrentUnitInfo = null;
			mWaitTime = 4f;
		}
	}

	IEnumerator callUnit()
	{
		WaitUnitInfo info = mCurrentUnitInfo;
		Transform unit = PlayerInfo.Instance.getUnitByUniqueId(info.UniqueId);
		// A unit gone since it was queued frees the dock for the next one.
		if(unit == null){
			mCurrentUnitInfo = null;
			yield break;
		}

		info.TargetUnitValue = unit.GetComponent<UnitValue>();
		info.StartPosition = unit.position;
		// A remaining time above zero carries over, and only a used-up one restarts from
		// DestroyRecoverTime.
		if(info.TargetUnitValue.CurrentRemainRecoverTime <= 0f){
			info.TargetUnitValue.CurrentRemainRecoverTime = info.TargetUnitValue.DestroyRecoverTime;
		}
		if(ShipNameLabel != null){
			ShipNameLabel.text = info.UnitName;
		}

		// In the dock the ship leaves its fleet and takes no orders.
		UnderShip underShip = info.TargetUnitValue.unit.underShip;
		if(underShip != null && underShip.ParentShip != null){
			underShip.ParentShip.GetComponent<FlagShip>().removeUnderCommandUnit(unit);
		}
		info.TargetUnitValue.unit.IsHalt = true;

		yield return StartCoroutine(warpIn(unit, transform.position));
	}

	IEnumerator returnUnit(WaitUnitInfo unitInfo)
	{
		// warpOut destroys the repaired ship (a live unit can't be copied: its added components would
		// be copied too), so a new one of its kind, from the build button that builds it, goes back
		// in its place with its UniqueId.
		Transform prefab = null;
		// If several buttons build the same UnitName, the last one found is used. With none, no
		// ship comes back.
		foreach(BuildButton button in GameObject.FindObjectsOfType<BuildButton>()){
			if(button.Prefab.GetComponent<UnitValue>().UnitName == unitInfo.UnitName){
				prefab = button.Prefab;
			}
		}
		if(prefab == null){
			yield break;
		}
		Transform unit = GameObject.Instantiate(prefab, transform.position, Quaternion.identity);
		unit.GetComponent<UnitValue>().UniqueId = unitInfo.UniqueId;

		// Beside the flagship it served under, as it stood to it when it was queued, else where it
		// was taken from.
		Transform parent = PlayerInfo.Instance.getUnitByUniqueId(unitInfo.ParentUniqueId);
		Vector3 position = unitInfo.StartPosition;
		if(parent != null){
			// The stored offset was parent minus ship, so turning it about Z by how far the parent
			// has turned keeps the ship on the same side. For example, an offset of (2,0,0) with a
			// 90 degree turn gives (0,2,0).
			float turn = parent.GetComponent<Destination>().LookAngle - unitInfo.ParentAngle;
			position = parent.position - Quaternion.AngleAxis(turn, Vector3.forward) * unitInfo.positionGab;
		}

		yield return StartCoroutine(warpIn(unit, position, 0f, parent));
	}

	//  워프인
	public IEnumerator warpIn(Transform unit, Vector3 position, float inDelay = 0f, Transform parent = null)
	{
		if(unit == null){
			yield break;
		}

		if(inDelay > 0f){
			yield return new WaitForSeconds(inDelay);
		}
		// The unit may have been destroyed during inDelay.
		if(unit == null){
			yield break;
		}

		UnitValue unitValue = unit.GetComponent<UnitValue>();


		Transform warpEffect = GameObject.Instantiate(Refs.Instance.WarpEffect, position, Quaternion.identity);
		warpEffect.localScale = new Vector3(unitValue.WarpEffectScale, unitValue.WarpEffectScale, 1f);

		yield return new WaitForSeconds(0.2f);

		unitValue.unit.movement.setPosition(position);
		unitValue.unit.destination.TargetPos = position;

		// With a parent, the unit records it as its parent and rejoins its fleet, undoing what
		// callUnit did.
		if(parent != null){
			unitValue.ParentUniqueId = parent.GetComponent<UnitValue>().UniqueId;

			parent.GetComponent<FlagShip>().addUnderCommandUnit(unit);
		}
	}

	// 워프아웃
	public IEnumerator warpOut(Transform unit)
	{
		if(unit == null){
			yield break;
		}

		UnitValue unitValue = unit.GetComponent<UnitValue>();

		Transform warpEffect = GameObject.Instantiate(Refs.Instance.WarpEffect, unit.position, Quaternion.identity);

		float scale = unitValue.WarpEffectScale;
		warpEffect.localScale = new Vector3(scale, scale, 1f);

		yield return new WaitForSeconds(0.2f);

		GameObject.Destroy(unit.gameObject);
	}

	public class WaitUnitInfo
	{
		public UnitValue			TargetUnitValue;
		public string				UnitName = string.Empty;
		public string				UniqueId = string.Empty;
		public string				ParentUniqueId = string.Empty;		//  부모 유니크 ID( 부하 접속형 / 부하시 사용)
		public float				ParentAngle;
		public Vector3				StartPosition = Vector3.zero;
		public Vector3				positionGab = Vector3.zero;
	}
}
