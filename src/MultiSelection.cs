using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The box (or same-name) selection of the player's own units. The callbacks hear of every
/// non-empty selection and of each clear of one.
/// </summary>
public static class MultiSelection
{
    static List<Unit> mSelectedUnitList = new List<Unit>();
    static List<Action> mOnSelectList = new List<Action>();
    static List<Action> mOnDeselectList = new List<Action>();

    public static void addCallback(Action onSelect, Action onDeselect)
    {
        mOnSelectList.Add(onSelect);
        mOnDeselectList.Add(onDeselect);
    }

    public static void setSelect(Rect worldRect)
    {
        setSelect(worldRect, null);
    }

    /// <summary>
    /// Selects the own units inside the rectangle that a tap could select, only those named
    /// unitName when it is given.
    /// </summary>
    public static void setSelect(Rect worldRect, string unitName)
    {
        clear();
        foreach (Transform t in GameManager.PlayerUnitList) {
            Unit unit = t == null ? null : t.GetComponent<Unit>();
            if (unit == null || unit.touchControl == null || unit.IsHalt || unit.unitValue.IsDestroyed
                || unit.unitValue.Side != UnitValue.TeamSide.PLAYER || !worldRect.Contains(t.position)
                || (unitName != null && unit.unitValue.UnitName != unitName)) {
                continue;
            }
            mSelectedUnitList.Add(unit);
        }
        if (isSelected()) {
            call(mOnSelectList);
        }
    }

    public static void clear()
    {
        if (isSelected()) {
            mSelectedUnitList.Clear();
            call(mOnDeselectList);
        }
    }

    public static bool isSelected()
    {
        return getSelectedUnitList().Count > 0;
    }

    /// <summary>
    /// Keeps only ships that can serve under a flagship and serve under none yet.
    /// </summary>
    public static void removeNoUnderCommandShip()
    {
        mSelectedUnitList.RemoveAll(u => u == null || u.underShip == null || u.underShip.ParentShip != null);
    }

    /// <summary>
    /// The selected units still alive.
    /// </summary>
    public static List<Unit> getSelectedUnitList()
    {
        mSelectedUnitList.RemoveAll(u => u == null);
        return mSelectedUnitList;
    }

    /// <summary>
    /// The centre of the selected units, Vector3.zero when none is selected.
    /// </summary>
    public static Vector3 getPosition()
    {
        List<Unit> units = getSelectedUnitList();
        Vector3 sum = Vector3.zero;
        foreach (Unit unit in units) {
            sum += unit.transform.position;
        }
        return units.Count > 0 ? sum / units.Count : Vector3.zero;
    }

    // Callbacks of objects destroyed since (an earlier scene's) are dropped.
    static void call(List<Action> callbacks)
    {
        callbacks.RemoveAll(a => a.Target is UnityEngine.Object && (UnityEngine.Object)a.Target == null);
        foreach (Action a in callbacks.ToArray()) {
            a();
        }
    }
}
