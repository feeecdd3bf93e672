/*
 * Repair beam weapon: it gathers damaged allies in range into three parallel lists, picks the one
 * with the lowest health ratio, and heals it through a tracking beam at a fixed interval until the
 * keep-up time ends, the target drops out of the list, or the owner is stunned. A flag held
 * through the whole coroutine blocks overlapping repairs, and a recharge timer set at the end or
 * on disable gates the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class RepairInfo : AttackInfo {
	public Transform FireBone;
	public float Damage = 5f;
	public Transform CureEffect;
	public Vector3 CureEffectScale;
	public float KeepUpTime = 5f;
	public float RepairDelay = 0.4f;
	public Transform HitEffect;
	public float HitEffectScale = 1f;
	public bool HitEffectRoateToDirection = true;
	public AudioClip HitSound;
	
	public float RechargeTime = 2f;
	private float CurrentRechargeTime = 0;
	
	private float CurrentKeepUpTime = 5f;
	
	public float RepairEffectHeight = 0.9f;
	
	private Transform EffectInstance;
	
	public List<Transform> InRangeUnitList = new List<Transform>();
	public List<float> DistancePowList = new List<float>();
	public List<float> HealthRateList = new List<float>();
	
	/// <summary>
	/// Rebuilds the three lists so one index refers to one unit; PLAYER and ALLIANCE healers search
	/// the player list, every other side the enemy list. Null, launch vehicle, destroyed, self,
	/// full-health and Destroyable-less units are skipped, and every unit is skipped while FireBone
	/// is unset.
	/// </summary>
	public void refreshInRangeUnitList(Unit unit)
	{
		InRangeUnitList.Clear();
		DistancePowList.Clear();
		HealthRateList.Clear();
		
		List<Transform> TargetList;
		
		if (unit.unitValue.Side == UnitValue.TeamSide.PLAYER || unit.unitValue.Side == UnitValue.TeamSide.ALLIANCE) {
			
			TargetList = GameManager.PlayerUnitList;
		} else {
			TargetList = GameManager.EnemyUnitList;
		}
		
		foreach(Transform target in TargetList) {
			
			if (target == null) {
				continue;
			}
			
			UnitValue unitValue = target.GetComponent<UnitValue>();
			
			if (unitValue.Grade == UnitValue.ShipGrade.LAUNCHVEHICLE || unitValue.IsDestroyed) {
				continue; 
			}
			
			if (target == unit.transform) {
				continue;
			}
			
			Destroyable destroyable = target.GetComponent<Destroyable>();
			if (destroyable == null) {
				continue;
			}
			
			if(unitValue.MaxHealthPoint <= unitValue.HealthPoint ) {
				continue;
			}
			
			if (FireBone == null) {
				continue;
			}
			
			// isInRange returns -1 outside the range and the squared distance otherwise, so only
			// hits are stored.
			float distancePow = unit.search.isInRange(target, FireBone.position, AttackRange);
			
			if (distancePow >= 0) {
				InRangeUnitList.Add(target);
				DistancePowList.Add(distancePow);
				HealthRateList.Add(unitValue.HealthPoint / unitValue.MaxHealthPoint);
			}
		}
	}
	
	private void resetRepairEffect(Transform RepairEffect, Transform CureTarget)
	{
		if (RepairEffect != null && CureTarget != null) {
			float distance = Vector2.Distance(RepairEffect.position, CureTarget.position);

			// Stretches the beam's main child along local y: 1.8 apart with height 0.9 gives a y
			// scale of 2.
			distance = distance / RepairEffectHeight;
			
			Transform RepairEffectMain = RepairEffect.Find("repair_main_code");
			
			if (RepairEffectMain != null) {
				RepairEffectMain.localScale = new Vector3(1, distance, 1);
			}
		}
	}

	/// <summary>
	/// Starts from AttackRange squared, so only strictly closer entries qualify; the smallest
	/// squared distance wins and ties keep the earlier index.
	/// </summary>
	public Transform getClosestTeamUnit()
	{
		float RangePow = AttackRange * AttackRange;
		Transform target = null;
		
		for( int i = 0; i < DistancePowList.Count; i ++) {
			
			if(DistancePowList[i] < RangePow) {
				target = InRangeUnitList[i];
				RangePow = DistancePowList[i];
			}
		}
		
		return target;
	}

	public Transform getLowestHealthUnit()
	{
		// Starting at 1 means only damaged units can win; ties keep the earlier index.
		float healthRate = 1f;
		Transform target = null;
		
		for( int i = 0; i < HealthRateList.Count; i ++) {
			
			if(HealthRateList[i] < healthRate) {
				target = InRangeUnitList[i];
				healthRate = HealthRateList[i];
			}
		}
		
		return target;
		
	}
	
	public void OnDisable()
	{
		if (EffectInstance != null) {
			// Clearing the flag here lets a later attack start once the recharge has run out.
			EffectInstance.parent = null;
			GameObject.Destroy(EffectInstance.gameObject);
		}
		
		CurrentRechargeTime = RechargeTime;
		
		mIsAttack = false;
	}
	
	public override IEnumerator attack (Transform target, Transform attacker) {
		
		// The recharge drops by one fixed step per call.
		if (CurrentRechargeTime > 0) {
			CurrentRechargeTime -= Time.fixedDeltaTime;
		}
		
		if (RepairEffectHeight == 0) {
			RepairEffectHeight = 0.9f;
		}

		if (mIsAttack || CurrentRechargeTime > 0) {
			yield break;
		}
		
		Unit ownUnit = attacker.GetComponent<Unit>();

		if (ownUnit.IsHalt) {
			yield return new WaitForSeconds(1f);
			yield break;
		}
		
		refreshInRangeUnitList(ownUnit);
		
		if (InRangeUnitList.Count < 1 ) {
			yield break;
		}
		
		mIsAttack = true;
		
		target = getLowestHealthUnit ();
		
		if (target == null) {
			mIsAttack = false;
			yield break;
		}
		
		Vector3 endPos = new Vector3(FireBone.position.x,FireBone.position.y,0);
		// getAngle measures from +x while the beam points along its up axis, hence the 90 degree
		// shift.
		float angle = AttributeUtil.getAngle(endPos, target.position) - 90;
		
		EffectInstance = null;
		EffectInstance = GameObject.Instantiate(CureEffect, endPos, 
			Quaternion.AngleAxis(angle, Vector3.forward));




		
		EffectInstance.localScale = CureEffectScale;
		EffectInstance.parent = FireBone;
		
		if(EffectInstance.GetComponent<TargetTracer>() == null)
		{
			EffectInstance.gameObject.AddComponent<TargetTracer>();
		}
		
		EffectInstance.GetComponent<TargetTracer>().IsTrace = true;
		EffectInstance.GetComponent<TargetTracer>().Target = target;
		
		resetRepairEffect(EffectInstance, target);
		
		CurrentKeepUpTime = KeepUpTime;
		// The opening wait counts against keep-up time: with KeepUpTime 5 and RepairDelay 0.4,
		// 4.6333 remains and the loop runs 12 ticks, healing up to 60 with Damage 5.
		yield return new WaitForSeconds(0.3667f);
		CurrentKeepUpTime -= 0.3667f;
		ownUnit.ShowSpeechBubble("REPAIR_START");            //吹き出し
		while (target != null && CurrentKeepUpTime > 0) {
			
			refreshInRangeUnitList(ownUnit);
			
			// A target healed to full is left out of the refreshed list, which also ends the
			// repair.
			if (!InRangeUnitList.Contains(target)) {
				
				break;
				
			}

			if (ownUnit.StunRemainTime > 0)
			{
				break;
			}
			

			
			
			resetRepairEffect(EffectInstance, target);
			
			// Healing applies only when a ray along the beam's up axis hits the target's exposure
			// bounds; health is clamped to the maximum.
			Ray ray = new Ray(EffectInstance.position, EffectInstance.up);
			
			if (target.GetComponent<Unit>().getExposureBounds().IntersectRay(ray)) {
				Destroyable t_destroyable = target.GetComponent<Destroyable>();
				UnitValue t_value = target.GetComponent<UnitValue>();
				
				if (t_destroyable == null || t_value == null) {
					continue; 
				}
				
				if (t_value.HealthPoint < t_value.MaxHealthPoint) {
					t_value.HealthPoint += Damage ;
					if (t_value.HealthPoint > t_value.MaxHealthPoint) {
						t_value.HealthPoint = t_value.MaxHealthPoint;
					}
				}
				
				if (HitEffect != null) {
					Transform hitEffInstance = Object.Instantiate(HitEffect, target.position, Quaternion.identity); 
					
					if (hitEffInstance != null) {
			
						hitEffInstance.localScale = new Vector3(HitEffectScale, HitEffectScale, HitEffectScale);
						
						if (HitEffectRoateToDirection) {
							float angleEff = AttributeUtil.getAngle(FireBone.position, hitEffInstance.position) - 90f;
							hitEffInstance.Rotate( new Vector3(0,0,1), angleEff);
						}
						
						if (HitSound != null) {
			
							SoundManager.PlaySFX(HitSound, false, 0f, GameManager.getVolumeByPosition(FireBone.position, 0f));
						}
					}
				}
			}
			
			yield return new WaitForSeconds(RepairDelay);
			CurrentKeepUpTime -= RepairDelay;
			
		}
		
		// IsOff lets the beam animate its shutdown before it is destroyed half a second later.
		EffectInstance.GetComponent<Animator>().SetBool("IsOff", true);
		
		yield return new WaitForSeconds(0.5f);
		GameObject.Destroy(EffectInstance.gameObject);
		
		CurrentRechargeTime = RechargeTime;
		
		mIsAttack = false;

	}
}
