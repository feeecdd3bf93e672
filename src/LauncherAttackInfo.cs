/*
 * Fires one shot per call. The mIsAttack flag drops calls made while a shot is still in progress.
 * A given target is validated or replaced by the nearest allowed unit, and after the pre-shot
 * delay a muzzle effect, a spawned projectile, a sound and any side launchers fire along the angle
 * to the target. Optional Animator triggers are timed inside DelayBeforShot and DelayAfterShot.
 * Every return path after the flag is set clears it again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class LauncherAttackInfo : AttackInfo {
    public Transform LaunchVehicle;
    public Transform FireBone;
    public Transform FireEffect;
    public float FireEffectScale = 1f;
    public AudioClip FireSound;
    public float DelayBeforShot = 0.5f;
    public float DelayAfterShot = 0.5f;
    public bool IsLaunchToTarget = true;

    public Animator TargetAnimator;
    public bool BeforeShotTrigger;
    public float BeforeShotTime;
    public string BeforeShotTriggerName = "BeforeShot";
    public bool AfterShotTrigger;
    public float AfterShotTime;
    public string AfterShotTriggerName = "AfterShot";

    public List<SideLauncherAttackInfo> SideLauncherInfoList = new List<SideLauncherAttackInfo>();
    public override IEnumerator attack(Transform target, Transform attacker) {
        // A missing FireBone means this weapon never fires.
        if (mIsAttack || FireBone == null) {
            yield break;
        }
        mIsAttack = true;
        Unit unit = attacker.GetComponent<Unit>();
        if (unit.IsHalt) {
            yield return new WaitForSeconds(1.0f);
            mIsAttack = false;
            yield break;
        }
        // A given target is kept only if it is in the searched list, within range and allowed by
        // the grade mask; otherwise the nearest allowed unit within AttackRange is used.
        if (target != null) {
            if (!unit.search.InRangeUnitList.ContainsKey(target) || unit.search.InRangeUnitList[target] > getAttackRangePow()) {
                target = null;
            }
        }
        if (target != null) {
            UnitValue.ShipGrade targetGrade = target.GetComponent<UnitValue>().Grade;
            if ((this.CanAttackTarget & targetGrade) != targetGrade) {
                target = null;
            }
        }
        if (target == null) {
            target = unit.search.getNearestUnitInDistance(this.AttackRange, CanAttackTarget);
        }
        // The fallback choice is checked again, so it too must be in the in-range list and within
        // getAttackRangePow.
        if (target == null || !unit.search.InRangeUnitList.ContainsKey(target)) {
            mIsAttack = false;
            yield break;
        }
        if (unit.search.InRangeUnitList[target] > getAttackRangePow()) {
            mIsAttack = false;
            yield break;
        }

        if(TargetAnimator != null && BeforeShotTrigger) {
            // When BeforeShotTime fits inside DelayBeforShot, the trigger fires that many seconds
            // before the shot. For example, a delay of 0.5 and a time of 0.2 waits 0.3, triggers,
            // then waits 0.2. A time of 0, or one longer than the delay, triggers at once.
            if(BeforeShotTime > DelayBeforShot || BeforeShotTime == 0) {
                TargetAnimator.SetTrigger(BeforeShotTriggerName);
                yield return new WaitForSeconds(DelayBeforShot);
            } else {
                yield return new WaitForSeconds(DelayBeforShot - BeforeShotTime);
                if(TargetAnimator != null) {
                    TargetAnimator.SetTrigger(BeforeShotTriggerName);
                }
                yield return new WaitForSeconds(BeforeShotTime);
            }
        } else {
            yield return new WaitForSeconds(DelayBeforShot);
        }
        // The target or attacker may be destroyed during the wait; the post-shot delay still runs
        // before the flag clears.
        if (target == null || attacker == null) {
            yield return new WaitForSeconds(DelayAfterShot);
            mIsAttack = false;
            yield break;
        }
        if (unit.StunRemainTime > 0) {
            // A stun cancels this shot and keeps the flag set for the stun time plus the post-shot
            // delay.
            yield return new WaitForSeconds(DelayAfterShot + unit.StunRemainTime);
            mIsAttack = false;
            yield break;
        }
        Destroyable targetDestroyable = target.GetComponent<Destroyable>();
        if (targetDestroyable != null) {
            // 발사
            Vector3 fireStartPosition = new Vector3(FireBone.position.x, FireBone.position.y, 0);
            // Angle from FireBone to the target minus 90 degrees, used as the Z rotation for both
            // the muzzle effect and the projectile.
            float angle = AttributeUtil.getAngle(fireStartPosition, target.position) - 90.0f;
            if(FireEffect != null) {
                Transform fireEffect = GameObject.Instantiate(FireEffect, fireStartPosition,
                                                                      Quaternion.AngleAxis(angle, Vector3.forward));
                fireEffect.localScale = new Vector3(FireEffectScale, FireEffectScale, FireEffectScale);
            }
            if (LaunchVehicle != null) {
                Transform missile = GameObject.Instantiate(LaunchVehicle,
                                                                      new Vector3(FireBone.position.x, FireBone.position.y, 0),
                                                                      Quaternion.AngleAxis(angle, Vector3.forward));
                // Only a MissileUnit projectile is given the target; any other projectile keeps
                // just its launch rotation.
                if (missile.GetComponent<MissileUnit>() != null) {
                    missile.GetComponent<MissileUnit>().setTarget(target);
                    unit.ShowSpeechBubble("MISSILE_ATTACK");
                } else {
                    unit.ShowSpeechBubble("TORPEDO_ATTACK");
                }
            }

            if (FireSound != null) {
                SoundManager.PlaySFX(FireSound, false, 0.0f, GameManager.getVolumeByPosition(fireStartPosition));
            }

            if (SideLauncherInfoList.Count > 0) {
                foreach (SideLauncherAttackInfo sideInfo in SideLauncherInfoList) {
                    // Side launchers get the same firing angle. Their coroutines run on the
                    // attacker's unit, so they fire even if the target is destroyed meanwhile.
                    unit.StartCoroutine(sideInfo.attack(angle));
                }
            }
        }

        if (TargetAnimator != null && AfterShotTrigger) {
            // Mirrors the pre-shot timing: the after-shot trigger fires AfterShotTime seconds into
            // DelayAfterShot, first clearing a pending BeforeShot trigger. For example, 0.5 and
            // 0.2 trigger after 0.2, then wait 0.3.
            if (AfterShotTime > DelayAfterShot || AfterShotTime == 0) {
                TargetAnimator.SetTrigger(AfterShotTriggerName);
                yield return new WaitForSeconds(DelayAfterShot);
            } else {
                yield return new WaitForSeconds(AfterShotTime);
                if(TargetAnimator != null) {
                    TargetAnimator.ResetTrigger(BeforeShotTriggerName);
                    TargetAnimator.SetTrigger(AfterShotTriggerName);
                }
                yield return new WaitForSeconds(DelayAfterShot - AfterShotTime);
            }
        } else {
            yield return new WaitForSeconds(DelayAfterShot);
        }
        mIsAttack = false;
    }
}
