/*
 * Runs when the lobby loads after a battle: it records a stage clear, clears the player's unit
 * list, then shows the after-mission FSM prefab or the delayed result screen, and stops any
 * Everyplay recording.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SA.Common.Pattern;
using UnityEngine;

/// <summary>
/// 전투 결과 처리
/// (승리 / 패배 조건에 따른 보상 지급 액션 및 연출 처리)
/// </summary>
public class LobyLoad : MonoBehaviour {
    /// <summary>
    /// Static, so the analytics event is sent only on the first lobby load in a process.
    /// </summary>
    private static bool mIsFisrtRun = true;
    public static LobyLoad Instance;

    public float WaitResultDisplay = 5;
    
    // 클리어시에 해금되는 유닛이 보여있으면 활성화할 오브젝트 리스트 
    public List<GameObject> ActiveIfConnected = new List<GameObject>();
    // 클리어시에 해금되는 유닛이 보여있으면 비활성화할 오브젝트 리스트
    public List<GameObject> DeactiveIfConnected = new List<GameObject>();

	// Use this for initialization
	IEnumerator Start () {
        Instance = this;

        if (mIsFisrtRun)
        {
            Singleton<AndroidGoogleAnalytics>.Instance.SendEvent("Loby", "Load", "TotalTP", (long)SaveLoadManager.getTechnicalPoint());
            mIsFisrtRun = false;
        }

        // Waits one fixed update before reading the battle results.
        yield return new WaitForFixedUpdate();
            
		// The clear is stored under NextSceneName with EnemyLevel, or 0 when EnemyLevel is not
		// positive.
		if(GameManager.IsMissionClear && GameManager.NextSceneName != null && GameManager.NextSceneName.Length > 0){
			ushort clearLevel = 0;
			if(GameManager.EnemyLevel > 0) clearLevel = (ushort)GameManager.EnemyLevel;
			
			SaveLoadManager.AddClearStage(GameManager.NextSceneName, clearLevel);
		}
		
		PlayerInfo.Instance.PlayerUnitList.Clear();

		if(GameManager.AfterMissionFsmPrefab != null){
			NGUITools.AddChild(HUDRoot.go, GameManager.AfterMissionFsmPrefab);
		} else{
			StartCoroutine(RewardDisplay(WaitResultDisplay));
		}
		
		if (Everyplay.IsRecording ())
		{
			Everyplay.StopRecording();
			Everyplay.ShowSharingModal ();
		}
	}
	
	public IEnumerator RewardDisplay(float delay){
		yield return new WaitForSeconds(delay);
		
		// Success wins over failure, and nothing is shown when neither flag is set.
		if(GameManager.IsMissionClear){
			MissionSuccess.Instance.Show();
		} else if(GameManager.IsMissionFail){
			MissionFailed.Instance.Show();
		}
	}
}
