/*
 * Holds per-stat level progressions for a laser weapon. setLevel writes each leveled stat into the
 * matching field on Target through a ref.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserWeaponLevelData
{
    public LaserWeapon Target;
    public LevelData AttackRange = new LevelData();
    public LevelData Damage = new LevelData();
    public LevelData KeepUpTime = new LevelData();
    public LevelData SplashRange = new LevelData();

    public LaserWeaponLevelData()
    {
    }

    public void setLevel(int level, bool isCompound)
    {
        // A level below 1 or a missing Target leaves all of Target's leveled values unchanged.
        if (level < 1 || Target == null)
        {
            return;
        }

        // Each stat's base value on Target is paired with its leveled field. The same level and
        // compound flag apply to all four stats.
        AttackRange.setLevel(Target.AttackRange, ref Target.LeveledAttackRange, level, isCompound);
        Damage.setLevel(Target.Damage, ref Target.LeveledDamage, level, isCompound);
        KeepUpTime.setLevel(Target.KeepUpTime, ref Target.LeveledKeepUpTime, level, isCompound);

        SplashRange.setLevel(Target.SplashRange, ref Target.LeveledSplashRange, level, isCompound);
    }
}
