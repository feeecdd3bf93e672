using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One part slot of a unit (listed in its PartsControl). Its parts sit below it; the equipped one,
/// else DefaultParts, is the active part.
/// </summary>
public class PartsSlot : MonoBehaviour
{
    public PartsSlotCategory Category = PartsSlotCategory.None;
    public Parts DefaultParts;
    public List<PartsLevel> PartsLevelList = new List<PartsLevel>();

    public Vector2 IconPos;
    public float AnchorX_InUI;
    public float AnchorY_InUI;
    public PartsDescriptionAnchor DescriptionAnchor = PartsDescriptionAnchor.BottomLeft;

    [HideInInspector] public Unit OwnUnit;
    [HideInInspector] public PartIconUI PartIconUI_Instance;

    public List<Parts> getAllParts()
    {
        List<Parts> result = new List<Parts>();
        if (DefaultParts != null)
            result.Add(DefaultParts);

        foreach (PartsLevel partsLevel in PartsLevelList)
        {
            if (partsLevel.Parts != null && !result.Contains(partsLevel.Parts))
                result.Add(partsLevel.Parts);
        }
        return result;
    }

    public Parts getActiveParts()
    {
        foreach (Parts parts in getAllParts())
        {
            if (SaveLoadManager.isEquipedParts(parts.getUniqueID()))
                return parts;
        }
        return DefaultParts;
    }

    public Sprite getActivePartsIcon()
    {
        Parts active = getActiveParts();
        return active != null ? active.Icon : null;
    }

    /// <summary>
    /// Brings every part to its saved level and refreshes the slot's icon when one is shown.
    /// </summary>
    public void PartsUpdate()
    {
        foreach (Parts parts in getAllParts())
            parts.loadLevel();

        if (PartIconUI_Instance != null)
            PartIconUI_Instance.refreshIcon();
    }

    /// <summary>
    /// Switches on the active part's GameObject, which carries what it does, and the others off.
    /// </summary>
    public void applyPartsAbility()
    {
        Parts active = getActiveParts();
        foreach (Parts parts in getAllParts())
            parts.gameObject.SetActive(parts == active);
    }

    public float getPartsResource(string unitName)
    {
        Parts active = getActiveParts();
        return active != null ? active.BuildResource : 0;
    }
}
