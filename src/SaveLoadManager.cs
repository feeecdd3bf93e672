/*
 * Reads go straight to PlayerPrefs each time, and each write reloads a whole list, changes one
 * record and writes the list back as JSON, so no record stays in memory between calls. Stage and
 * part records are found by name or ID with a linear search. A missing record reads as level 0 and
 * not equipped. Setters change only PlayerPrefs' store; SaveSaveData must follow to write it to
 * disk, as Parts.setEquip and upgrade do.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

/// <summary>
/// The player's save data: TP, Sherrayn, cleared stages with their level and the parts state, kept
/// in PlayerPrefs (lists as JSON). SaveSaveData writes the store out.
/// </summary>
public class SaveLoadManager
{
    /// <summary>
    /// Only the test methods are instance members; everything else is static.
    /// </summary>
    public static readonly SaveLoadManager Instance = new SaveLoadManager();

    const string TechnicalPointKey = "TechnicalPoint";
    const string SherRaynKey = "SherRayn";
    const string ClearStageKey = "ClearStage";
    const string PartsKey = "PartsState";
    const int FullTechnicalPoint = 9999999;

    /// <summary>
    /// Serialized by its fields into the JSON array; Level holds the highest clear level.
    /// </summary>
    [Serializable]
    class StageRecord
    {
        public string Name;
        public int Level;
    }

    [Serializable]
    class PartsRecord
    {
        public string ID;
        public int Level;
        public bool Equiped;
    }

    public static int getTechnicalPoint()
    {
        return PlayerPrefs.GetInt(TechnicalPointKey, 0);
    }

    public static void addTechnicalPoint(int amount)
    {
        // Read-then-add on the stored value; a negative amount subtracts, which is how consume
        // pays.
        PlayerPrefs.SetInt(TechnicalPointKey, getTechnicalPoint() + amount);
    }

    public static int getSherRayn()
    {
        return PlayerPrefs.GetInt(SherRaynKey, 0);
    }

    public static void addSherRayn(int amount)
    {
        PlayerPrefs.SetInt(SherRaynKey, getSherRayn() + amount);
    }

    public static void consume(MoneyKind kind, int amount)
    {
        // Any kind other than Sherrayn pays from TechnicalPoint.
        if (kind == MoneyKind.Sherrayn)
            addSherRayn(-amount);
        else
            addTechnicalPoint(-amount);
    }

    /// <summary>
    /// Keeps the highest level the stage was cleared at.
    /// </summary>
    public static void AddClearStage(string scene, ushort level)
    {
        List<StageRecord> list = loadList<StageRecord>(ClearStageKey);
        StageRecord record = list.Find(r => r.Name == scene);
        if (record == null)
        {
            record = new StageRecord { Name = scene };
            list.Add(record);
        }
        // A new record starts at 0, so its first level is kept; cleared at 3 and later at 1 keeps
        // 3.
        record.Level = Math.Max(record.Level, level);
        PlayerPrefs.SetString(ClearStageKey, makeJsonStringFromObjectArray(list));
    }

    public static bool isClearStage(string scene)
    {
        // True once any clear was added, whatever its level.
        return loadList<StageRecord>(ClearStageKey).Exists(r => r.Name == scene);
    }

    public static int GetClearStageLevel(string scene)
    {
        StageRecord record = loadList<StageRecord>(ClearStageKey).Find(r => r.Name == scene);
        return record != null ? record.Level : 0;
    }

    /// <summary>
    /// 0 when the part was never bought.
    /// </summary>
    public static int getPartsLevel(string id)
    {
        PartsRecord record = loadList<PartsRecord>(PartsKey).Find(r => r.ID == id);
        return record != null ? record.Level : 0;
    }

    public static void setPartsLevel(string id, int level)
    {
        // A record created here keeps Equiped false until setEquipedParts sets it.
        setParts(id, r => r.Level = level);
    }

    public static bool isEquipedParts(string id)
    {
        PartsRecord record = loadList<PartsRecord>(PartsKey).Find(r => r.ID == id);
        return record != null && record.Equiped;
    }

    public static void setEquipedParts(string id, bool equiped)
    {
        setParts(id, r => r.Equiped = equiped);
    }

    /// <summary>
    /// Shared upsert: a missing ID gets a new record before change runs, then the whole list is
    /// written back, not yet saved to disk.
    /// </summary>
    static void setParts(string id, Action<PartsRecord> change)
    {
        List<PartsRecord> list = loadList<PartsRecord>(PartsKey);
        PartsRecord record = list.Find(r => r.ID == id);
        if (record == null)
        {
            record = new PartsRecord { ID = id };
            list.Add(record);
        }
        change(record);
        PlayerPrefs.SetString(PartsKey, makeJsonStringFromObjectArray(list));
    }

    public static void SaveSaveData()
    {
        PlayerPrefs.Save();
    }

    static List<T> loadList<T>(string key)
    {
        string json = PlayerPrefs.GetString(key, string.Empty);
        // An unset or emptied key, as the test methods leave it, gives an empty list without
        // parsing.
        return json.Length > 0 ? makeObjectListFromJsonString<T>(json) : new List<T>();
    }

    public static string makeJsonStringFromObjectArray<T>(List<T> list)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            // The whole list becomes one JSON array; its UTF-8 bytes are turned into the stored
            // string.
            new DataContractJsonSerializer(typeof(List<T>)).WriteObject(stream, list);
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }

    public static List<T> makeObjectListFromJsonString<T>(string json)
    {
        using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
        {
            return (List<T>)new DataContractJsonSerializer(typeof(List<T>)).ReadObject(stream);
        }
    }

    public void testTPFull()
    {
        // Sets TP directly instead of adding, and saves at once.
        PlayerPrefs.SetInt(TechnicalPointKey, FullTechnicalPoint);
        SaveSaveData();
    }

    public void testRemoveClearData()
    {
        // An empty string, not a deleted key; loadList reads it as no stage cleared.
        PlayerPrefs.SetString(ClearStageKey, string.Empty);
        SaveSaveData();
    }

    public void testRemovePartsSet()
    {
        // Drops every part's level and equip state, so Parts.isBuyed then holds only for each
        // slot's default part.
        PlayerPrefs.SetString(PartsKey, string.Empty);
        SaveSaveData();
    }
}
