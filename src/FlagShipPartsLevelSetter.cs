/*
 * Forces the level of a flagship's present part when the object wakes. The unit whose UnitName
 * equals Level1FlagShipName reads that part's level from SaveLoadManager and stores it in
 * PlayerPrefs under that name. Every other unit reads the level back from PlayerPrefs, getting -1
 * until that unit has run at least once.
 */
using UnityEngine;

public class FlagShipPartsLevelSetter : MonoBehaviour {
    public string Level1FlagShipName = string.Empty;

    public PartsSlot PresentPartsSlot;
    public string[] PresentDetail;

	private void Awake () {
        PartsControl partsControl = GetComponent<PartsControl>();
        // If no slot is assigned in the inspector, the first slot of the PartsControl is used.
        if(PresentPartsSlot == null && partsControl != null)
        {
            PresentPartsSlot = partsControl.PartsSlotList[0];
        }

        int partsLevel = -1;

        if(this.GetComponent<UnitValue>().UnitName.CompareTo(Level1FlagShipName) == 0)
        {
            partsLevel = SaveLoadManager.getPartsLevel(PresentPartsSlot.DefaultParts.getUniqueID());

            PlayerPrefs.SetInt(Level1FlagShipName, partsLevel);
        }
        else
        {
            partsLevel = PlayerPrefs.GetInt(Level1FlagShipName, -1);
        }

        PresentPartsSlot.DefaultParts.IsFlagShipPresentParts = true;

        for (int i = 0; i < PresentDetail.Length; i++)
        {
            // Each localization key is replaced by its text in place, so the array holds display
            // text from this point on.
            PresentDetail[i] = Localization.Get(PresentDetail[i]);
        }

        PresentPartsSlot.DefaultParts.PresentDetail = PresentDetail;
        if(partsControl != null)
            partsControl.SetForceDefalutPartsLevel(partsLevel);
    }
    public int GetLevel()
    {
        // Returns 1 when no slot or default part is available.
        if(PresentPartsSlot == null || PresentPartsSlot.DefaultParts == null)
            return 1;

        return PresentPartsSlot.DefaultParts.Level;
    }
}
