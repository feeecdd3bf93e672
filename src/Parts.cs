using UnityEngine;

/// <summary>
/// A part of a unit's slot. Its GameObject holds what the part does (a WarpRegion, Weapons), set
/// to Level by levelUpdate. The bought level and the equipped part are kept by SaveLoadManager.
/// </summary>
public class Parts : MonoBehaviour
{
    public string Name;
    public string Description;
    public string DetailDescription;
    public Sprite Icon;
    public int Value;
    public MoneyKind Credit = MoneyKind.Technical;
    public short Level = 1;
    public short MaxLevel = 5;
    // Build cost the part adds to its unit.
    public float BuildResource;

    public bool IsFlagShipPresentParts = false;
    public string[] PresentDetail;

    public string getUniqueID()
    {
        UnitValue unitValue = NGUITools.FindInParents<UnitValue>(gameObject);
        return (unitValue != null ? unitValue.UnitName : string.Empty) + "/" + Name;
    }

    public PartsSlot getSlot()
    {
        // Also from a part switched off, which GetComponentInParent would pass by.
        return NGUITools.FindInParents<PartsSlot>(gameObject);
    }

    /// <summary>
    /// Takes the saved level; a part never saved keeps its own.
    /// </summary>
    public void loadLevel()
    {
        int level = SaveLoadManager.getPartsLevel(getUniqueID());
        if (level > 0)
            Level = (short)level;
        levelUpdate();
    }

    public void levelUpdate()
    {
        WarpRegion warpRegion = GetComponent<WarpRegion>();
        if (warpRegion != null)
            warpRegion.SetLevel(Level);

        foreach (Weapons weapons in GetComponentsInChildren<Weapons>(true))
            weapons.SetLevel(Level);
    }

    public string getPartsStatus()
    {
        if (IsFlagShipPresentParts && PresentDetail != null)
            return string.Join("\n", PresentDetail);

        WarpRegion warpRegion = GetComponent<WarpRegion>();
        return warpRegion != null ? warpRegion.getStatus() : string.Empty;
    }

    public string GetPartsNameWithLevel()
    {
        return Localization.Get(Name) + " LV" + Level;
    }

    /// <summary>
    /// The slot's default part is owned from the start; any other once it has a saved level.
    /// </summary>
    public bool isBuyed()
    {
        return getSlot().DefaultParts == this || SaveLoadManager.getPartsLevel(getUniqueID()) > 0;
    }

    public bool isEquiped()
    {
        return getSlot().getActiveParts() == this;
    }

    public bool canUpgrade()
    {
        return isBuyed() && Level < MaxLevel;
    }

    /// <summary>
    /// Each level costs the price times the current level: 1000 at level 2 costs 2000.
    /// </summary>
    public int getUpgradeValue()
    {
        return Value * Level;
    }

    public Parts getUpgradeParts()
    {
        Parts next = Instantiate(this);
        next.Level = (short)(Level + 1);
        next.levelUpdate();
        return next;
    }

    /// <summary>
    /// Marks the part bought, makes it the slot's equipped part and saves.
    /// </summary>
    public void setEquip()
    {
        if (SaveLoadManager.getPartsLevel(getUniqueID()) <= 0)
            SaveLoadManager.setPartsLevel(getUniqueID(), Level);

        PartsSlot slot = getSlot();
        foreach (Parts parts in slot.getAllParts())
            SaveLoadManager.setEquipedParts(parts.getUniqueID(), parts == this);

        SaveLoadManager.SaveSaveData();
        slot.PartsUpdate();
    }

    public void upgrade()
    {
        Level++;
        SaveLoadManager.setPartsLevel(getUniqueID(), Level);
        SaveLoadManager.SaveSaveData();
        levelUpdate();
    }
}
