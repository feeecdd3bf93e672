/*
 * Counts the units made and destroyed for each unit name and keeps a score. Statistics is a
 * singleton that is found in the scene or created on first access, and Awake makes the waking
 * object the instance with an empty map. addMakedUnit adds the name's AboutUnit entry when needed
 * and adds the ScorePoint of player ships; addDestroiedUnit counts only names already made and
 * adds the ScorePoint of enemy ships.
 */
using UnityEngine;
using System.Collections.Generic;

public class AboutUnit{

    public AboutUnit (string unitName)
    {
        UnitName = unitName;
    }

    public int CurrentCount {
        // This is the live count: 5 made and 2 destroyed gives 3.
        get { return MakedCount - DestroiedCount; }
    }

    public string UnitName;
    public int DestroiedCount;
    public int MakedCount;

    public void addMakedUnit(UnitValue unitValue)
    {
        MakedCount++;
    }

    public void addDestroiedUnit(UnitValue unitValue)
    {
        DestroiedCount++;
    }
}


public class Statistics : MonoBehaviour {
    static Statistics mInstance;
    public static Statistics Instance
    {
        get
        {
            if(mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(Statistics)) as Statistics;
                if(mInstance == null)
                {
                    // With no Statistics in the scene, a new GameObject named "Statistics" is made
                    // to hold one.
                    mInstance = new GameObject().AddComponent<Statistics>();
                    mInstance.gameObject.name = mInstance.GetType().Name;
                }
            }
            return mInstance;
        }//<! Get Singleton instance
        set{
            mInstance = value;
        }
    }
    
    Dictionary<string, AboutUnit> mAboutUnitMap = new Dictionary<string, AboutUnit>();
    public int TotalScore;



    void Awake() {
        mAboutUnitMap.Clear();

        mInstance = this;
    }

    public void addMakedUnit(UnitValue unitValue)
    {
        // Enemy units that start as eggs are counted under the unit their PlayMakerFSM will spawn,
        // read from the FSM game-object variable; any missing link skips the count and the score.
        if (unitValue.Side == UnitValue.TeamSide.ENEMY && unitValue.IsStartWithEgg)
        {
            var fsm = unitValue.gameObject.GetComponent<PlayMakerFSM>();
            if (fsm == null)
                return;

            var prefab = fsm.FsmVariables.GetFsmGameObject("생성할 유닛");
            if (prefab == null)
                return;
            if (prefab.Value == null)
                return;
            unitValue = prefab.Value.GetComponent<UnitValue>();
        }

        if (mAboutUnitMap.ContainsKey(unitValue.UnitName) == false)
            mAboutUnitMap.Add(unitValue.UnitName, new AboutUnit(unitValue.UnitName));

        mAboutUnitMap[unitValue.UnitName].addMakedUnit(unitValue);

        if(unitValue.Side == UnitValue.TeamSide.PLAYER)
        {
            if(unitValue.IsShip)
                TotalScore += unitValue.ScorePoint;
        }
    }

    public void addDestroiedUnit(UnitValue unitValue)
    {
        // Names never counted as made are ignored, so destroying them adds no score either.
        if (mAboutUnitMap.ContainsKey(unitValue.UnitName) == false)
            return;

        mAboutUnitMap[unitValue.UnitName].addDestroiedUnit(unitValue);

        if (unitValue.Side == UnitValue.TeamSide.ENEMY)
        {
            if(unitValue.IsShip)
                TotalScore += unitValue.ScorePoint;
        }
    }


    public int getTotalScore()
    {
        return TotalScore;
    }

    public AboutUnit getAboutUnit(string unitName)
    {
        // Unknown names return null rather than a new entry.
        if (mAboutUnitMap.ContainsKey(unitName))
            return mAboutUnitMap[unitName];
        else
            return null;
    }
}
