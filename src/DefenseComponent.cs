using UnityEngine;

/// <summary>
/// Armour part of a unit; UnitValue.GetTotalDefense adds its leveled defense.
/// </summary>
public class DefenseComponent : MonoBehaviour
{
    public float LeveledDefense;
}
