/// <summary>
/// Beam weapon component; LaserWeaponLevelData levels its range, damage, beam time and splash range.
/// </summary>
public class LaserWeapon : Weapons
{
    public float Damage;
    public float LeveledDamage;
    public float KeepUpTime;
    public float LeveledKeepUpTime;
    public float SplashRange;
    public float LeveledSplashRange;
}
