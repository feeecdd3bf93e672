/*
 * Gives each ship its helper components at Awake, then runs its per-tick logic and the commands
 * that UI and AI call. Each physics tick counts down the combat and stun timers, recharges skills
 * and energy, and starts launcher, proximity, fighter and repair coroutines. It also fires skills
 * queued for a FirstRun tick through the same onFieldTab path a touch uses. AI methods write
 * destination.TargetPos from AttackTarget, the AI target and position lists, or the random values.
 * The NodeResult coroutines keep re-aiming until destination reports arrival. Most methods
 * dereference unitValue without a check, so it must be assigned before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using React;

//=====================================================
// Unit Information and Controller.
//=====================================================
[AddComponentMenu("StarRaid/Unit")]
public class Unit : MonoBehaviour {

    /// <summary>
    /// Holds the attack info lists, skills, energy and the AI lists that almost every method below
    /// reads; Start, OnDisable and FixedUpdate all use it without a null check.
    /// </summary>
    public UnitValue unitValue; //!< Parameter or value of Unit.
    /// <summary>
    /// These four references are filled by AddComponent in Awake, so they are non-null for
    /// everything that runs after Awake.
    /// </summary>
    public Destination destination;
    public Movement movement;
    public Searching search;
    public TouchControl touchControl;
    public Destroyable destroyable;
    public FlagShip flagShip;
    public UnderShip underShip;
    /// <summary>
    /// Stays null unless GameManager.TurnOnSpeechBubble was true at Awake, in which case
    /// ShowSpeechBubble and ReleaseSpeechBubble do nothing.
    /// </summary>
    public SpeechBubble speechBubble;

    public Transform Prefab;
    public Transform selectedSkillButton;
    public Renderer hull;
    /// <summary>
    /// Its child tweens play forward when combat starts and backward when it times out; OnDisable
    /// destroys the bar instead of hiding it.
    /// </summary>
    public Transform HPBar;
    public UnitComment UnitHUD;

    /// <summary>
    /// Shared target for every attack, orbit and approach method; null means no target, and most
    /// movement helpers then return early or yield Failure.
    /// </summary>
    public Transform AttackTarget;
    /// <summary>
    /// Written only by initAttackTargetAngle as a snapshot, then used as the base bearing by the
    /// zigzag and moveToAttackTarget* methods.
    /// </summary>
    public float AngleWithAttackTarget = 0.0f; //!< 현재 유닛이 AttackTarget과 이루는 각도값.
    /// <summary>
    /// Written by initTargetAngle and read by moveToTargetListRandom, so that node needs
    /// initTargetAngle to have run first.
    /// </summary>
    public float AngleWithTarget = 0.0f; //!< 현재 유닛이 현재 유닛이 타겟 삼은 대상과 이루는 각도값.
    /// <summary>
    /// Raised by inCombat and cleared by FixedUpdate once mCombatReset has run down with no further
    /// inCombat call.
    /// </summary>
    public bool IsCombat = false;
    public float RandomFloatForAI = 0.0f;
    /// <summary>
    /// Receives the result of makeRandomInt.
    /// </summary>
    public float RandomIntForAI = 0;
    /// <summary>
    /// Set in Awake when a MissileUnit component is present; it lets FixedUpdate pick the nearest
    /// ship as the destination object automatically.
    /// </summary>
    bool mIsMissile = false;

    /// <summary>
    /// Start seeds this from unitValue.StunEndurance.
    /// </summary>
    public float StunRemainEndurance = 0.0f; //!< 스턴 지속 시간이 끝난 후 초기화될 스턴 내구도.
    /// <summary>
    /// While positive, FixedUpdate only counts it down and marks movement as stunned; skills cannot
    /// be used during that time either.
    /// </summary>
    public float StunRemainTime = 0.0f; //!< 스턴 지속 시간.
    public bool IsHalt = false; //!< 진행중인 모든 작업 중단.

    public PlayMakerFSM CombatAI;

    public string CurrentState = string.Empty;
    public Hashtable DataTable = new Hashtable();

    /// <summary>
    /// -1 means no skill is selected; otherwise it indexes unitValue.SkillList and is range-checked
    /// by isSkillAvailable before use.
    /// </summary>
    public int CurrentSkillIndex = -1;
    /// <summary>
    /// Offset added to every child sprite's sorting order in Start, so units created later draw
    /// above earlier ones.
    /// </summary>
    public int SpriteSortingOrder = 0;

    public float WarpEffectScale = 1.0f;
    /// <summary>
    /// Seconds without an inCombat call before the unit leaves combat; mCombatReset is the running
    /// countdown reloaded from it.
    /// </summary>
    public float CombatReset = 5.0f;
    float mCombatReset = 5.0f;
    GameObject mWarpMoveRangeEffect = null; //!< 워프 스킬 범위 이펙트.
    /// <summary>
    /// Captured only when chageGlowColor itself performs the glow lookup; if changeGlowSprite found
    /// the renderer first, this stays white.
    /// </summary>
    Color mGlowInitColor = Color.white;
    SpriteRenderer mGlowRenderer = null;
    /// <summary>
    /// Skills scheduled by addSkillFire for a future FirstRun tick; FixedUpdate fires and removes
    /// them.
    /// </summary>
    List<SkillInfo> mSkillInfoList = new List<SkillInfo>();
    /// <summary>
    /// -1 marks the range as not yet computed; the minimum starts at 100 so any shorter weapon
    /// range replaces it.
    /// </summary>
    float mMaxAttackRange = -1.0f;
    float mMinAttackRange = 100.0f;
    /// <summary>
    /// Values saved by setDistanceTolerance and setMoveType; 0 and -1 mean nothing was saved, and
    /// the restore methods then do nothing.
    /// </summary>
    float prevTolerance = 0.0f;
    int prevMoveType = -1;
    /// <summary>
    /// Toggles between 0 and 180 in moveTargetAroundZigzag, choosing which side of the target is
    /// the current goal.
    /// </summary>
    float mTargetAroundAngle = 0.0f;
    /// <summary>
    /// Wave offset for moveTargetAroundCircleWave, stepping by 0.1 and wrapping from above 3 back
    /// to -3.
    /// </summary>
    float mDistanceAdd = 0.0f;

    public virtual void Awake()
    {
        destination = gameObject.AddComponent<Destination>();
        movement = gameObject.AddComponent<Movement>();
        search = gameObject.AddComponent<Searching>();
        destroyable = gameObject.AddComponent<Destroyable>();

        if (GameManager.TurnOnSpeechBubble == true) {
            speechBubble = gameObject.GetComponent<SpeechBubble>();
        }

        // transform.Find with a plain name searches only the direct children, so a deeper "hull"
        // object is not found and hull stays unassigned.
        Transform hullChild = transform.Find("hull");
        if (hullChild != null) {
            hull = hullChild.GetComponent<Renderer>();
        }

        if (transform.GetComponent<MissileUnit>() != null) {
            mIsMissile = true;
        }
    }

    public virtual void Start()
    {
        // Only PLAYER-side units are registered with the player's unit list.
        if (unitValue.Side == UnitValue.TeamSide.PLAYER) {
            PlayerInfo.Instance.addPlayerUnit(transform);
        }

        // Example: with GameManager.UnitCount at 3 the offset is 15, so a child sprite at order 2
        // ends at order 17, giving each unit a band of five orders.
        SpriteSortingOrder = GameManager.UnitCount * 5;

        adjustSpriteOrder(transform);

        // PartsControl은 start에서 업데이트 한다. 
        PartsControl pc = GetComponent<PartsControl>();
        // Parts are updated here rather than in Awake, after unitValue has been assigned.
        if (pc != null) {
            pc.PartsUpdate(this);
        }

        // The attack coroutines start with AttackTarget as it is at this moment, which is normally
        // null here. On first activation OnEnable ran before UnitValue set unitValue, so only these
        // start; OnEnable starts them on later activations.
        foreach (LaserAttackInfo lai in unitValue.LaserAttackInfoList)
        {
            StartCoroutine(lai.attack(AttackTarget, transform));
        }

        foreach (NormalAttackInfo nai in unitValue.NormalAttackInfoList)
        {
            StartCoroutine(nai.attack(AttackTarget, transform));
        }

        // The stun endurance is read here, after unitValue has been set.
        StunRemainEndurance = unitValue.StunEndurance;
    }

    void adjustSpriteOrder(Transform target)
    {
        // GetComponentsInChildren includes the target's own renderer but skips inactive children,
        // so sprites under objects that are inactive at Start keep their original order.
        SpriteRenderer[] srenArr = target.GetComponentsInChildren<SpriteRenderer>();

        foreach(SpriteRenderer sren in srenArr) {
            // The offset is added, not assigned, so calling this twice on the same hierarchy would
            // shift the orders twice.
            sren.sortingOrder += SpriteSortingOrder;
        }
    }

    public virtual void OnEnable()
    {
        // Deactivating the GameObject stops this behaviour's coroutines, so a re-enable has to
        // restart the normal and laser attack loops; launcher, proximity and fighter loops are
        // restarted by FixedUpdate instead.
        if (unitValue != null) {
            foreach (NormalAttackInfo nai in unitValue.NormalAttackInfoList) {
                StartCoroutine(nai.attack(AttackTarget, transform));
            }

            foreach (LaserAttackInfo lai in unitValue.LaserAttackInfoList) {
                StartCoroutine(lai.attack(AttackTarget, transform));
            }
        }
    }

    public virtual void OnDisable()
    {
        if (HPBar != null) {
            // The bar is destroyed rather than hidden, so it is gone after a later re-enable
            // unless it is assigned again.
            Destroy(HPBar.gameObject);
        }
        // build물 수리 취소
        if (unitValue.RepairInfoList.Count > 0) {
            foreach (RepairInfo ri in unitValue.RepairInfoList) {
                ri.OnDisable();
            }
        }
        // 우주선 수리 취소
        if (unitValue.RepairInfoList.Count > 0) {
            foreach (RepairInfo ri in unitValue.RepairInfoList) {
                ri.OnDisable();
            }
        }


        // gui control disable
        if (touchControl != null) {
            // Touch control is shut down before the attack flags are cleared.
            touchControl.OnDisable();
        }
        // 모든 attack skill 취소
        foreach (LaserAttackInfo ai in unitValue.LaserAttackInfoList) {
            // Clearing IsAttack marks each weapon as idle; laser loops resume through OnEnable,
            // and the other kinds resume through FixedUpdate's IsAttack checks.
            ai.IsAttack = false;
            if (ai.FireBone != null) {
                // Destroy is deferred until the end of the frame, so childCount does not shrink
                // while this index loop runs and every child is reached.
                for(int i = 0; i < ai.FireBone.childCount; i++) {
                    Destroy(ai.FireBone.GetChild(i).gameObject);
                }
            }
        }
        foreach (LauncherAttackInfo ai in unitValue.LauncherAttackInfoList) {
            ai.IsAttack = false;
        }
        foreach (ProximityAttackInfo ai in unitValue.ProximityAttackInfoList) {
            ai.IsAttack = false;
        }
        foreach (FighterControlInfo ai in unitValue.FighterControlInfoList) {
            ai.IsAttack = false;
        }


        // hide range
        hideShipRange();
    }

    public virtual void FixedUpdate()
    {
        if (IsCombat == true) {
            // Example: with CombatReset 5 and a fixedDeltaTime of 0.02, the unit leaves combat
            // about 250 ticks after the last inCombat call.
            if (mCombatReset > 0) {
                mCombatReset -= Time.fixedDeltaTime;
            } else {
                IsCombat = false;

                if (HPBar != null) {
                    UITweener[] tweenArr = HPBar.GetComponentsInChildren<UITweener>();

                    foreach (UITweener tt in tweenArr) {
                        // Play(false) runs the HP bar tweens backward, undoing the forward play
                        // that inCombat started.
                        tt.Play(false);
                    }
                }
            }
        }

        if (StunRemainTime > 0.0f) {
            StunRemainTime -= Time.fixedDeltaTime;
            movement.IsStuned = true;
            // The early return skips skill recharge, energy regen, attack starts and the
            // queued-skill check for the whole stun; a queued skill whose tick passes during a
            // stun is later dropped, not fired.
            return;
        } else {
            movement.IsStuned = false;
        }

        foreach (Skill skill in unitValue.SkillList) {
            if (skill == null)
                continue;
            if (skill.Index == Skill.SkillIndex.None)
                continue;

            // 충전스킬
            if (skill.isUseChargingCount() == true && skill.CurrentChargingCount < skill.MaxChargingCount) {
                skill.CurrentChargingCount += skill.RechargingPerTick;

                if (skill.CurrentChargingCount > skill.MaxChargingCount) {
                    skill.CurrentChargingCount = skill.MaxChargingCount;
                }
            }

            // After set delay , use the skill when active.                  
            if (skill.CurrentDelay > 0)
            {
                // Only a positive delay is decremented, so it can end slightly below zero but does
                // not keep falling.
                skill.CurrentDelay -= Time.fixedDeltaTime;
            }
        }


        // 거리가 가까우면 공격을 시작
        if (search.isExistNearEnemy()) {
            // Start to attack when a missile carrier knows the near distance items.
            foreach (LauncherAttackInfo ai in unitValue.LauncherAttackInfoList) {
                // A new coroutine starts only while IsAttack is false, so each attack info is not
                // started again while its flag is up.
                if (ai.IsAttack == false)
                    StartCoroutine(ai.attack(AttackTarget, transform));
            }

            // Start to attack when a missile carrier knows the near distance items.
            foreach (ProximityAttackInfo ai in unitValue.ProximityAttackInfoList) {
                if (ai.IsAttack == false)
                    StartCoroutine(ai.attack(AttackTarget, transform));
            }

            // Start to attack when a fighter carrier knows the near distance items.
            foreach (FighterControlInfo ai in unitValue.FighterControlInfoList) {
                if (ai.IsAttack == false)
                    StartCoroutine(ai.attack(AttackTarget, transform));
            }

            if (destination.TargetObject == null && mIsMissile == true) {
                // A missile with no destination object locks onto the nearest ship inside
                // SeekRange.
                destination.TargetObject = search.getNearestUnitInDistance(search.SeekRange, UnitValue.ShipGrade.SHIPS);
            }
        }

        if (unitValue.RepairInfoList.Count > 0) {
            foreach (RepairInfo ri in unitValue.RepairInfoList) {
                if (ri.IsAttack == false) {
                    // Repair runs whether or not enemies are near, and its coroutines get no
                    // target.
                    StartCoroutine(ri.attack(null, transform));
                }
            }
        }

        // 에너지 지속 회복.
        if (unitValue.EnergyPoint < unitValue.MaxEnergyPoint) {
            // Example: with Max 100, EnergyPoint 99.5 and a regen of 1 per tick, the value becomes
            // 100.5 and is clamped to 100.
            unitValue.EnergyPoint += unitValue.EnergyRegenPointPerTick;

            if (unitValue.EnergyPoint > unitValue.MaxEnergyPoint) {
                unitValue.EnergyPoint = unitValue.MaxEnergyPoint;
            }
        }

        // FirstRun 컴포넌트가 준비되어 있으면, 같이 검사한다.
        if (FirstRun.isInit() == true) {
            uint timeTic = FirstRun.Instance.TimeTic;

            if (mSkillInfoList.Count > 0) {
                // 시간이 되면 스킬 사용
                if (mSkillInfoList[0].TimeTic <= timeTic) {
                    // The loop runs backward so RemoveAt does not shift entries that are still
                    // unvisited. Example: tics [10, 12, 8] at tick 10 drops 8, keeps 12, fires 10,
                    // and leaves [12].
                    for (int i = mSkillInfoList.Count - 1; i > -1; i--) {
                        if (mSkillInfoList[i].TimeTic < timeTic) {
                            mSkillInfoList.RemoveAt(i);
                        } else if (mSkillInfoList[i].TimeTic == timeTic) {         
                            // Each due entry selects its skill and goes through onFieldTab exactly
                            // like a touch; CurrentSkillIndex keeps that value afterward.
                            CurrentSkillIndex = mSkillInfoList[i].SkillIndex;         
                            onFieldTab(mSkillInfoList[i].Pos);
                            mSkillInfoList.RemoveAt(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// <c>Unit</c> is currently involved in fighting if called this method.
    /// </summary>
    /// <returns> void</returns>
    public void inCombat()
    {
        // Unlike FixedUpdate, this reads HPBar without a null check, so an HP bar must be assigned
        // when combat starts. The tweens play only when entering combat, while every call reloads
        // the timer.
        if (IsCombat == false) {
            UITweener[] tweenArr = HPBar.GetComponentsInChildren<UITweener>();

            foreach (UITweener tt in tweenArr) {
                tt.Play(true);
            }
        }

        IsCombat = true;
        mCombatReset = CombatReset;
    }

    public void setAttackTarget(Transform target)
    {
        AttackTarget = target;
    }

    public void setTargetToAttacker()
    {
        // Uses whatever Destroyable recorded as the attacker, which may be null.
        AttackTarget = destroyable.AttackUnit;
    }

    public bool isTargetExist()
    {
        if (AttackTarget != null) {
            return true;
        }
        return false;
    }

    public bool isTargetNotExist()
    {
        if (AttackTarget != null) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Unit show combat Range, weapon and seek radius.
    /// </summary>
    /// <returns> void</returns>
    public void showShipRange()
    {
        foreach (ShipRangeCircle src in unitValue.ShipRangeCircleList) {
            // The circle is built the first time it is needed; later calls only reactivate the one
            // already built.
            if (src.Circle == null) {
                Weapons wpn = null;
                if (src.Bone != null) {
                    wpn = src.Bone.GetComponent<Weapons>();
                    // 무기에 배치되어 있었으면 표시되고 있는지 확인.
                    if (wpn != null && wpn.gameObject.activeInHierarchy == false) {
                        // A circle tied to an inactive weapon is not created, but once one exists
                        // the else branch reactivates it without checking the weapon again.
                        continue;
                    }
                }

                src.Circle = Instantiate(Refs.Instance.Circle, transform.position, Quaternion.identity);
                // Parenting makes the circle follow the ship as it moves.
                src.Circle.parent = transform;

                Circle circ = src.Circle.GetComponent<Circle>();

                // 무기가 없으면 기본값.
                if (wpn == null) {
                    // Without a weapon the circle uses the configured radius; with one it uses the
                    // weapon's leveled attack range.
                    circ.xradius = src.Radius;
                    circ.yradius = src.Radius;
                } else {
                    // 무기에 적용.
                    circ.xradius = wpn.LeveledAttackRange;
                    circ.yradius = wpn.LeveledAttackRange;
                }

                circ.LineColor = src.Color;
                circ.lineWidth = src.LineWidth;
                circ.segments = src.Segments;

                // Assign circle's color.
                src.Circle.GetComponent<Renderer>().material.SetColor("_Color", src.Color);
                src.Circle.name = "shipRangeCircle";
            }
            else
            {
                src.Circle.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unit hide combat Range, weapon and seek radius.
    /// </summary>
    /// <returns> void</returns>
    public void hideShipRange()
    {
        foreach (ShipRangeCircle src in unitValue.ShipRangeCircleList) {
            if (src.Circle != null) {
                src.Circle.gameObject.SetActive(false);
            }
        }
    }
    
    //! 유닛 클릭시 작동하는 함수
    public void showRange()
    {
        showShipRange();

        // skill layout
        if (unitValue.SkillList.Count > 0 && unitValue.SkillList[0].Index != Skill.SkillIndex.None) {
            // The skill layout opens only when the first skill is a real one; otherwise any open
            // layout is closed.
            UnitSkillLayout.Instance.show(transform);
        }else{
            UnitSkillLayout.Instance.hide();
        }

        if (touchControl != null) {
            touchControl.setTraceLineColor(Refs.Instance.TranceLineSelectedColor);
        }

        // Points the leave-fleet button at this unit; hideRange clears it again with null.
        LeaveFleetButton.Instance.setTargetUnit(transform);
    }

    //! 선택 해제가 되면 실행되는 함수.
    public void hideRange()
    {
        hideShipRange();

        if (unitValue.SkillList.Count > 0 && unitValue.SkillList[0].Index != Skill.SkillIndex.None) {
            UnitSkillLayout.Instance.hide();
        }

        if (touchControl != null) {
            touchControl.setTraceLineColor(Refs.Instance.TranceLineDefaultColor);
        }

        LeaveFleetButton.Instance.setTargetUnit(null);
    }

    /// <summary>
    /// Gets <c>Tween Group's Index</c> using <c>argument</c>of the function, and will be applied.  
    /// </summary>
    /// <param name="target">Which object contained by tween</param> 
    /// <param name="forward">Whether is <c>playback</c> or not</param>
    /// <param name="group">Which object has tween group index as group</param>
    /// <returns> void</returns>
    public void playTweens(Transform target, bool forward, int group)
    {
        // Only tweens on the target itself are considered, not those on its children, and only
        // those whose tweenGroup equals group are played.
        UITweener[] tweens = target.GetComponents<UITweener>();

        foreach (UITweener uit in tweens) {
            if (uit.tweenGroup != group)
                continue;

            uit.Play(forward);
        }
    }

    //! 스킬 바에서 손을 떼었을때 작동함.
    public void onFieldTab(Vector3 worldPos)
    {
        // This applies the selected skill at a world point; the skill must pass the index, stun
        // and canUseSkill checks first.
        if (isSkillAvailable() == false) {
            return;
        }

        Vector3 pos = worldPos;
        // z is flattened so every skill works on the z = 0 plane.
        pos.z = 0;

        if (unitValue.SkillList[CurrentSkillIndex].Index == Skill.SkillIndex.Torpedo) {
            unitValue.SkillList[CurrentSkillIndex].torpedoLauncher(pos, unitValue);

            Instantiate(Refs.Instance.SkillPoint, pos, Quaternion.identity);
        } else if (unitValue.SkillList[CurrentSkillIndex].Index == Skill.SkillIndex.Animator) {
            unitValue.SkillList[CurrentSkillIndex].animatorTrigger(unitValue);
        } else if (unitValue.SkillList[CurrentSkillIndex].Index == Skill.SkillIndex.WarpMove) {
            // Comparing squared values avoids a square root; with a WarpRangeRadius of 5 the
            // flattened distance squared must be under 25. A point out of range does not warp, but
            // the layout may still be deactivated below.
            if (AttributeUtil.XZSqrMagnitude(pos, unitValue.transform.position) < unitValue.SkillList[CurrentSkillIndex].WarpRangeRadius * unitValue.SkillList[CurrentSkillIndex].WarpRangeRadius) {
                unitValue.SkillList[CurrentSkillIndex].warpMove(unitValue, pos);
            }
        }

        // Skills of this method close the skill layout after each use.
        if (unitValue.SkillList[CurrentSkillIndex].Method == Skill.SkillMethod.FieldTabAndInActive) 
        {
            UnitSkillLayout.Instance.InActive();
        }
    }

    public bool isSkillAvailable() {
        // Example: with two skills, index 2 fails because 2 < 3, while index 1 passes this check.
        if (CurrentSkillIndex < 0 || unitValue.SkillList.Count < (CurrentSkillIndex + 1)) {
            return false;
        }

        if (StunRemainTime > 0.0f) {
            return false;
        }

        if (unitValue.SkillList[CurrentSkillIndex].canUseSkill(unitValue.EnergyPoint) == false) {
            return false;
        }

        return true;
    }

    public void onFieldPressing(Vector3 worldPos)
    {
        if (CurrentSkillIndex < 0 || unitValue.SkillList.Count < (CurrentSkillIndex + 1)) {
            return;
        }

        if (StunRemainTime > 0.0f) {
            return;
        }

        if (unitValue.SkillList[CurrentSkillIndex].PressingActive == false
            || unitValue.SkillList[CurrentSkillIndex].canUseSkill(unitValue.EnergyPoint) == false) {
            return;
        }
    }

    //! Launch with point.
    //! FighterControl, launchTorpedo 같이 사용,
    public void launchWithPos(Vector3 pos, Transform Torpedo)
    {
        // Fires one copy of Torpedo from every direct child whose name contains "torpedo"; the
        // match is case-sensitive and grandchildren are ignored.
        if (Torpedo == null)
            return;

        for (int i = 0; i < transform.childCount; i++) {
            Transform _bone = transform.GetChild(i);

            // 해당 본 오브젝트에 “torpedo” 이름에 있는 본을 찾아서 발사한다.
            if (_bone.name.Contains("torpedo")) {
                // Each bone aims at pos on its own: the angle from the bone to pos, minus 90
                // degrees, becomes a rotation about Z.
                Quaternion quat = Quaternion.AngleAxis(AttributeUtil.getAngle(_bone.position, pos) - 90.0f, Vector3.forward);
                Instantiate(Torpedo, _bone.position, quat);
            }
        }
    }

    public Bounds getExposureBounds()
    {
        // Box of size ExposureSize centred on the unit position shifted by search.ExposurePoint,
        // with that centre passed through Utils.GetVectorZeroZ.
        return new Bounds(Utils.GetVectorZeroZ(transform.position + search.ExposurePoint), search.ExposureSize);
    }

    //! Random moving
    public void makeRandomDistance()
    {
        // The float form of Random.Range can return either end of the range.
        unitValue.RandomDistanceForAI = Random.Range(unitValue.RandomDistanceMinForAI, unitValue.RandomDistanceMaxForAI);
    }

    public void makeRandomFloatUsingList(int floatListIndexForMin, int floatListIndexForMax)
    {
        // If either index is outside FloatListForAI, it falls back to the range 2 to 4.
        if (unitValue.FloatListForAI.Count <= floatListIndexForMin
            || unitValue.FloatListForAI.Count <= floatListIndexForMax) {
            makeRandomFloat(2.0f, 4.0f);
            return;
        }

        makeRandomFloat(unitValue.FloatListForAI[floatListIndexForMin], unitValue.FloatListForAI[floatListIndexForMax]);
    }

    public void makeRandomIntUsingList(int intListIndexForMin, int intListIndexForMax)
    {
        if (unitValue.IntListForAI.Count <= intListIndexForMin
            || unitValue.IntListForAI.Count <= intListIndexForMax) {
            // The integer form of Random.Range excludes its maximum, so this fallback yields only
            // 2 or 3.
            makeRandomInt(2, 4);
            return;
        }

        makeRandomInt(unitValue.IntListForAI[intListIndexForMin], unitValue.IntListForAI[intListIndexForMax]);
    }

    public void makeRandomFloat(float rangeMin, float rangeMax)
    {
        RandomFloatForAI = Random.Range(rangeMin, rangeMax);
    }

    public void makeRandomInt(int rangeMin, int rangeMax)
    {
        RandomIntForAI = Random.Range(rangeMin, rangeMax);
    }

    public void changeGlowSprite(Sprite sprite)
    {
        if (mGlowRenderer == null) {
            // The glow renderer is looked up on first use and cached; with no "glow" child the
            // call does nothing.
            Transform glow = transform.Find("glow");

            if (glow != null) {
                mGlowRenderer = glow.GetComponent<SpriteRenderer>();
            }
        }

        if (mGlowRenderer == null) {
            return;
        }

        mGlowRenderer.sprite = sprite;
    }

    public void chageGlowColor(Color color)
    {
        if (mGlowRenderer == null) {
            Transform glow = transform.Find("glow");

            if (glow != null) {
                mGlowRenderer = glow.GetComponent<SpriteRenderer>();
            }

            if (mGlowRenderer != null) {
                // The first colour seen is kept so that revertGlowColor can restore it later.
                mGlowInitColor = mGlowRenderer.color;
            }
        }

        if (mGlowRenderer == null) {
            return;
        }

        mGlowRenderer.color = color;
    }

    public void revertGlowColor()
    {
        // Does nothing until one of the glow methods has found the renderer.
        if (mGlowRenderer == null) {
            return;
        }

        mGlowRenderer.color = mGlowInitColor;
    }

    /// <summary>
    /// Creates queue to skill list.
    /// </summary>
    /// <returns> void</returns>
    public void addSkillFire(uint futureTic, int skillIndex, Vector3 pos)
    {
        SkillInfo sk;
        sk = new SkillInfo();
        // set flattens z, so the skill fires on the z = 0 plane.
        sk.set(futureTic, skillIndex, pos);

        mSkillInfoList.Add(sk);
    }

    public void setDistanceTolerance(float tolerance)
    {
        // Each call overwrites the saved value. Example: original 1, set 2, then set 3 leaves 2
        // saved, so a restore gives 2 rather than 1.
        prevTolerance = destination.DistanceTolerance;
        destination.DistanceTolerance = tolerance;
    }

    public void restoreDistanceTolerance()
    {
        // A saved value of 0 is treated as nothing saved, so a tolerance that was originally zero
        // is not restored.
        if (prevTolerance > 0.0f) {
            destination.DistanceTolerance = prevTolerance;
        }
    }

    public void setUseLookAngle(bool isUse)
    {
        destination.UseLookAngle = isUse;
    }

    /// <summary>
    /// Finds maximum value among weapon's range.
    /// </summary>
    /// <returns> float</returns>            
    public float getMaxAttackRange()
    {
        // Once a positive maximum exists it is cached, so weapons added or levelled later are not
        // picked up.
        if (mMaxAttackRange > 0) {
            return mMaxAttackRange;
        }

        // Only weapons active in the hierarchy are counted, because inactive children are skipped.
        Weapons[] wpnArr = GetComponentsInChildren<Weapons>();

        foreach (Weapons wpn in wpnArr) {
            if (wpn.LeveledAttackRange > mMaxAttackRange) {
                mMaxAttackRange = wpn.LeveledAttackRange;
            }

            if (wpn.LeveledAttackRange < mMinAttackRange) {
                mMinAttackRange = wpn.LeveledAttackRange;
            }
        }

        if (mMaxAttackRange > 1.0f) {
            // Half a unit is trimmed from ranges above 1. Example: weapons with ranges 4 and 2.5
            // give a max of 3.5 and a min of 2.0.
            mMaxAttackRange -= 0.5f;
        }

        if (mMinAttackRange > 1.0f) {
            mMinAttackRange -= 0.5f;
        }

        return mMaxAttackRange;
    }

    /// <summary>
    /// Finds minimum value among weapon's range.
    /// </summary>
    /// <returns> float</returns>  
    public float getMinAttackRange()
    {
        // Called first so that the minimum is computed alongside the maximum.
        getMaxAttackRange();
        return mMinAttackRange;
    }

    public void setMoveType(int type)
    {
        // As with the tolerance, a second call replaces the saved move type with the one set by
        // the first call.
        prevMoveType = (int)movement.CurrentMove;
        movement.setMoveType(type);
    }

    public void restoreMoveType()
    {
        if (prevMoveType > -1) {
            movement.setMoveType(prevMoveType);
        }
    }

    public bool isExistEnemyInSeekRange()
    {
        return search.isExistNearEnemy();
    }

    /// <summary>
    /// Finds nearest <code>unit</code> in <code>Physics.radius</code>.
    /// </summary>
    /// <returns> bool</returns>  
    public bool setTargetClosestEnemyShip()
    {
        // Plain bool version of setTargetToClosestEnemyShipOnly, for callers outside the behaviour
        // tree.
        AttackTarget = search.getNearestUnitInDistance(search.SeekRange, UnitValue.ShipGrade.SHIP_AND_PLATFORM);

        if (AttackTarget == null) {
            return false;
        }

        return true;
    }

    public void moveToTargetDistance(float distance)
    {
        if (AttackTarget == null) {
            return;
        }

        // MoveTowards starts at the target and steps toward the unit without overshooting.
        // Example: target (0,0), unit (10,0), distance 3 gives (3,0); a unit closer than 3 gets
        // its own position.
        destination.TargetPos = Vector3.MoveTowards(AttackTarget.position, transform.position, distance);

        if (TestInstance.Instance != null) {
            // When a TestInstance exists, it is moved to mark the chosen point.
            TestInstance.Instance.position = destination.TargetPos;
        }
    }

    public void moveTargetAroundCircle(float distance, float addAngle)
    {
        if (AttackTarget == null) {
            return;
        }

        // Repeated calls move the goal around the target by addAngle each time, starting from the
        // unit's current bearing.
        float angle = AttributeUtil.getAngle(AttackTarget.position, transform.position) + addAngle;

        // Rotating (distance,0,0) about Z by the angle puts the point on a circle of that radius;
        // at 90 degrees it is (0,distance,0).
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        if (TestInstance.Instance != null) {
            TestInstance.Instance.position = destination.TargetPos;
        }
    }

    public void moveTargetAroundCircleWave(float distance, float addAngle)
    {
        if (AttackTarget == null) {
            return;
        }

        float angle = AttributeUtil.getAngle(AttackTarget.position, transform.position) + addAngle;

        mDistanceAdd += 0.1f;

        // The offset is added before the wrap check, so the call that passes 3 still uses it; the
        // next call starts near -3, giving a sawtooth radius.
        distance += mDistanceAdd;

        if (mDistanceAdd > 3.0f) {
            mDistanceAdd = -3.0f;
        }

        if (distance < 1.0f) {
            // Example: a distance of 2 with an offset of -2.9 gives -0.9, which is clamped to 1.
            distance = 1.0f;
        }

        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        if (TestInstance.Instance != null) {
            TestInstance.Instance.position = destination.TargetPos;
        }
    }

    //! Sawtooth_형태로 계속 움직인다.
    public void moveTargetAroundZigzag(float distance)
    {
        if (AttackTarget == null) {
            return;
        }

        // The goal sits at distance from the target on the bearing AngleWithAttackTarget plus 0 or
        // 180.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget + mTargetAroundAngle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        if (destination.isArrival()) {
            // On each arrival the goal flips to the opposite side of the target, so the unit
            // shuttles back and forth through the target's area.
            mTargetAroundAngle += 180.0f;

            // motion 값이 360.0f 도달시  초기화 한다.
            if (mTargetAroundAngle >= 360.0f) {
                // 180 + 180 reaches 360 and wraps to 0, so only the values 0 and 180 occur.
                mTargetAroundAngle -= 360.0f;
            }

            destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget + mTargetAroundAngle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);
        }
    }

    public void moveToTargetPosition(Vector3 position)
    {
        // The followed object is cleared before the fixed point is set.
        destination.TargetObject = null;
        destination.TargetPos = position;
    }

    /// <summary>
    /// Move along the circular radius border around target Position.
    /// </summary>
    /// <returns> void</returns>  
    public void moveTargetAround(float distance, Vector3 targetPos, float addAngle)
    {
        // One-shot version of the orbit step around any centre point; it does not check for a
        // target.
        float angle = AttributeUtil.getAngle(targetPos, transform.position) + addAngle;

        destination.TargetPos = targetPos + Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);
    }

    /// <summary>
    /// viewing angle towards target position.
    /// </summary>
    /// <returns> void</returns>                      
    public void lookTargetPos(Vector3 targetPos)
    {
        // Measured from destination.TargetPos rather than from the current position, so call this
        // after the new TargetPos has been set.
        destination.LookAngle = AttributeUtil.getAngle(targetPos, destination.TargetPos) - 180.0f;
    }

    /// <summary>
    /// Move towards to target.
    /// </summary>
    /// <returns> void</returns>               
    public void moveToTarget(GameObject target)
    {
        // target must be non-null, because its transform is read directly.
        destination.TargetObject = target.transform;
    }

    public bool isArrival()
    {
        return destination.isArrival();
    }

    // 탐색하는 방법 중 가장 가까운 것을 찾음.◈ 모든것.◈
    public IEnumerator<NodeResult> setTargetToClosestEnemyAllKind()
    {
        // Node that yields Failure when no unit of any grade is within SeekRange, and Success
        // otherwise.
        AttackTarget = search.getNearestUnitInDistance(search.SeekRange, UnitValue.ShipGrade.ALL);

        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }
        yield return NodeResult.Success;
    }

    // 탐색하는 방법 중 가장 가까운 것을 찾음.♠ 항공모함제외 선박과 플랫폼.♠
    public IEnumerator<NodeResult> setTargetToClosestEnemyShipOnly()
    {
        // Same search, limited to the SHIP_AND_PLATFORM grade.
        AttackTarget = search.getNearestUnitInDistance(search.SeekRange, UnitValue.ShipGrade.SHIP_AND_PLATFORM);

        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }
        yield return NodeResult.Success;
    }

    // 탐색하는 방법 중 가장 가까운 것을 찾음.♥ 항공모함 ♥
    public IEnumerator<NodeResult> setTargetToClosestEnemyLaunchVehicleOnly()
    {
        // Same search, limited to the LAUNCHVEHICLE grade.
        AttackTarget = search.getNearestUnitInDistance(search.SeekRange, UnitValue.ShipGrade.LAUNCHVEHICLE);

        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }
        yield return NodeResult.Success;
    }

    // TargetListForAI에있는 index 인덱스에있는 Transform으로 이동합니다.
    public IEnumerator<NodeResult> moveToTargetList(int index)
    {
        //	Assert not null.
        if (unitValue.TargetListForAI.Count <= index) {
            yield return NodeResult.Failure;
        }
        // TargetListOffsetForAI is read at the same index, so it must be at least as long as the
        // target list.
        destination.TargetPos = unitValue.TargetListForAI[index].position + unitValue.TargetListOffsetForAI[index];

        while (!destination.isArrival()) {
            // The goal is recomputed every tick, so the unit follows a target that moves, and the
            // node yields Continue until it arrives.
            destination.TargetPos = unitValue.TargetListForAI[index].position + unitValue.TargetListOffsetForAI[index];

            yield return NodeResult.Continue;
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToTargetListAngle(int targetIndex, float angle, int floatIndex)
    {
        //	Assert not null.
        if (unitValue.TargetListForAI.Count <= targetIndex) {
            yield return NodeResult.Failure;
        }
        //	Assert not null.
        if (unitValue.FloatListForAI.Count <= floatIndex) {
            yield return NodeResult.Failure;
        }
        // The bearing is the fixed angle argument; the radius comes from FloatListForAI at
        // floatIndex.
        float distance = unitValue.FloatListForAI[floatIndex];

        destination.TargetPos = unitValue.TargetListForAI[targetIndex].position + Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            destination.TargetPos = unitValue.TargetListForAI[targetIndex].position + Quaternion.AngleAxis(angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);
            yield return NodeResult.Continue;
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToTargetListRandom(int index, float angle)
    {
        //	Assert not null.
        if (unitValue.TargetListForAI.Count <= index) {
            yield return NodeResult.Failure;
        }

        // Uses the value last produced by makeRandomDistance and the bearing from initTargetAngle,
        // so both should run before this node.
        float distance = unitValue.RandomDistanceForAI;


        if (unitValue.TargetListForAI[index] == null) {
            yield return NodeResult.Failure;
        }

        destination.TargetPos = unitValue.TargetListForAI[index].position + Quaternion.AngleAxis(AngleWithTarget + angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        while (!destination.isArrival()) {

            // The target is checked on every tick because it may be destroyed while the unit is
            // moving.
            if (unitValue.TargetListForAI[index] == null) {
                yield return NodeResult.Failure;
            }

            destination.TargetPos = unitValue.TargetListForAI[index].position + Quaternion.AngleAxis(AngleWithTarget + angle, new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

            yield return NodeResult.Continue;
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> initTargetAngle(int targetIndex)
    {
        // Assert not null.
        if (unitValue.TargetListForAI.Count <= targetIndex) {
            yield return NodeResult.Failure;
        }
        if (unitValue.TargetListForAI[targetIndex] == null) {
            yield return NodeResult.Failure;
        }

        // The bearing is stored once and not updated here, even if the target later moves.
        AngleWithTarget = AttributeUtil.getAngle(unitValue.TargetListForAI[targetIndex].position, transform.position);

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> initAttackTargetAngle()
    {
        // Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }

        // This snapshot fixes the approach bearing for the moveToAttackTarget* nodes until it is
        // taken again.
        AngleWithAttackTarget = AttributeUtil.getAngle(AttackTarget.position, transform.position);

        yield return NodeResult.Success;
    }


    // + AttackTarget에 DistanceForAI 거리로 이동합니다.
    public IEnumerator<NodeResult> moveToAttackTargetUseDistance()
    {
        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }
        // The goal is DistanceForAI away from the target on the snapshot bearing and is recomputed
        // as the target moves.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget, new Vector3(0, 0, 1)) * new Vector3(unitValue.DistanceForAI, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            if (AttackTarget == null) {
                yield return NodeResult.Failure;
            }

            destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget, new Vector3(0, 0, 1)) * new Vector3(unitValue.DistanceForAI, 0.0f, 0.0f);
            yield return NodeResult.Continue;
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToAttackTargetRandom()
    {
        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }
        // Same approach, using the radius from the last makeRandomDistance call.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget, new Vector3(0, 0, 1)) * new Vector3(unitValue.RandomDistanceForAI, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            if (AttackTarget == null) {
                yield return NodeResult.Failure;
            }
            destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget, new Vector3(0, 0, 1)) * new Vector3(unitValue.RandomDistanceForAI, 0.0f, 0.0f);
            yield return NodeResult.Continue;
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToAttackTargetRandomAngle(float angle)
    {
        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }

        // Adds the angle argument to the snapshot bearing, so different calls can spread units
        // around the target.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget + angle, new Vector3(0, 0, 1)) * new Vector3(unitValue.RandomDistanceForAI, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            if (AttackTarget == null) {
                yield return NodeResult.Failure;
            }

            destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(AngleWithAttackTarget + angle, new Vector3(0, 0, 1)) * new Vector3(unitValue.RandomDistanceForAI, 0.0f, 0.0f);
            yield return NodeResult.Continue;
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToAttackTargetInFloatList(int index)
    {
        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }

        //	Assert not null.
        if (unitValue.FloatListForAI.Count <= index) {
            yield return NodeResult.Failure;
        }
        float distance = unitValue.FloatListForAI[index];

        // Vector3.Angle gives the 0 to 180 degree angle between the two position vectors seen from
        // the origin; the goal is computed once and not refreshed while moving.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(Vector3.Angle(transform.position, AttackTarget.position), new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            // Continue is yielded before the target check, so the check runs on the tick after
            // each wait.
            yield return NodeResult.Continue;

            if (AttackTarget == null) {
                yield return NodeResult.Failure;
            }
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToAttackTargetInDistance(float distance)
    {
        //	Assert not null.
        if (AttackTarget == null) {
            yield return NodeResult.Failure;
        }

        // Same as the float-list version, with the radius passed in directly.
        destination.TargetPos = AttackTarget.position + Quaternion.AngleAxis(Vector3.Angle(transform.position, AttackTarget.position), new Vector3(0, 0, 1)) * new Vector3(distance, 0.0f, 0.0f);

        while (!destination.isArrival()) {
            yield return NodeResult.Continue;

            if (AttackTarget == null) {
                yield return NodeResult.Failure;
            }
        }
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToPositionDefault()
    {
        // Re-assigned every tick, so a DefaultPositionForAI changed during the move is followed.
        destination.TargetPos = unitValue.DefaultPositionForAI;

        while (!destination.isArrival()) {
            destination.TargetPos = unitValue.DefaultPositionForAI;
            yield return NodeResult.Continue;
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToPosition(Vector3 pos)
    {
        // Re-assigned every tick so that other code cannot redirect the unit while this node runs.
        destination.TargetPos = pos;

        while (!destination.isArrival()) {
            destination.TargetPos = pos;
            yield return NodeResult.Continue;
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> moveToPositionList(int index)
    {
        //	Assert not null.
        if (unitValue.PositionListForAI.Count <= index) {
            yield return NodeResult.Failure;
        }

        // A fixed point taken from PositionListForAI, re-assigned each tick until the unit
        // arrives.
        destination.TargetPos = unitValue.PositionListForAI[index];

        while (!destination.isArrival()) {
            destination.TargetPos = unitValue.PositionListForAI[index];
            yield return NodeResult.Continue;
        }

        yield return NodeResult.Success;
    }

    public void ShowSpeechBubble(string textId)
    {
        // Does nothing when speech bubbles were off at Awake.
        if (speechBubble != null) {
            speechBubble.Show(textId);
        }
    }

    public void ReleaseSpeechBubble()
    {
        if (speechBubble != null) {
            speechBubble.targetLost();
        }
    }

	// Debug 범위  ON.
	void OnDrawGizmosSelected()
	{
		// In the editor, while the unit is selected and has a target, this draws the current
		// movement goal as a translucent red sphere.
		if (AttackTarget != null)
		{
			Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.6f);
			Gizmos.DrawSphere(destination.TargetPos, 0.4f);
		}
	}

    /// <summary>
    /// Value type stored in mSkillInfoList; FixedUpdate only reads fields of list entries, so its
    /// copies never need writing back.
    /// </summary>
    struct SkillInfo
    {
        public uint TimeTic;
        public int SkillIndex;
        public Vector3 Pos;

        public void set(uint timeTic, int skillIndex, Vector3 pos)
        {
            TimeTic = timeTic;
            SkillIndex = skillIndex;
            Pos = new Vector3(pos.x, pos.y, 0.0f);
        }
    };
};
