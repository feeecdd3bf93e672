using UnityEngine;

/// <summary>
/// The fog switch: while a FogOfWar object is active in the scene, enemies that no player unit
/// sees are hidden (Searching.setIsExposed).
/// </summary>
public class FogOfWar : MonoBehaviour
{
    public static bool IsFogUse = false;

    void OnEnable()
    {
        IsFogUse = true;
    }

    void OnDisable()
    {
        IsFogUse = false;
    }
}
