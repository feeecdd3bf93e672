/*
 * Holds one unit's inspector-set stats and wires them into the components that run the unit. Awake
 * adds a Unit component and pushes movement, damage, search and exposure values into it. It also
 * adds control components chosen by ship type and side, and fills AI defaults. Start assigns a
 * running index, adds a Beacon for player ships and platforms, and reads the HP bar offset from an
 * "hpbar" child. OnEnable and OnDisable keep the static counters and the GameManager unit lists in
 * step, and OnDestroy reports to Statistics. The remaining helpers build UI text, copy fields by
 * reflection, parse grade names and draw per-unit random numbers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

// 유닛 밸류

[AddComponentMenu("StarRaid/UnitValue")]
public class UnitValue : MonoBehaviour
{
   /// <summary>
   /// Each base grade is one bit, so grades combine with OR and are tested with AND. SHIPS =
   /// 1+2+4+8+128 = 143, SHIP_AND_PLATFORM = 143|32 = 175, SHIP_FIGHTER_PLATFORM = 175|64 = 239 and
   /// SMALL_THINGS = 16|64 = 80. ALL = 255 covers the eight base bits, while NONE = 2048 lies
   /// outside ALL and is what getShipGradeByString returns when no name matches.
   /// </summary>
   public enum ShipGrade
   {
      FLAG_SHIP = 1 << 0, //함선 - 기함
      GRAND_SHIP = 1 << 1, //함선 - 구축함
      TACTICS_SHIP  = 1 << 2, //함선 - 전술
      STANDARD_SHIP = 1 << 3, //함선 - 강습함
      LAUNCHVEHICLE = 1 << 4, //발사체
      PLATFORM = 1 << 5, //플랫폼
      FIGHTER = 1 << 6, //함재기,
      WORKER = 1 << 7,

      SMALL_THINGS = (FIGHTER | LAUNCHVEHICLE),
      SHIPS = (FLAG_SHIP | GRAND_SHIP | TACTICS_SHIP | STANDARD_SHIP | WORKER),
      SHIP_AND_PLATFORM = (SHIPS | PLATFORM),
      SHIP_FIGHTER_PLATFORM = (SHIP_AND_PLATFORM | FIGHTER),
      ALL = 255,
      NONE = 1 << 11
   }

   /// <summary>
   /// PLAYER, ALLIANCE and the two MULTI_PLAYER sides join GameManager's player list in OnEnable,
   /// while ENEMY and PIRATE join the enemy list. NONE matches no case in any switch, so such a
   /// unit joins neither list.
   /// </summary>
   public enum TeamSide
   {
      PLAYER, //1 플레이어
      ENEMY, //2 적
      PIRATE, //3 해적
      ALLIANCE,//4 동맹
      MULTI_PLAYER1,  //5
      MULTI_PLAYER2,  //6
      NONE,
   }

   /// <summary>
   /// Counts enabled ship-grade units only: OnEnable raises them and OnDisable lowers them. PIRATE
   /// and ALLIANCE units are never counted, and a multiplayer ship counts only for the local side.
   /// </summary>
   public static int EnemyUnitCount = 0;
   public static int PlayerUnitCount = 0;
   #region Static value
   [Description("유닛 이름-저장 등 다양한곳에 사용 됨")][Header("Unit basic info")]

   public string UnitName = string.Empty;
   public string UnitDescription = string.Empty;
   /// <summary>
   /// Grade decides IsShip, IsShipAndPlatform, the counters and which touch components Awake adds.
   /// </summary>
   public ShipGrade Grade = ShipGrade.STANDARD_SHIP;
   public string TagForCount = string.Empty;
   public int UnitLimitValue = 1;

   [Description("파괴시 회복에 필요한 시간")]
   public float DestroyRecoverTime = 60.0f;
   [Description("현재로 부터 회복에 필요한 시간")]
   public float CurrentRemainRecoverTime;
   [Description("건조시 필요한 자원")]
   public float BuildNeedResource = 10.0f;
   [Description("건조시 필요한 시간")]
   public float BuildTime = 3.0f;
   [Description("폭발 이펙트가 발생한 시간으로 부터 유닛을 제거 하기 까지의 딜레이.")]
   public float DestroyDelayFromEffect = 0.0f;

   public bool IsBuildComplete = true;

   public float WarpEffectScale = 1.0f;
   public float DestroyEffectScale = 1.0f;
   public float HitEffectScale = 1.0f;
   public Transform DestroyEffect;

   [Description("현재 체력")]
   [Header("Helth point")]
   public float HealthPoint = 100.0f;//  현재 체력
   [Description("최대 체력")]
   public float MaxHealthPoint = 100.0f;//  최대 체력

   public List<DefenseComponent> DefenceComponentList = new List<DefenseComponent>();

   [Description("현재 실드")]
   [Header("Shield")]
   public float ShieldPoint = 100.0f;//  현재 실드
   [Description("최대 실드")]
   public float MaxShieldPoint = 100.0f;//  최대 실드
   [Description("0.1초당 실드 재생 양")]
   public float ShieldGenAmount = 0.5f;//  실드 재생 양
   [Description("방어력")]
   public float Defence = 0.0f; //  방어력
   [Description("회피율")]
   public float AvoidRate = 0.0f; //  회피율

   [Header("Stun")]
   [Description("스턴 체력")]
   public float StunEndurance = 5.0f;//  스턴 체력
   [Description("스턴 지속 시간")]
   public float StunTime = 3.0f;//  스턴 지속 시간

   [Description("최대 에너지")]
   [Header("Energy")]
   public float MaxEnergyPoint = 100.0f;// 최대 에너지 
   [Description("현재 에너지")]
   public float EnergyPoint = 100.0f; //  현재 에너지 
   [Description("0.1초당 재생 되는 에너지")]
   public float EnergyRegenPointPerTick = 0.1f;  // 초당 에너지 회복

   [Description("탐색 범위")]
   public float SeekRange = 2.0f; //  탐색 범위

   [Description("간접 타격의 경우에 데미지를 입는다.")]
   public bool IndirectDamage = true;//  간접 타격의 경우에 데미지를 입는다.

   /// <summary>
   /// Set only in Start when an "hpbar" child exists, and read only by canShowHPBar.
   /// </summary>
   private bool mUseHPBar = false;
   //기본 무기 컴포넌트에 포함되지 않은 뿌로젝틀
   [Header("Not use weapon componet")]
   public List<NormalAttackInfo> NormalAttackInfoList = new List<NormalAttackInfo>();
   //기본 무기 컴포넌트에 포함되지 않은 레이져
   public List<LaserAttackInfo> LaserAttackInfoList = new List<LaserAttackInfo>();
   //기본 무기 컴포넌트에 포함되지 않은 런쳐
   public List<LauncherAttackInfo> LauncherAttackInfoList = new List<LauncherAttackInfo>();
   //근접 타겟 무기 
   public List<ProximityAttackInfo> ProximityAttackInfoList = new List<ProximityAttackInfo>();
   //함재기 조종 무기
   public List<FighterControlInfo> FighterControlInfoList = new List<FighterControlInfo>();
   public List<RepairInfo> RepairInfoList = new List<RepairInfo>();

   [Header("Movement")]
   // 함선 이동속도, 회전속도, 가속도, 감속도  
   public float MoveSpeed = 0.5f;
   public float RotateSpeed = 1.0f;
   public float Acceleration = 0.1f;
   public float Deceleration = 0.1f;
   public Movement.MOVE InitMoveType = Movement.MOVE.FowardMove;

   //  화면 확대, 축소시 터치 영역에 적용할 값
   [Header("Touch")][Description("화면 확대, 축소시 터치 영역에 적용할 값")]
   public float TouchMultiply = 10.0f;

   public enum ShipType
   {
      FlagShip, UnderCommandShip, NormalShip
   }
   public ShipType ShipControlType = ShipType.NormalShip;

   [HideInInspector]
   public Unit unit;//유닛에 자동 생성되는 컴포넌트 접근 핸들

   public TeamSide Side; //  The side that unit belongs to

   /// <summary>
   /// Destruction is tracked through the recover timer alone; HealthPoint is not consulted.
   /// </summary>
   public bool IsDestroyed
   {
      get { 
         if(CurrentRemainRecoverTime > 0.0f)
            return true;
         return false;
      }
   }

   public bool IsShip
   {
      get { 
         // Any shared bit counts. WORKER (128) & 143 is nonzero, so a worker is a ship; PLATFORM
         // (32) & 143 is 0, so a platform is not.
         if((Grade & ShipGrade.SHIPS) > 0)
            return true;
         return false;
      }
   }

   public bool IsShipAndPlatform
   {
      get 
      { 
         if((Grade & ShipGrade.SHIP_AND_PLATFORM) > 0)
            return true;
         return false;
      }
   }

   /// <summary>
   /// Only ENEMY and PIRATE are enemies; ALLIANCE and NONE are not.
   /// </summary>
   public bool IsEnemySide
   {
      get 
      { 
         if(Side == TeamSide.ENEMY || Side == TeamSide.PIRATE)
            return true;
         return false;
      }
   }

   public bool IsCheckSkillTab = true;
   public List<Skill> SkillList = new List<Skill>();
   

   public Vector3 ExposurePoint = Vector3.zero;
   public Vector3 ExposureSize = Vector3.zero;
   public float HullMinAlphaHP_Percent = 0.2f;

   public Color HPBarLineColor = Color.white;
   public Color HPBarLineColorInCombat = Color.white;
   public Color HPBarFillColor = new Color(0.27f, 0.78f, 1.0f);
   public float HPBarAlpha = 0.2196f;
   public Vector3 HPBarPos = Vector3.zero;
   [HideInInspector]
   public bool isNeedShowHPBar = true;

   public Color ShieldGageFillColor = new Color(0/255.0f, 0/255.0f, 255/255.0f);
   public Color EnergyGageFillColor = new Color(0/255.0f, 255/255.0f, 0/255.0f);

   public Transform DamageNumberPrefab;
   public float DamageNumberShowDuration = 0.2f;
   public Color NormalHitDamageNumberColor = Color.red;
   public Color ShieldHitDamageNumberColor = Color.cyan;

   [HideInInspector]
   public HUDText DamageNumber;

   public bool IsSceneOnly = false;
   public Transform UpgradeTree;
   public float TotalPower = 0.0f;
   public int ScorePoint = 0;

   //ai value
   [Header("Not use ai values")]
   public Vector3 DefaultPositionForAI = Vector3.zero;
   public List<Transform> TargetListForAI = new List<Transform>();
   /// <summary>
   /// Index-parallel to TargetListForAI. Awake appends offsets only past this list's current
   /// length.
   /// </summary>
   public List<Vector3> TargetListOffsetForAI = new List<Vector3>();

   public List<float> FloatListForAI = new List<float>();
   public List<int> IntListForAI = new List<int>();
   public List<Vector3> PositionListForAI = new List<Vector3>();

   public float DistanceForAI = 3.0f;
   public float RandomDistanceForAI = 2.0f;
   public float RandomDistanceMinForAI = 2.0f;
   public float RandomDistanceMaxForAI = 5.0f;
   public bool IsStartWithEgg = false;
   #endregion Static value

   public List<ShipRangeCircle> ShipRangeCircleList = new List<ShipRangeCircle>();

   #region Unity function

#region unit info for each unit specify
   [Header("Info for each unit specify")]
   public string UniqueId = string.Empty;
   public string ParentUniqueId = string.Empty;
   public string UnitSubInfoID = string.Empty;
   
   /// <summary>
   /// Shared by all units. Start hands out values in call order, and nothing in this class resets
   /// it.
   /// </summary>
   private static uint GlobalUnitIndex = 0;
   [HideInInspector]
   public uint UnitIndex = 0;
   public System.Random RandomForUnit;

#endregion unit info for each unit specify

   /// <summary>
   /// Both flags are needed: mUseHPBar says the prefab has an "hpbar" child, and isNeedShowHPBar
   /// can hide the bar at run time.
   /// </summary>
   public bool canShowHPBar()
   {
      if(mUseHPBar && isNeedShowHPBar)
      {
         return true;
      }
      return false;
   }

   public virtual void Awake()
   {
      //unit은 실제 유닛이기 떄문에 스크립트의 파괴 주기가 단위 기능이 바뀔때 마다 파괴 되야 한다. 
      unit = gameObject.AddComponent<Unit>();
      // The destroyable, movement and search handles of the new Unit are used right after
      // AddComponent, so they must already be set by then.
      unit.WarpEffectScale = WarpEffectScale;

      unit.destroyable.DestroyEffectScale = DestroyEffectScale;
      unit.destroyable.HullMinAlphaHP_Percent = HullMinAlphaHP_Percent;

      // 초기 프로퍼 설정
      unit.movement.MoveSpeed = MoveSpeed;
      unit.movement.RotateSpeed = RotateSpeed;
      unit.movement.Acceleration = Acceleration;
      unit.movement.Deceleration = Deceleration;
      unit.movement.CurrentMove = InitMoveType;

      unit.unitValue = this;

      // A zero or negative AvoidRate leaves the destroyable's avoid settings untouched.
      if(AvoidRate > 0.0f)
      {
         unit.destroyable.UseAvoidDamage = true;
         unit.destroyable.AvoidRate = AvoidRate;
      }
      
      //if No serching range, using default value as hull's size
      if(SeekRange < 0)
      {
         Transform hull = transform.Find("hull");
         if(hull != null)
         {
            // Half of the larger hull side. For example, a 4 x 2 hull gives 2. Without a "hull"
            // child the negative value passes on unchanged.
            SeekRange = Mathf.Max(hull.GetComponent<Renderer>().bounds.size.x, hull.GetComponent<Renderer>().bounds.size.y) * 0.5f;
         }
      }
      unit.search.SeekRange = SeekRange;

      // NormalShip adds no command component.
      switch(ShipControlType)
      {
         case ShipType.FlagShip:
            unit.flagShip = gameObject.AddComponent<FlagShip>();
            break;
         case ShipType.UnderCommandShip:
            unit.underShip = gameObject.AddComponent<UnderShip>();
            break;
      }

      // Only player-side ships and platforms get touch control, scaled by TouchMultiply. PIRATE,
      // ALLIANCE and small grades get none.
      if(Side == TeamSide.PLAYER || Side == TeamSide.MULTI_PLAYER1 || Side == TeamSide.MULTI_PLAYER2)
      {
         if(IsShipAndPlatform)
         {
            unit.touchControl = gameObject.AddComponent<TouchControl>();
            TouchSize enableTouchSize = gameObject.AddComponent<TouchSize>();
            enableTouchSize.MaxMultiply = TouchMultiply;
         }
      }
      else if(Side == TeamSide.ENEMY && (Grade & ShipGrade.SHIP_AND_PLATFORM) > 0)
      {
         // An enemy ship or platform gets the enemy touch handler instead.
         gameObject.AddComponent<EnemyTouchControl>();
      }

      unit.search.ExposurePoint = ExposurePoint;
      // Both sides must be positive to be passed to search. Otherwise, when a hull exists,
      // ExposureSize takes the hull's bounds with z = 0, which is what the gizmo cube then draws.
      if( ExposureSize.x > 0 && ExposureSize.y > 0)
      {
         unit.search.ExposureSize = new Vector2(ExposureSize.x, ExposureSize.y);
      }
      else
      {
         if(unit.hull != null)
         {
            ExposureSize = new Vector2(unit.hull.bounds.size.x, unit.hull.bounds.size.y);
         }
      }

      // Zero means unset, so a unit at the origin cannot keep an explicit zero default; z is
      // dropped.
      if(DefaultPositionForAI == Vector3.zero)
      {
         DefaultPositionForAI = new Vector3(transform.position.x, transform.position.y, 0);
      }

      // Only targets without an offset yet get one, so inspector-set offsets are kept. A null
      // target gets a zero offset, so later offsets keep their targets' indices.
      for(int count = 0; count < TargetListForAI.Count; ++count)
      {
         Transform target = TargetListForAI[count];
         if(target == null)
         {
            if(TargetListOffsetForAI.Count <= count)
            {
               TargetListOffsetForAI.Add(Vector3.zero);
            }
            continue;
         }

         if(TargetListOffsetForAI.Count <= count)
         {
            // Offset points from target to unit. For example, a unit at (5,0) and a target at
            // (2,1) store (3,-1).
            TargetListOffsetForAI.Add(transform.position - target.position);
         }
      }

      // Only PLAYER units get a fresh GUID, and only when none is set. Other sides keep their
      // assigned or empty id.
      if(Side == TeamSide.PLAYER && UniqueId == string.Empty)
      {
         UniqueId = System.Guid.NewGuid().ToString();
      }
      // mIsCompound starts true, so only PLAYER and ALLIANCE units report false from
      // GetIsCompound.
      if(Side == TeamSide.PLAYER || Side == TeamSide.ALLIANCE)
      {
         mIsCompound = false;
      }

      // Paired with addDestroiedUnit in OnDestroy.
      if(Statistics.Instance != null)
      {
         Statistics.Instance.addMakedUnit(this);
      }

      LauncherValidate();
   }

   void Start()
   {
      // Post-increment: the first unit to run Start gets 0, the next 1, and so on.
      UnitIndex = GlobalUnitIndex ++;
      if(IsShipAndPlatform && Side == TeamSide.PLAYER)
      {
         Beacon beacon = gameObject.AddComponent<Beacon>();
         // SeekRange has already been resolved by Awake, so a hull-derived range is used here too.
         beacon.Range = SeekRange;
      }

      // set hpbar
      Transform hpbar = transform.Find("hpbar");
      if(hpbar != null)
      {
         mUseHPBar = true;
         HPBarPos = hpbar.position - transform.position;
         // Forces the bar right of and below the pivot. An offset of (-0.5, 0.8, 0.1) becomes
         // (0.5, -0.8, 0).
         HPBarPos = new Vector3(Mathf.Abs(HPBarPos.x), -Mathf.Abs(HPBarPos.y), 0);
      }
   }

   /// <summary>
   /// Runs on every enable. The first adds the damage-number child under the HUD root, which
   /// OnDestroy removes.
   /// </summary>
   private void OnEnable()
   {  
      // The DamageNumber == null check keeps repeated enables from stacking HUD entries, and the
      // flag or a missing prefab skips it entirely.
      if(GameManager.TurnOnDamageNumber && DamageNumberPrefab != null && DamageNumber == null)
      {

         GameObject go = NGUITools.AddChild(HUDRoot.go, DamageNumberPrefab.gameObject);
         DamageNumber = go.GetComponentInChildren<HUDText>();
         go.GetComponent<UIFollowTarget>().target = this.gameObject.transform;
      }

      // Each case has a matching case in OnDisable, so the lists and counters stay balanced across
      // enable and disable cycles.
      switch(Side)
      {
      case TeamSide.MULTI_PLAYER1:
      case TeamSide.MULTI_PLAYER2:
         multiEnable();
         break;
      case TeamSide.PLAYER:
         if((Grade & ShipGrade.SHIPS) > 0)
         {
            ++PlayerUnitCount;
         }
         GameManager.addPlayerUnit(transform);
         break;
      case TeamSide.ALLIANCE:
         GameManager.addPlayerUnit(transform);
         break;
      case TeamSide.ENEMY:
         if((Grade & ShipGrade.SHIPS) > 0)
         {
            EnemyUnitCount++;
         }
         GameManager.addEnemyUnit(transform);
         break;
      case TeamSide.PIRATE:
         GameManager.addEnemyUnit(transform);
         break;
      }
   }

   private void multiEnable()
   {
      // Both multiplayer sides join the player list, but only the local participant's ships raise
      // PlayerUnitCount.
      if(MultiManager.IsMine(Side) && (Grade & ShipGrade.SHIPS) > 0)
      {
         PlayerUnitCount++;
      }
      GameManager.addPlayerUnit(transform);

      GP_Participant owner = null;

      if(MultiManager.IsMine(GetComponent<UnitValue>().Side))
      {
         owner = MultiManager.Instance.getMyParticipant();
      }
      else
      {
         owner = MultiManager.Instance.getOtherParticipant();
      }
      // Labels the first TextMesh child with the owning participant's display name; with no owner
      // or no TextMesh nothing changes.
      if(owner != null)
      {
         TextMesh mesh = GetComponentInChildren<TextMesh>();
         if(mesh != null)
         {
            mesh.text = owner.DisplayName;
         }
      }
   }

   /// <summary>
   /// Lowers PlayerUnitCount for the player's and the local side's ships, as OnEnable raised it.
   /// </summary>
   private void OnDisable()
   {
      switch(Side)
      {
      case TeamSide.PLAYER:
      case TeamSide.MULTI_PLAYER1:
      case TeamSide.MULTI_PLAYER2:
         if((Grade & ShipGrade.SHIPS) > 0 && (Side == TeamSide.PLAYER || MultiManager.IsMine(Side)))
         {
            --PlayerUnitCount;
         }
         GameManager.removePlayerUnit(transform);
         break;
      case TeamSide.ALLIANCE:
         
         GameManager.removePlayerUnit(transform);
         break;
      case TeamSide.ENEMY:
         // Mirrors the ENEMY increment in OnEnable, so the same grade test must be kept in both
         // places.
         if((Grade & ShipGrade.SHIPS) > 0)
         {
            EnemyUnitCount--;
         }
         GameManager.removeEnemyUnit(transform);
         break;
      case TeamSide.PIRATE:
         GameManager.removeEnemyUnit(transform);
         break;
      }
   }

   void OnDestroy()
   {
      // Together with the addMakedUnit call in Awake, this records every created and destroyed
      // unit while Statistics exists.
      if(Statistics.Instance != null)
      {
         Statistics.Instance.addDestroiedUnit(this);
      }

      if(DamageNumber != null)
      {
         // Removes the HUDText's parent object, so the damage number does not stay on the HUD
         // after the unit is gone.
         GameObject.Destroy(DamageNumber.transform.parent.gameObject);
      }
   }

   /// <summary>
   /// Editor-only drawing for the selected unit: exposure box, range circles, proximity boxes, AI
   /// default position and seek range.
   /// </summary>
   private void OnDrawGizmosSelected()
   {
      //For ExposurePoint  
      Gizmos.color = new Color(1,0,0,0.3f);
      Gizmos.DrawCube(transform.position + ExposurePoint, ExposureSize);

      //For ship range circle
      foreach(ShipRangeCircle circleData in ShipRangeCircleList)
      {
         // Null entries, entries without a bone and entries whose bone is inactive are skipped, so
         // only live circles are drawn.
         if(circleData == null)
         {
            continue;
         }
         if(circleData.Bone == null)
         {
            continue;
         }

         if(!circleData.Bone.gameObject.activeSelf)
         {
            continue;
         }

         Gizmos.color = circleData.Color;
         Gizmos.DrawWireSphere(circleData.Bone.position, circleData.Radius);
      }

      Gizmos.color = new Color(0, 1, 0, 0.4f);
      if(ProximityAttackInfoList.Count > 0)
      {
         foreach(ProximityAttackInfo attackInfo in ProximityAttackInfoList)
         {
            if(attackInfo.FireBone == null)
            {

            }
            else if(attackInfo.CollisionSizeUseAttackRange)
            {
               // A flat square with side twice the attack range. A range of 1.5 draws a 3 x 3 box.
               Gizmos.DrawCube(attackInfo.FireBone.position, new Vector3(attackInfo.AttackRange * 2, attackInfo.AttackRange * 2, 0));
            }
         }
      }

      Gizmos.color = new Color(0, 0.5f, 1, 0.5f);
      Gizmos.DrawSphere(DefaultPositionForAI, 0.2f);

      Gizmos.color = new Color(0, 1, 0, 0.3f);
      Gizmos.DrawWireSphere(transform.position, SeekRange);
   }
#endregion Unity function

   public void LauncherValidate()
   {
      foreach(LauncherAttackInfo launcherInfo in LauncherAttackInfoList)
      {
         if(launcherInfo.FireBone == null)
         {
         }

         foreach(SideLauncherAttackInfo sideInfo in launcherInfo.SideLauncherInfoList)
         {
            if(sideInfo.FireBone == null)
            {
            }
         }
      }
   }

#region common function
   public void showDamage(Color color, float damage)
   {
      if(DamageNumber != null)
      {
         // The damage is negated, so 25 shows as -25. Without a HUDText this does nothing.
         DamageNumber.Add(-damage, color, DamageNumberShowDuration);
      }
   }

   #region ui
   public string getUnitNameForUI()
   {
      return GetUnitNameForUI(gameObject.name);
   }

   /// <summary>
   /// Drops everything from the first "(" and trims, so "Cruiser (Clone)" looks up the key
   /// "Cruiser". A name without "(" is used as the key unchanged.
   /// </summary>
   public static string GetUnitNameForUI(string unitName)
   {
      if(unitName.Contains("("))
      {
         string[] tokens = unitName.Split('(');
         return Localization.Get(tokens[0].Trim());
      }
      return Localization.Get(unitName);
   }


   /// <summary>
   /// Copies data by naming rule: each public field of currentObjectType reads the data field named
   /// "_" plus its upper-cased name. For example, attackRange reads _ATTACKRANGE. A field with no
   /// match keeps its value, a null type does nothing, and the result is true in every case that
   /// returns.
   /// </summary>
   bool fillObject(object currentObject, Type currentObjectType, object dataObject, Type dataObjectType)
   {
      if(currentObjectType != null)
      {
         System.Reflection.FieldInfo[] fields = currentObjectType.GetFields();
         foreach(System.Reflection.FieldInfo fieldInfo in fields)
         {
            Type fieldType = fieldInfo.FieldType;

            // Because && binds tighter than ||, this means non-enum value types, or strings.
            if(fieldType.IsValueType && !fieldType.IsEnum || fieldType == typeof(string))
            {
               string dataMemberName = "_" + fieldInfo.Name.ToUpper();
               System.Reflection.FieldInfo dataFieldInfo = dataObjectType.GetField(dataMemberName);

               if(dataFieldInfo != null)
               {
                  //  이런 귀찮은 작업을 해야하는 것임... 팅길 수 도 있다. 가장 앞의 문자가 소문자 인것은 다음 기회에 처리 하도록하자.
                  object objValue = dataFieldInfo.GetValue(dataObject);

                  // The data holds grade names as text, so they are turned into an int bitmask
                  // before the type conversion.
                  if(dataMemberName.CompareTo("_CANATTACKTARGET") == 0)
                  {
                     objValue = getCanAttackTargetByString(objValue.ToString());
                  }

                  fieldInfo.SetValue(currentObject, Convert.ChangeType(objValue, fieldType));
               }
            }
            else if(fieldType == typeof(UnityEngine.Animator))
            {
               //  이런 귀찮은 작업을 해야하는 것임... 팅길 수 도 있다. 가장 앞의 문자가 소문자 인것은 다음 기회에 처리 하도록하자.
               string dataMemberName = "_" + fieldInfo.Name.ToUpper();
               System.Reflection.FieldInfo dataFieldInfo = dataObjectType.GetField(dataMemberName);
               if(dataFieldInfo != null)
               {
                  string bonePath = (string)dataFieldInfo.GetValue(dataObject);
                  // The data field holds a child path. Paths shorter than two characters, missing
                  // children and children without an Animator leave the field as it was.
                  if(bonePath != null && bonePath.Length > 1)
                  {
                     Transform bone = transform.Find(bonePath);
                     if(bone != null)
                     {
                        Animator anim = bone.GetComponent<Animator>();
                        if(anim != null)
                        {
                           fieldInfo.SetValue(currentObject, Convert.ChangeType(anim, fieldType));
                        }
                     }
                  }
               }
            }
         }
      }

      return true;
   }

   private object getValueOfInstance(object obj, Type objType, string valueName)
   {
      // Returns null both when no public field has that name and when the field's value is null.
      System.Reflection.FieldInfo fieldInfo = objType.GetField(valueName);
      if(fieldInfo != null)
      {
         return fieldInfo.GetValue(obj);
      }

      return null;
   }

   /// <summary>
   /// Base cost plus each slot's cost for this unit's name. For example, a base of 10 with slots of
   /// 3 and 2 gives 15. Without a PartsControl only the base is returned.
   /// </summary>
   public float getBuildResource()
   {
      float result = BuildNeedResource;
      PartsControl partsControl = GetComponent<PartsControl>();
      if(partsControl == null)
      {
         return result;
      }
      List<PartsSlot> partsSlotList = partsControl.PartsSlotList;
      for(int count = 0; count < partsSlotList.Count; ++count)
      {
         result += partsSlotList[count].getPartsResource(UnitName);
      }

      return result;
   }

   public string getStatus()
   {
      // Only positive stats are listed, each after a "\n". With HP 100, no shield and energy 50
      // the result is "HP : 100\nEnergy : 50". With zero HP the text begins with a line break.
      string result = string.Empty;
      if(MaxHealthPoint > 0)
      {
         result += "HP : " + MaxHealthPoint;
      }

      if(MaxShieldPoint > 0)
      {
         result += "\nShield : " + MaxShieldPoint;
      }

      if(MaxEnergyPoint > 0)
      {
         result += "\nEnergy : " + MaxEnergyPoint;
      }

      if(GetTotalDefense() > 0)
      {
         result += "\nTotal Defence : " + GetTotalDefense();
      }
      if(AvoidRate > 0)
      {
         result += "\nAvoid : " + AvoidRate;
      }
      if(SeekRange > 0)
      {
         result += "\nSight range : " + SeekRange;
      }

      return result;
   }

   bool mIsCompound = true;
   //this function is valid at PLAYER at build time
   public bool GetIsCompound()
   {
      return mIsCompound;
   }

   public float GetTotalDefense()
   {
      // Flat Defence plus every component's LeveledDefense. For example, 2 + 3 + 1.5 = 6.5.
      float result = Defence;
      for(int count = 0; count < DefenceComponentList.Count; ++count)
      {
         result += DefenceComponentList[count].LeveledDefense;
      }

      return result;
   }
   #endregion ui

   #region parse function
   void setAudioClipByString(ref AudioClip target, string path)
   {
      // The target is replaced only when the path has at least two characters and the load
      // succeeds; otherwise the previous value stays.
      if(path != null && path.Length > 1)
      {
         AudioClip objAudioClip = Resources.Load<AudioClip>(path);
         if(objAudioClip != null)
         {
            target = objAudioClip;
         }
      }
   }

   void setPrefabByString(ref Transform target, string path)
   {
      if(path != null && path.Length > 1)
      {
         Transform prefab = Resources.Load<Transform>(path);
         if(prefab != null)
         {
            target = prefab;
         }
      }
   }

   void setBoneByString(ref Transform target, string boneName)
   {
      if(boneName != null && boneName.Length > 1)
      {
         Transform bone = transform.Find(boneName);
         if(bone != null)
         {
            target = bone;
         }
      }
   }

   Transform getBoneByString(string boneName)
   {
      // Returns null for null or one-character names as well as for missing children.
      if(boneName != null && boneName.Length > 1)
      {
         return transform.Find(boneName);
      }

      return null;
   }

   ShipGrade getShipGradeByString(string grade)
   {
      // Composite names such as SHIPS also match, so "SHIPS" yields 143. The comparison needs the
      // exact member name.
      foreach(ShipGrade shipGrade in Enum.GetValues(typeof(ShipGrade)))
      {
         if(shipGrade.ToString().CompareTo(grade) == 0)
         {
            return shipGrade;
         }
      }
      return ShipGrade.NONE;
   }

   /// <summary>
   /// Names may be split by commas or spaces. Values are ORed, so a repeated name counts once:
   /// "FIGHTER, FIGHTER" gives 64.
   /// </summary>
   int getCanAttackTargetByString(string gradeList)
   {
      string[] gradeNames = gradeList.Split(new char[]{',', ' '}, StringSplitOptions.RemoveEmptyEntries);
      int result = 0;
      foreach(string gradeString in gradeNames)
      {
         ShipGrade shipGrade = getShipGradeByString(gradeString);
         if(shipGrade != ShipGrade.NONE)
         {
            result |= (int)shipGrade;
         }
      }

      return result;
   }

   //RANDOM E활용 함수
   public float getFloatRange(float min, float max)
   {
      // Scales to integers, draws, then scales back. min 0.5 and max 1.5 give Next(5000, 15000),
      // so the result falls between 0.5 and 1.4999 in steps of 0.0001, with max excluded.
      // RandomForUnit must be assigned before this call.
      return RandomForUnit.Next((int)(min * 10000), (int)(max * 10000)) * 0.0001f;
   }

   public int getIntRange(int min, int max)
   {
      // As with System.Random.Next, max is exclusive: (1, 4) gives 1, 2 or 3.
      return RandomForUnit.Next(min, max);
   }

   #endregion parse function
#endregion common function
}
