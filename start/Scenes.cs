/*
 * Builds the game's scenes in code for the start program's host. Register gives UnityHost one
 * builder per scene name, along with the Resources prefabs and the store products, and the host
 * runs that builder when the scene loads. Each builder creates root objects through Obj, which
 * keeps them switched off in mRoots. It then attaches components and wires fields between them,
 * and finally calls Activate so every root wakes with its fields already set. Objects made through
 * Prefab are templates that scripts or Place copy later, and Flagship and Ship build a new
 * template on each call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes as Unity loads them from their scene files: the objects and prefabs the scripts
/// look up, with the settings the scene holds. Blank sprites stand for the art. Each object is built
/// switched off and switched on once the scene is complete, so scripts wake with their settings in.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Stage and Raid are both built by BuildBattle and differ only in name; the lobby's mission
    /// icons use them as their StageSceneName.
    /// </summary>
    public const string Lobby = "Loby", Stage = "Stage01", Raid = "Stage02";

    /// <summary>
    /// Roots made by Obj since the last Activate. A root made after Activate stays switched off
    /// until the next Activate.
    /// </summary>
    static readonly List<GameObject> mRoots = new List<GameObject>();

    /// <summary>
    /// Call this before the first LoadScene, as StartProgram.Run does; Run calls it again on every
    /// run.
    /// </summary>
    public static void Register()
    {
        UnityHost.RegisterScene(Lobby, BuildLobby);
        UnityHost.RegisterScene(Stage, BuildBattle);
        UnityHost.RegisterScene(Raid, BuildBattle);

        // The Resources folder.
        GameObject log = UnityHost.CreatePrefab("Log");
        log.AddComponent<UILabel>();
        UnityHost.RegisterResource("Prefabs/Log", log);
        GameObject info = UnityHost.CreatePrefab("InfoAlert");
        Obj("Box", info.transform).AddComponent<UILabel>();
        info.AddComponent<InfoAlert>();
        UnityHost.RegisterResource("Prefabs/UI/InfoAlert", info);
        UnityHost.RegisterResource("Prefabs/UI/WarpZone", Prefab("WarpZone", typeof(SpriteRenderer)));

        // The store's products, as listed on the store's console.
        AndroidInventory store = AndroidInAppPurchaseManager.Instance.Inventory;
        // The SKUs pair with titles and prices by index, so the three arrays must keep the same
        // length, since skus bounds the loop.
        string[] skus = { BillingManager.TECH_POINT_X_1000, BillingManager.TECH_POINT_X_2200, BillingManager.TECH_POINT_X_3600 };
        string[] titles = { "TP 1000", "TP 2200", "TP 3600" }, prices = { "$0.99", "$1.99", "$2.99" };
        // Checking the SKU first means that a repeated Register, or a product the inventory
        // already holds, is not added a second time.
        for (int i = 0; i < skus.Length; i++)
            if (!store.Products.Exists(p => p.SKU == skus[i]))
                store.AddProduct(new GoogleProductTemplate { SKU = skus[i], Title = titles[i], Description = "Technical points", LocalizedPrice = prices[i] });
    }

    // ---- the lobby: mission map, briefs, result screens, flagship parts, shop ----
    static void BuildLobby()
    {
        GameManager gm = Managers();
        Billing billing = gm.gameObject.AddComponent<Billing>();
        // Passing false adds UICamera, so NGUI clicks reach the lobby's widgets; the battle camera
        // gets none.
        MainCamera(false);
        Transform ui = Hud();
        // Hud has already built LobyUI under the HUD root, so Find returns it.
        Transform lobyUi = ui.Find("LobyUI");
        Obj("LobyLoad", null).AddComponent<LobyLoad>();
        Ui<LobyTPUpdater>(Obj("TP", ui, -500, 300));

        // The template LobyLog receives as LogPrefab, carrying the label and both tweens on one
        // object.
        GameObject logLine = Prefab("LogLine", typeof(UILabel), typeof(TweenScale), typeof(TweenAlpha));
        Obj("LobyLog", ui, -500, -200, typeof(UITable)).AddComponent<LobyLog>().LogPrefab = logLine.transform;

        // The mission map: one tree, one level, a mission of each brief.
        GameObject map = Obj("MissionMap", lobyUi);
        map.AddComponent<MissionMap>();
        MissionLevel level = Obj("Level1", Obj("Tree", map.transform, typeof(MissionTree)).transform, typeof(MissionLevel)).GetComponent<MissionLevel>();
        foreach (string stage in new[] { Stage, Raid })
        {
            // Stage goes on the left at x -200 and Raid on the right at 200; only Raid's icon uses
            // the MVM briefing.
            GameObject go = Obj(stage, level.transform, stage == Stage ? -200 : 200, 0);
            EventIcon icon = go.AddComponent<EventIcon>();
            icon.StageSceneName = icon.MainTitleLabel = stage;
            icon.RewardResource = 300;
            icon.IsUseMVMBriefing = stage == Raid;
            icon.MissionPreopenLevel = 3;
            go.AddComponent<UIPlayTween>();
            Button(go, icon, "OnMouseUp");
            level.StaticEventIconList.Add(icon);
        }
        // The briefs and the result screens sit at y 2000 under LobyUI, away from the map at its
        // origin.
        MissionBrief brief = Ui<MissionBrief>(Obj("MissionBrief", lobyUi, 0, 2000));
        Button(Obj("Accept", brief.transform), brief, "OnAccept");
        MVMBrief mvm = Ui<MVMBrief>(Obj("MVMBrief", lobyUi, 0, 2000));
        Button(Obj("Accept", mvm.transform), mvm, "OnAccept");
        mvm.LevelIcon = Prefab("LevelIcon");
        Obj("LV", mvm.LevelIcon.transform).AddComponent<UILabel>();
        // The child named 1 is created at once so that CenterOn has a target inside the grid.
        mvm.CenterOnChild = Obj("Levels", mvm.transform, typeof(UIGrid)).AddComponent<UICenterOnChild>();
        // NGUI centres on the nearest child when the grid wakes.
        mvm.CenterOnChild.CenterOn(Obj("1", mvm.CenterOnChild.transform).transform);

        // The result screens after a mission.
        MissionSuccess success = Ui<MissionSuccess>(Obj("MissionSuccess", lobyUi, 0, 2000));
        // With an empty array, the success screen has no tweens to play.
        success.ToShowTweenArray = new UITweener[0];
        Button(Obj("Close", success.transform), success, "OnMouseDown");
        MissionFailed failed = Ui<MissionFailed>(Obj("MissionFailed", lobyUi, 0, 2000));
        Button(Obj("Close", failed.transform), failed, "OnMouseDown");

        // Flagship parts: the upgrade dialog, its part icons, the parts list and a part's detail.
        GameObject detail = Prefab("PartsDetail");
        // The detail dialog is a template, not a scene object; each PartDetail row points at it
        // through PartsDetailDialogUI.
        PartsDetailDialog detailUi = Ui<PartsDetailDialog>(detail);
        detailUi.BuyButton = Obj("BuyButton", detail.transform);
        detailUi.UpgradeButton = Obj("UpgradeButton", detail.transform);
        // Button returns its object, so EquipButton is the object whose click calls setEquip; the
        // buy and upgrade buttons get no click handler here.
        detailUi.EquipButton = Button(Obj("EquipButton", detail.transform), detailUi, "setEquip");
        detailUi.RightArrow = Obj("RightArrow", detail.transform);
        detailUi.Specific = Ui<SpecificationTable>(Obj("Specific", detail.transform));
        GameObject row = Prefab("PartRow");
        Ui<PartDetail>(row).PartsDetailDialogUI = detail;
        Button(row, row.GetComponent<PartDetail>(), "onClick");
        GameObject change = Prefab("ChangeParts");
        ChangePartsDialog changeUi = change.AddComponent<ChangePartsDialog>();
        changeUi.PartsDetailPrefab = row;
        changeUi.AvailablePartsTable = Obj("Parts", change.transform).AddComponent<UITable>();
        GameObject partIcon = Prefab("PartIcon");
        PartIconUI iconUi = Ui<PartIconUI>(partIcon);
        iconUi.ChangePartsDialogUI = change;
        // The only entry is for Booster, the one slot category Flagship gives the ship.
        iconUi.PartUI_InfoList.Add(new PartUI_Info { PartName = "Booster", Category = PartsSlotCategory.Booster, Icon = Art() });
        Button(partIcon, iconUi, "onClick");
        ShipUpgradeDialog upgrade = Ui<ShipUpgradeDialog>(Obj("ShipUpgrade", lobyUi, 0, -300));
        // Both sides of the upgrade dialog use the same part icon template.
        upgrade.LeftPartUI = upgrade.RightPartUI = partIcon;
        upgrade.ChangePartsDialogPrefab = change;
        // ShipSprite is a widget field that Ui has already filled with a child, which is why it
        // exists here to be sized.
        upgrade.ShipSprite.width = upgrade.ShipSprite.height = 400;

        // The shop: shown once billing is ready.
        GameObject shopDetail = Prefab("ShopItemDetail");
        ShopItemDetailDialog shopDetailUi = Ui<ShopItemDetailDialog>(shopDetail);
        Button(Obj("Buy", shopDetail.transform), shopDetailUi, "Purchase");
        GameObject shop = Obj("Shop", lobyUi, 400, 300);
        ShopItem item = Ui<ShopItem>(Obj("TechnicalPoint", shop.transform));
        item.ProductID = BillingManager.TECH_POINT_X_1000;
        item.DetailDialogPrefab = shopDetail;
        Button(item.gameObject, item, "touch");
        // Shop has a parent, so it is not in mRoots and Activate leaves it off; only Billing's
        // enable list switches it on, and the empty disable list switches nothing off.
        shop.SetActive(false);
        billing.objectToEnbaleOnInit = new[] { shop };
        billing.objectToDisableOnInit = new GameObject[0];

        // Every root built above is switched on here, so the steps below run on woken objects.
        Activate();
        // The lobby opens its upgrade dialog on the player's flagship, its parts equipped and at their saved levels.
        PartsControl parts = Flagship().GetComponent<PartsControl>();
        parts.PartsUpdate(null);
        upgrade.Show(parts);
    }

    // ---- a battle: managers, camera, field, HUD with build buttons, fleets and the enemy AI ----
    static void BuildBattle()
    {
        GameManager gm = Managers();
        Refs refs = gm.gameObject.AddComponent<Refs>();
        // Against the BuildNeedResource of 30 that Ship sets, the 100 covers three builds (90) and
        // leaves 10.
        gm.gameObject.AddComponent<ResourceManager>().CurrentResource = 100;
        refs.Circle = Prefab("Circle", typeof(LineRenderer), typeof(Circle)).transform;
        refs.Circle.GetComponent<Circle>().segments = -1;
        refs.TargetCircle = Prefab("TargetCircle", typeof(SpriteRenderer), typeof(TargetCircle)).transform;
        refs.TraceLine = Prefab("TraceLine", typeof(LineRenderer), typeof(TraceLine)).transform;
        refs.FleetCircle = Prefab("FleetCircle", typeof(SpriteRenderer)).transform;
        refs.WarpEffect = Effect("WarpEffect");
        refs.SkillPoint = Effect("SkillPoint");
        refs.PlayerDestroyEffect = Effect("PlayerExplosion");
        refs.EnemyDestroyEffect = Effect("EnemyExplosion");
        refs.UnitCoolTimeAnimation = Prefab("CoolTime", typeof(MeshRenderer), typeof(BoxCollider), typeof(UnitCoolTimeAnimation));
        // A scene root rather than a template, so it wakes in Activate and sets
        // SelectCircle.Instance; its SpriteRenderer is the ring that SelectCircle hides.
        refs.RefSelectCircle = Obj("SelectCircle", null, typeof(SpriteRenderer), typeof(SelectCircle)).transform;

        Camera cam = MainCamera(true);
        GameObject field = Obj("Field", null);
        // At z 1 the field lies behind the ships placed at z 0, and its thin 400 by 400 collider
        // takes the field's presses.
        field.transform.position = new Vector3(0, 0, 1);
        field.AddComponent<BoxCollider>().size = new Vector3(400, 400, 0.1f);
        FieldScroll scroll = field.AddComponent<FieldScroll>();
        scroll.FollowCamera = cam;
        field.AddComponent<TabEventCreater>();
        // CameraMove and Zoom both work through the same FieldScroll, and the zoom distance is
        // held between 5 and 30.
        cam.gameObject.AddComponent<CameraMove>().scroll = scroll;
        Zoom zoom = cam.gameObject.AddComponent<Zoom>();
        zoom.StageFieldScroll = scroll;
        zoom.FollowCamera = cam;
        zoom.ZoomDistanceMin = 5;
        zoom.ZoomDistanceMax = 30;

        Transform ui = Hud();
        Obj("Log", ui, -500, -300).AddComponent<Log>();
        GameObject leave = Obj("LeaveFleet", ui, 500, -300);
        LeaveFleetButton leaveUi = leave.AddComponent<LeaveFleetButton>();
        leaveUi.PlayTween = leave.AddComponent<UIPlayTween>();
        Button(leave, leaveUi, "OnLeaveFleet");
        // Three buttons 100 apart, from x 0 to 200. If the flagship's SkillList holds only the
        // warp skill, a count of 1 makes UnitSkillLayout.show hide Skill1 and Skill2.
        UnitSkillLayout skills = Obj("SkillBar", ui, 0, -300).AddComponent<UnitSkillLayout>();
        for (int i = 0; i < 3; i++)
            skills.SkillButtonList.Add(Obj("Skill" + i, skills.transform, i * 100, 0, typeof(BoxCollider)).AddComponent<UISprite>());

        // Ship takes hp, range, damage and speed in that order, so the flagship has 600 HP, range
        // 5, damage 8 and speed 1.5.
        GameObject flagship = Flagship(), frigate = Ship("Frigate", UnitValue.TeamSide.PLAYER, UnitValue.ShipGrade.STANDARD_SHIP, 200, 4, 6, 2.5f);
        frigate.GetComponent<UnitValue>().ShipControlType = UnitValue.ShipType.UnderCommandShip;
        GameObject enemy = Ship("Raider", UnitValue.TeamSide.ENEMY, UnitValue.ShipGrade.STANDARD_SHIP, 200, 4, 5, 2);
        // The outpost is a platform with speed 0, so it does not move.
        GameObject enemyBase = Ship("Outpost", UnitValue.TeamSide.ENEMY, UnitValue.ShipGrade.PLATFORM, 800, 5, 8, 0);

        // The build buttons: a frigate warped in through a dock that builds it.
        GameObject dock = Prefab("FrigateDock", typeof(Animator));
        BuildUnit build = dock.AddComponent<BuildUnit>();
        build.TargetUnitPrefab = frigate.transform;
        build.Delay = 2;
        build.CloseAnimationDuration = 1;
        // The frigate button sits under BattleBuildButtonLayout, while the other three layouts are
        // created empty.
        Transform layouts = Obj("BuildButtons", Obj("LeftButtons", ui, -500, 0, typeof(UIPlayTween)).transform, typeof(BuildButtonLayout)).transform;
        GameObject button = Obj("BuildFrigate", Obj("BattleBuildButtonLayout", layouts).transform, typeof(BoxCollider), typeof(UIButton));
        button.AddComponent<BuildButton>().BuildUnit = build;
        Obj("Overlay", button.transform).AddComponent<UISprite>();
        Obj("ResourcePrice", button.transform).AddComponent<UILabel>();
        Obj("Selected", button.transform).SetActive(false);
        foreach (string name in new[] { "TacticsBuildButtonLayout", "GrandBuildButtonLayout", "ResourceBuildButtonLayout" })
            Obj(name, layouts);

        // The enemy: its main AI, a spawner offering its ships, a platform the ships gather at.
        GameObject ai = Obj("EnemyMainAI", null, typeof(PlayMakerFSM));
        EnemyMainAI mainAi = ai.AddComponent<EnemyMainAI>();
        mainAi.IsDebug = false;
        // Rate and Weight stay at their default of 1 and MaxCount at 0, so isReachMax stays false
        // and raiders have no count limit.
        mainAi.SpwanRate.Add(new UnitSpwanRate { UnitPrefab = enemy });
        // The spawner stands at y 16, beyond the outpost at y 14.
        Obj("EnemySpawner", null, 0, 16).AddComponent<EnemySpwaner>().UnitPrefabList.Add(enemy);
        Obj("StageFsm", null, typeof(StageFsm));

        // Placing comes after Activate, so the copies are made from finished templates into a live
        // scene; two frigates and two raiders each come from a single template.
        Activate();
        Place(flagship, 0, -6, 0);
        Place(frigate, 2.5f, -7, 0);
        Place(frigate, -2.5f, -7, 0);
        // An angle of 180 turns the enemies half a turn, toward the player's side at negative y.
        Place(enemyBase, 0, 14, 180);
        Place(enemy, -3, 9, 180);
        Place(enemy, 3, 9, 180);
    }

    // The player's flagship: a warp skill, and a booster slot whose parts carry the warp region.
    static GameObject Flagship()
    {
        GameObject ship = Ship("Flagship", UnitValue.TeamSide.PLAYER, UnitValue.ShipGrade.FLAG_SHIP, 600, 5, 8, 1.5f);
        UnitValue v = ship.GetComponent<UnitValue>();
        v.ShipControlType = UnitValue.ShipType.FlagShip;
        // As a FieldTab skill, a button press chooses warp for the next field tap instead of
        // firing it at once; it costs 50 energy and reaches 10.
        v.SkillList.Add(new Skill { Method = Skill.SkillMethod.FieldTab, Index = Skill.SkillIndex.WarpMove, MaxChargingCount = 0, CurrentDelay = 0, ConsumeEnergyAmount = 50, WarpRangeRadius = 10, DefaultSpriteName = "warp", OnSpriteName = "warp_on" });
        PartsSlot slot = Obj("BoosterSlot", ship.transform).AddComponent<PartsSlot>();
        slot.Category = PartsSlotCategory.Booster;
        slot.AnchorX_InUI = slot.AnchorY_InUI = 0.5f;
        foreach (string name in new[] { "WarpCore", "WarpCoreII" })
        {
            GameObject go = Obj(name, slot.transform);
            WarpRegion warp = go.AddComponent<WarpRegion>();
            // WarpCore has radius 5 and Value 0, while WarpCoreII has radius 7 and Value 500.
            warp.Radius = name == "WarpCore" ? 5 : 7;
            warp.IncreaseRate = 1.2f;
            Parts parts = go.AddComponent<Parts>();
            parts.Name = parts.Description = parts.DetailDescription = name;
            parts.Icon = Art();
            parts.Value = name == "WarpCore" ? 0 : 500;
            slot.PartsLevelList.Add(new PartsLevel { Parts = parts });
        }
        // The first entry, WarpCore, is the part the slot starts with.
        slot.DefaultParts = slot.PartsLevelList[0].Parts;
        ship.AddComponent<PartsControl>().PartsSlotList.Add(slot);
        return ship;
    }

    // A ship or platform prefab: hull and gun bones, a touch collider on the unit layer (8), its values and gun.
    static GameObject Ship(string name, UnitValue.TeamSide side, UnitValue.ShipGrade grade, float hp, float range, float damage, float speed)
    {
        GameObject go = Prefab(name);
        go.layer = 8;
        Obj("hull", go.transform).AddComponent<SpriteRenderer>().sprite = Art();
        // The gun bone at (0, 0.5) becomes the FireBone of the normal attack.
        Transform gun = Obj("gun", go.transform, 0, 0.5f).transform;
        go.AddComponent<CapsuleCollider>().radius = 0.8f;
        UnitValue v = go.AddComponent<UnitValue>();
        v.UnitName = name;
        v.Side = side;
        v.Grade = grade;
        v.HealthPoint = v.MaxHealthPoint = hp;
        // The shield is a fifth of HP, so 600 gives 120, 200 gives 40 and 800 gives 160.
        v.ShieldPoint = v.MaxShieldPoint = hp / 5;
        v.ShieldGenAmount = 0.05f;
        // The seek range is 3 beyond the attack range, so a range of 4 seeks at 7.
        v.SeekRange = range + 3;
        v.ExposureSize = new Vector3(1.5f, 1.5f, 0);
        // One speed value sets move speed, acceleration and deceleration together.
        v.MoveSpeed = v.Acceleration = v.Deceleration = speed;
        v.RotateSpeed = 2;
        v.BuildNeedResource = 30;
        v.BuildTime = 3;
        v.DestroyRecoverTime = 20;
        v.NormalAttackInfoList.Add(new NormalAttackInfo { FireBone = gun, AttackRange = range, Damage = damage, CanAttackTarget = UnitValue.ShipGrade.SHIP_FIGHTER_PLATFORM });
        return go;
    }

    /// <summary>
    /// Instantiates a template at (x, y) on the z 0 plane, rotated angle degrees about the z axis.
    /// </summary>
    static void Place(GameObject prefab, float x, float y, float angle)
    {
        UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.AngleAxis(angle, Vector3.forward));
    }

    // ---- parts both scenes hold ----
    // GameManager with its alert dialog, and PlayerInfo.
    static GameManager Managers()
    {
        GameObject go = Obj("GameManager", null);
        GameManager gm = go.AddComponent<GameManager>();
        // The alert dialog is a template, and its Message label is added as a child.
        gm.AlertDialogPrefab = Prefab("Alert", typeof(BoxCollider), typeof(AlertDialog));
        Obj("Message", gm.AlertDialogPrefab.transform).AddComponent<UILabel>();
        go.AddComponent<PlayerInfo>();
        return gm;
    }

    static Camera MainCamera(bool battle)
    {
        GameObject go = Obj("Main Camera", null);
        // The tag is what lets Camera.main, which StartProgram and TabEventCreater use, find this
        // camera.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        Camera cam = go.AddComponent<Camera>();
        cam.orthographicSize = 10;
        if (!battle) go.AddComponent<UICamera>();
        return cam;
    }

    // The HUD root (NGUI's, away from the field) with LobyUI, its upgrade button and talk box.
    static Transform Hud()
    {
        Transform ui = Obj("UIRoot", null, 10000, 0, typeof(HUDRoot)).transform;
        GameObject lobyUi = Obj("LobyUI", ui);
        LobyUI loby = lobyUi.AddComponent<LobyUI>();
        loby.UpgradeButton = Obj("UpgradeButton", lobyUi.transform, 500, -200).transform;
        loby.UpgradeButton.gameObject.SetActive(false);
        loby.TalkBox = Ui<Talkbox>(Obj("Talkbox", lobyUi.transform, 0, 300));
        TweenScale open = loby.TalkBox.gameObject.AddComponent<TweenScale>();
        // The talk box starts flattened to a y scale of 0, which is also the tween's from value,
        // and the tween stays off until something plays it.
        open.from = loby.TalkBox.transform.localScale = new Vector3(1, 0, 1);
        open.duration = 0.2f;
        open.enabled = false;
        return ui;
    }

    // ---- building blocks ----
    // An object of the scene (switched on with the scene) or, under a parent, its child.
    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        return Obj(name, parent, 0, 0, components);
    }

    static GameObject Obj(string name, Transform parent, float x, float y, params Type[] components)
    {
        GameObject go = new GameObject(name);
        if (parent == null)
        {
            // A root is switched off before any component is added, so Unity holds back its
            // scripts' Awake until Activate.
            go.SetActive(false);
            mRoots.Add(go);
        }
        else go.transform.parent = parent;
        // Setting the position after parenting keeps x and y relative to the parent; for a root
        // they are world coordinates.
        go.transform.localPosition = new Vector3(x, y, 0);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        // Templates are not in mRoots, so Activate never switches them on.
        GameObject go = UnityHost.CreatePrefab(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // A short-lived effect: a blank sprite that removes itself.
    static Transform Effect(string name)
    {
        GameObject go = Prefab(name, typeof(SpriteRenderer));
        DestroySelf end = go.AddComponent<DestroySelf>();
        // Each effect removes itself half a second after it appears, with no extra play wait.
        end.WaitSecond = 0.5f;
        end.PlayWaitSecond = 0;
        return go.transform;
    }

    static Sprite Art() { return new Sprite(); }

    // A UI script with a child widget (named after the field) for each of its widget fields.
    static T Ui<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        // Only public fields are scanned; a field whose type is UIWidget or a subclass gets a
        // child of the same name carrying that type, so a UILabel field StatusLabel gets a child
        // StatusLabel with a UILabel. Other fields are left unset.
        foreach (var f in typeof(T).GetFields())
            if (typeof(UIWidget).IsAssignableFrom(f.FieldType))
                f.SetValue(c, Obj(f.Name, go.transform).AddComponent(f.FieldType));
        return c;
    }

    // A widget NGUI clicks: its collider, and the button's onClick entry calling the method.
    static GameObject Button(GameObject go, MonoBehaviour target, string method)
    {
        // A 100 by 60 collider centred on the widget gives NGUI something to hit.
        go.AddComponent<BoxCollider>().size = new Vector3(100, 60, 1);
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        return go;
    }

    static void Activate()
    {
        // Switching roots on only after all the wiring lets each script's Awake and OnEnable see
        // its fields set, and clearing the list lets the next builder start from empty.
        foreach (GameObject go in mRoots) go.SetActive(true);
        mRoots.Clear();
    }
}
