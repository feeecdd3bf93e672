/// <summary>
/// Close-range weapon component, as on torpedoes.
/// </summary>
public class ProximityWeapon : Weapons
{
}
