using UnityEngine;
using System.Collections.Generic;

public class UpgradeNote : MonoBehaviour
{
    public static UpgradeNote Instance = null;

    public List<UpgradeInfo> UpgradeList = new List<UpgradeInfo>();


    void Awake() 
    {
        // A later instance's Awake replaces this reference.
        Instance = this;

        load();
    }

    public void save()
    {
        string _upgradeJsonString = SaveLoadManager.makeJsonStringFromObjectArray<UpgradeInfo>(UpgradeList);

        PlayerPrefs.SetString("UpgradeNote", _upgradeJsonString);
    }

    public void load()
    {
        string _upgradeJsonString = PlayerPrefs.GetString("UpgradeNote", string.Empty);

        // An empty string means nothing was stored, so the empty default list is kept.
        if(_upgradeJsonString.Length > 0)
        {
            UpgradeList = SaveLoadManager.makeObjectListFromJsonString<UpgradeInfo>(_upgradeJsonString);
        }
    }

    public static bool isUpgradeDone(string name)
    {
        // Before any UpgradeNote has run Awake, every upgrade reads as not done.
        if(Instance == null)
            return false;

        if(Instance.UpgradeList.Count < 1)
            return false;

        foreach(UpgradeInfo _info in Instance.UpgradeList)
        {
            if(_info.Done && _info.Name.CompareTo(name) == 0)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Add the upgrade.
    /// 
    /// NOTE: THIS WILL ONLY ADD ONE UPGRADE.
    /// TO MODIFY THESE INFORMATIONS IN DIFFERENT WAY EDIT THE METHOD 
    /// OR CREATE A NEW ONE.
    /// THANKS.
    /// </summary>
    /// <param name="name">Name of the update to be noted.</param>
    public void addUpgrade(string name)
    {
        UpgradeInfo _info = new UpgradeInfo();
        _info.Name = name;
        _info.Done = true;

        if(Instance != null)
        {
            // No duplicate check is made, so adding the same name twice stores two entries.
            Instance.UpgradeList.Add(_info);
            // The whole list is rewritten on every add.
            Instance.save();
        }
    }
}
