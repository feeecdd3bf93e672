/*
 * Applies parts to each non-null slot of a unit: PartsUpdate assigns the unit, then forces the
 * default parts active at the level from SetForceDefalutPartsLevel or lets the slot update itself,
 * and then applies the slot's ability.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartsControl : MonoBehaviour {
    public List<PartsSlot> PartsSlotList = new List<PartsSlot>();

    public string Description;
    public float ToZoom = 2.0f;
    public Vector2 UnitInfoTextPos = new Vector2(200, 500);

    int mForceLevel = -1;

    public void SetForceDefalutPartsLevel(int level)
    {
        mForceLevel = level;
    }

    public void PartsUpdate(Unit unit)
    {

        foreach (var slot in PartsSlotList)
        {
            if (slot == null)
                continue;

            slot.OwnUnit = unit;
            // mForceLevel starts at -1, and any value of 0 or less keeps the normal slot update.
            if (mForceLevel > 0)
            {
                slot.DefaultParts.gameObject.SetActive(true);
                slot.DefaultParts.Level = (short)mForceLevel;
                slot.DefaultParts.levelUpdate();
            }
            else
            {
                slot.PartsUpdate();
            }
            slot.applyPartsAbility();
        }
    }
}
