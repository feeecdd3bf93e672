using UnityEngine;

/// <summary>
/// A unit in the lobby the player taps to read its status: its description and the status of
/// each active part, refreshed again when a part changes (PartIconUI).
/// </summary>
public class UnitSelectTrigger : MonoBehaviour
{
    public static UnitSelectTrigger PrevUnitSelectTrigger = null;

    public UILabel StatusLabel;

    void OnClick()
    {
        PrevUnitSelectTrigger = this;
        refreshUnitStatus();
    }

    public void refreshUnitStatus()
    {
        PartsControl partsControl = GetComponent<PartsControl>();
        string status = Localization.Get(partsControl.Description);
        foreach (PartsSlot slot in partsControl.PartsSlotList) {
            if (slot != null && slot.getActiveParts() != null) {
                status += "\n" + slot.getActiveParts().getPartsStatus();
            }
        }
        StatusLabel.text = status;
    }
}
