/*
 * Builds small battle scenes with TestScene helpers, drives them with simulated clicks, taps and
 * multi-point drags, and moves scene time forward with UnityHost.Step, Run and RunUntil before
 * asserting on managers, units and UI. Every test starts with UnityHost.Reset so no objects carry
 * over from the previous test. The helpers Tappable, SkillButton, BuildScene and DockScene
 * assemble the pieces several tests share, and DockScene is itself built on BuildScene. The tests
 * cover building through warp regions, selecting and moving units, box selection and fleets, dock
 * repair, skills, tag counts, alerts, upgrades and FSM listeners.
 */
using System;
using UnityEngine;
using Xunit;

// Issue 5: the battle field's managers, the selection and the player's touch input.
public class BattleTests
{
    // Units the player's finger can hit (layer 8, a collider).
    static void Tappable(UnitValue uv)
    {
        uv.gameObject.layer = 8;
        uv.gameObject.AddComponent<BoxCollider>();
    }

    // A skill bar button at x (row y = -4) that a tap can hit.
    static GameObject SkillButton(float x)
    {
        // The slot is parented under the UnitSkillLayout singleton, so it is shown and hidden with
        // the skill bar. That instance must already exist, so this helper is only called after
        // TestScene.Battle.
        GameObject slot = TestScene.Child(UnitSkillLayout.Instance.gameObject, "skill button");
        slot.transform.position = new Vector3(x, -4, 0);
        slot.AddComponent<BoxCollider>();
        // Buttons join SkillButtonList in call order: the first SkillButton call gives slot 0,
        // which pairs with the ship's first skill (slots[0] and launch in the skill bar test).
        UnitSkillLayout.Instance.SkillButtonList.Add(slot.AddComponent<UISprite>());
        return slot;
    }

    // A build button for a 10-resource ship built in 2 s by a 1 s builder, and a warp region of
    // radius 2 at (3, 0).
    static BuildButton BuildScene(float resource)
    {
        // RegionList is static, so it is emptied before this scene's single region is added.
        WarpRegion.RegionList.Clear();
        TestScene.Battle();
        TestScene.Field();
        // A build costs 10. Starting from 25, one build leaves 15 and two leave 5. DockScene
        // passes 0, so nothing there can be paid for.
        ResourceManager.Instance.CurrentResource = resource;
        // The cool time marker prefab is what the cool time test later finds at the point where a
        // second, waiting build was tapped.
        Refs.Instance.UnitCoolTimeAnimation = TestScene.Prefab("cool time", typeof(MeshRenderer), typeof(BoxCollider), typeof(UnitCoolTimeAnimation));

        UnitValue ship = TestScene.Prefab("ship").AddComponent<UnitValue>();
        ship.UnitName = "ship";
        ship.BuildNeedResource = 10;
        // The 2 s build time is the limit the tests give RunUntil for IsBuildComplete and for the
        // build-complete count listener.
        ship.BuildTime = 2;
        BuildUnit builder = TestScene.Prefab("builder", typeof(Animator)).AddComponent<BuildUnit>();
        builder.TargetUnitPrefab = ship.transform;

        GameObject region = new GameObject("region");
        region.transform.position = new Vector3(3, 0, 0);
        WarpRegion warpRegion = region.AddComponent<WarpRegion>();
        // With radius 2 at (3, 0), the test taps (3.5, 0.5), (3, 1), (3, -1) and (3, 0) lie 0.71,
        // 1, 1 and 0 away, all inside. The tap at (-3, 0) lies 6 away, outside.
        warpRegion.Radius = 2;
        warpRegion.WarpZonePrefab = TestScene.Prefab("zone");

        GameObject go = new GameObject("build button");
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>();
        go.transform.position = new Vector3(-6, -4, 0);
        TestScene.Child(go, "Overlay").AddComponent<UISprite>();
        TestScene.Child(go, "ResourcePrice").AddComponent<UILabel>();
        TestScene.Child(go, "Selected").SetActive(false);
        BuildButton button = go.AddComponent<BuildButton>();
        button.BuildUnit = builder;
        // One frame is run so the newly added behaviours are live before the caller clicks or
        // taps.
        UnityHost.Step();
        return button;
    }

    [Fact]
    public void BuildButtonThenFieldTapInWarpRegionPaysWarpsAndBuildsTheUnit()
    {
        UnityHost.Reset();
        BuildButton button = BuildScene(25);

        // Clicking the build button only selects it. The ship is placed by the following tap on
        // the field.
        TestScene.Click(button.gameObject);
        Assert.Equal(button.transform, GameManager.Instance.SelectedBuildButton);
        TestScene.Touch(new Vector3(3.5f, 0.5f, 0));

        // 25 - 10 = 15: the price is taken at the tap, before the unit exists, while the warp
        // effect is already present.
        Assert.Equal(15, ResourceManager.Instance.CurrentResource);
        Assert.NotNull(GameObject.Find("warp(Clone)"));
        // RunUntil's result is asserted, so the unit must appear within 0.5 s of scene time. It
        // appears exactly at the tapped point.
        Assert.True(TestScene.RunUntil(() => GameManager.PlayerUnitList.Count > 0, 0.5f));
        UnitValue built = GameManager.PlayerUnitList[0].GetComponent<UnitValue>();
        Assert.True(new Vector3(3.5f, 0.5f, 0) == built.transform.position);
        // While still being built, the ship is halted and below 50 HP. At completion it reaches
        // MaxHealthPoint and is released.
        Assert.True(built.unit.IsHalt);
        Assert.True(built.HealthPoint < 50);

        Assert.True(TestScene.RunUntil(() => built.IsBuildComplete, 2));
        Assert.Equal(built.MaxHealthPoint, built.HealthPoint);
        Assert.False(built.unit.IsHalt);
    }

    [Fact]
    public void BuildWithinTheCoolTimeWaitsDisablesThePoorButtonAndCancellingRefunds()
    {
        UnityHost.Reset();
        BuildButton button = BuildScene(25);
        TestScene.Click(button.gameObject);
        TestScene.Touch(new Vector3(3, 1, 0));
        // A second build tapped right after the first must wait out the builder's cool time, so
        // the marker stands at the second point, (3, -1).
        TestScene.Touch(new Vector3(3, -1, 0));

        UnitCoolTimeAnimation wait = UnityEngine.Object.FindObjectOfType<UnitCoolTimeAnimation>();
        Assert.True(new Vector3(3, -1, 0) == wait.transform.position);
        // Both builds are paid at once: 25 - 10 - 10 = 5.
        Assert.Equal(5, ResourceManager.Instance.CurrentResource);
        UnityHost.Step();
        // With 5 left and a price of 10, the button is disabled after one frame.
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        // A tap outside every region builds nothing and costs nothing.
        TestScene.Touch(new Vector3(-3, 0, 0));
        Assert.Equal(5, ResourceManager.Instance.CurrentResource);

        // Half a second passes, still inside the 1 s cool time, so the waiting marker is still
        // there to be tapped.
        UnityHost.Run(0.5f);
        // A second tap within its 0.15 s close refunds nothing more.
        TestScene.Touch(wait.transform.position);
        TestScene.Touch(wait.transform.position);
        // The cancelled build's 10 comes back: 5 + 10 = 15, and the repeated tap adds nothing.
        Assert.Equal(15, ResourceManager.Instance.CurrentResource);
        UnityHost.Step();
        // Now 15 covers the price of 10, so the button is enabled again one frame later.
        Assert.True(button.GetComponent<UIButton>().isEnabled);
        UnityHost.Run(3);
        // Only the first build completes. The cancelled one leaves no unit after 3 s.
        Assert.Single(GameManager.PlayerUnitList);
    }

    [Fact]
    public void TappedUnitIsSelectedDraggedToAPointAndTappedEnemyBecomesItsTarget()
    {
        UnityHost.Reset();
        GameManager gm = TestScene.Battle();
        TestScene.Field();
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, uv => {
            Tappable(uv);
            TestScene.Mobile(uv);
            uv.ShipRangeCircleList.Add(new ShipRangeCircle { Radius = 3 });
            uv.SkillList.Add(new Skill { Index = Skill.SkillIndex.Torpedo });
        });
        // The trailing "exposure" argument has TestScene.Unit create that child before the setup
        // callback runs, since the callback looks it up by name.
        UnitValue enemy = TestScene.Unit(UnitValue.TeamSide.ENEMY, 4, 2, uv => {
            Tappable(uv);
            uv.transform.Find("exposure").gameObject.AddComponent<MeshRenderer>();
        }, "exposure");
        UnityHost.Step();

        // A tap on the ship at the origin selects it, moves the select circle onto it, shows its
        // range circle and opens the skill bar.
        TestScene.Touch(Vector3.zero);
        Assert.Equal(ship.transform, gm.TapTargetUnit);
        Assert.True(SelectCircle.Instance.transform.position == ship.transform.position);
        Assert.True(ship.transform.Find("shipRangeCircle").gameObject.activeSelf);
        Assert.True(UnitSkillLayout.Instance.gameObject.activeSelf);

        Vector3 goal = new Vector3(3, -2, 0);
        // Three points make a drag from the ship through a midpoint to the goal. The goal becomes
        // the destination, the target circle's position and the trace line's end.
        TestScene.Touch(Vector3.zero, new Vector3(1.5f, -1, 0), goal);
        Assert.True(goal == ship.unit.destination.TargetPos);
        TargetCircle marker = UnityEngine.Object.FindObjectOfType<TargetCircle>();
        LineRenderer line = UnityEngine.Object.FindObjectOfType<TraceLine>().GetComponent<LineRenderer>();
        Assert.True(goal == marker.transform.position);
        Assert.True(line.GetPosition(0) == ship.transform.position && line.GetPosition(1) == goal);
        // Up to 10 s is allowed for arrival. The 0.05 tolerance accepts a stop just short of the
        // goal, and the select circle follows the ship.
        Assert.True(TestScene.RunUntil(() => ship.unit.isArrival(), 10));
        Assert.True(Vector2.Distance(goal, ship.transform.position) < 0.05f);
        Assert.True(SelectCircle.Instance.transform.position == ship.transform.position);

        // With the ship still selected, tapping the enemy makes it the attack target and pins a
        // target circle to it.
        TestScene.Touch(enemy.transform.position);
        Assert.Equal(enemy.transform, ship.unit.AttackTarget);
        Assert.Equal(enemy.transform, ship.unit.touchControl.AttackTargetCircle.GetComponent<TargetCircle>().Target);
        // Its death clears it from the aiming ship (EnemyTouchControl).
        enemy.HealthPoint = 0;
        // The stub's == treats a destroyed object as null, so this waits until the enemy is
        // destroyed. The extra Step then lets the target circle go too.
        Assert.True(TestScene.RunUntil(() => enemy == null, 2));
        UnityHost.Step();
        Assert.True(ship.unit.touchControl.AttackTargetCircle == null);
    }

    [Fact]
    public void CtrlDragBoxSelectsOwnUnitsAndGroupButtonGathersThemUnderAFlagship()
    {
        UnityHost.Reset();
        TestScene.Battle();
        TestScene.Field().AddComponent<FieldScroll>();
        Func<float, float, UnitValue> underShip = (x, y) => TestScene.Unit(UnitValue.TeamSide.PLAYER, x, y, uv => {
            Tappable(uv);
            uv.ShipControlType = UnitValue.ShipType.UnderCommandShip;
        });
        // Three under-command ships at (1, 1), (2, 1) and (1, 2). The loner at (2, 2) keeps the
        // default control type, and the outsider at (5, 3) is out of the box.
        UnitValue[] fleet = { underShip(1, 1), underShip(2, 1), underShip(1, 2) };
        UnitValue loner = TestScene.Unit(UnitValue.TeamSide.PLAYER, 2, 2, Tappable);
        UnitValue outside = underShip(5, 3);
        UnitValue enemy = TestScene.Unit(UnitValue.TeamSide.ENEMY, 2, 0.2f, Tappable);
        // Tapping the loner first makes it the current single selection. The group test later
        // checks that it does not take the enemy as its target.
        TestScene.Touch(loner.transform.position);

        GameObject panel = TestScene.Prefab("group panel", typeof(GroupTouchPanel), typeof(FlagShip));
        TestScene.Child(panel, "image").AddComponent<SpriteRenderer>();
        // Two group buttons that slide in (scale 0 to 1) while a selection stands.
        GroupButtons bar = new GameObject("group buttons").AddComponent<GroupButtons>();
        GroupButton[] buttons = new GroupButton[2];
        for (int i = 0; i < 2; i++) {
            GameObject slot = TestScene.Child(bar.gameObject, "slot");
            // Slots sit at x -20, rows y 0 and 3, with scale zero and a disabled tween, so they
            // stay hidden until a selection plays them in.
            slot.transform.position = new Vector3(-20, 3 * i, -1);
            slot.transform.localScale = Vector3.zero;
            TweenScale slide = slot.AddComponent<TweenScale>();
            slide.from = Vector3.zero;
            slide.duration = 0.1f;
            slide.enabled = false;
            bar.ShowGroupList.Add(slot.AddComponent<UIPlayTween>());
            GameObject go = TestScene.Child(slot, "group button");
            go.AddComponent<UIWidget>();
            go.AddComponent<UIDragObject>();
            buttons[i] = TestScene.Ui<GroupButton>(go);
            buttons[i].GroupPanelPrefab = panel;
            go.AddComponent<BoxCollider>();
            // The button's onClick calls the GroupButton's method named "click" by name.
            go.AddComponent<UIButton>().onClick.Add(new EventDelegate(buttons[i], "click"));
        }
        GroupButton button = buttons[0];
        UnityHost.Run(0.5f);

        // Ctrl is held only for the drag, which turns it into a box selection and not a move.
        Input.SetKey(KeyCode.LeftControl, true);
        TestScene.Touch(new Vector3(0.3f, 0.3f, 0), new Vector3(2.6f, 2.6f, 0));
        Input.SetKey(KeyCode.LeftControl, false);
        // The box spans 0.3 to 2.6 on both axes, so it holds the three fleet ships and the loner:
        // 4 in all. (5, 3) lies outside it.
        Assert.Equal(4, MultiSelection.getSelectedUnitList().Count);
        Assert.DoesNotContain(outside.unit, MultiSelection.getSelectedUnitList());
        Assert.DoesNotContain(enemy.unit, MultiSelection.getSelectedUnitList());
        UnityHost.Run(0.5f);
        // While a selection stands, the second slot has slid in to full scale.
        Assert.True(Vector3.one == bar.ShowGroupList[1].transform.localScale);

        // The group button's UIButton calls click; ships that can't serve under a flagship stay out.
        // Gathered, the selection is over: the empty group button slides out again.
        TestScene.Touch(button.transform.position);
        UnityHost.Run(0.5f);
        Assert.True(Vector3.one == bar.ShowGroupList[0].transform.localScale);
        Assert.True(Vector3.zero == bar.ShowGroupList[1].transform.localScale);
        FlagShip flagship = UnityEngine.Object.FindObjectOfType<FlagShip>();
        // The flagship stands at the fleet's centroid, ((1 + 2 + 1) / 3, (1 + 1 + 2) / 3) = (4/3,
        // 4/3). The loner is not counted, so the fleet is 3 ships.
        Assert.True(new Vector3(4 / 3f, 4 / 3f, 0) == flagship.transform.position);
        Assert.Equal(3, flagship.UnderCommandUnitList.Count);
        foreach (UnitValue uv in fleet) {
            Assert.Equal(flagship.transform, uv.unit.underShip.ParentShip);
        }
        Assert.Equal("3", button.CountLabel.text);
        Assert.False(MultiSelection.isSelected());
        Assert.True(SelectCircle.Instance.transform.position == flagship.transform.position);

        // With the group selected, a tapped enemy is its ships' target, not the lone ship's tapped before.
        TestScene.Touch(enemy.transform.position);
        foreach (UnitValue uv in fleet) {
            Assert.Equal(enemy.transform, uv.unit.AttackTarget);
        }
        Assert.Null(loner.unit.AttackTarget);
    }

    [Fact]
    public void ShipDroppedOnAFarFlagshipTakesASlotBesideIt_AndDraggedOutOfRangeLosesItsFleetRing()
    {
        UnityHost.Reset();
        TestScene.Battle();
        TestScene.Field();
        // The flag at (7, 3) and the ship at (-7, -3) are about 15.2 apart, far beyond any slot,
        // so the ship must travel after being dropped.
        UnitValue flag = TestScene.Unit(UnitValue.TeamSide.PLAYER, 7, 3, uv => {
            Tappable(uv);
            uv.Grade = UnitValue.ShipGrade.FLAG_SHIP;
            uv.ShipControlType = UnitValue.ShipType.FlagShip;
        });
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, -7, -3, uv => {
            Tappable(uv);
            TestScene.Mobile(uv);
            uv.ShipControlType = UnitValue.ShipType.UnderCommandShip;
        });
        UnityHost.Step();

        // Dragging from the ship onto the flag puts it under that flag and adds a fleet circle
        // clone as its child.
        TestScene.Touch(ship.transform.position, flag.transform.position);
        Assert.Equal(flag.transform, ship.unit.underShip.ParentShip);
        Assert.NotNull(ship.transform.Find("fleet circle(Clone)"));
        UnityHost.Run(12);
        // At most half the leave range (5) away, on the side it came from.
        Assert.True(Vector2.Distance(ship.transform.position, flag.transform.position) < 2.6f);
        Assert.True(ship.transform.position.x < flag.transform.position.x);

        // (-2, -3) is about 10.8 from the flag, beyond the leave range of 5, so the ship leaves
        // the fleet and its ring goes within 0.5 s.
        TestScene.Touch(ship.transform.position, new Vector3(-2, -3, 0));
        Assert.Null(ship.unit.underShip.ParentShip);
        Assert.True(TestScene.RunUntil(() => ship.transform.Find("fleet circle(Clone)") == null, 0.5f));
    }

    // A ship with a skill bar of one button; its skill is chosen there, then the field is tapped.
    [Theory]
    [InlineData(Skill.SkillIndex.Torpedo)]
    [InlineData(Skill.SkillIndex.Animator)]
    [InlineData(Skill.SkillIndex.WarpMove)]
    public void SkillChosenOnTheSkillBarFiresAtTheTappedPointAndSpendsEnergy(Skill.SkillIndex kind)
    {
        UnityHost.Reset();
        TestScene.Battle();
        TestScene.Field();
        // One use costs 30 energy. With regeneration set to 0 below, the ship's energy must read
        // 70 after a single use.
        Skill skill = new Skill { Index = kind, ConsumeEnergyAmount = 30, CurrentDelay = 0, MaxChargingCount = 0, TriggerName = "fire", OnSpriteName = "on" };
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, uv => {
            Tappable(uv);
            uv.EnergyRegenPointPerTick = 0;
            uv.SkillList.Add(skill);
            skill.LaunchVehiclePrefab = TestScene.Prefab("torpedo").transform;
            // The "torpedo" child made by the trailing name argument receives the Animator that
            // the Animator kind triggers.
            skill.TargetAnimator = uv.transform.Find("torpedo").gameObject.AddComponent<Animator>();
        }, "torpedo");
        GameObject slot = SkillButton(-6);
        UnityHost.Step();

        TestScene.Touch(Vector3.zero);
        // Choosing the skill on its slot sets CurrentSkillIndex to 0 and switches the slot sprite
        // to OnSpriteName.
        TestScene.Touch(slot.transform.position);
        Assert.Equal(0, ship.unit.CurrentSkillIndex);
        Assert.Equal("on", slot.GetComponent<UISprite>().spriteName);
        Vector3 point = new Vector3(3, 1, 0);
        TestScene.Touch(point);
        UnityHost.Run(0.3f);

        Assert.Equal(70, ship.EnergyPoint);
        // The kinds differ only in their effect: a torpedo clone plus a skill point marker at the
        // tap, the animator's "fire" trigger, or the ship warped exactly onto the point.
        if (kind == Skill.SkillIndex.Torpedo) {
            Assert.NotNull(GameObject.Find("torpedo(Clone)"));
            Assert.True(point == GameObject.Find("skill point(Clone)").transform.position);
        } else if (kind == Skill.SkillIndex.Animator) {
            Assert.True(skill.TargetAnimator.GetTrigger("fire"));
        } else {
            Assert.True(point == ship.transform.position);
        }
    }

    // A damaged ship of the build button's kind at (1, 1), recovering in 2 s, able to serve under a
    // flagship, and a dock at (-4, 3).
    static UnitValue DockScene()
    {
        // The scene is built with 0 resource, so the build button itself can never pay for a ship.
        BuildButton button = BuildScene(0);
        UnitValue kind = button.Prefab.GetComponent<UnitValue>();
        // The prefab's UnitValue is edited before Instantiate so that the clone inherits a 2 s
        // recover time and a speed of 0. The zero speed keeps its position exact for the later
        // checks.
        kind.DestroyRecoverTime = 2;
        kind.MoveSpeed = 0;
        kind.ShipControlType = UnitValue.ShipType.UnderCommandShip;
        UnitValue ship = ((Transform)UnityEngine.Object.Instantiate(button.Prefab, new Vector3(1, 1, 0), Quaternion.identity)).GetComponent<UnitValue>();
        // 10 HP makes the ship damaged, so the repair can be seen to raise it.
        ship.HealthPoint = 10;
        GameObject dock = new GameObject("dock");
        dock.transform.position = new Vector3(-4, 3, 0);
        dock.AddComponent<UnitRecover>();
        UnityHost.Step();
        return ship;
    }

    [Fact]
    public void QueuedShipIsRepairedInTheDockAndReturnsWhereItWas()
    {
        UnityHost.Reset();
        UnitValue ship = DockScene();
        // The id is kept because the queued ship object is destroyed and a new object comes back
        // under the same UniqueId.
        string id = ship.UniqueId;

        UnitRecover.addRecoverWaitUnit(ship);
        UnityHost.Run(0.5f);
        // Within 0.5 s the ship is moved onto the dock at (-4, 3) and marked IsDestroyed while it
        // is repaired.
        Assert.True(new Vector3(-4, 3, 0) == ship.transform.position);
        Assert.True(ship.IsDestroyed);
        float hp = ship.HealthPoint;
        UnityHost.Run(0.5f);
        Assert.True(ship.HealthPoint > hp);

        // 0.5 + 0.5 + 1.5 = 2.5 s exceeds the 2 s recover time. The old object is then gone (==
        // null per the stub), and the returned one is at (1, 1) with full HP.
        UnityHost.Run(1.5f);
        Transform back = PlayerInfo.Instance.getUnitByUniqueId(id);
        Assert.True(ship == null);
        Assert.True(new Vector3(1, 1, 0) == back.position);
        Assert.Equal(back.GetComponent<UnitValue>().MaxHealthPoint, back.GetComponent<UnitValue>().HealthPoint);
        Assert.False(back.GetComponent<UnitValue>().IsDestroyed);
    }

    [Fact]
    public void ShipOfAFleetLeavesItForTheDockAndReturnsBesideItsTurnedFlagship()
    {
        UnityHost.Reset();
        UnitValue ship = DockScene();
        UnitValue flag = TestScene.Unit(UnitValue.TeamSide.PLAYER, 3, 1, uv => uv.ShipControlType = UnitValue.ShipType.FlagShip);
        UnityHost.Step();
        flag.unit.flagShip.addUnderCommandUnit(ship.transform);
        // Both the fleet list and ParentUniqueId are set, linking the ship to this flag by id.
        ship.ParentUniqueId = flag.UniqueId;

        UnitRecover.addRecoverWaitUnit(ship);
        UnityHost.Run(0.5f);
        Assert.Empty(flag.unit.flagShip.UnderCommandUnitList);
        // The flag turns a quarter turn while the ship is away.
        flag.unit.destination.LookAngle += 90;

        UnityHost.Run(2.5f);
        Transform back = flag.unit.flagShip.UnderCommandUnitList[0];
        Assert.Equal(ship.UniqueId, back.GetComponent<UnitValue>().UniqueId);
        // The ship's offset from the flag was (-2, 0). Turned a quarter turn with the flag it
        // becomes (0, -2), so it returns at (3, 1) + (0, -2) = (3, -1).
        Assert.True(new Vector3(3, -1, 0) == back.position);
        Assert.Equal(flag.transform, back.GetComponent<UnderShip>().ParentShip);
    }

    [Fact]
    public void TagCountReachesItsListenersAndTheBuildCompleteOneOnlyWhenBuilt()
    {
        UnityHost.Reset();
        BuildButton button = BuildScene(25);
        // A fresh Guid tag keeps this test's count apart from any other unit's.
        string tag = Guid.NewGuid().ToString();
        button.Prefab.GetComponent<UnitValue>().TagForCount = tag;
        UnitCountLimitListener any = new UnitCountLimitListener { Tag = tag, Limit = 1 };
        UnitCountLimitListener built = new UnitCountLimitListener { Tag = tag, Limit = 1, CountOnlyBuildComplete = true };
        TestScene.RunFsm(null, any, built);
        Assert.False(any.Finished);

        TestScene.Click(button.gameObject);
        TestScene.Touch(new Vector3(3, 0, 0));
        // The plain listener finishes as soon as the unit appears, within 0.5 s. The
        // build-complete one waits for the 2 s build.
        Assert.True(TestScene.RunUntil(() => any.Finished, 0.5f));
        Assert.False(built.Finished);
        Assert.True(TestScene.RunUntil(() => built.Finished, 2));

        // The next scene starts its count afresh.
        GameManager.SetNextScene(string.Empty);
        GameManager.Instance.LoadNextScene();
        Assert.Equal(0, GameManager.getUnitCountByTag(tag));
    }

    [Fact]
    public void ShowAlertPutsTheMessageInTheDialogThatATapCloses()
    {
        UnityHost.Reset();
        GameManager gm = TestScene.Battle();
        TestScene.Field();
        // The alert prefab has a collider so that the click can reach it. The message appears
        // after one frame.
        GameObject dialog = TestScene.Prefab("alert", typeof(BoxCollider), typeof(AlertDialog));
        TestScene.Child(dialog, "label").AddComponent<UILabel>();
        gm.AlertDialogPrefab = dialog;

        GameManager.showAlert("TP 1000 bought");
        UnityHost.Step();
        AlertDialog shown = UnityEngine.Object.FindObjectOfType<AlertDialog>();
        Assert.Equal("TP 1000 bought", shown.GetComponentInChildren<UILabel>().text);
        TestScene.Click(shown.gameObject);
        // The click destroys the dialog, which the stub's == then reports as null.
        Assert.True(shown == null);
    }

    [Fact]
    public void UpgradeOfTheSelectedUnitPaysAndReplacesItOnlyWithEnoughResource()
    {
        UnityHost.Reset();
        GameManager gm = TestScene.Battle();
        TestScene.Field();
        ResourceManager.Instance.CurrentResource = 30;
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 2, 1, uv => {
            Tappable(uv);
            uv.SkillList.Add(new Skill { Index = Skill.SkillIndex.Torpedo });
        });
        UnitValue upgraded = TestScene.Prefab("upgraded").AddComponent<UnitValue>();
        upgraded.UnitName = "upgraded";
        UnityHost.Step();
        TestScene.Touch(ship.transform.position);
        Assert.True(UnitSkillLayout.Instance.gameObject.activeSelf);

        // A price of 40 exceeds the 30 held, so the ship stays and nothing is paid.
        gm.TargetUnitUpgrade(upgraded.transform, 40);
        UnityHost.Step();
        Assert.True(ship != null);
        Assert.Equal(30, ResourceManager.Instance.CurrentResource);

        // A price of 20 is paid, 30 - 20 = 10. The ship is replaced at (2, 1) by the upgraded
        // unit, and the skill bar closes.
        gm.TargetUnitUpgrade(upgraded.transform, 20);
        UnityHost.Step();
        Assert.True(ship == null);
        Assert.Equal(10, ResourceManager.Instance.CurrentResource);
        Transform replacement = gm.getPlayerUnitByName("upgraded");
        Assert.True(new Vector3(2, 1, 0) == replacement.position);
        Assert.False(UnitSkillLayout.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void SkillBarFiresButtonTabSkillsAtOnceAndLetsGoAChosenSkillOnSecondTapOrAfterItsUse()
    {
        UnityHost.Reset();
        TestScene.Battle();
        TestScene.Field();
        // launch is a ButtonTab skill and fires from its button. once uses FieldTabAndInActive: it
        // is chosen on its button and used by a field tap.
        Skill launch = new Skill { Index = Skill.SkillIndex.Torpedo, Method = Skill.SkillMethod.ButtonTab, CurrentDelay = 0, MaxChargingCount = 0 };
        Skill once = new Skill { Index = Skill.SkillIndex.Animator, Method = Skill.SkillMethod.FieldTabAndInActive, CurrentDelay = 0, MaxChargingCount = 0, TriggerName = "fire", DefaultSpriteName = "off", OnSpriteName = "on" };
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, uv => {
            Tappable(uv);
            uv.SkillList.Add(launch);
            uv.SkillList.Add(once);
            launch.LaunchVehiclePrefab = TestScene.Prefab("torpedo").transform;
            once.TargetAnimator = uv.transform.Find("torpedo").gameObject.AddComponent<Animator>();
        }, "torpedo");
        GameObject[] slots = { SkillButton(-6), SkillButton(-4) };
        UnityHost.Step();
        TestScene.Touch(Vector3.zero);

        TestScene.Touch(slots[0].transform.position);
        // It leaves along the ship's heading.
        Assert.True(Vector3.Distance(ship.transform.up, GameObject.Find("torpedo(Clone)").transform.up) < 0.01f);
        Assert.Equal(-1, ship.unit.CurrentSkillIndex);
        TestScene.Touch(slots[1].transform.position);
        // The first tap chooses once and the second lets it go, so the index is back to -1 and the
        // sprite back to DefaultSpriteName "off".
        TestScene.Touch(slots[1].transform.position);
        Assert.Equal(-1, ship.unit.CurrentSkillIndex);
        Assert.Equal("off", slots[1].GetComponent<UISprite>().spriteName);

        TestScene.Touch(slots[1].transform.position);
        // After the field tap uses the skill, the choice is cleared again, as it was on the second
        // tap.
        TestScene.Touch(new Vector3(3, 1, 0));
        Assert.True(once.TargetAnimator.GetTrigger("fire"));
        Assert.Equal(-1, ship.unit.CurrentSkillIndex);
        Assert.Equal("off", slots[1].GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void FsmListenersHearTheFieldTapAndTheTapSelectingTheirUnit()
    {
        UnityHost.Reset();
        TestScene.Battle();
        TestScene.Field();
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, uv => {
            Tappable(uv);
            uv.UnitName = "scout";
        });
        FieldUnitTapListener fieldTap = new FieldUnitTapListener { WaitUnitTap = false };
        FieldUnitTapListener unitTap = new FieldUnitTapListener { WaitUnitTap = true };
        UnitSelectEventListener scoutSelected = new UnitSelectEventListener { UnitName = "scout" };
        TestScene.RunFsm(null, fieldTap, unitTap, scoutSelected);

        // A tap on empty field at (-3, 2) finishes only the field listener. The tap on the scout
        // at the origin finishes the unit-tap and selection listeners.
        TestScene.Touch(new Vector3(-3, 2, 0));
        Assert.True(fieldTap.Finished);
        Assert.False(unitTap.Finished || scoutSelected.Finished);
        TestScene.Touch(Vector3.zero);
        Assert.True(unitTap.Finished && scoutSelected.Finished);
    }
}
