/*
 * Exercises the lobby side of the game: mission results and rewards, the mission map and briefs,
 * flagship parts, the shop and the save helpers. Lobby sets up a GameManager, the UI root and a
 * PlayMaker FSM registered to receive the close event, starting from cleared PlayerPrefs. Returned
 * then sets the static GameManager results a mission would leave and adds LobyLoad to present
 * them. Every test starts with UnityHost.Reset. Most checks read the saved state back through
 * SaveLoadManager or read the UI labels the components fill.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 6: save data, lobby, flagship parts, shop and mission map.
public class LobbyTests
{
    // The lobby with an empty save: GameManager, the UI root (HUDRoot, LobyUI) and a FSM that gets the close event.
    static PlayMakerFSM Lobby()
    {
        // Starts from an empty save so TP, stage clears and part levels begin at zero.
        PlayerPrefs.DeleteAll();
        GameManager gm = TestScene.Battle();
        GameObject ui = new GameObject("UI Root");
        ui.AddComponent<HUDRoot>();
        ui.AddComponent<LobyUI>();
        PlayMakerFSM fsm = new GameObject("lobby fsm").AddComponent<PlayMakerFSM>();
        // This FSM receives "OnMissionSuccessClose" when a result screen is closed.
        gm.setMissionSuccessCloseReceiver(fsm, null);
        // No after-mission FSM by default, so the standard result screens are shown.
        GameManager.AfterMissionFsmPrefab = null;
        return fsm;
    }

    static void Returned(string stage, bool clear, int reward)
    {
        // The static results of a finished mission. Fail is always the opposite of clear.
        GameManager.NextSceneName = stage;
        GameManager.IsMissionClear = clear;
        GameManager.IsMissionFail = !clear;
        GameManager.RewardResource = reward;
        // WaitResultDisplay of 1 delays the result screen; the tests see it appear between 0.5 and
        // 1.1 seconds.
        new GameObject("LobyLoad").AddComponent<LobyLoad>().WaitResultDisplay = 1;
    }

    [Fact]
    public void AfterAClearedMission_TheStageIsRecorded_TheSuccessScreenGrantsTheTP_AndTheLabelCountsUp()
    {
        UnityHost.Reset();
        PlayMakerFSM fsm = Lobby();
        LobyTPUpdater updater = TestScene.Ui<LobyTPUpdater>(new GameObject("TP"));
        MissionSuccess success = TestScene.Ui<MissionSuccess>(new GameObject("success"));
        success.ToShowTweenArray = new UITweener[0];
        success.gameObject.AddComponent<BoxCollider>();
        GameManager.EnemyLevel = 4;
        GameManager.RewardContents = "Fleet destroyed";
        Returned("Stage2", true, 300);

        // After half a second the clear is already saved with EnemyLevel 4 as the level, while the
        // success screen still sits at the origin.
        UnityHost.Run(0.5f);
        Assert.Equal(4, SaveLoadManager.GetClearStageLevel("Stage2"));
        Assert.Equal(Vector3.zero, success.transform.localPosition);
        // After 1.1 seconds the screen has moved into place at (20, 200, 0) with the reward and
        // contents texts filled in.
        UnityHost.Run(0.6f);
        Assert.Equal(new Vector3(20, 200, 0), success.transform.localPosition);
        Assert.Equal("TP 300", success.RewardsTPLabel.text);
        Assert.Equal("Fleet destroyed", success.ContentsLabel.text);

        // Clicking the screen pays the 300 TP, clears RewardResource so it cannot be paid twice
        // and sends the close event. The lobby's TP label then counts up to 300 within 12 seconds.
        TestScene.Click(success.gameObject);
        Assert.Equal(300, SaveLoadManager.getTechnicalPoint());
        Assert.Equal(0, GameManager.RewardResource);
        Assert.Contains("OnMissionSuccessClose", fsm.Events);
        Assert.True(TestScene.RunUntil(() => updater.TPLabel.text == "300", 12));
    }

    [Fact]
    public void AnAfterMissionFsm_TakesTheResultScreensPlace_AndItsCopyInTheLobbyRunsItsActions()
    {
        UnityHost.Reset();
        Lobby();
        GameObject after = UnityHost.CreatePrefab("after mission");
        HutongGames.PlayMaker.FsmState state = new HutongGames.PlayMaker.FsmState { Name = "Reward" };
        state.Actions.Add(new AddTechnicalPoint { Amount = 50 });
        after.AddComponent<PlayMakerFSM>().States.Add(state);
        // With an after-mission prefab set, a copy of it runs instead of the result screen. Its
        // AddTechnicalPoint action is the only payment: within half a second the total is 50, not
        // 350.
        GameManager.AfterMissionFsmPrefab = after;
        Returned("Stage4", true, 300);

        UnityHost.Run(0.5f);
        Assert.Equal(50, SaveLoadManager.getTechnicalPoint());
    }

    [Fact]
    public void TheTalkBox_ClosesItselfAfterItsDelay_AlsoOnceAnEarlierMessageWasSkipped()
    {
        UnityHost.Reset();
        Lobby();
        // Talkbox.Show is static, so the box must already sit under the lobby UI before it is
        // called.
        Talkbox box = TestScene.Ui<Talkbox>(TestScene.Child(LobyUI.Instance.gameObject, "talk box"));
        TweenScale open = box.gameObject.AddComponent<TweenScale>();
        open.from = box.transform.localScale = new Vector3(1, 0, 1);
        open.duration = 0.2f;
        open.enabled = false;

        // The first message is skipped after half a second, and the box has closed (scale y 0)
        // half a second later. The second message opens fully within one second and is closed
        // again after a further 2.5 seconds.
        Talkbox.Show("captain", "Captain", "Enemy ahead", 2, 1);
        UnityHost.Run(0.5f);
        box.Skip();
        UnityHost.Run(0.5f);
        Assert.Equal(0, box.transform.localScale.y, 2);
        Talkbox.Show("captain", "Captain", "Well done", 2, 2);
        UnityHost.Run(1);
        Assert.Equal(1, box.transform.localScale.y);
        UnityHost.Run(2.5f);
        Assert.Equal(0, box.transform.localScale.y);
    }

    /// <summary>
    /// Play time 1050 pays 350 of the 1000 reward; play time 200 pays nothing.
    /// </summary>
    [Theory]
    [InlineData(1050f, 350)]
    [InlineData(200f, 0)]
    public void AfterAFailedMission_TheFailureScreenPaysAShareByPlayTime(float playTime, int reward)
    {
        UnityHost.Reset();
        PlayMakerFSM fsm = Lobby();
        MissionFailed failed = TestScene.Ui<MissionFailed>(new GameObject("failed"));
        failed.gameObject.AddComponent<BoxCollider>();
        GameManager.MissionFailTime = playTime;
        Returned("Stage3", false, 1000);

        UnityHost.Run(1.1f);
        Assert.Equal(reward + " TP", failed.RewardsDetailLabel.text);
        // The failure screen is clicked twice before the payment is checked. The stage is never
        // saved as cleared, and the lobby still receives the success-close event.
        TestScene.Click(failed.gameObject);
        TestScene.Click(failed.gameObject);
        Assert.Equal(reward, SaveLoadManager.getTechnicalPoint());
        Assert.False(SaveLoadManager.isClearStage("Stage3"));
        Assert.Contains("OnMissionSuccessClose", fsm.Events);
    }

    static EventIcon Icon(GameObject parent, string stage, float x)
    {
        GameObject go = TestScene.Child(parent, stage);
        go.transform.position = new Vector3(x, 0, 0);
        // The collider lets TestScene.Click reach the icon. The x positions keep icons apart.
        go.AddComponent<BoxCollider>();
        EventIcon icon = go.AddComponent<EventIcon>();
        icon.StageSceneName = stage;
        icon.RewardResource = 100;
        icon.MainTitleLabel = "Ambush";
        icon.ContentsLabel = "Enemy fleet ahead";
        return icon;
    }

    static MissionLevel Level(Transform tree)
    {
        return TestScene.Child(tree.gameObject, "level").AddComponent<MissionLevel>();
    }

    [Fact]
    public void TheMissionMap_ShowsTheOpenLevelsIcons_AndOpensTheNextLevelOnceItsMissionsAreCleared()
    {
        UnityHost.Reset();
        Lobby();
        GameObject map = new GameObject("MissionMap");
        // Inactive while the levels and icons are wired, so the map lays out its icons only when
        // it is activated.
        map.SetActive(false);
        map.AddComponent<MissionMap>();
        Transform tree = TestScene.Child(map, "tree").transform;
        tree.gameObject.AddComponent<MissionTree>();
        MissionLevel first = Level(tree), second = Level(tree);
        EventIcon fixedIcon = Icon(first.gameObject, "Fixed", 0), doneOnce = Icon(first.gameObject, "DoneOnce", 1);
        EventIcon openOnce = Icon(first.gameObject, "OpenOnce", 2), next = Icon(second.gameObject, "Next", 3);
        EventIcon[] random = { Icon(first.gameObject, "R1", 4), Icon(first.gameObject, "R2", 5) };
        first.StaticEventIconList.Add(fixedIcon);
        first.OneShotEventIconList.AddRange(new[] { doneOnce, openOnce });
        first.RandomEventIconList.AddRange(random);
        // Only one of the two random icons is shown.
        first.ShowCountRandomMission = 1;
        second.StaticEventIconList.Add(next);
        SaveLoadManager.AddClearStage("Fixed", 1);
        SaveLoadManager.AddClearStage("DoneOnce", 1);

        // On activation each cleared static icon stays visible, while a cleared one-shot icon is
        // hidden. The second level stays hidden while one of the first level's one-shot missions
        // is uncleared.
        map.SetActive(true);
        Assert.True(fixedIcon.gameObject.activeSelf);
        Assert.False(doneOnce.gameObject.activeSelf);
        Assert.True(openOnce.gameObject.activeSelf);
        Assert.Equal(1, random.Count(i => i.gameObject.activeSelf));
        Assert.False(next.gameObject.activeSelf);

        // Clearing the last one-shot mission hides its icon and opens the second level, after the
        // map is deactivated and activated again to refresh.
        SaveLoadManager.AddClearStage("OpenOnce", 2);
        map.SetActive(false);
        map.SetActive(true);
        Assert.False(openOnce.gameObject.activeSelf);
        Assert.True(next.gameObject.activeSelf);
    }

    [Fact]
    public void AnEventIcon_OpensTheBriefWithTheMissionsTexts_TheBackKeyClosesIt_AndAcceptingSavesAndLoadsTheStage()
    {
        UnityHost.Reset();
        Lobby();
        // The scene the brief loads on acceptance; its one object proves the load.
        UnityHost.RegisterScene("Ambush", () => new GameObject("Ambush stage"));
        MissionBrief brief = TestScene.Ui<MissionBrief>(new GameObject("brief"));
        brief.transform.localPosition = new Vector3(0, 1000, 0);
        brief.CloseFSM = new GameObject("close").AddComponent<PlayMakerFSM>();
        EventIcon icon = Icon(new GameObject("map"), "Ambush", 2);
        UnityHost.Step();

        // Clicking the icon stores its stage as NextSceneName and brings the brief to the origin
        // with the icon's reward, title and contents texts.
        TestScene.Click(icon.gameObject);
        Assert.Equal("Ambush", GameManager.NextSceneName);
        Assert.Equal(Vector3.zero, brief.transform.localPosition);
        Assert.Equal("TP 100", brief.RewardLabel.text);
        Assert.Equal("Ambush", brief.MainTitleLabel.text);
        Assert.Equal("Enemy fleet ahead", brief.ContentsLabel.text);

        // The Escape key sends the close FSM the click event rather than closing the brief
        // directly.
        TestScene.Key(KeyCode.Escape);
        Assert.Contains("NGUI / ON CLICK", brief.CloseFSM.Events);

        // Accepting loads the registered stage scene, which leaves no "brief" object behind.
        brief.OnAccept();
        UnityHost.Step();
        Assert.NotNull(GameObject.Find("Ambush stage"));
        Assert.Null(GameObject.Find("brief"));
    }

    [Fact]
    public void AnMvmIcon_OffersLevelsUpToOneAboveTheClearedOne_AndAcceptingPaysByTheCentredLevel()
    {
        UnityHost.Reset();
        Lobby();
        UnityHost.RegisterScene("Raid", () => new GameObject("Raid stage"));
        GameObject levelIcon = UnityHost.CreatePrefab("LevelIcon");
        TestScene.Child(levelIcon, "LV").AddComponent<UILabel>();
        MVMBrief brief = TestScene.Ui<MVMBrief>(new GameObject("mvm"));
        brief.LevelIcon = levelIcon;
        GameObject grid = TestScene.Child(brief.gameObject, "grid");
        grid.AddComponent<UIGrid>();
        brief.CenterOnChild = grid.AddComponent<UICenterOnChild>();
        EventIcon icon = Icon(new GameObject("map"), "Raid", 0);
        icon.IsUseMVMBriefing = true;
        icon.gameObject.AddComponent<UIPlayTween>();
        // The MVM brief offers every level up to one above the cleared one: cleared 7 gives 8
        // icons, centred on level 8.
        SaveLoadManager.AddClearStage("Raid", 7);
        UnityHost.Step();

        // At level 8 the icon's 100 TP reward shows as 130.
        TestScene.Click(icon.gameObject);
        Assert.Equal(8, grid.transform.childCount);
        Assert.Equal("8", brief.CenterOnChild.centeredObject.name);
        Assert.Equal("130 TP", brief.MissionRewardLabel.text);
        // Level 1 pays 20 %.
        brief.CenterOnChild.CenterOn(grid.transform.Find("1"));
        UnityHost.Step();
        Assert.Equal("20 TP", brief.MissionRewardLabel.text);

        // Accepting takes the centred level, not the highest one: EnemyLevel 1 with 20 TP.
        brief.OnAccept();
        UnityHost.Step();
        Assert.Equal(1, GameManager.EnemyLevel);
        Assert.Equal(20, GameManager.RewardResource);
        Assert.NotNull(GameObject.Find("Raid stage"));
    }

    // A flagship (UnitName "Flagship") with one booster slot: the default part "Basic" and "Turbo" (300 TP).
    static PartsControl Flagship(GameObject ship)
    {
        (ship.GetComponent<UnitValue>() ?? ship.AddComponent<UnitValue>()).UnitName = "Flagship";
        PartsControl control = ship.AddComponent<PartsControl>();
        PartsSlot slot = TestScene.Child(ship, "slot").AddComponent<PartsSlot>();
        slot.Category = PartsSlotCategory.Booster;
        slot.AnchorX_InUI = slot.AnchorY_InUI = 0.5f;
        foreach (string name in new[] { "Basic", "Turbo" }) {
            GameObject go = TestScene.Child(slot.gameObject, name);
            // IncreaseRate 2 makes warp range double per level above 1. Level 2 shows 2 as the
            // next value, and level 3 gives a leveled radius of 4.
            go.AddComponent<WarpRegion>().IncreaseRate = 2;
            Parts parts = go.AddComponent<Parts>();
            parts.Name = name;
            parts.Icon = new Sprite();
            parts.MaxLevel = 3;
            parts.Value = name == "Turbo" ? 300 : 0;
            slot.PartsLevelList.Add(new PartsLevel { Parts = parts });
        }
        // The first part, "Basic", is the slot's default and costs nothing.
        slot.DefaultParts = slot.PartsLevelList[0].Parts;
        control.PartsSlotList.Add(slot);
        return control;
    }

    static GameObject UiPrefab<T>(string name) where T : Component
    {
        // A prefab holding a UI component of type T built by TestScene.Ui.
        GameObject prefab = UnityHost.CreatePrefab(name);
        TestScene.Ui<T>(prefab);
        return prefab;
    }

    [Fact]
    public void FlagshipParts_AreListed_BoughtEquippedAndUpgradedForTP_RefusedWhenShort_AndSaved()
    {
        UnityHost.Reset();
        Lobby();
        GameObject alert = UnityHost.CreatePrefab("InfoAlert");
        TestScene.Child(alert, "box").AddComponent<UILabel>();
        alert.AddComponent<InfoAlert>();
        // The alert and warp-zone prefabs are reached by resource path, so both are registered
        // under the paths the code loads.
        UnityHost.RegisterResource("Prefabs/UI/InfoAlert", alert);
        UnityHost.RegisterResource("Prefabs/UI/WarpZone", UnityHost.CreatePrefab("WarpZone"));
        PartsControl control = Flagship(UnityHost.CreatePrefab("Flagship"));
        Parts basic = control.PartsSlotList[0].DefaultParts, turbo = control.PartsSlotList[0].PartsLevelList[1].Parts;

        GameObject detailPrefab = UiPrefab<PartsDetailDialog>("PartsDetail");
        PartsDetailDialog detailUi = detailPrefab.GetComponent<PartsDetailDialog>();
        // The detail dialog's buttons and arrow are public fields set by name through reflection,
        // each to a child object.
        foreach (string name in new[] { "BuyButton", "UpgradeButton", "EquipButton", "RightArrow" })
            typeof(PartsDetailDialog).GetField(name).SetValue(detailUi, TestScene.Child(detailPrefab, name));
        detailUi.Specific = TestScene.Ui<SpecificationTable>(TestScene.Child(detailPrefab, "Specific"));
        GameObject rowPrefab = UiPrefab<PartDetail>("Row");
        rowPrefab.GetComponent<PartDetail>().PartsDetailDialogUI = detailPrefab;
        GameObject changePrefab = UnityHost.CreatePrefab("ChangeParts");
        ChangePartsDialog changeUi = changePrefab.AddComponent<ChangePartsDialog>();
        changeUi.PartsDetailPrefab = rowPrefab;
        changeUi.AvailablePartsTable = TestScene.Child(changePrefab, "rows").AddComponent<UITable>();
        GameObject iconPrefab = UiPrefab<PartIconUI>("PartIcon");
        iconPrefab.GetComponent<PartIconUI>().ChangePartsDialogUI = changePrefab;
        ShipUpgradeDialog dialog = TestScene.Ui<ShipUpgradeDialog>(new GameObject("upgrade"));
        dialog.LeftPartUI = dialog.RightPartUI = iconPrefab;

        // The dialog chain runs from the ship dialog's part icon to the change-parts list of rows,
        // then to the detail dialog, each built from the prefab the previous one references.
        dialog.Show(control);
        PartIconUI icon = dialog.ShipSprite.GetComponentInChildren<PartIconUI>();
        Assert.Equal("Flagship", dialog.ShipName.text);
        Assert.Same(basic.Icon, icon.IconSprite.sprite2D);
        icon.onClick();
        PartDetail[] list = LobyUI.Instance.GetComponentInChildren<ChangePartsDialog>().GetComponentsInChildren<PartDetail>();
        Assert.Equal(new[] { "Basic LV1", "Turbo LV1" }, list.Select(r => r.Name.text));
        list[1].onClick();
        PartsDetailDialog detail = LobyUI.Instance.GetComponentInChildren<PartsDetailDialog>();
        Assert.True(detail.BuyButton.activeSelf);
        // With 0 TP the 300 TP Turbo cannot be bought, although the buy button is shown.
        Assert.False(detail.canPurchase());

        // Buying takes 300 of 1000 TP, leaving 700. Equipping hides the equip button and switches
        // the ship's icon to Turbo.
        SaveLoadManager.addTechnicalPoint(1000);
        Assert.True(detail.canPurchase());
        detail.consumeResource();
        detail.setEquip();
        UnityHost.Step();
        Assert.Equal(700, SaveLoadManager.getTechnicalPoint());
        Assert.True(turbo.isEquiped());
        Assert.False(detail.EquipButton.activeSelf);
        Assert.Same(turbo.Icon, icon.IconSprite.sprite2D);
        Assert.Equal("300", detail.Value.text);
        Assert.Equal("ID_PARTS_WARPRANGE : 2", detail.Specific.NextLabel.text);

        // The first upgrade costs another 300 (700 to 400) and saves level 2 under the part's
        // unique ID. A second upgrade is then refused at 400 TP.
        Assert.True(detail.canUpgrade());
        detail.consumeResourceForUpgrade();
        detail.upgrade();
        Assert.Equal(400, SaveLoadManager.getTechnicalPoint());
        Assert.Equal(2, SaveLoadManager.getPartsLevel(turbo.getUniqueID()));
        Assert.Equal("Turbo LV2", detail.Title.text);
        Assert.False(detail.canUpgrade());
        // After a step the open parts list shows the new level.
        UnityHost.Step();
        Assert.Equal(new[] { "Basic LV1", "Turbo LV2" }, LobyUI.Instance.GetComponentsInChildren<PartDetail>().Select(r => r.Name.text));
    }

    [Fact]
    public void TheSavedLevelOfTheFlagshipsDefaultPart_IsAppliedInBattle_AlsoToTheLaterFlagships()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        TestScene.Battle();
        UnityHost.RegisterResource("Prefabs/UI/WarpZone", UnityHost.CreatePrefab("WarpZone"));
        // Saved as level 3 before the first flagship is made, under the key that
        // FlagShipPartsLevelSetter reads.
        SaveLoadManager.setPartsLevel("Flagship/Basic", 3);
        FlagShipPartsLevelSetter first = null, later = null;
        UnitValue flagship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, uv => {
            Flagship(uv.gameObject);
            first = uv.gameObject.AddComponent<FlagShipPartsLevelSetter>();
            first.Level1FlagShipName = "Flagship";
            first.PresentDetail = new[] { "Warp range x4" };
        }, "torpedo");
        // The save drops to 1 before the second flagship, which is named differently but shares
        // Level1FlagShipName. Both still end at level 3.
        SaveLoadManager.setPartsLevel("Flagship/Basic", 1);
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 5, 0, uv => {
            Flagship(uv.gameObject);
            later = uv.gameObject.AddComponent<FlagShipPartsLevelSetter>();
            later.Level1FlagShipName = "Flagship";
            later.PresentDetail = new string[0];
            uv.UnitName = "Flagship Mk2";
        });
        UnityHost.Step();

        // For each setter, level 3 doubles the radius twice (1 to 4). The default part is active
        // and the unequipped Turbo is hidden.
        foreach (FlagShipPartsLevelSetter setter in new[] { first, later }) {
            Assert.Equal(3, setter.GetLevel());
            Assert.Equal(4, setter.PresentPartsSlot.DefaultParts.GetComponent<WarpRegion>().LeveledRadius);
            Assert.True(setter.PresentPartsSlot.DefaultParts.gameObject.activeSelf);
            Assert.False(setter.PresentPartsSlot.PartsLevelList[1].Parts.gameObject.activeSelf);
        }
        Assert.Equal("Warp range x4", first.PresentPartsSlot.DefaultParts.getPartsStatus());

        // The flagship's torpedoes are launched at its part's level: range 2 doubled twice.
        ProximityWeapon weapon = TestScene.Prefab("torpedo", typeof(ProximityWeapon)).GetComponent<ProximityWeapon>();
        // Launching from the flagship applies its part's level: range 2 doubled twice gives 8.
        weapon.AttackRange = 2f;
        weapon.AttackRangeLevel.IncreaseRate = 2f;
        new Skill().launchWithPos(Vector3.up, flagship, weapon.transform);
        Assert.Equal(8f, GameObject.Find("torpedo(Clone)").GetComponent<ProximityWeapon>().LeveledAttackRange);
    }

    [Fact]
    public void UpgradeNote_KeepsWhatWasUpgraded_ForTheNextRun()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        // addUpgrade stores the name so it outlives the note. After Reset the static state no
        // longer knows it until a new note wakes and reads it back.
        new GameObject("note").AddComponent<UpgradeNote>().addUpgrade("FighterBay");
        UnityHost.Reset();
        Assert.False(UpgradeNote.isUpgradeDone("FighterBay"));

        new GameObject("note").AddComponent<UpgradeNote>();
        Assert.True(UpgradeNote.isUpgradeDone("FighterBay"));
        Assert.False(UpgradeNote.isUpgradeDone("Shield"));
    }

    [Fact]
    public void TheShop_ShowsARegisteredProduct_APurchaseDoesNotGoThrough_AndAMarkedOneIsCreditedOnStart()
    {
        UnityHost.Reset();
        Lobby();
        GameManager.Instance.AlertDialogPrefab = TestScene.Prefab("Alert", typeof(AlertDialog));
        // The product is added to the stub store inventory that Billing reads its listing from.
        AndroidInAppPurchaseManager.Client.Inventory.AddProduct(new GoogleProductTemplate { SKU = BillingManager.TECH_POINT_X_2200, Title = "2200 TP", LocalizedPrice = "$2" });
        GameObject shop = new GameObject("shop");
        shop.SetActive(false);
        Billing billing = new GameObject("billing").AddComponent<Billing>();
        // Billing enables the shop object once it has initialised, which happens by the next step.
        billing.objectToEnbaleOnInit = new[] { shop };
        billing.objectToDisableOnInit = new GameObject[0];
        ShopItem item = TestScene.Ui<ShopItem>(TestScene.Child(shop, "item"));
        item.ProductID = BillingManager.TECH_POINT_X_2200;
        item.DetailDialogPrefab = UiPrefab<ShopItemDetailDialog>("ShopDetail");
        UnityHost.Step();

        Assert.True(shop.activeSelf);
        Assert.Equal("2200 TP", item.TitleLabel.text);
        Assert.Equal("$2", item.PriceLabel.text);
        // The purchase does not go through: an ID_IAP_ERROR alert appears and no TP is paid.
        item.touch();
        HUDRoot.go.GetComponentInChildren<ShopItemDetailDialog>().Purchase();
        Assert.Equal("ID_IAP_ERROR", AlertDialog.AlertMessage);
        Assert.Equal(0, SaveLoadManager.getTechnicalPoint());

        // A purchase left marked in the inventory is credited by the next Billing on start (2200
        // TP with a success alert). It is then no longer marked, so it is not credited again.
        AndroidInAppPurchaseManager.Client.Inventory.AddPurchase(BillingManager.TECH_POINT_X_2200);
        new GameObject("billing again").AddComponent<Billing>();
        Assert.Equal(2200, SaveLoadManager.getTechnicalPoint());
        Assert.Equal("TP 2200 ID_PURCHASE_SUCCESS", AlertDialog.AlertMessage);
        Assert.False(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(BillingManager.TECH_POINT_X_2200));
    }

    [Fact]
    public void PlayMakerActions_AddTechnicalPointSaves_AndCheckStageClearTellsACleared()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        SaveLoadManager.AddClearStage("Stage1", 2);
        CheckStageClear cleared = new CheckStageClear { IsClear = false, StageName = "Stage1" };
        CheckStageClear notCleared = new CheckStageClear { IsClear = true, StageName = "Stage9" };
        // CheckStageClear overwrites IsClear from the save whatever its starting value, so each
        // action starts from the opposite of the expected result.
        TestScene.RunFsm(null, new AddTechnicalPoint { Amount = 150 }, cleared, notCleared);

        Assert.Equal(150, SaveLoadManager.getTechnicalPoint());
        Assert.True(cleared.IsClear.Value);
        Assert.False(notCleared.IsClear.Value);
    }

    [Fact]
    public void TestFunctions_EraseOnlyWhatTheyAreSetTo_AndMakeUnlockUnlocksNothingWithoutItsFile()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        SaveLoadManager.AddClearStage("Stage1", 2);
        SaveLoadManager.setPartsLevel("Flagship/Turbo", 2);
        CallTestFunction test = new GameObject("test").AddComponent<CallTestFunction>();
        // EraseClearData alone removes stage clears but keeps part levels; ErasePartsSet then also
        // resets those to 0.
        test.EraseClearData = true;
        test.OnClick();
        Assert.False(SaveLoadManager.isClearStage("Stage1"));
        Assert.Equal(2, SaveLoadManager.getPartsLevel("Flagship/Turbo"));
        test.ErasePartsSet = true;
        test.OnClick();
        Assert.Equal(0, SaveLoadManager.getPartsLevel("Flagship/Turbo"));

        MakeUnlock unlock = new GameObject("unlock").AddComponent<MakeUnlock>();
        // MakeUnlock throws an IOException when its file is missing and leaves the unlock flag and
        // TP unchanged.
        Assert.ThrowsAny<IOException>(() => unlock.OnClick());
        Assert.False(MissionTree.UnlockAllMission);
        Assert.Equal(0, SaveLoadManager.getTechnicalPoint());
    }
}
