using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// One cell of EnemyMainAI's grid: the units of each side that stood in it on the last pass.
/// Filled on EnemyMainAI's worker thread, so it touches no Unity API. As a comparer it puts the
/// cell with the most player power first.
/// </summary>
public class GridInfo : IComparer<GridInfo> {
    public int Index, PosX, PosY;
    public Rect GridRect;
    public int TargetOrder, PrevTargetOrder;
    public int PlayerTotalPower, EnemyTotalPower, PlayerCount, EnemyCount;
    public bool IsExistEnemyPlatform, IsExistEnemyWorker, IsDirty;

    /// <summary>
    /// Empties the cell for a new pass; the order it held becomes PrevTargetOrder so a target
    /// keeps its number.
    /// </summary>
    public void reset()
    {
        PrevTargetOrder = TargetOrder;
        TargetOrder = 0;
        PlayerTotalPower = EnemyTotalPower = PlayerCount = EnemyCount = 0;
        IsExistEnemyPlatform = IsExistEnemyWorker = IsDirty = false;
    }

    public void addUnit(SearchInfo info)
    {
        if (info.Side == UnitValue.TeamSide.ENEMY || info.Side == UnitValue.TeamSide.PIRATE) {
            EnemyCount++;
            EnemyTotalPower += info.TotalPower;
            if (info.Grade == UnitValue.ShipGrade.PLATFORM) IsExistEnemyPlatform = true;
            if (info.Grade == UnitValue.ShipGrade.WORKER) IsExistEnemyWorker = true;
        } else {
            PlayerCount++;
            PlayerTotalPower += info.TotalPower;
        }
        IsDirty = true;
    }

    /// <summary>
    /// A copy for the main thread, which the next pass leaves alone.
    /// </summary>
    public GridInfo copy()
    {
        return (GridInfo)MemberwiseClone();
    }

    public int Compare(GridInfo x, GridInfo y)
    {
        return y.PlayerTotalPower.CompareTo(x.PlayerTotalPower);
    }
}
