/*
 * Maintains a coarse grid over a fixed world rectangle that summarises where enemy and player
 * units stand, and answers AI queries about attack targets, defence, building spots and which unit
 * to spawn next. Start sizes the grid, and makeGridUI creates its cells. Each time no pass is
 * running, FixedUpdate snapshots the GameManager's unit lists, publishes copies of the last
 * finished pass's dirty cells into mGridComplete and starts a worker thread. The worker,
 * makingGrid, refills the cells, gathers the dirty ones and groups player-held cells under target
 * numbers, then clears mThread. The query methods read mGridComplete, so they always see the last
 * finished pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using HutongGames.PlayMaker;

using UnityEngine;

public class EnemyMainAI : MonoBehaviour {
		/// <summary>
		/// Set in Awake from GameManager.EnemyLevel, or to 0 when that is not positive; after that,
		/// only setUnitLevel with a positive level changes it.
		/// </summary>
		public static int EnemyUnitLevel;
		
		public int GridDivideWidthCount = 10;
		public int GridDivideHeightCount = 20;
		public bool IsDebug = true;

		protected Thread mThread;
		/// <summary>
		/// World rectangle the grid covers; the defaults give 100 by 200 units, split into 10 by 20
		/// cells of size 10.
		/// </summary>
		public Rect Area = new Rect (-50.0f, -100.0f, 100.0f, 200.0f);
		public List<SearchInfo> EnemySearchInfoList = new List<SearchInfo> ();
		public List<SearchInfo> PlayerSearchInfoList = new List<SearchInfo> ();

		/// <summary>
		/// Indexed x + y * GridDivideWidthCount; the worker thread resets and refills these same
		/// objects on every pass.
		/// </summary>
		private GridInfo[] mGridForThread;
		private List<GridInfo> mGridDirtyList = new List<GridInfo> ();
		public List<Unit> WaitingUnitList = new List<Unit>();

		public Transform TestGridUIPrefab;
		private List<GridInfo> mGridComplete = new List<GridInfo> ();
		private List<GridUI> GridUIList = new List<GridUI> ();
		private int mMaxCount;
		private int mGridWidth, mGridHeight;
		private float mGridWidthHalf, mGridHeightHalf;

		public List<UnitSpwanRate> SpwanRate = new List<UnitSpwanRate> ();
		public int BuildRandomRange = 2;
		public List<UnitSpwanRate> candidate = new List<UnitSpwanRate> ();
		private PlayMakerFSM mFSM;
		public float Magnify;

		public List<GameObject> AvailableUnitList = new List<GameObject>(); 

		private void Awake()
		{
			
				if (GameManager.EnemyLevel > 0) {
						EnemyUnitLevel = GameManager.EnemyLevel;	
				} else {
						EnemyUnitLevel = 0;
				}
				

				MainAI = this;

				if (SpwanRate.Count > 0) {
						foreach(var rate in SpwanRate) {
								// Every rate's prefab must carry a UnitValue; this name links the
								// rate to the Statistics counts used in getRandomSpwanUnit.
								rate.UnitName = rate.UnitPrefab.GetComponent<UnitValue>().UnitName;
						}
				}

				if (IsDebug) {
						EnemyFleetAI[] fleetAiList = GetComponentsInChildren<EnemyFleetAI>();
		
						for(int i = 0; i < fleetAiList.Length; ++i) {
								fleetAiList[i].IsDebug = true;
						}
				}
		}

		private void Start() {
				mMaxCount = GridDivideWidthCount * GridDivideHeightCount;
				mGridForThread = new GridInfo[mMaxCount];

				// Integer division drops any remainder: a 105-wide area with 10 columns gives
				// cells of 10, leaving 5 units uncovered.
				mGridWidth = (int)Area.width / GridDivideWidthCount;
				mGridWidthHalf = mGridWidth * 0.5f;

				mGridHeight = (int)Area.height / GridDivideHeightCount;
				mGridHeightHalf = mGridHeight * 0.5f;

				// Without IsDebug the coroutine never yields, so every cell exists when Start
				// returns; with IsDebug it fills one row per fixed step.
				StartCoroutine (makeGridUI ());
		}

		public static EnemyMainAI MainAI = null;

		public SearchInfo getRandomEnemyPlatform()
		{
				List<SearchInfo> platformList = new List<SearchInfo>();
			
				foreach(SearchInfo searchInfo in EnemySearchInfoList) {
				if (searchInfo.Grade != UnitValue.ShipGrade.PLATFORM) continue;
						platformList.Add(searchInfo);
				}
			
				if (platformList.Count > 0) {
						int rIndex = UnityEngine.Random.Range(0, platformList.Count);
						return platformList[rIndex];
				}

				return null;
		}

		public int getPlayerTotalPower(int target)
		{
				int pTotalPower = 0;
				
				// Sums over every finished cell that carries the order, so passing 0 totals the
				// untargeted cells.
				foreach(GridInfo ginfo in mGridComplete) {
						if (ginfo.TargetOrder != target) continue;
						pTotalPower += ginfo.PlayerTotalPower;
				}

				return pTotalPower;
		}

		public int getTargetNumber(int prevTargetNumber) {
				if (mGridComplete.Count == 0) return 0;

				List<GridInfo> targetList = new List<GridInfo> ();

				bool isSameLast = false;
		
				foreach(GridInfo ginfo in mGridComplete) {
						if (ginfo.TargetOrder <= 0) continue;
						targetList.Add(ginfo);
						
						if (ginfo.TargetOrder == prevTargetNumber) {
								isSameLast = true; 
						}
				}

				if (targetList.Count == 0) return 0;

				// Keeps the previous target while any cell still carries it; otherwise it picks a
				// targeted cell at random, so an order that covers more cells is likelier to be
				// chosen.
				if (prevTargetNumber != 0 && isSameLast) {  
						return prevTargetNumber;
				}
				

				int rIndex = UnityEngine.Random.Range (0, targetList.Count);

				return targetList[rIndex].TargetOrder;
		}

		public int getDefenceTargetNumber()
		{
				if (mGridComplete.Count == 0) return 0;

				GridInfo maxPowerInfo = null;

				List<GridInfo> platformGridList = new List<GridInfo>();

				foreach(GridInfo ginfo in mGridComplete) {
						if (ginfo.IsExistEnemyPlatform || ginfo.IsExistEnemyWorker)  
								platformGridList.Add (ginfo);
				}

				foreach(GridInfo ginfo in platformGridList) {
						// Window of two cells each way, inclusive and clamped at the low edges: a
						// platform at PosX 1 searches columns 0 to 3.
						int mostLeft = Math.Max (0, ginfo.PosX - 2);
						int mostRight = Math.Min (GridDivideWidthCount, ginfo.PosX + 2);
						int mostBack = Math.Max (0, ginfo.PosY - 2);
						int mostFoward = Math.Min (GridDivideHeightCount, ginfo.PosY + 2);
						
						foreach(GridInfo targetInfo in mGridComplete) {
								if (targetInfo.TargetOrder <= 0) continue;
								if (targetInfo.PosX < mostLeft || targetInfo.PosX > mostRight || targetInfo.PosY < mostBack || targetInfo.PosY > mostFoward) continue;
								
								// The strict comparison keeps the first cell found on a power tie,
								// across all platform windows.
								if (maxPowerInfo == null || maxPowerInfo.PlayerTotalPower < targetInfo.PlayerTotalPower) {
										maxPowerInfo = targetInfo;
								}
								
						}
				}

				if (maxPowerInfo == null) return 0;
		
				return maxPowerInfo.TargetOrder;
		}

		public Vector3 getTargetPosition(int targetNumber) 
		{
				int maxPower = 0;
				Vector3 targetPos = new Vector3 (0, 0, -100);

				foreach (GridInfo ginfo in mGridComplete) {
						if (ginfo.TargetOrder != targetNumber) continue;
						// Only a cell with positive player power can win, so the result is (0, 0,
						// -100) when none has any; a found position is the cell centre at z 0.
						if (ginfo.PlayerTotalPower <= maxPower) continue;
						
						maxPower = ginfo.PlayerTotalPower;
						targetPos = new Vector3 (Area.xMin + ginfo.PosX * mGridWidth, Area.yMin + ginfo.PosY * mGridHeight, 0.0f);
				}
				
				return targetPos;
		}


		private void updateTargetOrders () {
				if (mGridDirtyList.Count > 0) {
						// The first element serves as the comparer, so seeds are processed in
						// GridInfo's own ordering.
						mGridDirtyList.Sort(mGridDirtyList[0]); 
				} else return;

				for(int i = 0; i < mGridDirtyList.Count; ++i) {
						GridInfo ginfo = mGridDirtyList[i];

						// Seeds need at least 10 player power and no order yet; a cell already
						// ordered as some seed's neighbour is skipped, so a group is one seed plus
						// its eight neighbours and never spreads further.
						if (ginfo.PlayerTotalPower < 10) continue;			
						if (ginfo.TargetOrder != 0) continue;


						ginfo.TargetOrder = getAvailableIndex(ginfo.PrevTargetOrder);
						setTargetOrderByXY (ginfo.PosX - 1, ginfo.PosY + 1, ginfo.TargetOrder);
						setTargetOrderByXY (ginfo.PosX    , ginfo.PosY + 1, ginfo.TargetOrder);
						setTargetOrderByXY (ginfo.PosX + 1, ginfo.PosY + 1, ginfo.TargetOrder);

						setTargetOrderByXY (ginfo.PosX - 1, ginfo.PosY, ginfo.TargetOrder);
						setTargetOrderByXY (ginfo.PosX + 1, ginfo.PosY, ginfo.TargetOrder);

						setTargetOrderByXY (ginfo.PosX - 1, ginfo.PosY - 1, ginfo.TargetOrder);
						setTargetOrderByXY (ginfo.PosX    , ginfo.PosY - 1, ginfo.TargetOrder);
						setTargetOrderByXY (ginfo.PosX + 1, ginfo.PosY - 1, ginfo.TargetOrder);

				}
		}

		private int getAvailableIndex(int prevTargetOrder)
		{
				// Reuses PrevTargetOrder unless a dirty cell already holds it as its current
				// order.
				if (prevTargetOrder > 0) {
						bool isSame = false;
						foreach(GridInfo ginfo in mGridDirtyList) {
								if (ginfo.TargetOrder == prevTargetOrder) {
										isSame = true;
										break;
								}
						}
						if (!isSame) return prevTargetOrder;
				}
				
				// Otherwise it takes the smallest number from 1 to 99 that no dirty cell holds as
				// a current or previous order: with 1 and 3 previous and 2 current, it returns 4.
				for(int i = 1; i < 100; ++i) {
						bool isSame = false;
						foreach(GridInfo ginfo in mGridDirtyList) {
								if (ginfo.PrevTargetOrder == i || ginfo.TargetOrder == i) {
										isSame = true;
										break;
								}
						}
						if (!isSame) return i;
				}

				return 1;
		}

		private void setTargetOrderByXY (int x, int y, int order)
		{
				if (x < 0 || y < 0) return;
				if (x >= GridDivideWidthCount || y >= GridDivideHeightCount) return;

				int index = x + y * GridDivideWidthCount;
				if (index < 0) return;

				// Never overwrites an order, and marks only cells with player power, which may be
				// below the seed threshold of 10.
				if (mGridForThread[index].TargetOrder != 0) return;
				if (mGridForThread[index].PlayerTotalPower <= 0) return;

				mGridForThread[index].TargetOrder = order;
		}

		private void startThread() {
				mThread = new Thread(makingGrid);
				mThread.Priority = ThreadPriority.Lowest;
				mThread.Start();
		}

		private void makingGrid() {
				// The one-second pause spaces out passes, because FixedUpdate starts the next one
				// only after this method clears mThread.
				Thread.Sleep (1000);

				foreach (var ginfo in mGridForThread) {
						ginfo.reset ();
				}

				foreach (var sInfo in EnemySearchInfoList) {
						if (sInfo.Grade == UnitValue.ShipGrade.LAUNCHVEHICLE) continue;

						// With xMin -50, width 10 and x = 3: (-50 - 3 - 5) / 10 = -5.8, which
						// truncates to -5, giving column 5. That column's rect spans -5..5. A unit
						// more than a cell left of or below the area gets a negative column or row.
						int x = -((int)((Area.xMin - sInfo.FixPosition.x - mGridWidthHalf) / mGridWidth));
						int y = -((int)((Area.yMin - sInfo.FixPosition.y - mGridHeightHalf) / mGridHeight));
						
						if (x < 0 || y < 0) {
								continue;
						}
						
						// With the defaults, x = 46 gives (-50 - 46 - 5) / 10 = -10.1, which
						// becomes column 10; that lies past the last column and is dropped.
						if (x >= GridDivideWidthCount || y >= GridDivideHeightCount) {
								continue;
						}
						
						mGridForThread [x + y * GridDivideWidthCount].addUnit(sInfo);
				}
				
				foreach (var sInfo in PlayerSearchInfoList) {
						if (sInfo.Grade == UnitValue.ShipGrade.LAUNCHVEHICLE) continue;

						int x = -((int)((Area.xMin - sInfo.FixPosition.x - mGridWidthHalf) / mGridWidth));
						int y = -((int)((Area.yMin - sInfo.FixPosition.y - mGridHeightHalf) / mGridHeight));

						if (x < 0 || y < 0) {
								continue;
						}

						if (x >= GridDivideWidthCount || y >= GridDivideHeightCount) {
								continue;
						}

						mGridForThread [x + y * GridDivideWidthCount].addUnit(sInfo);
				}

				// Filled on the worker thread; FixedUpdate reads this list only once mThread is
				// null again.
				mGridDirtyList.Clear ();
				foreach (var ginfo in mGridForThread) {
						if (ginfo.IsDirty) {
								mGridDirtyList.Add (ginfo);
						}
				}
				
				updateTargetOrders ();

				mThread = null;
		}

		private IEnumerator makeGridUI() {
				int index = 0;
				Rect rect = new Rect ();
				for (int j = 0; j < GridDivideHeightCount; ++j) {
						for (int i = 0; i < GridDivideWidthCount; ++i) {
								mGridForThread [index] = new GridInfo ();

								if(IsDebug) {
										GameObject go = Instantiate (TestGridUIPrefab.gameObject);
										GridUIList.Add (go.GetComponent<GridUI>());
										go.transform.position = new Vector3(Area.xMin + i * mGridWidth, Area.yMin + j * mGridHeight);
										Vector3 scale = go.transform.localScale;
										go.transform.localScale = new Vector3(scale.x * mGridWidth, scale.y * mGridHeight);
								}
								

								// The rect extends half a cell around the centre, so with the
								// defaults cell 0 spans -55 to -45 in x.
								rect.Set (Area.xMin + i * mGridWidth - 0.5f * mGridWidth, Area.yMin + j * mGridHeight - 0.5f * mGridHeight, mGridWidth, mGridHeight);

								mGridForThread [index].GridRect = rect;
								mGridForThread [index].Index = index;
								
								mGridForThread [index].PosX = i;
								mGridForThread [index].PosY = j;
								
								++index;
						}

						if(IsDebug)
								yield return new WaitForFixedUpdate();
				}
		}

		private void FixedUpdate() {
				// In debug mode nothing runs until every tile exists, because GridUIList is
				// indexed by cell index below.
				if (!IsDebug || GridUIList.Count == mMaxCount) {
						if (mThread == null) {
								EnemySearchInfoList.Clear ();
								// Fresh copies of GameManager's lists, so the worker iterates
								// lists that later changes to GameManager's lists do not touch.
								EnemySearchInfoList = new List<SearchInfo> (GameManager.EnemySearchInfoList);
								PlayerSearchInfoList.Clear ();
								PlayerSearchInfoList = new List<SearchInfo> (GameManager.PlayerSearchInfoList);

				if(IsDebug) {
				
										foreach (var ginfo in mGridComplete) {
												// Blanks the previous result's tiles first, so cells
												// that are no longer dirty lose their text.
												GridUIList [ginfo.Index].set (null);
										}
								}
								
								mGridComplete.Clear ();
								// Publishes copies of the last finished pass, as the next one resets and
								// refills the cells, then starts it.
								mGridComplete = mGridDirtyList.ConvertAll (ginfo => ginfo.copy ());
								startThread ();
						}
			if(IsDebug) {
						foreach (var ginfo in mGridComplete) {
								GridUIList [ginfo.Index].set (ginfo);
						}
			}
				}
		}

		public void createBuilding(string buildingValuableName, GameObject targetPrefab) {
				Vector3 position = new Vector3(0.0f, 60.0f, 0.0f);
		
				List<Vector2> availableGridList = new List<Vector2>();

				foreach(GridInfo ginfo in mGridComplete) {
						if (!ginfo.IsExistEnemyPlatform) continue;

						// The window spans PosX - R to PosX + R - 1 across and PosY - R/2 to PosY
						// + R - 1 vertically: with R = 2, a platform at (4, 3) adds columns 2 to 5
						// of rows 2 to 4, which is 12 cells.
						int mostLeft = Math.Max(0, ginfo.PosX - BuildRandomRange);
						int mostRight = Math.Min(GridDivideWidthCount, ginfo.PosX + BuildRandomRange);
						int mostBack = Math.Max(0, ginfo.PosY - (int)(BuildRandomRange * 0.5f));
						int mostFoward = Math.Min(GridDivideHeightCount, ginfo.PosY + BuildRandomRange);

						for(int y = mostBack; y < mostFoward; ++y) {
								for(int x = mostLeft; x < mostRight; ++x) {
										availableGridList.Add(new Vector2(x, y));
								}
						}
				}

				if (availableGridList.Count > 0) {
						foreach(GridInfo ginfo in mGridComplete) {
								if (!ginfo.IsExistEnemyPlatform) continue;

								// Removes every copy of each platform cell, so a building never
								// lands on a platform's own cell; overlapping windows leave
								// duplicates, which makes those cells likelier picks.
								Vector3 pos = new Vector3(ginfo.PosX, ginfo.PosY);
								while (availableGridList.Contains(pos))
										availableGridList.Remove(pos);
						}

						if (availableGridList.Count > 0) {
								Vector2 vector = availableGridList[UnityEngine.Random.Range(0, (availableGridList.Count))];

								position = new Vector3(Area.xMin + vector.x * mGridWidth, Area.yMin + vector.y * mGridHeight, 0.0f);
						}
				}

				GameObject buildingTarget = null;

				if (targetPrefab != null) {	
						buildingTarget = Instantiate(targetPrefab, position, Quaternion.identity);
				}
				
				if (mFSM == null) {			
						mFSM = gameObject.GetComponent<PlayMakerFSM>();
				}

				// The named FSM GameObject variable receives the new building, or null when no
				// prefab was given.
				FsmGameObject returnFsmObj = mFSM.FsmVariables.FindFsmGameObject(buildingValuableName);

				if (returnFsmObj != null) {
						returnFsmObj.Value = buildingTarget;
				}


		}

		public GameObject getRandomSpwanUnit() {
				AvailableUnitList.Clear();

				foreach(var unitObj in EnemySpwaner.AvailableSpwanUnitList)
				{
						AvailableUnitList.Add(unitObj);
				}

				float max = 1.0f;
				candidate.Clear();
				foreach(UnitSpwanRate unitSpwanRate in SpwanRate) {
						AboutUnit aboutUnit = Statistics.Instance.getAboutUnit(unitSpwanRate.UnitName);

						if (aboutUnit == null) {
								unitSpwanRate.CurrentCount = 0;
								continue;
						}
						
						if (aboutUnit.CurrentCount > 0 && EnemySpwaner.AvailableSpwanUnitList.Contains(unitSpwanRate.UnitPrefab)) {
								float magnify = aboutUnit.CurrentCount / unitSpwanRate.Rate;
								if (magnify > max) max = magnify;
						}
						
						unitSpwanRate.CurrentCount = aboutUnit.CurrentCount;
				}
				
				Magnify = max;

				// A type is a candidate while its count is below max * Rate: with rates 2 and 1
				// and counts 4 and 1, max is 2, so the first type (4 < 4 fails) is excluded and
				// the second (1 < 2) is kept, which pulls counts toward the rate proportions.
				foreach(UnitSpwanRate unitSpwanRate in SpwanRate) {
						if (EnemySpwaner.AvailableSpwanUnitList.Contains(unitSpwanRate.UnitPrefab)
						    && unitSpwanRate.CurrentCount < max * unitSpwanRate.Rate  && !unitSpwanRate.isReachMax()) {
								candidate.Add(unitSpwanRate);
						}

						unitSpwanRate.ExpectCount = (int)(max * unitSpwanRate.Rate);
				}

				if (candidate.Count > 0) {
						UnitSpwanRate pickOne = getRandomWeighted(candidate);

						if (pickOne != null) {
								return pickOne.UnitPrefab;
						}
				}
						
				return null;
		}

		public bool spwanUnit(GameObject targetPrefab) 
		{
				List<EnemySpwaner> candidate = new List<EnemySpwaner>();
				foreach(EnemySpwaner esp in EnemySpwaner.SpwanerList) {
						if (esp.canSpwan(targetPrefab)) {
								candidate.Add(esp);
						}
				}

				if (candidate.Count > 0) {
						EnemySpwaner esp = candidate[UnityEngine.Random.Range(0, candidate.Count)];
						esp.spwanUnit(targetPrefab, 1);
						return true;
				}

				return false;
		}

		public void randomSpwanRate() {
				if (SpwanRate.Count > 0) {
						foreach(UnitSpwanRate rate in SpwanRate) {
								rate.setRandomRate();
						}
				}
		}

		private UnitSpwanRate getRandomWeighted(List<UnitSpwanRate> unitSpwanRateList) {
				float sum = 0.0f;
				for (int i = 0; i < unitSpwanRateList.Count; ++i) {
						sum += unitSpwanRateList[i].Weight;
				}

				// Walks the list subtracting weights: with weights 1 and 3, a draw of 2.5 passes
				// the first and lands in the second. All-zero weights draw 0, which matches no
				// entry and yields null.
				float randValue = UnityEngine.Random.Range (0.0f, sum);
				for (int i = 0; i < unitSpwanRateList.Count; ++i) {
						if (randValue < unitSpwanRateList[i].Weight) return unitSpwanRateList[i];
						else randValue -= unitSpwanRateList[i].Weight;
				}
				
				return null;
		}

		public static void setUnitLevel(int level) {
				if (level > 0) {
						EnemyUnitLevel = level;
				}
		}
}
