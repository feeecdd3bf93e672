/*
 * Proximity search and fog visibility for units. SearchInfo keeps a position snapshot plus
 * precomputed search and exposure geometry, so one unit's checkSearching can test another unit's
 * exposure rectangle, record the squared distance and flag that unit as exposed. The Searching
 * component fills its SearchInfo in Start, answers range queries against exposure bounds, picks
 * nearest units from InRangeUnitList by squared distance and grade, and through setIsExposed shows
 * or hides enemy renderers and HP bars depending on exposure and whether fog of war is on.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchInfo {
	
	public Transform OwnTransform;
	public Vector3 FixPosition = Vector3.zero;
	public float SeekRange = 0.5f;
	public float SeekRangePow = 0.25f;
	public float SeekRangeDouble = 1f;

	public float ExposureSizeX = 0;
	public float ExposureSizeY = 0;
	public float mExposureOffsetX = 0;
	public float mExposureOffsetY = 0;
	
	public bool IsExposed = false;
	public UnitValue.TeamSide Side = UnitValue.TeamSide.PLAYER;
	public int TotalPower;
	public UnitValue.ShipGrade Grade = UnitValue.ShipGrade.NONE;
	
	//ユニットに戦艦は索敵リストに入る
	public Dictionary<Transform, float> CalculatingInRangeUnitList = new Dictionary<Transform, float>();

	/// <summary>
	/// checkSearching skips a snapshot at the origin, so this must run before a search pass.
	/// </summary>
	public void fixPosition()
	{
		if (OwnTransform != null) {
			FixPosition = OwnTransform.position;
		}
		else {
			FixPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Square of side 2*SeekRange centred on the snapshot; SeekRangeDouble must already hold that
	/// side.
	/// </summary>
	public Rect getSearchRect()
	{
		return new Rect (FixPosition.x - SeekRange, FixPosition.y - SeekRange, SeekRangeDouble, SeekRangeDouble);
	}

	/// <summary>
	/// Squared distance from the point to the rectangle, each axis counting zero when the point
	/// lies within the rectangle's span on it: rect x 1..2, y 0..1 and point (0,0.5) give 1.
	/// </summary>
	public float getDistancePow (Rect targetExposureRect, Vector3 thisPosition)
	{
		float deltaX = 0f;
		float deltaY = 0f;
		
		if (targetExposureRect.center.x > thisPosition.x) {
			deltaX = targetExposureRect.xMin - thisPosition.x;
		}
		else {
			deltaX = thisPosition.x - targetExposureRect.xMax;
		}
		
		if (deltaX < 0) {
			deltaX = 0;
		}
		
		if (targetExposureRect.center.y > thisPosition.y) {
			deltaY = targetExposureRect.yMin - thisPosition.y;
		}
		else {
			deltaY = thisPosition.y - targetExposureRect.yMax;
		}
		
		if (deltaY < 0) {
			deltaY = 0;
		}
		
		return deltaX * deltaX + deltaY * deltaY;
	}
	
	public Rect getExposureRect()
	{
		return new Rect( FixPosition.x + mExposureOffsetX , 
			FixPosition.y + mExposureOffsetY, 
			ExposureSizeX, ExposureSizeY);
	}
	
	/// <summary>
	/// Rectangle overlap is the broad test; then 0 when this unit stands inside the other's
	/// exposure rectangle, else the squared gap up to SeekRangePow. Dictionary.Add throws for a key
	/// already present, so the dictionary must be cleared between passes and each unit checked
	/// once.
	/// </summary>
	public void checkSearching(SearchInfo searchInfo)
	{
		if(FixPosition == Vector3.zero || searchInfo == null)
			return;
		
		Vector3 thisPos = FixPosition;
		
		Rect targetExposureRect = searchInfo.getExposureRect();
		Rect searchRect = getSearchRect();
		
		//　射程かどうか確認
		if( !targetExposureRect.Overlaps(searchRect))
		{
			return;
		}
		
		//敵は露出の領域内にx入っている場合は近くにいるとみなす
		if (targetExposureRect.Contains (thisPos)) {
			CalculatingInRangeUnitList.Add(searchInfo.OwnTransform,0);
			searchInfo.IsExposed = true;
			return;
		}
		
		float powDistance = getDistancePow (targetExposureRect, thisPos);
		
		if (powDistance > SeekRangePow) {
			return;
		}
		
		if (powDistance >=0) {
			CalculatingInRangeUnitList.Add (searchInfo.OwnTransform, powDistance);
			searchInfo.IsExposed = true;
		}
	}
	
	/// <summary>
	/// PLAYER, ALLIANCE, MULTI_PLAYER1 and MULTI_PLAYER2 count as one team, except that the two
	/// MULTI_PLAYER sides do not count each other; ENEMY and PIRATE count as one team; any other
	/// side matches only itself.
	/// </summary>
	private bool isSameTeamCheck(UnitValue.TeamSide oppnentSide)
	{
		if (oppnentSide == Side) {
			return true;
		}
		
		if (Side == UnitValue.TeamSide.PLAYER) {
			if (oppnentSide == UnitValue.TeamSide.MULTI_PLAYER1 || 
			    oppnentSide == UnitValue.TeamSide.MULTI_PLAYER2 ||
			    oppnentSide == UnitValue.TeamSide.ALLIANCE) {
				return true;
			}
			
			return false;
		}
	
		if (Side == UnitValue.TeamSide.ALLIANCE) {
			if (oppnentSide == UnitValue.TeamSide.MULTI_PLAYER1 || 
			    oppnentSide == UnitValue.TeamSide.MULTI_PLAYER2 ||
			    oppnentSide == UnitValue.TeamSide.PLAYER) {
				return true;
			}
			
			return false;
		}

		if (Side == UnitValue.TeamSide.MULTI_PLAYER1) {
			if (oppnentSide == UnitValue.TeamSide.PLAYER || 
			    oppnentSide == UnitValue.TeamSide.ALLIANCE) {
				return true;
			}
			
			return false;
		}
		
		if (Side == UnitValue.TeamSide.MULTI_PLAYER2) {
			if (oppnentSide == UnitValue.TeamSide.PLAYER || 
			    oppnentSide == UnitValue.TeamSide.ALLIANCE) {
				return true;
			}
			
			return false;
		}		
		
		if (Side == UnitValue.TeamSide.ENEMY) {
			if (oppnentSide == UnitValue.TeamSide.PIRATE) {
				return true;
			}
			
			return false;
		}
		
		if (Side == UnitValue.TeamSide.PIRATE) {
			if (oppnentSide == UnitValue.TeamSide.ENEMY) {
				return true;
			}
			
			return false;
		}
		
		return false;
	}
}

[AddComponentMenu ("StarRaid/Searching")]
public class Searching : MonoBehaviour {

	public Dictionary<Transform, float> InRangeUnitList = new Dictionary<Transform, float>();
	
	//目的距離
	public float SeekRange = 0.5f;
	
	//露出サイズとオフセット
	public Vector3 ExposurePoint = Vector3.zero;
	public Vector2 ExposureSize = Vector2.zero;
	
	public Transform MinDistanceTarget;
	private bool mIsEnemySide = false;

	private const float mMaxDistancePow = 10000f;
	
	private bool mIsExposed = true;
	
	public SearchInfo Info = new SearchInfo();

	private UnitValue mUnitValue;

	protected Renderer[] mRenderers;
	
	protected List<bool> mRenderersInitEnablsList = new List<bool>();

	private bool previousFogUse = true;

	void Start () {
		// Squared and doubled ranges are computed once here for the per-pair checks.
		Info.SeekRange = SeekRange;
		Info.SeekRangePow = SeekRange * SeekRange;
		Info.SeekRangeDouble = SeekRange + SeekRange;
		
		Info.ExposureSizeX = ExposureSize.x;
		Info.ExposureSizeY = ExposureSize.y;
		// Exposure point minus half the size centres the rectangle on that point: size (1,2) at
		// point (0,0.5) gives offset (-0.5,-0.5).
		Info.mExposureOffsetX = ExposurePoint.x - ExposureSize.x * 0.5f;
		Info.mExposureOffsetY = ExposurePoint.y - ExposureSize.y * 0.5f;
		
		Info.OwnTransform = transform;
		
		mRenderers = gameObject.GetComponentsInChildren<Renderer>();
		
		foreach (Renderer renderer in mRenderers) {
			// Initial enabled states are kept so revealing a unit restores each renderer as it was
			// instead of enabling all of them.
			mRenderersInitEnablsList.Add(renderer.enabled);
		}
		
		mUnitValue = transform.GetComponent<UnitValue>();
		
		if (mUnitValue.Side == UnitValue.TeamSide.ENEMY ||
			mUnitValue.Side == UnitValue.TeamSide.PIRATE) {
			mIsEnemySide = true;
		}
		
		Info.Side = mUnitValue.Side;
		Info.Grade = mUnitValue.Grade;
		Info.TotalPower = (int)mUnitValue.TotalPower;
		
		// Falls back to max health when the truncated power is zero.
		if (Info.TotalPower == 0) {
			Info.TotalPower = (int)mUnitValue.MaxHealthPoint;
		}
	}

	public Rect getCurrentExposureRect () {
		return new Rect (transform.position.x + Info.mExposureOffsetX, transform.position.y + Info.mExposureOffsetY, Info.ExposureSizeX, Info.ExposureSizeY);
	}
	
	/// <summary>
	/// Returns -1 when out of range, 0 when the position lies inside the target's exposure
	/// rectangle, otherwise the squared gap if strictly under distance squared. With distance 1 at
	/// the origin, a rect spanning x 0.6..1, y -0.5..0.5 gives 0.36, while one cornered at
	/// (0.8,0.8) overlaps the square but gives 1.28, so -1.
	/// </summary>
	public float isInRange(Transform targetUnit, Vector3 position, float distance)
	{
		Bounds targetBound = targetUnit.GetComponent<Unit>().getExposureBounds();
		
		Rect targetExposureRect = new Rect (targetBound.center.x - targetBound.extents.x, 
			targetBound.center.y - targetBound.extents.y,
			targetBound.extents.x * 2, targetBound.extents.y * 2);
		
		Rect calcRect = new Rect (position.x - distance, position.y - distance,
			distance * 2, distance * 2);
		
		if ( !targetExposureRect.Overlaps(calcRect)) {
			return -1;
		}
		
		if (targetExposureRect.Contains(position)) {
			return 0;
		}
		
		float deltaX = 0f;
		float deltaY = 0f;
		
		if (targetExposureRect.center.x > position.x) {
			deltaX = targetExposureRect.xMin - position.x;
		}
		else {
			deltaX = position.x - targetExposureRect.xMax;
		}
		
		if (deltaX < 0) {
			deltaX = 0;
		}
		
		if (targetExposureRect.center.y > position.y) {
			deltaY = targetExposureRect.yMin - position.y;
		}
		else {
			deltaY = position.y - targetExposureRect.yMax;
		}
		
		if (deltaY < 0) {
			deltaY = 0;
		}

		float distancepow = distance * distance;

		float currDistance = deltaX * deltaX + deltaY * deltaY;

		if (currDistance < distancepow) {
			return currDistance;
		}
		
		return -1;
	}
	
	public bool isExistNearEnemy()
	{
		if (InRangeUnitList.Count > 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Stored values are squared distances, so the limit is squared too. The grade test needs every
	/// bit of the unit's grade inside CanAttackTarget and runs only for units nearer than the
	/// current best.
	/// </summary>
	public Transform getNearestUnitInDistance (float inDistance, UnitValue.ShipGrade CanAttackTarget) {
		float minDistance = inDistance * inDistance;
		Transform nearestTarget = null;
		
		foreach (Transform t in InRangeUnitList.Keys) {
			if (t == null) {
				continue;
			}
			
			float distance = InRangeUnitList[t];
			
			if (distance < minDistance) {
				UnitValue.ShipGrade grade = t.GetComponent<UnitValue>().Grade;
				
				if ((CanAttackTarget & grade) != grade) {
					continue;
				}

				minDistance = distance;
				nearestTarget = t;
			}
		}
		
		return nearestTarget;
	}
	
	public Transform getNearestUnit () {
		return getNearestUnitInDistance(SeekRange, UnitValue.ShipGrade.ALL);
	}
	
	public Transform getNearestUnitWithoutMissile() {
		
		float minDistance = Info.SeekRangePow;
		Transform nearestTarget = null;
		
		foreach (Transform t in InRangeUnitList.Keys) {
			
			if (t == null) {
				continue;
			}
			
			UnitValue.ShipGrade grade = t.GetComponent<UnitValue>().Grade;
			
			// Any grade sharing a bit with LAUNCHVEHICLE is excluded; the limit is SeekRangePow.
			if (((int) UnitValue.ShipGrade.LAUNCHVEHICLE & (int)grade) != 0) {
				continue;
			}
			
			if (InRangeUnitList[t] < minDistance) {
				minDistance = InRangeUnitList[t];
				nearestTarget = t;
			}
		}
		
		return nearestTarget;
	}
	
	public bool isExposed () {
		return mIsExposed;
	}
	
	public void setIsExposed (bool isExposed) {
		
		// Nothing is redone unless the exposure flag or the fog setting changed since the last
		// call; only ENEMY and PIRATE units then touch renderers or HP bars.
		if (previousFogUse == FogOfWar.IsFogUse &&  mIsExposed == isExposed) {
			return;
		}
		
		mIsExposed = isExposed;
		previousFogUse = FogOfWar.IsFogUse;
		
		if (!mIsEnemySide) {
			return;
		}
		// With fog off the unit is shown and its renderers return to their initial states.
		if (!FogOfWar.IsFogUse) {
			
			mUnitValue.isNeedShowHPBar = true;
			for (int i =0 ; i < mRenderers.Length; i ++) {
				if (mRenderers[i] != null) {
					mRenderers[i].enabled = mRenderersInitEnablsList[i];
				}
			}
			return;
		}
		
		if (mUnitValue.IsEnemySide) {			
			mUnitValue.isNeedShowHPBar = mIsExposed;
		}
		
		if (mIsExposed == false) {
			for (int i =0 ; i < mRenderers.Length; i ++) {
				
				if (mRenderers[i] != null) {
					mRenderers[i].enabled = false;
				}
			}
		} else {
			for (int i =0 ; i < mRenderers.Length; i ++) {
				
				if (mRenderers[i] != null) {
					mRenderers[i].enabled = mRenderersInitEnablsList[i];
				}
			}
		}
	}
	
	public UnitValue getUnitValue ()
	{
		return mUnitValue;
	}
}
