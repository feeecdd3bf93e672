using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's side of the battle: its units, found again by UniqueId, and the warp move of the
/// warp skill.
/// </summary>
public class PlayerInfo : MonoBehaviour
{
    public static PlayerInfo Instance;

    public List<Transform> PlayerUnitList = new List<Transform>();

    void Awake()
    {
        Instance = this;
    }

    public void addPlayerUnit(Transform unit)
    {
        if (!PlayerUnitList.Contains(unit)) {
            PlayerUnitList.Add(unit);
        }
    }

    /// <summary>
    /// The living unit with that id, or null.
    /// </summary>
    public Transform getUnitByUniqueId(string uniqueId)
    {
        foreach (Transform unit in PlayerUnitList) {
            if (unit != null && unit.GetComponent<UnitValue>().UniqueId == uniqueId) {
                return unit;
            }
        }
        return null;
    }

    /// <summary>
    /// Warp effect where the unit is, then after 0.2 s the unit stands at pos with a warp effect
    /// there, as UnitRecover.warpOut and warpIn show it.
    /// </summary>
    public IEnumerator warpMove(Transform unit, Vector3 pos)
    {
        if (unit == null) {
            yield break;
        }
        UnitValue unitValue = unit.GetComponent<UnitValue>();
        Vector3 scale = new Vector3(unitValue.WarpEffectScale, unitValue.WarpEffectScale, 1f);
        Instantiate(Refs.Instance.WarpEffect, unit.position, Quaternion.identity).localScale = scale;

        yield return new WaitForSeconds(0.2f);
        // The unit may be destroyed during the wait.
        if (unit == null) {
            yield break;
        }
        unitValue.unit.movement.setPosition(pos);
        unitValue.unit.destination.TargetPos = pos;
        Instantiate(Refs.Instance.WarpEffect, pos, Quaternion.identity).localScale = scale;
    }
}
