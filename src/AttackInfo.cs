using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the weapon settings kept in UnitValue's lists. mIsAttack marks an attack in progress.
/// </summary>
[Serializable]
public abstract class AttackInfo
{
    public float AttackRange;
    public UnitValue.ShipGrade CanAttackTarget;
    protected bool mIsAttack;

    public bool IsAttack
    {
        get { return mIsAttack; }
        set { mIsAttack = value; }
    }

    // Squared, to compare with the squared distances of Searching.InRangeUnitList.
    public float getAttackRangePow()
    {
        return AttackRange * AttackRange;
    }

    public abstract IEnumerator attack(Transform target, Transform attacker);
}
