using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A branch of the mission map: its MissionLevels open one after another. A level shows its static
/// missions, its one-shot missions not yet cleared and some of its random missions; the next level
/// opens once every static and one-shot mission of this one is cleared.
/// </summary>
public class MissionTree : MonoBehaviour
{
    // Opens every level (MakeUnlock).
    public static bool UnlockAllMission = false;

    public void ShowEventIcon()
    {
        foreach (MissionLevel level in GetComponentsInChildren<MissionLevel>(true))
        {
            bool isLevelCleared = true;

            foreach (EventIcon icon in level.StaticEventIconList)
            {
                icon.gameObject.SetActive(true);
                isLevelCleared &= isCleared(icon);
            }

            foreach (EventIcon icon in level.OneShotEventIconList)
            {
                icon.gameObject.SetActive(!isCleared(icon));
                isLevelCleared &= isCleared(icon);
            }

            List<EventIcon> randomList = new List<EventIcon>(level.RandomEventIconList);
            for (int i = 0; i < level.ShowCountRandomMission && randomList.Count > 0; i++)
            {
                int index = Random.Range(0, randomList.Count);
                randomList[index].gameObject.SetActive(true);
                randomList.RemoveAt(index);
            }

            if (!isLevelCleared && !UnlockAllMission)
                break;
        }
    }

    bool isCleared(EventIcon icon)
    {
        return icon.IsForceCleared || SaveLoadManager.isClearStage(icon.StageSceneName);
    }
}
