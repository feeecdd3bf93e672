/*
 * Draws one slot's icon in the ship view and reveals the active part's status text line by line.
 * set picks the category icon and localized name from PartUI_InfoList, links itself to the slot,
 * refreshes and moves to the slot's IconPos. refreshIcon clears the labels, shows the level and
 * restarts showPartsStatus, which after a random delay appends non-empty lines to the label picked
 * by DescriptionAnchor. After each wait the coroutine ends if mToDisplayText no longer equals its
 * string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PartUI_Info
{
    public string PartName;

    public PartsSlotCategory Category;
    public Sprite Icon;
}

public class PartIconUI : MonoBehaviour {
    public GameObject ChangePartsDialogUI;
    public UI2DSprite IconSprite;

    public UILabel PartCategoryName;
    public UILabel PartName;
    public UILabel PartStatusBottomRight;
    public UILabel PartStatusBottomLeft;
    public UILabel PartStatusRight;
    public UILabel PartStatusLeft;

    public List<PartUI_Info> PartUI_InfoList = new List<PartUI_Info>();
    
    PartsSlot mSlot;
    string mToDisplayText = string.Empty;

    public void set(PartsSlot slot)
    {
        // The first matching category wins; with no match, the icon and category label keep their
        // earlier values.
        foreach (PartUI_Info info in PartUI_InfoList)
        {
            if (info.Category == slot.Category)
            {
                IconSprite.sprite2D = info.Icon;
                PartCategoryName.text = Localization.Get(info.PartName);
                break;
            }
        }

        mSlot = slot;
        mSlot.PartIconUI_Instance = this;


        // refreshIcon reads mSlot, so it runs only after the slot is stored.
        refreshIcon();
        this.transform.localPosition = new Vector3(mSlot.IconPos.x, mSlot.IconPos.y, 0);
    }

    public void refreshIcon()
    {
        Sprite s = mSlot.getActivePartsIcon();

        // A null active-parts icon leaves the category icon chosen in set.
        if (s != null)
            IconSprite.sprite2D = s;

        // The labels are emptied first because showPartsStatus appends with +=; without this, each
        // refresh would stack text on the old text.
        PartName.text = string.Empty;
        PartStatusBottomRight.text = string.Empty;
        PartStatusBottomLeft.text = string.Empty;
        PartStatusRight.text = string.Empty;
        PartStatusLeft.text = string.Empty;

        if (mSlot.getActiveParts() != null)
        {
            // Boosters show no level; other parts at Level 3 read "LV3".
            if (mSlot.Category == PartsSlotCategory.Booster)
                PartName.text = string.Empty;
            else
                PartName.text = "LV" + mSlot.getActiveParts().Level;

            // mToDisplayText holds the latest requested status. The older coroutine is stopped, as
            // the same text would pass its check, so repeated refreshes do not repeat lines.
            mToDisplayText = mSlot.getActiveParts().getPartsStatus();
            StopAllCoroutines();
            StartCoroutine(showPartsStatus(mToDisplayText));


            if (UnitSelectTrigger.PrevUnitSelectTrigger != null)
                UnitSelectTrigger.PrevUnitSelectTrigger.refreshUnitStatus();
        }
    }

    IEnumerator showPartsStatus(string status)
    {
        // Flagship present parts show no status, so the labels stay blank from refreshIcon.
        if (mSlot.getActiveParts().IsFlagShipPresentParts)
            yield break;

        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 0.5f));
        if (mToDisplayText.CompareTo(status) != 0)
            yield break;

        // BottomLeft is the fallback when DescriptionAnchor matches none of the four cases.
        UILabel toDisplayLabel = PartStatusBottomLeft;

        switch (mSlot.DescriptionAnchor)
        {
            case PartsDescriptionAnchor.Left:
                toDisplayLabel = PartStatusLeft;
                break;
            case PartsDescriptionAnchor.Right:
                toDisplayLabel = PartStatusRight;
                break;
            case PartsDescriptionAnchor.BottomLeft:
                toDisplayLabel = PartStatusBottomLeft;
                break;
            case PartsDescriptionAnchor.BottomRight:
                toDisplayLabel = PartStatusBottomRight;
                break;
        }

        // For "A\n\nB" the split gives "A", "", "B"; the empty entry is skipped with no wait, so
        // the two lines appear 0.2 seconds apart.
        string[] statusArray = status.Split('\n');
        for(int i = 0; i < statusArray.Length; i++)
        {
            if (statusArray[i].Length < 1)
                continue;

            yield return new WaitForSeconds(0.2f);

            if (mToDisplayText.CompareTo(status) != 0)
                yield break;

            toDisplayLabel.text += statusArray[i] + "\n";
        }
    }

    public void onClick()
    {
        // With no dialog prefab set, a click does nothing; otherwise the dialog opens at a fixed
        // lobby offset.
        if (ChangePartsDialogUI != null)
        {
            var dialog = NGUITools.AddChild(LobyUI.Instance.gameObject, ChangePartsDialogUI);
            ChangePartsDialog changePartsDialog = dialog.GetComponent<ChangePartsDialog>();
            changePartsDialog.show(mSlot);
            changePartsDialog.transform.localPosition = new Vector3(-400, 300, 0);
        }
    }
}
