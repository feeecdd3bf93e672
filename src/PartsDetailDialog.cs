/*
 * Shows one Parts in detail and drives its buy, equip and upgrade actions. set fills the labels,
 * hides all buttons, then shows Buy for parts not bought, Equip for bought but unequipped ones,
 * Upgrade with the upgrade price and a spec comparison when an upgrade exists, and no price rows
 * otherwise. setEquip and upgrade change the Parts, redraw through set and rebuild the open
 * ChangePartsDialog; the credit checks and consume methods read and spend through SaveLoadManager.
 */
using UnityEngine;

public class PartsDetailDialog : MonoBehaviour {
    public UI2DSprite Icon;
    public UILabel Title;
    public UILabel Description;
    public UILabel DetailDescription;
    public UILabel PurchaseDescription;
    public UILabel Value;
    public UILabel Credit;

    public GameObject BuyButton;
    public GameObject UpgradeButton;
    public GameObject EquipButton;

    public SpecificationTable Specific;
    public GameObject RightArrow;

    Parts mParts;

    public void set(Parts parts)
    {
        Icon.sprite2D = parts.Icon;
        Title.text = parts.GetPartsNameWithLevel();
        Description.text = Localization.Get(parts.Description);
        DetailDescription.text = Localization.Get(parts.DetailDescription);
        // Appending an empty string turns Value into text; upgradable parts overwrite it below
        // with the upgrade price.
        Value.text = parts.Value + string.Empty;
        Credit.text = parts.Credit.ToString();

        mParts = parts;


        // Everything is reset first, so a repeated set after an equip or upgrade starts from a
        // known state.
        BuyButton.SetActive(false);
        UpgradeButton.SetActive(false);
        EquipButton.SetActive(false);

        PurchaseDescription.gameObject.SetActive(true);
        Value.gameObject.SetActive(true);
        Credit.gameObject.SetActive(true);

        RightArrow.SetActive(false);


        //구입하지 않은 파츠
        if (!parts.isBuyed())
        {
            BuyButton.SetActive(true);
            UpgradeButton.SetActive(false);
            EquipButton.SetActive(false);

            Specific.gameObject.SetActive(true);
            // Passing the same parts twice compares it with itself, so its own specs show with no
            // change.
            Specific.setParts(parts, parts);
        }
        else //구매한 파츠
        {
            if (!parts.isEquiped())
            {
                BuyButton.SetActive(false);
                EquipButton.SetActive(true);
            }


            if (parts.canUpgrade())
            {
                RightArrow.SetActive(true);
                UpgradeButton.SetActive(true);
                Value.text = parts.getUpgradeValue() + string.Empty;

                Specific.gameObject.SetActive(true);

                // The upgraded parts is needed only for the comparison, so its GameObject is
                // destroyed once setParts returns.
                Parts newParts = parts.getUpgradeParts();
                Specific.setParts(parts, newParts);
                GameObject.Destroy(newParts.gameObject);

            }
            else
            {
                UpgradeButton.SetActive(false);

                Specific.gameObject.SetActive(true);
                Specific.setParts(parts, parts);

                // Bought parts with no upgrade have nothing left to pay for, so the price rows are
                // hidden.
                PurchaseDescription.gameObject.SetActive(false);
                Value.gameObject.SetActive(false);
                Credit.gameObject.SetActive(false);
            }
        }
    }

    public void setEquip()
    {
        mParts.setEquip();
        set(mParts);

        // The static reference is set by ChangePartsDialog.show; when it is set, its rows are
        // rebuilt to show the new equip state.
        if (ChangePartsDialog.ShowingChangePartsDialog != null)
        {
            ChangePartsDialog.ShowingChangePartsDialog.updateIcons();
        }
    }

    public void upgrade()
    {
        mParts.upgrade();

        InfoAlert.ShowInfoAlert("ID_INFO_DIALOG_TITLE_UPGRADE_COMPLETE");
        set(mParts);


        // The event label joins name and level with no separator, so a parts named X at Level 2
        // sends "X2".
        SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Parts", "Upgrade", mParts.Name + mParts.Level);

        if (ChangePartsDialog.ShowingChangePartsDialog != null)
        {
            ChangePartsDialog.ShowingChangePartsDialog.updateIcons();
        }

        mParts.getSlot().PartsUpdate();

    }

    public bool canPurchase()
    {
        return checkCredit(mParts);
    }

    public bool canUpgrade()
    {
        // Only Technical credit counts here; parts priced in any other MoneyKind return false.
        if (mParts.Credit == MoneyKind.Technical && SaveLoadManager.getTechnicalPoint() >= mParts.getUpgradeValue())
        {
            return true;

        }

        return false;
    }

    public void consumeResource()
    {
        SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Parts", "Purchase", mParts.Name);
        // Spends Value in the parts' own currency, the same amount checkCredit tests.
        SaveLoadManager.consume(mParts.Credit, mParts.Value);
    }

    public void consumeResourceForUpgrade()
    {
        SaveLoadManager.consume(mParts.Credit, mParts.getUpgradeValue());
    }

    bool checkCredit(Parts parts)
    {
        // Each currency is compared with its own balance: a Technical price of 100 passes with 120
        // technical points, while the same parts fails with 120 Sherrayn and fewer technical
        // points.
        if (parts.Credit == MoneyKind.Sherrayn && SaveLoadManager.getSherRayn() >= parts.Value)
            return true;

        if (parts.Credit == MoneyKind.Technical && SaveLoadManager.getTechnicalPoint() >= parts.Value)
            return true;


        return false;
    }
}
