/*
 * Performs one contact strike per call, guarded by mIsAttack. It validates or replaces the target
 * the same way as the launcher weapon, then strikes only when the attacker's exposure rectangle
 * overlaps the target's. A strike on a target with a Destroyable damages it, and can stun it. It
 * also damages other in-range units flagged IndirectDamage whose stored value is below SplashRange
 * and whose grade passes the mask. The strike may then remove and destroy the attacker. The flag
 * is cleared on every return path after the busy check.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

[System.Serializable]
public class ProximityAttackInfo : AttackInfo {
    public bool IsSplash = true;
    public float SplashRange = 1f;
    public Transform FireBone;
    public bool CollisionSizeUseAttackRange;
    public float Damage = 5f;
    public Transform FireEffect;
    public float FireEffectScale = 1f;
    public AudioClip FireSound;
    public Transform HitEffect;
    public AudioClip HitSound;
    public float HitEffectScale = 1f;
    public bool HitEffectRoateToDirection = true;
    public bool IsSelfDestruction = true;

    [Description("적에게 시간 만큼 스턴을 준다.")]
    public float StunTime;
    public Transform StunEffect;
    [Description("적의 방어력을 수치 만큼 무시한다.")]
    public float Piercing;

    public override IEnumerator attack(Transform target, Transform attacker) {
        // A call made while a strike is in progress does nothing.
        if (mIsAttack) {
            yield break;
        }
        mIsAttack = true;
        Unit unit = attacker.GetComponent<Unit>();
        if (unit.IsHalt) {
            yield return new WaitForSeconds(1.0f);
            mIsAttack = false;
            yield break;
        }
        // A given target is dropped if it is out of the searched list, beyond getAttackRangePow or
        // outside the grade mask.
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
        if (target == null || !unit.search.InRangeUnitList.ContainsKey(target)) {
            mIsAttack = false;
            yield break;
        }
        if (unit.search.InRangeUnitList[target] > getAttackRangePow()) {
            mIsAttack = false;
            yield break;
        }
        bool canAttack = true;
        Searching targetSearching = target.GetComponent<Searching>();
        Rect targetRect = targetSearching.getCurrentExposureRect();
        Rect thisRect = unit.search.getCurrentExposureRect();
        // With CollisionSizeUseAttackRange, the attacker's rect becomes a square of side 2 ×
        // AttackRange around its own center; for example, AttackRange 1.5 gives a 3 × 3 box. The
        // center is saved first because setting width and height keeps the rect's minimum corner,
        // not its center.
        if (CollisionSizeUseAttackRange) {
            Vector2 origin = thisRect.center;
            thisRect.height = AttackRange * 2;
            thisRect.width = AttackRange * 2;
            thisRect.center = origin;
        }
        // If the rects do not overlap, nothing happens this call and the attacker survives.
        canAttack = thisRect.Overlaps(targetRect);

        if (canAttack) {
            Destroyable targetDestroyable = target.GetComponent<Destroyable>();
            if (targetDestroyable != null) {
                Vector3 startPosition = FireBone.position;
                // applyNearDamage takes FireBone's position as the damage origin; visuals and
                // sounds depend on the hit effect it returns.
                Transform hitEffectTransform = targetDestroyable.applyNearDamage(Damage, FireBone.position, HitEffect, Piercing);
                if (StunTime > 0) {
                    targetDestroyable.applyStun(StunTime, StunEffect);
                }

                if (hitEffectTransform != null) {
                    Vector3 endPosition = hitEffectTransform.position;
                    float angle = AttributeUtil.getAngle(startPosition, endPosition) - 90.0f;

                    if (FireEffect != null) {
                        Transform fireEffect = GameObject.Instantiate(FireEffect, FireBone.position,
                                                                              Quaternion.AngleAxis(angle, Vector3.forward));
                        fireEffect.localScale = new Vector3(FireEffectScale, FireEffectScale, FireEffectScale);
                    }
                    hitEffectTransform.localScale = new Vector3(HitEffectScale, HitEffectScale, HitEffectScale);
                    if (HitEffectRoateToDirection) {
                        hitEffectTransform.Rotate(new Vector3(0.0f, 0.0f, 1.0f), angle);
                    }

                    if (FireSound != null) {
                        SoundManager.PlaySFX(FireSound, false, 0.0f, GameManager.getVolumeByPosition(startPosition));
                    }
                    if (HitSound != null) {
                        SoundManager.PlaySFX(HitSound, false, 0.0f, GameManager.getVolumeByPosition(endPosition));
                    }
                }


				// Splash candidates come from the attacker's in-range list, keeping entries whose
				// stored value is below SplashRange.
				IEnumerable<Transform> targetList = unit.search.InRangeUnitList.Where(element => element.Value < SplashRange).Select(element => element.Key);
				foreach (Transform unitTransform in targetList) {
					if(unitTransform == null) {
						continue;
					}
					Unit u = unitTransform.GetComponent<Unit>();
					// Units not flagged IndirectDamage are never splashed.
					if (!u.unitValue.IndirectDamage) {
                        continue;
                    }
                    // The main target is skipped here so it is not damaged twice; the hit effects
                    // returned for splashed units are not scaled or rotated.
                    if (unitTransform != target && (u.unitValue.Grade & CanAttackTarget) == u.unitValue.Grade) {
						u.destroyable.applyNearDamage(Damage, FireBone.position, HitEffect, Piercing);
                        if (StunTime > 0) {
                            u.destroyable.applyStun(StunTime, StunEffect);
                        }
                    }
				}

                // Removes the attacker from both the player and enemy lists, then destroys its
                // GameObject; this only happens when the target had a Destroyable.
                if (IsSelfDestruction) {
                    GameManager.removePlayerUnit(attacker);
                    GameManager.removeEnemyUnit(attacker);
                    UnityEngine.Object.Destroy(attacker.gameObject);
                }
            }
        }
        mIsAttack = false;
    }
}
