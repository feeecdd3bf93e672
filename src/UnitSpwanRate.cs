using System;

using UnityEngine;

/// <summary>
/// How often the enemy builds one unit type: EnemyMainAI keeps the living counts near the
/// ratios of Rate and picks among the short types by Weight.
/// </summary>
[Serializable]
public class UnitSpwanRate {
    public GameObject UnitPrefab;
    public string UnitName;
    public float Rate = 1.0f;
    public float Weight = 1.0f;
    /// <summary>Living units of this type at most; 0 is no limit.</summary>
    public int MaxCount;
    /// <summary>Range setRandomRate draws Rate from.</summary>
    public float MinRate = 1.0f, MaxRate = 1.0f;
    public int CurrentCount, ExpectCount;

    public bool isReachMax()
    {
        return MaxCount > 0 && CurrentCount >= MaxCount;
    }

    public void setRandomRate()
    {
        Rate = UnityEngine.Random.Range(MinRate, MaxRate);
    }
}
