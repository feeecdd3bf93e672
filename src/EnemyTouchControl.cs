using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tapping an enemy makes it the attack target of the selected units, or of the selected group's
/// ships. The TouchControls aiming at it are kept in AimTouchList and lose their target when it is
/// destroyed.
/// </summary>
public class EnemyTouchControl : MonoBehaviour
{
    public List<TouchControl> AimTouchList = new List<TouchControl>();

    void OnClick()
    {
        GameManager gm = GameManager.Instance;
        if (!gm.GameControlActive) {
            return;
        }
        Transform selected = SelectCircle.Instance != null ? SelectCircle.Instance.Target : null;
        GroupTouchPanel group = selected != null ? selected.GetComponent<GroupTouchPanel>() : null;
        if (MultiSelection.isSelected()) {
            foreach (Unit unit in MultiSelection.getSelectedUnitList()) {
                if (unit.touchControl != null) {
                    unit.touchControl.setTargetEnemy(transform);
                }
            }
        } else if (group != null) {
            group.setTargetEnemy(transform);
        } else if (gm.TapTargetUnit != null && gm.TapTargetUnit.GetComponent<TouchControl>() != null) {
            gm.TapTargetUnit.GetComponent<TouchControl>().setTargetEnemy(transform);
        }
    }

    void OnDestroy()
    {
        foreach (TouchControl touch in AimTouchList) {
            if (touch != null && touch.GetComponent<Unit>().AttackTarget == transform) {
                touch.clearAttackTarget();
            }
        }
    }
}
