/*
 * Drives a beam weapon as one long-running coroutine. After each recharge wait it picks a target,
 * then turns on or creates a beam effect under FireBone. It then applies damage along the beam's
 * ray in ticks until the keep-up time runs out, the target leaves range, or the target stops being
 * hit, and finally powers the beam off. Target choice prefers the unit's own AttackTarget when its
 * grade passes the CanAttackTarget mask; otherwise it falls back to the nearest searched unit
 * unless DoNotUseAutoTarget is set. SplashRangePow is filled in at the start of attack and read by
 * canSplash, so splash tests rely on attack having run first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class LaserAttackInfo : AttackInfo {
    public Transform FireBone;
    public Transform FireEffect;
    public float FireEffectScale = 1f;
    public Vector3 FireCoreEffectScale;

    public Transform HitEffect;
    public AudioClip HitSound;
    public float HitEffectScale = 1f;
    public bool HitEffectRoateToDirection = true;

    public bool IsOnlyShotFoward;

    [Description("공격 타겟을 지정한 경우에만 공격 함.")]
    public bool DoNotUseAutoTarget;
    public float SplashRange;
    /// <summary>
    /// Squared SplashRange, cached at the top of attack for canSplash; it stays 0 until attack
    /// runs.
    /// </summary>
    private float SplashRangePow;

    public float Damage = 5f;
    public float DelayDamageTime = 0.4f;
    public float RechargeTime = 4.0f;
    public float KeepUpTime = 8.0f;
    [HideInInspector]
    public float CurrentKeepUpTime = 8.0f;

    public bool IsTargetTrace = true;

    public override IEnumerator attack(Transform target, Transform attacker) {
        Unit unit = attacker.GetComponent<Unit>();
        Transform thisAttackTarget = null;
        SplashRangePow = SplashRange * SplashRange;
        // Outer loop with one iteration per shot, ending only when the attacker is gone; a halted
        // unit is polled once a second.
        while (attacker != null) {
            if (unit.IsHalt) {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            yield return new WaitForSeconds(RechargeTime);   // 대기 시간
            // Retries target acquisition every 0.12s, or after a stun, until a shot fires; the
            // break at the end returns to the recharge wait.
            while (attacker != null) {             // 발사 시간만큼 반복
                if (!unit.search.isExistNearEnemy()) {
                    yield return new WaitForSeconds(0.12f);
                    continue;
                }
                if (unit.StunRemainTime > 0) {
                    yield return new WaitForSeconds(unit.StunRemainTime);
                    continue;
                }

                thisAttackTarget = null;      //select target
                if (unit.AttackTarget != null) {
                    UnitValue.ShipGrade targetGrade = unit.AttackTarget.GetComponent<UnitValue>().Grade;
                    // Bitmask test: the grade must be fully contained in CanAttackTarget. An
                    // AttackTarget that fails it leaves no target, and no auto-target is tried in
                    // that case.
                    if ((this.CanAttackTarget & targetGrade) == targetGrade) {
                        thisAttackTarget = unit.AttackTarget;
                    }
                } else if (!DoNotUseAutoTarget) {
                    thisAttackTarget = unit.search.getNearestUnitInDistance(this.AttackRange, CanAttackTarget);
                }                
                if (thisAttackTarget == null) {      // 타겟 탐색
                    yield return new WaitForSeconds(0.12f);
                    continue;
                }
                if (IsOnlyShotFoward) {// 정면만 쏘는 레이져일 경우
                    Ray rayFromFireBone = new Ray(FireBone.position, FireBone.up);

                    // A forward-only beam never rotates, so it waits until the target's exposure
                    // bounds cross the ray along FireBone.up.
                    if (!thisAttackTarget.GetComponent<Unit>().getExposureBounds().IntersectRay(rayFromFireBone)) {
                        yield return new WaitForSeconds(0.12f);
                        continue;
                    }
                }

                Vector3 fireStartPosition = new Vector3(FireBone.position.x, FireBone.position.y, 0);
                float angle = AttributeUtil.getAngle(fireStartPosition, thisAttackTarget.position) - 90.0f;
                Transform fireEffect = null;
                // An effect left as FireBone's first child from an earlier shot is reused and
                // switched back on through the PowerOff flag. Otherwise a new one is instantiated
                // and parented to FireBone, so later shots find it.
                if(FireBone.childCount > 0) {
                    fireEffect = FireBone.GetChild(0);
                    fireEffect.GetComponent<Animator>().SetBool("PowerOff", false);
                    if (!IsOnlyShotFoward) {
                        fireEffect.rotation =  Quaternion.AngleAxis(angle, Vector3.forward);
                    }
                    
                } else {
                    fireEffect = GameObject.Instantiate(FireEffect, fireStartPosition,
                                                                              Quaternion.AngleAxis(angle, Vector3.forward));
                    fireEffect.localScale = new Vector3(FireEffectScale, FireEffectScale, FireEffectScale);
                    fireEffect.parent = FireBone;
                }
                // TargetTracer is added once, then given the new target and the IsTargetTrace flag
                // on every shot.
                if(fireEffect.GetComponent<TargetTracer>() == null) {
                    fireEffect.gameObject.AddComponent<TargetTracer>();
                }
                fireEffect.GetComponent<TargetTracer>().IsTrace = IsTargetTrace;
                fireEffect.GetComponent<TargetTracer>().Target = thisAttackTarget;
                CurrentKeepUpTime = KeepUpTime;
                Transform coreEffect = fireEffect.Find("lazer");
                if(coreEffect != null) {
                    coreEffect.localScale = FireCoreEffectScale;
                }
                unit.ShowSpeechBubble("BEAM_CANNON_ATTACK");
                // One second passes before the first damage tick, and it counts against the
                // keep-up time.
                yield return new WaitForSeconds(1.0f);
                CurrentKeepUpTime--;
                bool isTargetHit = true;
                // Ticks continue while the target exists, is active, has time left and was hit on
                // the previous tick. For example, KeepUpTime 8 and DelayDamageTime 0.4 leave 7
                // after warm-up, giving at most about 18 ticks.
                while (thisAttackTarget != null && thisAttackTarget.gameObject.activeSelf && CurrentKeepUpTime > 0 && isTargetHit) {
                    // The beam stops once the target drops out of the searched list or its stored
                    // value exceeds getAttackRangePow.
                    if (!unit.search.InRangeUnitList.ContainsKey(thisAttackTarget) || unit.search.InRangeUnitList[thisAttackTarget] > getAttackRangePow()) {
                        break;
                    }

                    Ray ray = new Ray(fireEffect.position, fireEffect.up);
                    // isTargetHit is rebuilt each tick; if the ray no longer reaches the chosen
                    // target, the loop ends after this tick.
                    isTargetHit = false;
                    foreach (Transform unitTransform in unit.search.InRangeUnitList.Keys) {
                        if (unitTransform == null) {
                            continue;
                        }
                        if (unit.search.InRangeUnitList[unitTransform] >= getAttackRangePow()) {
                            continue;
                        }
                        Unit targetUnit = unitTransform.GetComponent<Unit>();
                        // Only the chosen target or units flagged IndirectDamage can be hit; the
                        // grade mask is not applied to the other units here.
                        if (!targetUnit.unitValue.IndirectDamage && unitTransform != thisAttackTarget) {
                            continue;
                        }
                        if (!targetUnit.getExposureBounds().IntersectRay(ray)) {
                            // A unit missed by the ray is still hit if it lies inside the splash
                            // band around the beam line.
                            if (!canSplash(ray, targetUnit.search.Info.FixPosition, targetUnit.getExposureBounds().size.x)) {
                                continue;
                            }
                        }
                        Destroyable enemy = targetUnit.destroyable;
                        if (enemy == null) {
                            continue;
                        }
                        // applyRayDamage returns a hit effect; when it returns null, no effect is
                        // scaled or rotated and no hit sound plays for that unit.
                        Transform effect = enemy.applyRayDamage(Damage, ray, HitEffect);
                        if (effect != null) {
                            float hitAngle = AttributeUtil.getAngle(FireBone.position, effect.position) - 90.0f;
                            effect.localScale = new Vector3(HitEffectScale, HitEffectScale, HitEffectScale);
                            if (HitEffectRoateToDirection) {
                                effect.Rotate(new Vector3(0.0f, 0.0f, 1.0f), hitAngle);
                            }
                            if (HitSound != null) {
                                SoundManager.PlaySFX(HitSound, false, 0.0f, GameManager.getVolumeByPosition(FireBone.position));
                            }
                        }
                        if (thisAttackTarget == unitTransform) {
                            isTargetHit = true;
                        }
                    }
                    yield return new WaitForSeconds(DelayDamageTime);
                    CurrentKeepUpTime -= DelayDamageTime;
                }
                // The effect is only powered off, not destroyed, so the next shot finds and reuses
                // it as FireBone's child.
                fireEffect.GetComponent<Animator>().SetBool("PowerOff", true);
                yield return new WaitForSeconds(0.6f);	// fireEffect가 사라질때 까지 대기해야 지연시간이 리셋됨.
                break;
            }
        }
    }

    /// <summary>
    /// Measures distance to the infinite beam line. Because Ray normalises its direction, the cross
    /// product's length is the perpendicular distance, and its square is compared with
    /// SplashRangePow plus the hull width. For example, SplashRange 2 and hull width 1 give a limit
    /// of 5, so a unit 2.2 off the line (4.84) is hit. A SplashRange below 0.1 disables splash.
    /// </summary>
    private bool canSplash(Ray ray, Vector3 targetPosition, float targetHullSize) {
        if(this.SplashRange < 0.1f) {
            return false;
        }
        Vector3 cross = Vector3.Cross(ray.direction, targetPosition - ray.origin);
        return cross.sqrMagnitude <= this.SplashRangePow + targetHullSize;
    }
}
