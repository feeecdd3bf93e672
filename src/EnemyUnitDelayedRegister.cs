/*
 * Polls each physics step until the enemy main AI exists, then queues this object's Unit there
 * once and removes itself.
 */
using UnityEngine;

public class EnemyUnitDelayedRegister : MonoBehaviour {
    void FixedUpdate () {
        if (EnemyMainAI.MainAI != null) {
            Unit unit = GetComponent<Unit>();
            EnemyMainAI.MainAI.WaitingUnitList.Add(unit);
            Destroy(this);
        }
    }
}
