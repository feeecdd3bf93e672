/*
 * Keeps global battle and lobby state in static lists and routes player input. Units register
 * through the add/remove methods, which fill parallel lists and keep per-tag counts that notify
 * UnitCountLimitListener subscribers. Each FixedUpdate, if no worker thread is running, snapshots
 * every Searching, swaps its in-range buffers and starts CheckSearching on a low-priority thread,
 * which nulls mThread when done. Escape, Menu and Tab go first to the newest live back-step
 * object. LoadNextScene aborts the worker, saves, clears the lists and loads NextSceneName.
 */
using UnityEngine;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;

/// <summary>
/// Game manager.
/// 게임에서 필수적으로 유지되는 전역 관리자
/// 전투 / 로비 공통적으로 요구되는 기능을 포함하고 있다
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so Instance returns the most recently awakened GameManager and is null before
	/// any Awake.
	/// </summary>
	private static GameManager instance = null;
	
	/// <summary>
	/// addEnemyUnit appends to this list, UnitValueList and EnemySearchList together, and
	/// removeEnemyUnit removes from all three, so they hold the same units though not always at
	/// matching indices.
	/// </summary>
	public static List<Transform>	EnemyUnitList = new List<Transform>();
	public static List<Searching>	EnemySearchList = new List<Searching>();
	/// <summary>
	/// Rebuilt every FixedUpdate with the enemies that were exposed and are ship or fighter grade;
	/// getExposedEnemyUnit picks from it.
	/// </summary>
	public static List<Searching> 	EnemyExposedSearchList = new List<Searching>();
	/// <summary>
	/// Rebuilt every FixedUpdate from EnemySearchList and read by the worker thread in
	/// CheckSearching; PlayerSearchInfoList works the same way for the player side.
	/// </summary>
	public static List<SearchInfo>	EnemySearchInfoList = new List<SearchInfo>();
	/// <summary>
	/// Shared by both sides; getUnitValueByIndex searches it.
	/// </summary>
	public static List<UnitValue>	UnitValueList = new List<UnitValue>();
    public static List<Transform> PlayerUnitList = new List<Transform>();
	public static List<Searching>	PlayerSearchList = new List<Searching>();
	public static List<SearchInfo>	PlayerSearchInfoList = new List<SearchInfo>();
	
	/// <summary>
	/// Keyed by UnitName; OnUnitTab calls OnSelect on every non-null listener under the tapped
	/// unit's name.
	/// </summary>
	public static Dictionary<string, List<UnitSelectEventListener>> UnitSelectEventList = 
		new Dictionary<string, List<UnitSelectEventListener>>();
	/// <summary>
	/// Keyed by TagForCount; checkTagCount reports the current count to every listener under a tag
	/// whenever that tag's count changes.
	/// </summary>
	public static Dictionary<string, List<UnitCountLimitListener>> UnitCountLimitList = 
		new Dictionary<string, List<UnitCountLimitListener>>();
	
	/// <summary>
	/// Running count per tag, raised by AddTagForCount, lowered by RemoveTagForCount but never
	/// below zero, and emptied by Clear.
	/// </summary>
	static private Dictionary<string, int> 	UnitCountStackList = 
		new Dictionary<string, int>();
	
	/// <summary>
	/// Overwritten in Awake from PlayerPrefs; a missing key reads as 0, which turns the option off.
	/// </summary>
	public static bool		TurnOnDamageNumber = true;
	public static bool		TurnOnSpeechBubble = true;
		
	public Transform 		HideBuildButton = null;
	public bool				GameControlActive = true;
	
	public bool				Pause = false;
	/// <summary>
	/// Raised by both add methods, lowered by both remove methods, reset to 0 by Clear.
	/// </summary>
	public static int 		UnitCount = 0;		// 게임내 모든 유닛의 수
	public static string 	NextSceneName = string.Empty; // 다음 씬의 이름
	
	// 미션 완료 화면에서 표시될 보상의 정보
	public static string 	RewardContents = string.Empty;
	public static int 		RewardResource = 0;
	public static bool 		IsMissionClear = false;
	public static bool		IsMissionFail = false;
	public static float 	MissionFailTime = 0;
	/// <summary>
	/// Sum of UnitLimitValue over registered player units rather than a head count; units worth 2
	/// and 3 give 5.
	/// </summary>
	public static int		CurrentPlayerUnitCount = 0;
	
	// 이펙트를 위한 풀
	public static SpawnPool EffectPool = null;
	// 언어 설정
	[HideInInspector] public string Language = "Korean";
	
	public int 				PlayerUnitMaxLimit = 50;
	public static int EnemyLevel = 0;
	public static GameObject AfterMissionFsmPrefab = null;
	/// <summary>
	/// Non-null while a CheckSearching pass runs; FixedUpdate starts no new pass until the worker
	/// sets it back to null.
	/// </summary>
	protected Thread		mThread = null;
	public GameObject AlertDialogPrefab;
	public GameObject BattleExitDialogPrefab;
	

	/// <summary>
	/// Stack of objects that get the back key before anything else; the newest entry is last.
	/// </summary>
	private List<GameObject> mBackStepList = new List<GameObject>();
	
	private float mMasterVolume = 1.0f;
	/// <summary>
	/// Setting this also pushes the value to AudioListener.volume, so the change is heard at once.
	/// </summary>
	public float MasterVolume
	{
		get
		{
			return mMasterVolume;
		}
		set
		{
			mMasterVolume = value;
			AudioListener.volume = MasterVolume;
		}
	}
	
	public float SFXVolume = 1.0f;
	
	/// <summary>
	/// Seconds left in the lobby double-press window; mIsWaitQuit stays true until this reaches 0.
	/// </summary>
	float mWaitForQuit = 0f;
	bool mIsWaitQuit = false;
	
	/// <summary>
	/// Loads the display toggles and language from PlayerPrefs, applies the volumes, keeps the
	/// screen awake and creates the "Effect" pool only if none exists; when the pool already
	/// exists, EffectPool keeps its earlier static value.
	/// </summary>
	void Awake()
	{
		Singleton<AndroidGoogleAnalytics>.Instance.SendView( SceneManager.GetActiveScene().name );
		
		if(PlayerPrefs.GetInt("TurnOnDamageNumber", 0) == 0) TurnOnDamageNumber = false;
		else TurnOnDamageNumber = true;

		if(PlayerPrefs.GetInt("TurnOnSpeechBubble", 0) == 0) TurnOnSpeechBubble = false;
		else TurnOnSpeechBubble = true;
		
		string lang = PlayerPrefs.GetString("Language");
		// An empty stored value, including a missing key, leaves Localization.language unchanged.
		if(lang != null && lang.Length > 0)
			Localization.language = lang;
		
		instance = this;
		SoundManager.SetVolumeSFX(SFXVolume);
		AudioListener.volume = MasterVolume;

		// 절전 모드
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		if(!PoolManager.Pools.ContainsKey("Effect")){
			EffectPool = PoolManager.Pools.Create("Effect");
		}
	}
			
	public static GameManager Instance
	{
		get
		{
			return instance;
		}
	}
	
	public void addBackStep(GameObject target){
		mBackStepList.Add(target);
	}
	
	/// <summary>
	/// Drops the newest entry whatever object it is; does nothing when the stack is empty.
	/// </summary>
	public void popBackStep(){
		if(mBackStepList.Count > 0){
			mBackStepList.RemoveAt(mBackStepList.Count - 1);
		}
	}
	
	public void Update()
	{
		// Counts down the 2.5 second window opened by the first lobby back press; once it runs
		// out, the next press starts a new window instead of quitting.
		if(mIsWaitQuit){
			mWaitForQuit -= Time.deltaTime;
			if(mWaitForQuit <= 0f){
				mIsWaitQuit = false;
			}
		}
		
		// GUI에 의해 어느때라도 창이 닫혀야 하는 상황이 되면 해당 키를 누르는 입력이 감지된 것으로 간주하게 한다
		KeyCode key = KeyCode.Dollar;
		// KeyCode.Dollar marks that no key was pressed; only one key is handled per frame, with
		// Escape ahead of Menu and Menu ahead of Tab.
		if(Input.GetKeyDown(KeyCode.Escape)) key = KeyCode.Escape;
		else if(Input.GetKeyDown(KeyCode.Menu)) key = KeyCode.Menu;
		else if(Input.GetKeyDown(KeyCode.Tab)) key = KeyCode.Tab;
		
		if(key == KeyCode.Dollar) return;
		
		if(mBackStepList.Count > 0){
			// Walks from the newest entry, removes entries whose object was destroyed, and sends
			// KeyDown only to the first live one, which ends the handling.
			for(int i = mBackStepList.Count - 1; i >=0; i--){
				GameObject target = mBackStepList[i];
				if(target == null){
					mBackStepList.RemoveAt(i);
				} else{
					target.SendMessage("KeyDown", key, SendMessageOptions.DontRequireReceiver);
					return;
				}
			}
		}
		
		// Reached only when the stack was empty or held nothing but destroyed objects.
		if(mBackStepList.Count < 1){
			if(key == KeyCode.Menu || key == KeyCode.Tab){
				if(MenuRoot.Instance != null)
					MenuRoot.Instance.KeyDown(key);
				return;
			}
			
			
			// The lobby is detected by the scene name containing "loby" in any case; the first
			// press shows a toast, and a second press within 2.5 seconds quits.
			if(SceneManager.GetActiveScene().name.ToLower().Contains("loby")){
				if(! mIsWaitQuit){
					mIsWaitQuit = true;
					mWaitForQuit = 2.5f;
					AndroidToast.ShowToastNotification(Localization.Get("ID_PRESS_BACK_AGAIN"), 1);
				} else{
					Application.Quit();
				}
			} else{
				// In every other scene, Escape opens the battle exit dialog under HUDRoot.
				if(BattleExitDialogPrefab != null)
					NGUITools.AddChild(HUDRoot.go, BattleExitDialogPrefab);
			}
		}
	}
	
	/// <summary>
	/// Resets the unit counters, the unit and search lists and the tag counts; LoadNextScene calls
	/// it only after the worker thread has been stopped.
	/// </summary>
	public void Clear()
	{
		HideBuildButton = null;
		
		UnitCount = 0;
		CurrentPlayerUnitCount = 0;
		EnemyUnitList.Clear();
		EnemySearchList.Clear();
		EnemyExposedSearchList.Clear();
		UnitValueList.Clear();

		PlayerUnitList.Clear();
		PlayerSearchList.Clear();
		UnitCountStackList.Clear();
    }
    
    /// <summary>
    /// 다음 씬을 설정
    /// </summary>
    /// <param name="sceneName">Scene name.</param>
    public static void SetNextScene(string sceneName)
    {
		// Only stored; LoadNextScene loads it, and LobyLoad records a stage clear under this name.
		NextSceneName = sceneName;
    }

    /// <summary>
    /// 다음 씬으로 전환
    /// </summary>
    public void LoadNextScene()
    {
		// The search thread is aborted before Clear so it does not iterate lists while they are
		// being emptied.
		// The worker clears mThread when it finishes, so it is read once.
		Thread searchThread = mThread;
		if(searchThread != null){
			searchThread.Abort();
			mThread = null;
		}
		
		// Saving happens before Clear, while the unit lists are still filled.
		SaveLoadManager.SaveSaveData();
		
    	Clear();

		// With an empty name the data is still saved and cleared, but the current scene stays
		// loaded.
		if(NextSceneName.Length > 0){
			SceneManager.LoadScene(NextSceneName);
		}
    }

	/// <summary>
	/// Runs on the worker thread started by FixedUpdate. Each non-null player info has its
	/// calculating set cleared and is checked against every enemy info, and then each enemy info
	/// against every player info. Counts are read once at the start, and an exception ends the pass
	/// quietly. Both paths null mThread so that the next FixedUpdate can start another pass.
	/// </summary>
	private void CheckSearching()
	{
		try
		{
			int unitCount = PlayerSearchInfoList.Count;
			int enemyCount = EnemySearchInfoList.Count;
			
			SearchInfo parent;
			for(int i = 0; i < unitCount; i++) {
				parent = PlayerSearchInfoList[i];
				if(parent == null) continue;
					
				parent.CalculatingInRangeUnitList.Clear();
					
				for(int j = 0; j < enemyCount; j++) {
					parent.checkSearching(EnemySearchInfoList[j]);
				}
			}
			
			for(int i = 0; i < enemyCount; i++) {
				parent = EnemySearchInfoList[i];
				if(parent == null) continue;
				
				parent.CalculatingInRangeUnitList.Clear();
					
				for(int j = 0; j < unitCount; j++) {
					parent.checkSearching(PlayerSearchInfoList[j]);
				}
			}
			
			mThread = null;
		}
		catch(System.Exception)
		{
			mThread = null;
		}
	}
	
	/// <summary>
	/// Main-thread side of the search. It skips the frame while a pass is running. Otherwise it
	/// fixes each unit's position for the worker, publishes the exposure flag gathered since the
	/// last pass and resets it, then rebuilds the info lists and starts a new pass.
	/// </summary>
	private void FixedUpdate()
	{
		if(mThread != null) return;

		int unitCount = PlayerSearchList.Count;
		int enemyCount = EnemySearchList.Count;
			
		PlayerSearchInfoList.Clear();
		Searching searching;
		Dictionary<Transform, float> temp;
		for(int i = 0; i < unitCount; i++) {
			searching = PlayerSearchList[i];
			// Entries whose Searching or OwnTransform is gone are skipped, so they take no part in
			// the pass.
			if(searching == null || searching.Info.OwnTransform == null) continue;
			searching.Info.fixPosition();
			searching.setIsExposed(searching.Info.IsExposed);
			searching.Info.IsExposed = false;
			
			PlayerSearchInfoList.Add(searching.Info);
			
			// Double buffer: the set the finished pass filled becomes InRangeUnitList for game
			// code to read, and the old one goes back to the info to be cleared and refilled by
			// the next pass.
			temp = searching.InRangeUnitList;
			searching.InRangeUnitList = searching.Info.CalculatingInRangeUnitList;
			searching.Info.CalculatingInRangeUnitList = temp;
		}
		
		EnemySearchInfoList.Clear();
        EnemyExposedSearchList.Clear();
		for(int i = 0; i < enemyCount; i++) {
			searching = EnemySearchList[i];
            if (searching == null || searching.Info.OwnTransform == null) continue;
			searching.Info.fixPosition();
            searching.setIsExposed(searching.Info.IsExposed);
            
            // Only exposed ship or fighter enemies can be picked by getExposedEnemyUnit.
            if (searching.Info.IsExposed && (searching.Info.Grade & (UnitValue.ShipGrade.SHIPS | UnitValue.ShipGrade.FIGHTER)) > 0)
            {
                EnemyExposedSearchList.Add(searching);
            }

            // Exposure is cleared after it is read, so a unit stays exposed only if something sets
            // IsExposed again before the next FixedUpdate.
            searching.Info.IsExposed = false;
			EnemySearchInfoList.Add(searching.Info);
			
			temp = searching.InRangeUnitList;
			searching.InRangeUnitList = searching.Info.CalculatingInRangeUnitList;
			searching.Info.CalculatingInRangeUnitList = temp;
		}
		
		// The thread is created after both info lists are complete, so the worker never sees them
		// half built.
		mThread = new Thread(CheckSearching);
		mThread.Priority = System.Threading.ThreadPriority.Lowest;
		mThread.Start();
	}

	/// <summary>
	/// 태그 이벤트 확인
	/// </summary>
	/// <param name="tag">Tag.</param>
	public static void checkTagCount(string tag)
	{
		// -1 means the build-complete count has not been computed yet; it is computed at most once
		// per call and shared by every listener that needs it.
		int count = -1;
		if(UnitCountLimitList.ContainsKey(tag)){
			List<UnitCountLimitListener> list = UnitCountLimitList[tag];
			foreach(UnitCountLimitListener l in list){
				if(l.CountOnlyBuildComplete){
					if(count < 0){
						count = 0;
						// Counts only player units whose TagForCount matches and whose build is
						// complete; enemy units are not included in this count.
						foreach(Searching s in PlayerSearchList){
							if(s == null || s.getUnitValue() == null) continue;
							
							if(s.getUnitValue().TagForCount.CompareTo(tag) != 0) continue;
							
							if(s.getUnitValue().IsBuildComplete){
								count++;
							}
						}
					}
					l.onCurrentUnitCount(count);
				} else{
					// Other listeners get the running tag count, or 0 for a tag never seen.
					if(UnitCountStackList.ContainsKey(tag))
						l.onCurrentUnitCount(UnitCountStackList[tag]);
					else
						l.onCurrentUnitCount(0);
				}
			}
		}
	}
	
	/// <summary>
	/// 태그 수 통계에 +1
	/// </summary>
	/// <param name="tag">Tag.</param>
	public static void AddTagForCount(string tag)
	{
		// Empty tags are ignored; the first add of a tag sets its count to 1.
		if(tag.Length > 0){
			if(UnitCountStackList.ContainsKey(tag)){
				UnitCountStackList[tag] ++;
			} else{
				UnitCountStackList[tag] = 1;
			}
			checkTagCount(tag);
		}
	}
	
	/// <summary>
	/// 태그 수 통계에 -1
	/// </summary>
	/// <param name="tag">Tag.</param>
	public static void RemoveTagForCount(string tag)
	{
		if(tag.Length > 0){
			if(UnitCountStackList.ContainsKey(tag)){
				UnitCountStackList[tag] --;
				// The count never goes below 0, and removing an unknown tag creates it at 0;
				// listeners are notified in both cases.
				if(UnitCountStackList[tag] < 0) UnitCountStackList[tag] = 0;
			} else{
				UnitCountStackList[tag] = 0;
			}
			checkTagCount(tag);
		}
	}
	
	/// <summary>
	/// 현재 카운트 되어있는 태그 수
	/// </summary>
	/// <returns>The unit count by tag.</returns>
	/// <param name="tag">Tag.</param>
	public static int getUnitCountByTag(string tag)
	{
		// Returns 0 for a tag that was never counted.
		if(UnitCountStackList.ContainsKey(tag)) 
			return UnitCountStackList[tag];
		
		return 0;
	}
	
	/// <summary>
	/// 적 유닛 리스트에 유닛을 추가한다
	/// </summary>
	/// <param name="unit">Unit.</param>
	public static void addEnemyUnit(Transform unit)
	{
		// A unit already in the list is ignored, so adding twice does not count twice.
		if(EnemyUnitList.Contains(unit)) return;
		
		EnemyUnitList.Add(unit);
		UnitValue unitValue = unit.GetComponent<UnitValue>();
		UnitValueList.Add(unitValue);
		EnemySearchList.Add(unit.GetComponent<Searching>());
		UnitCount++;
		
		// Ship or fighter enemies other than "EGG" are handed to the main AI, if present, and sent near
		// a random platform. Integer Random.Range gives offsets -4..3, so a platform at (10, 20)
		// yields x 6..13 and y 16..23.
		if((unitValue.Grade & (UnitValue.ShipGrade.SHIPS | UnitValue.ShipGrade.FIGHTER)) > 0
            && EnemyMainAI.MainAI != null
            && unitValue.UnitName.CompareTo("EGG") != 0){
			EnemyMainAI.MainAI.WaitingUnitList.Add(unitValue.unit);
			SearchInfo pf = EnemyMainAI.MainAI.getRandomEnemyPlatform();
			if(pf != null){
				unitValue.unit.destination.TargetPos = new Vector3(pf.FixPosition.x + UnityEngine.Random.Range(-4, 4), pf.FixPosition.y + UnityEngine.Random.Range(-4, 4), 0);
			}
		}
		
		// Counting the tag runs checkTagCount, which updates that tag's listeners at once.
		AddTagForCount(unitValue.TagForCount);
	}
	
	/// <summary>
	/// 적 유닛 리스트에서 유닛을 제거한다
	/// </summary>
	/// <param name="unit">Unit.</param>
	public static void removeEnemyUnit(Transform unit) 
	{
		// Unknown units are ignored, so removing twice does not lower the counts twice.
		if(! EnemyUnitList.Contains(unit)) return;
		
		EnemySearchList.Remove(unit.GetComponent<Searching>());
		
		UnitValue unitValue = unit.GetComponent<UnitValue>();
		UnitValueList.Remove(unitValue);
		EnemyUnitList.Remove(unit);
		UnitCount--;
		
		RemoveTagForCount(unitValue.TagForCount);
	}
	
	/// <summary>
	/// 아군 유닛 리스트에 유닛을 추가한다
	/// </summary>
	/// <param name="unit">Unit.</param>
	public static void addPlayerUnit(Transform unit)
	{
		if(PlayerUnitList.Contains(unit)) return;
		
		PlayerUnitList.Add(unit);
		PlayerSearchList.Add(unit.GetComponent<Searching>());
		UnitValue unitValue = unit.GetComponent<UnitValue>();
		UnitValueList.Add(unitValue);
		UnitCount++;
		
		// Adds the unit's limit value, not 1; removePlayerUnit subtracts the same amount.
		CurrentPlayerUnitCount += unitValue.UnitLimitValue;
		
		AddTagForCount(unitValue.TagForCount);
	}
	
	/// <summary>
	/// 아군 유닛 리스트에서 유닛을 제거한다
	/// </summary>
	/// <param name="unit">Unit.</param>
	public static void removePlayerUnit(Transform unit) 
	{
		if(! PlayerUnitList.Contains(unit)) return;
		
		PlayerSearchList.Remove(unit.GetComponent<Searching>());
		
		UnitValue unitValue = unit.GetComponent<UnitValue>();
		UnitValueList.Remove(unitValue);
		PlayerUnitList.Remove(unit);
		UnitCount--;
		
		CurrentPlayerUnitCount -= unitValue.UnitLimitValue;
		RemoveTagForCount(unitValue.TagForCount);
		
		// If the removed unit was selected, the selection is cleared, and in the lobby its upgrade
		// button, leave-fleet target and skill layout are reset.
		if(Instance.TapTargetUnit == unit){
			Instance.TapTargetUnit = null;
			if(LobyUI.Instance != null){
				LobyUI.Instance.UpgradeButton.gameObject.SetActive(false);
				LeaveFleetButton.Instance.setTargetUnit(null);
				UnitSkillLayout.Instance.hide();
			}
		}
	}

	/// <summary>
	/// 아군 함대중 플래그쉽을 찾아 반환한다
	/// </summary>
	/// <returns>아군 유닛 리스트에 있는 플래그쉽</returns>
	public Transform getPlayerFlagShip()
	{
		// Returns the first unit in list order that has a FlagShip component, or null if none
		// does.
		Transform unit = null;
		for(int i = 0; i < PlayerUnitList.Count; i++){
			unit = PlayerUnitList[i];
			if(unit != null && unit.GetComponent<FlagShip>() != null){
				return unit;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 아군 유닛 리스트에서 특정 이름의 플레이어를 반환
	/// </summary>
	/// <returns>The player unit by name.</returns>
	/// <param name="unitName">Unit name.</param>
	public Transform getPlayerUnitByName(string unitName)
	{
		Transform unit = null;
		for(int i = 0; i < PlayerUnitList.Count; i++){
			unit = PlayerUnitList[i];
			if(unit != null && unit.GetComponent<UnitValue>().UnitName.CompareTo(unitName) == 0){
				return unit;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Counts units whose UnitName compares equal to unitName; with needBuildComplete, units whose
	/// build is not complete are skipped. The enemy variant never asks for that.
	/// </summary>
	private int getUnitCountByUnitName(List<Transform> unitList, string unitName, bool needBuildComplete = false){
		int count = 0;
		foreach(Transform unit in unitList){
			if(unit != null){
				UnitValue uv = unit.GetComponent<UnitValue>();
				if(needBuildComplete && ! uv.IsBuildComplete) continue;
				if(uv != null && uv.UnitName.CompareTo(unitName) == 0){
					count ++;
				}
			}
		}
		return count;
	}
	public int getPlayerUnitCountByUnitName(string name, bool needBuildComplete = false){
		return getUnitCountByUnitName(GameManager.PlayerUnitList, name, needBuildComplete);
	}
	public int getEnemyUnitCountByUnitName(string name){
		return getUnitCountByUnitName(GameManager.EnemyUnitList, name);
	}
	
	/// <summary>
	/// Matches by the text form of Grade compared with gradeName.
	/// </summary>
	private int getUnitCountByGradeName(List<Transform> unitList, string gradeName){
		int count = 0;
		foreach(Transform unit in unitList){
			if(unit != null){
				UnitValue uv = unit.GetComponent<UnitValue>();
				if(uv != null && uv.Grade.ToString().CompareTo(gradeName) == 0){
					count ++;
				}
			}
		}
		return count;
	}
	public int getPlayerUnitCountByGradeName(string name){
		return getUnitCountByGradeName(GameManager.PlayerUnitList, name);
	}
	public int getEnemyUnitCountByGradeName(string name){
		return getUnitCountByGradeName(GameManager.EnemyUnitList, name);
	}

	/// <summary>
	/// Set by OnBuildButtonTab and cleared by HideBuild or delayHideZone; while set, taps are used
	/// for building.
	/// </summary>
	public Transform SelectedBuildButton = null;
	/// <summary>
	/// The current player selection; it is set only in OnUnitTab.
	/// </summary>
	public Transform TapTargetUnit = null;

	/// <summary>
	/// 건조 버튼이 눌렸을 때 버튼을 선택 상태로 두고 건조 영역을 표시한다
	/// </summary>
	/// <param name="buildButton">Build button.</param>
	public void OnBuildButtonTab(Transform buildButton)
	{
		// Clears any multi-selection and shows the warp zones where a unit can be placed.
		SelectedBuildButton = buildButton;
		MultiSelection.clear();
		WarpRegion.ShowZone();
	}

	/// <summary>
	/// 필드 PressEvent가 발생했을 때 일정 조건을 만족하면 해당 좌표에 대한 입력/스킬 등을 실행한다
	/// </summary>
	/// <param name="worldPos">World position.</param>
	public void OnFieldPressing(Vector3 worldPos)
	{
		// Presses reach the selected unit only when no build button is selected.
		if(! GameControlActive) return;
		
		// 함선 버튼을 통해 유닛을 생성시키려는 상태가 아닐때
		if(SelectedBuildButton == null){
			// 이미 타깃이 된 유닛이 있을 때 (유닛 선택 상태)
			if(TapTargetUnit != null){
				TapTargetUnit.GetComponent<Unit>().onFieldPressing(worldPos);
			}
		}
	}
	
	/// <summary>
	/// 필드 TapEvent가 발생했을 때 일정 조건을 만족하면 해당 좌표에 대한 입력/스킬 등을 실행한다
	/// </summary>
	/// <param name="worldPos">World position.</param>
	public void OnFieldTab(Vector3 worldPos)
    {
		if(! GameControlActive) return;
		// The tap listener is notified before any build or skill handling.
		FieldUnitTapListener.fieldTapTrigger();
		
		// A selected build button takes the tap; otherwise a destroyed selected unit is
		// deselected, and a selected unit with a usable skill gets it, sent through MultiManager
		// when FirstRun.isInit() is true and used directly otherwise.
		if(!handleTapOnSelectButton(worldPos)
		   && TapTargetUnit != null){
			Unit unit = TapTargetUnit.GetComponent<Unit>();
			
			if(unit == null) return;

			if(unit.unitValue.IsDestroyed){
				TapTargetUnit = null;
				if(LobyUI.Instance != null)
					LobyUI.Instance.UpgradeButton.gameObject.SetActive(false);
			} else if(unit.isSkillAvailable()){
				if(FirstRun.isInit())
					MultiManager.Instance.SendUnitSkill(unit, worldPos);
				else
					unit.onFieldTab(worldPos);
			}
		}
		
		// Each tap gets a new id, and delayHideZone hides the zones only if no later tap happened:
		// taps at 0s (id 1) and 1s (id 2) mean the first wait, ending at 1.5s, does nothing, and
		// the second hides at 2.5s.
		mHideDelayID ++;
		if(SelectedBuildButton != null){
			StartCoroutine(delayHideZone(mHideDelayID));
		}
    }
	
	private int mHideDelayID = 0;
	private IEnumerator delayHideZone(int delayID){
		yield return new WaitForSeconds(1.5f);
		if(mHideDelayID == delayID){
			WarpRegion.HideZone();
			SelectedBuildButton = null;
		} 
	}
	
	// 선택한 (건조 버튼 같은) 버튼 처리
	private bool handleTapOnSelectButton(Vector3 pos){
		// While a build button is selected the tap is always taken, even outside every region,
		// where no unit is called; with no regions a unit can be called anywhere.
		if(SelectedBuildButton != null){
			// 선택한 영역이 따로 없을 시
			if(WarpRegion.RegionList.Count == 0){
				SelectedBuildButton.GetComponent<BuildButton>().callUnit(pos);
			} else{
				// 선택한 영역 내 조사
				foreach(WarpRegion wr in WarpRegion.RegionList){
					if(wr.isInPosition(pos)){
						// 버튼에 부착된 건조 스크립트 실행
						SelectedBuildButton.GetComponent<BuildButton>().callUnit(pos);
						// Only the first region that holds the point triggers a call.
						break;
					}
				}
			}
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 유닛 TapEvent가 발생했을 때 일정 조건을 만족하면 해당 좌표에 대한 입력/스킬 등을 실행한다
	/// </summary>
	/// <param name="worldPos">World position.</param>
	public void OnUnitTab(Transform tapTarget, Vector3 worldPos)
	{
		if(! GameControlActive) return;
		
		// Build mode takes unit taps too, so the tapped unit is not selected.
		if(handleTapOnSelectButton(worldPos)) return;

		FieldUnitTapListener.unitTapTrigger();

		Unit unit = tapTarget.GetComponent<Unit>(); 
		// Only a PLAYER-side unit that is neither halted nor destroyed becomes the selection.
		if(! unit.IsHalt && unit.unitValue.Side == UnitValue.TeamSide.PLAYER && ! unit.unitValue.IsDestroyed){
			HideBuild();
			
			// 만약 샥스를 선택했을 때 업그레이드가 가능하다면 업그레이드 버튼 활성화
			TapTargetUnit = tapTarget;
			if(LobyUI.Instance != null){
				if(unit.unitValue.UpgradeTree != null)
					LobyUI.Instance.UpgradeButton.gameObject.SetActive(true);
				else
					LobyUI.Instance.UpgradeButton.gameObject.SetActive(false);
			}
			
			// When no non-null listener exists for this unit name, UnitSelectEventListener.Clear
			// is called instead.
			if(UnitSelectEventList.ContainsKey(unit.unitValue.UnitName)){
				bool hasOnSelect = false;
				foreach(UnitSelectEventListener l in UnitSelectEventList[unit.unitValue.UnitName]){
					if(l != null){
						hasOnSelect = true;
						l.OnSelect();
					}
				}
				if(! hasOnSelect) UnitSelectEventListener.Clear();
			} else{
				UnitSelectEventListener.Clear();
			}
		}
			
		// Tapping any non-enemy unit clears the multi-selection, even one that could not be
		// selected.
		if(unit.unitValue.Side != UnitValue.TeamSide.ENEMY)
			MultiSelection.clear();
	}
	
	/// <summary>
	/// 빌드 버튼 / 빌드 영역 UI 숨김
	/// </summary>
	public void HideBuild(){
		// Finds the button panel under HUDRoot at one of two paths the first time and keeps it,
		// then plays its tweens forward to hide it.
		WarpRegion.HideZone();
		SelectedBuildButton = null;
		
		if(HideBuildButton == null)
			HideBuildButton = HUDRoot.go.transform.Find("LeftButtons");
		if(HideBuildButton == null)
			HideBuildButton = HUDRoot.go.transform.Find("UnitInfo/LeftButtons");
		
		if(HideBuildButton == null) return;
		
		UIPlayTween[] tweens = HideBuildButton.GetComponents<UIPlayTween>();
		foreach(UIPlayTween tw in tweens){
			tw.Play(true);
		}
	}
	
	/// <summary>
	/// 샥스를 업그레이드 한다
	/// </summary>
	public void TargetUnitUpgrade(Transform upUnit, float needResource)
	{
		// Needs a selection and at least needResource; the selected unit is destroyed and upUnit
		// is spawned at its x and y with z set to 0, and then the cost is deducted.
		if(TapTargetUnit == null || needResource > ResourceManager.Instance.CurrentResource) return;
		
		UnitSkillLayout.Instance.hide();
		
		Vector3 pos = new Vector3(TapTargetUnit.position.x, TapTargetUnit.position.y, 0);
		Destroy(TapTargetUnit.gameObject);
		TapTargetUnit = null;
	
		if(LobyUI.Instance != null)
			LobyUI.Instance.UpgradeButton.gameObject.SetActive(false);
		
		Instantiate(upUnit, pos, Quaternion.identity);
		
		ResourceManager.Instance.CurrentResource -= needResource;
	}

	public void DestroyRandomEnemyUnit()
	{
		if(EnemyUnitList.Count < 1) return;
		
		// The integer Random.Range excludes the upper bound, so any index in the list can be
		// chosen.
		int randomIndex = Random.Range(0, EnemyUnitList.Count);
		
		Transform unit = EnemyUnitList[randomIndex];
		
		if(unit == null) return;
		
		UnitValue unitValue = unit.GetComponent<UnitValue>();
		if(unitValue != null){
			// Only sets health to 0; the unit is not removed from the lists here.
			unitValue.HealthPoint = 0;
		}
	}
	
	/// <summary>
	/// 좌표가 가지는 볼륨값을 돌려줌
	/// </summary>
	/// <returns>The volume by position.</returns>
	/// <param name="pos">카메라 시점이 보는 좌표와의 차이</param>
	/// <param name="min">줄일 수 있는 최저 볼륨</param>
	public static float getVolumeByPosition(Vector3 pos, float min = 0f){
		// Zoom term: an orthographic size of 10 gives 5, so 0.375; Manhattan distance 5 gives
		// 0.35; the volume is 0.725. The result has no upper cap and is floored at min.
		float camSize = Mathf.Max(Camera.main.orthographicSize, 5f) - 5f;
		Vector3 cameraPos = Camera.main.transform.position;
		float xLength = (cameraPos.x > pos.x) ? (cameraPos.x - pos.x) : (pos.x - cameraPos.x);
		float yLength = (cameraPos.y > pos.y) ? (cameraPos.y - pos.y) : (pos.y - cameraPos.y);
		float distance = Mathf.Abs(xLength) + Mathf.Abs(yLength);

		float zoomVolume = (20f - camSize) * 0.025f;
		float distanceVolume = (15f - distance) * 0.035f;
		
		float volume = zoomVolume + distanceVolume;
		return Mathf.Max(volume, min);
	}
	
	PlayMakerFSM mReceiverOnMissionSuccessClose = null;
	string mOnMissionSuccessCloseEventName = "OnMissionSuccessClose";
	/// <summary>
	/// Does nothing until a receiver has been registered.
	/// </summary>
	public void onMissionSuccessClose(){
		if(mReceiverOnMissionSuccessClose != null){
			mReceiverOnMissionSuccessClose.SendEvent(mOnMissionSuccessCloseEventName);
		}
	}
	
	public void setMissionSuccessCloseReceiver(PlayMakerFSM receiver, string eventName){
		mReceiverOnMissionSuccessClose = receiver;
		// A null eventName keeps the name used before.
		if(eventName != null) mOnMissionSuccessCloseEventName = eventName;
	}
	
	// 람다령 사악한 빛 레이드 관련
	public GameObject getExposedEnemyUnit(){
		// Picks uniformly among enemies exposed in the latest FixedUpdate, or returns null if
		// there are none.
		if(EnemyExposedSearchList.Count < 1) return null;
		
		return EnemyExposedSearchList[UnityEngine.Random.Range(0, EnemyExposedSearchList.Count)].gameObject;
	}
	
	public static void showAlert(string message)
	{
		// The message is stored even when no GameManager exists, and the dialog opens only if one
		// does.
		AlertDialog.AlertMessage = message;
		if(Instance != null)
			NGUITools.AddChild(HUDRoot.go, Instance.AlertDialogPrefab);
	}
	
	public static void showLog(string message)
	{
		if(Log.Instance != null){
			Log.Instance.addLog(message);
		}
	}
	
	public static void showLogEmptyLine(float lineGap)
	{
		if(Log.Instance != null){
			Log.Instance.addEmptyLine(lineGap);
		}
	}
	
	/// <summary>
	/// Linear search returning the first match, or null if there is none.
	/// </summary>
	public UnitValue getUnitValueByIndex(uint index){
		for(int i = 0; i < UnitValueList.Count; i ++){
			if(UnitValueList[i].UnitIndex == index) return UnitValueList[i];
		}
		return null;
	}
}
