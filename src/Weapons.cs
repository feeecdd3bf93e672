using UnityEngine;

/// <summary>
/// Base of the weapon components on a unit or a launched vehicle: its attack range at its level.
/// </summary>
public class Weapons : MonoBehaviour
{
    public float AttackRange;
    public float LeveledAttackRange;
    public LevelData AttackRangeLevel = new LevelData();

    public void SetLevel(int level)
    {
        AttackRangeLevel.setLevel(AttackRange, ref LeveledAttackRange, level, true);
    }
}
