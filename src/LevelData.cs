using System;

/// <summary>
/// How a value grows with level: by IncreaseRate per level, compounded or linear
/// (Utils.CalcLevelDamage).
/// </summary>
[Serializable]
public class LevelData
{
    public float IncreaseRate = 1f;

    public void setLevel(float baseValue, ref float leveledValue, int level, bool isCompound)
    {
        leveledValue = Utils.CalcLevelDamage(baseValue, IncreaseRate, level, isCompound);
    }
}
