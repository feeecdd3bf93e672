/// <summary>
/// Beam weapon component; LaserWeaponLevelData levels its range and damage.
/// </summary>
public class LaserWeapon : Weapons
{
    public float Damage;
    public float LeveledDamage;
    public float SplashRange;
}
