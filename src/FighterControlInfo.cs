using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Carrier weapon: launches Fighter from each "torpedo" bone toward the target, then waits
/// DelayAfterLaunch. Unit starts it while an enemy is near and no launch cycle runs (IsAttack).
/// </summary>
[Serializable]
public class FighterControlInfo : AttackInfo
{
    public Transform Fighter;
    public float DelayAfterLaunch = 5f;

    public override IEnumerator attack(Transform target, Transform attacker)
    {
        if (Fighter == null) {
            yield break;
        }
        mIsAttack = true;
        Unit unit = attacker.GetComponent<Unit>();
        if (target != null) {
            UnitValue.ShipGrade targetGrade = target.GetComponent<UnitValue>().Grade;
            if ((CanAttackTarget & targetGrade) != targetGrade) {
                target = null;
            }
        }
        if (target == null) {
            target = unit.search.getNearestUnitInDistance(AttackRange, CanAttackTarget);
        }
        if (target == null || unit.IsHalt) {
            mIsAttack = false;
            yield break;
        }
        unit.launchWithPos(target.position, Fighter);
        yield return new WaitForSeconds(DelayAfterLaunch);
        mIsAttack = false;
    }
}
