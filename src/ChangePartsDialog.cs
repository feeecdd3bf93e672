/*
 * Fills a dialog table with one PartDetail row per level entry of a parts slot. show stores the
 * slot, spawns the rows, asks the table to reposition and puts itself in a static field so other
 * dialogs can reach it; updateIcons destroys the rows and calls show again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChangePartsDialog : MonoBehaviour {

    public GameObject PartsDetailPrefab;
    public UITable AvailablePartsTable;

    PartsControl mControl;
    PartsSlot mSlot;

    List<GameObject> mPartsList = new List<GameObject>();

    public static ChangePartsDialog ShowingChangePartsDialog;


    public void show(PartsSlot slot)
    {
        mSlot = slot;

        foreach (var partsLevel in mSlot.PartsLevelList)
        {
            var partDetail = NGUITools.AddChild(AvailablePartsTable.gameObject, PartsDetailPrefab);
            partDetail.GetComponent<PartDetail>().set(partsLevel);
            
            mPartsList.Add(partDetail);
        }
        AvailablePartsTable.repositionNow = true;

        ShowingChangePartsDialog = this;
    }

    public void updateIcons()
    {
        foreach (var part in mPartsList)
        {
            Destroy(part);
        }
        // show appends to mPartsList, so the list is cleared first to drop the destroyed rows.
        mPartsList.Clear();
        show(mSlot);
    }
}
