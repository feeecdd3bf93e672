using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Stand-in for a stage's own PlayMaker FSM, scene data that isn't here: it ends the battle. Once the
/// last enemy unit is gone the mission is cleared; once the player's last unit is gone it failed, after
/// the play time in seconds. Then the lobby loads, with GameManager.NextSceneName left as the stage:
/// LobyLoad records the clear under it.
/// </summary>
public class StageFsm : MonoBehaviour
{
    void Update()
    {
        if (GameManager.EnemyUnitList.Count == 0)
        {
            GameManager.IsMissionClear = true;
        }
        else if (GameManager.PlayerUnitList.Count == 0)
        {
            GameManager.IsMissionFail = true;
            GameManager.MissionFailTime = Time.timeSinceLevelLoad;
        }
        else return;
        enabled = false;
        SceneManager.LoadScene(Scenes.Lobby);
    }
}
