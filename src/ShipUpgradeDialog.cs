/*
 * Builds the ship upgrade view. Show sets the ship name and description from the UnitValue on the
 * PartsControl's object and makes one icon per slot, and ShowChangePartsDialog opens the change
 * dialog for a slot. makePartIcon skips None slots, spawns a left or right icon prefab under the
 * ship sprite and hands the slot to its PartIconUI.
 */
using UnityEngine;

public class ShipUpgradeDialog : MonoBehaviour {
    public GameObject LeftPartUI;
    public GameObject RightPartUI;
    public UILabel ShipName;
    public UILabel ShipDescription;
    public UI2DSprite ShipSprite;

    public GameObject ChangePartsDialogPrefab;

    public void Show(PartsControl partsControl)
    {
        ShipName.text = partsControl.gameObject.GetComponent<UnitValue>().UnitName;
        ShipDescription.text = partsControl.gameObject.GetComponent<UnitValue>().UnitDescription;
        
        foreach (var slot in partsControl.PartsSlotList)
        {
            makePartIcon(slot);
        }
    }

    public void makePartIcon(PartsSlot slot)
    {
        if (slot.Category != PartsSlotCategory.None)
        {
            // AnchorY_InUI scales half the sprite height: a height of 400 with an anchor of 0.5
            // puts the icon at y = 100.
            float anchorY = ShipSprite.height * 0.5f * slot.AnchorY_InUI;
            
            GameObject icon = null;
            // A positive AnchorX_InUI goes right at x 350; zero or negative goes left at x -370.
            if (slot.AnchorX_InUI > 0)
            {
                icon = NGUITools.AddChild(ShipSprite.gameObject, RightPartUI);
                icon.transform.localPosition = new Vector3(350, anchorY, 0);
            }
            else
            {
                icon = NGUITools.AddChild(ShipSprite.gameObject, LeftPartUI);
                icon.transform.localPosition = new Vector3(-370, anchorY, 0);
            }

            icon.GetComponent<PartIconUI>().set(slot);
        }
    }

    public void ShowChangePartsDialog(PartsSlot slot)
    {
        // A null slot or an unset prefab returns with no dialog.
        if (slot == null || ChangePartsDialogPrefab == null)
            return;

        GameObject dialog = NGUITools.AddChild(LobyUI.Instance.gameObject, ChangePartsDialogPrefab);
        ChangePartsDialog changePartsDialog = dialog.GetComponent<ChangePartsDialog>();
        changePartsDialog.show(slot);
        changePartsDialog.transform.localPosition = new Vector3(-400, 300, 0);
    }
}
