/*
 * Shows one row of a parts list: set takes the PartsLevel's current-level Parts, copies its icon,
 * name with level and localized description into labels and keeps it, so onClick can open a
 * PartsDetailDialog under the lobby UI for that Parts.
 */
using UnityEngine;

public class PartDetail : MonoBehaviour {
    public UI2DSprite Icon;
    public UILabel Name;
    public UILabel Description;

    public UILabel NeedBuyingLabel;
    public bool IsNeedBuying = false;
    public GameObject PartsDetailDialogUI;
    Parts mParts;

    public void set(PartsLevel partsLevel)
    {
        setParts(partsLevel.getCurrentLevelParts());
    }

    void setParts(Parts parts)
    {
        Icon.sprite2D = parts.Icon;
        Name.text = parts.GetPartsNameWithLevel();
        Description.text = Localization.Get(parts.Description);

        NeedBuyingLabel.text = string.Empty;

        mParts = parts;
    }

    public void onClick()
    {
        var dialog = NGUITools.AddChild(LobyUI.Instance.gameObject, PartsDetailDialogUI);
        dialog.GetComponent<PartsDetailDialog>().set(mParts);
    }
}
