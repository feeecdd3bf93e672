/*
 * Runs an instant-hit weapon as a coroutine that loops until the attacker is gone. Each round
 * waits DelayBeforShot, picks a target, applies damage and an optional stun through the target's
 * Destroyable, then waits DelayAfterShot. The muzzle effect, hit-effect rotation and sounds are
 * all placed from the hit effect that applyDamage returns. When applyDamage returns null, no
 * visuals or sounds play for that shot. No mIsAttack flag is used.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NormalAttackInfo : AttackInfo {
    public Transform FireBone;
    public Transform FireEffect;
    public float FireEffectScale = 1f;
    public Transform HitEffect;
    public AudioClip FireSound;
    public AudioClip HitSound;
    [Description("공격 데미지")]
    public float Damage = 5f;
    public float HitEffectScale = 1f;
    public bool HitEffectRoateToDirection = true;
    public float DelayBeforShot = 0.5f;
    public float DelayAfterShot = 0.5f;


    [Description("적 회피율을 수치만큼 감소 한다.")]
    public float HitRatePlus;
    [Description("적에게 시간 만큼 스턴을 준다.")]
    public float StunTime;
    public Transform StunEffect;
    [Description("적의 방어력을 수치 만큼 무시한다.")]
    public float Piercing;


    public override IEnumerator attack(Transform target, Transform attacker) {
        // Without a FireBone the coroutine ends at once and never attacks.
        if (FireBone == null) {
            yield break;
        }
        Unit unit = attacker.GetComponent<Unit>();
        Transform thisAttackTarget = null;
        while (attacker != null) {
            // Halted units poll every second, and units with no nearby enemy poll every 0.12s,
            // both before the pre-shot delay is paid.
            if (unit.IsHalt) {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            if (!unit.search.isExistNearEnemy()) {
                yield return new WaitForSeconds(0.12f);
                continue;
            }
            yield return new WaitForSeconds(DelayBeforShot);   // 대기 시간

            // The attacker can be destroyed during the delay, so it is checked again before its
            // Unit is used.
            if (attacker == null) {
                yield break;
            }
            // A stun skips this round; after it wears off the loop starts over, including
            // DelayBeforShot.
            if (unit.StunRemainTime > 0) {
                yield return new WaitForSeconds(unit.StunRemainTime);
                continue;
            }

            // 예전 타겟이 사거리를 넘었는 지 체크
            thisAttackTarget = null;
            // A manual AttackTarget that fails the grade mask or is out of range is replaced by
            // the nearest allowed unit, rather than leaving no target.
            if (unit.AttackTarget != null) {
                UnitValue.ShipGrade targetGrade = unit.AttackTarget.GetComponent<UnitValue>().Grade;
                if ((this.CanAttackTarget & targetGrade) == targetGrade) {
                    thisAttackTarget = unit.AttackTarget;
                }
            }
            // 예전 타겟이 null이거나 사거리를 넘었을 경우 재색출
            if (thisAttackTarget == null || !unit.search.InRangeUnitList.ContainsKey(thisAttackTarget) ||
                unit.search.InRangeUnitList[thisAttackTarget] > getAttackRangePow()) {
                thisAttackTarget = unit.search.getNearestUnitInDistance(this.AttackRange, CanAttackTarget);
            }
            if (thisAttackTarget == null) {      // 타겟이 없다면?
                yield return new WaitForSeconds(0.12f);
                continue;
            }

            if (thisAttackTarget.GetComponent<UnitValue>().IsShip) {
                unit.ShowSpeechBubble("NORMAL_ATTACK_SHIP");
            } else {
                unit.ShowSpeechBubble("NORMAL_ATTACK_TORPEDO");
            }

            Destroyable targetDestroyable = thisAttackTarget.GetComponent<Destroyable>();
            if (targetDestroyable != null) {
                Vector3 startPosition = FireBone.position;
                // HitRatePlus and Piercing go straight to applyDamage; the stun is applied after
                // the damage call whatever it returned.
                Transform hitEffectTransform = targetDestroyable.applyDamage(Damage, HitEffect, attacker, HitRatePlus, Piercing);
                if(StunTime > 0) {
                    targetDestroyable.applyStun(StunTime, StunEffect);
                }
                if (hitEffectTransform != null) {
                    Vector3 endPosition = hitEffectTransform.position;
                    // Angle from FireBone to the hit point minus 90 degrees, so the pooled muzzle
                    // effect and the hit effect face along the shot.
                    float angle = AttributeUtil.getAngle(startPosition, endPosition) - 90.0f;

                    if (FireEffect != null) {
                        Transform fireEffect = GameManager.EffectPool.Spawn(FireEffect,
                                                                                            FireBone.position,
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
            }
            // The post-shot delay runs even when no Destroyable was found, which keeps the firing
            // cadence fixed.
            yield return new WaitForSeconds(DelayAfterShot);
        }
    }
}
