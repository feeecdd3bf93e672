using UnityEngine;

/// <summary>
/// A fleet commander under EnemyMainAI; the main AI switches its debug display on with its own.
/// </summary>
public class EnemyFleetAI : MonoBehaviour {
    public bool IsDebug;
}
