/*
 * Each test resets the shared host with UnityHost.Reset and builds only the objects one plug-in
 * job needs. It then drives frames with UnityHost.Step or Run, or with TestScene.RunFsm, which
 * enters the FSM's first state one frame later so the actions have run before the asserts. Results
 * are read back from the actions' Fsm variables, from transforms, or from static recorders such as
 * OpenedPages, SentMails, Shown and Messages. Those recorders are cleared first so that only the
 * job's own entries are counted.
 */
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs the plug-in stand-ins complete: PlayMaker actions run by their FSM, iTween slides, the
// lobby's log and back key, the camera's move and parallax.
public class PluginJobTests
{
    /// <summary>
    /// With min 0 and max 1, an exclusive max leaves 0 as the only possible value, so every
    /// exclusive draw must read 0. Inclusive draws may read 0 or 1, and 40 of them are taken so
    /// that at least one 1 turns up.
    /// </summary>
    [Fact]
    public void RandomManagerInt_ReachesMaxOnlyWhenInclusive()
    {
        UnityHost.Reset();
        RandomManagerInt[] inclusive = Enumerable.Range(0, 40).Select(i => new RandomManagerInt { min = 0, max = 1, storeResult = new FsmInt(), inclusiveMax = true }).ToArray();
        RandomManagerInt[] exclusive = Enumerable.Range(0, 40).Select(i => new RandomManagerInt { min = 0, max = 1, storeResult = new FsmInt() }).ToArray();
        // Both groups sit in one state, so all 80 actions run in the same frame.
        TestScene.RunFsm(null, inclusive.Concat(exclusive).ToArray());

        Assert.Contains(1, inclusive.Select(a => a.storeResult.Value));
        Assert.All(inclusive, a => Assert.InRange(a.storeResult.Value, 0, 1));
        Assert.All(exclusive, a => Assert.Equal(0, a.storeResult.Value));
    }

    [Fact]
    public void GetNearUnit_FindsTheNearestOtherUnitOfTheTagInRange_ElseClearsTheResult()
    {
        UnityHost.Reset();
        // Self is at (0,0). The grade-LAUNCHVEHICLE unit, the tag-B unit and the enemy at distance
        // 1 are nearer than the answer but must be skipped. Near at distance 3 beats far at
        // distance 4, and the unit at x 40 lies out of range.
        TestScene.Battle();
        UnitValue self = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, 0, u => u.TagForCount = "A");
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 0, u => { u.TagForCount = "A"; u.Grade = UnitValue.ShipGrade.LAUNCHVEHICLE; });
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 2, 0, u => u.TagForCount = "B");
        UnitValue near = TestScene.Unit(UnitValue.TeamSide.PLAYER, 0, -3, u => u.TagForCount = "A");
        UnitValue far = TestScene.Unit(UnitValue.TeamSide.PLAYER, 4, 0, u => u.TagForCount = "A");
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 40, 0, u => u.TagForCount = "A");
        TestScene.Unit(UnitValue.TeamSide.ENEMY, 0, 1, u => u.TagForCount = "A");
        // The units get frames to wake before the search runs.
        UnityHost.Run(0.2f);

        FsmGameObject result = new FsmGameObject();
        TestScene.RunFsm(self.gameObject, new GetNearUnit { TeamIsPlayer = true, ResultUnit = result, Tag = "A" });
        Assert.Same(near.gameObject, result.Value);

        Object.Destroy(near.gameObject);
        Object.Destroy(far.gameObject);
        // Destroy takes effect only after a frame, so time passes before searching again.
        UnityHost.Run(0.2f);
        TestScene.RunFsm(self.gameObject, new GetNearUnit { TeamIsPlayer = true, ResultUnit = result, Tag = "A" });
        // The same result variable still held near, so null proves the action clears it rather
        // than leaving the old value.
        Assert.Null(result.Value);
    }

    /// <summary>
    /// The second target has no Animator; the action must still finish so that its state does not
    /// hang.
    /// </summary>
    [Fact]
    public void AnimatorTrigger_SetsTheTrigger_AndFinishesOnATargetWithoutAnimator()
    {
        UnityHost.Reset();
        GameObject animated = new GameObject("animated");
        Animator animator = animated.AddComponent<Animator>();
        AnimatorTrigger trigger = new AnimatorTrigger { TargetAnimator = animated, TriggerName = "Fire" };
        AnimatorTrigger none = new AnimatorTrigger { TargetAnimator = new GameObject("plain"), TriggerName = "Fire" };
        TestScene.RunFsm(null, trigger, none);

        Assert.True(animator.GetTrigger("Fire"));
        Assert.True(trigger.Finished && none.Finished);
    }

    [Fact]
    public void CameraMoveTo_ScrollsTheCameraToTheTargetObject_AndTheCheckedBackgroundFollowsByItsDepth()
    {
        // MainCamera places the camera at (0,0,-10), so a move to the target (2,1,0) is a travel
        // of (2,1), and z stays at -10.
        UnityHost.Reset();
        GameObject cam = TestScene.MainCamera();
        FieldScroll scroll = cam.AddComponent<FieldScroll>();
        cam.AddComponent<CameraMove>().scroll = scroll;
        GameObject background = new GameObject("star");
        background.tag = "BackgroundObject";
        background.transform.position = new Vector3(1, 0, 10);
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(2, 1, 0);

        // The target object wins over TargetPosition, since the camera ends at the object's x,y.
        // CheckBackgroundObject picks up the background by its BackgroundObject tag. Three seconds
        // let the scroll finish.
        TestScene.RunFsm(null, new CameraMoveTo { TargetObject = target, TargetPosition = new Vector3(-5, -5, 0) }, new CheckBackgroundObject());
        UnityHost.Run(3f);

        Assert.Equal(2f, cam.transform.position.x, 2);
        Assert.Equal(1f, cam.transform.position.y, 2);
        Assert.Equal(-10f, cam.transform.position.z, 2);
        // moved by the camera's travel times a tenth of its depth: (1,0) + (2,1) * 10 * 0.1
        Assert.Equal(3f, background.transform.position.x, 2);
        Assert.Equal(1f, background.transform.position.y, 2);
    }

    [Fact]
    public void AddNGUI_Widget_AddsTheChildAndItsGridLaysItOut()
    {
        // onHud's empty parent variable makes the widget fall back to HUDRoot.go, so a HUDRoot
        // must exist.
        UnityHost.Reset();
        new GameObject("HUD").AddComponent<HUDRoot>();
        GameObject grid = new GameObject("grid");
        grid.AddComponent<UIGrid>().cellWidth = 50;
        // The grid already holds one child at cell 0, so the added widget lands in the next cell
        // at x = 50.
        TestScene.Child(grid, "first");
        GameObject widget = TestScene.Prefab("widget", typeof(UISprite));

        AddNGUI_Widget inGrid = new AddNGUI_Widget { parent = grid, childReference = widget, childInstance = new FsmGameObject() };
        AddNGUI_Widget onHud = new AddNGUI_Widget { parent = new FsmGameObject(), childReference = widget, childInstance = new FsmGameObject() };
        TestScene.RunFsm(null, inGrid, onHud);

        Assert.Same(grid.transform, inGrid.childInstance.Value.transform.parent);
        Assert.Equal(50f, inGrid.childInstance.Value.transform.localPosition.x);
        Assert.Same(HUDRoot.go.transform, onHud.childInstance.Value.transform.parent);
    }

    [Fact]
    public void CallPager_OpensAPagerWhoseCloseSendsTheEventToTheCallingFsm()
    {
        // The pager is placed under the HUD because Parent is empty. Its transitions are added
        // after RunFsm but before the pager closes, so the event finds a state to go to.
        UnityHost.Reset();
        new GameObject("HUD").AddComponent<HUDRoot>();
        GameObject owner = new GameObject("menu");
        PlayMakerFSM other = owner.AddComponent<PlayMakerFSM>();
        other.FsmName = "Other";
        GameObject pagerPrefab = TestScene.Prefab("pager", typeof(ButtonActions));

        PlayMakerFSM fsm = TestScene.RunFsm(owner, new CallPager { Parent = new FsmGameObject(), TargetPager = pagerPrefab, DestroyEventName = "PagerClosed" });
        fsm.States[0].Transitions.Add(new FsmTransition { EventName = "PagerClosed", ToState = "Closed" });
        fsm.States.Add(new FsmState { Name = "Closed" });
        ButtonActions pager = HUDRoot.go.GetComponentInChildren<ButtonActions>();
        // Step lets the destroy and the event go through. A second FSM on the same owner must
        // receive nothing, because the event goes only to the FSM that called the pager.
        pager.DestroySelf();
        UnityHost.Step();

        Assert.Equal("Closed", fsm.ActiveStateName);
        Assert.Empty(other.Events);
        // This uses Unity's == overload, which reads a destroyed component as null.
        Assert.True(pager == null);
    }

    [Fact]
    public void RateUsAndSendMail_OpenTheRatingPageAndAMailWithTheVersionAsSubject()
    {
        UnityHost.Reset();
        // The subject's end is built from the Version preference, not from the given subject.
        PlayerPrefs.SetString("Version", "1.2");
        AndroidNativeUtility.OpenedPages.Clear();
        AndroidSocialGate.SentMails.Clear();
        TestScene.RunFsm(null, new RateUs { RateUrlAndroid = "market://rate" },
            new SendMailToDeveloper { title = "Mail", subject = "old", message = "hello", recipients = "dev@example.com" });

        Assert.Equal(new[] { "market://rate" }, AndroidNativeUtility.OpenedPages);
        string[] mail = AndroidSocialGate.SentMails.Single();
        // Slots 0, 1 and 3 hold title, body and recipients; the body is the message after three
        // newlines. Slot 2, the subject, is checked on its end only.
        Assert.Equal(new[] { "Mail", "\n\n\nhello", "dev@example.com" }, new[] { mail[0], mail[1], mail[3] });
        Assert.EndsWith("Version : 1.2", mail[2]);
    }

    [Fact]
    public void LobyLog_KeepsAtMostMaxLogDisplayEntries_TheOldestShrinksAway()
    {
        UnityHost.Reset();
        // Entries are made from this prefab, whose scale and alpha tweens drive the shrinking.
        GameObject logPrefab = TestScene.Prefab("Log", typeof(UILabel), typeof(TweenScale), typeof(TweenAlpha));
        GameObject root = new GameObject("LobyLog");
        root.AddComponent<UITable>();
        LobyLog log = root.AddComponent<LobyLog>();
        log.LogPrefab = logPrefab.transform;
        log.MaxLogDisplay = 2;
        // With MaxLogDisplay 2, the third log pushes log 0 out. Over 1.5 seconds it tweens away
        // and is removed.
        for (int i = 0; i < 3; i++) log.addLog("log " + i);
        UnityHost.Run(1.5f);

        // The texts are sorted so that the check does not depend on the table's child order.
        string[] shown = root.GetComponentsInChildren<UILabel>().Select(l => l.text).OrderBy(t => t).ToArray();
        Assert.Equal(new[] { "log 1", "log 2" }, shown);
    }

    [Fact]
    public void BuildButtonLayout_TabSwitchSlidesTheOldLayoutOutAndTheNewIn()
    {
        UnityHost.Reset();
        GameObject root = new GameObject("BuildButtons");
        root.transform.position = new Vector3(0, 2, 0);
        foreach (string name in new[] { "BattleBuildButtonLayout", "TacticsBuildButtonLayout", "GrandBuildButtonLayout", "ResourceBuildButtonLayout" })
            TestScene.Child(root, name);
        BuildButtonLayout layout = root.AddComponent<BuildButtonLayout>();
        // the root sinks 1.5 on waking; the first tab is shown at the root's first place, the others below
        layout.BattleBuildButtonLayout.position = new Vector3(0, 2, 0);

        layout.SetTactics();
        UnityHost.Run(0.6f);

        // After the 0.6 s slide, Tactics sits at y 2, where Battle stood. Battle drops to 0.5,
        // which is the root's 2 less the 1.5 it sinks.
        Assert.Equal(2f, layout.TacticsBuildButtonLayout.position.y, 3);
        Assert.Equal(0.5f, layout.BattleBuildButtonLayout.position.y, 3);
    }

    [Fact]
    public void BackKeyInTheLobby_ToastsFirst_AndQuitsOnlyOnASecondPressWithinTheWait()
    {
        UnityHost.Reset();
        // The loaded scene builds the battle managers, and the back key is handled there.
        UnityHost.RegisterScene("TestLoby", () => TestScene.Battle());
        SceneManager.LoadScene("TestLoby");
        UnityHost.Step();
        AndroidToast.Shown.Clear();
        Debug.Messages.Clear();

        TestScene.Key(KeyCode.Escape);
        // Three seconds outlast the wait, so the second press toasts again instead of quitting.
        UnityHost.Run(3f);
        TestScene.Key(KeyCode.Escape);
        Assert.Equal(2, AndroidToast.Shown.Count);
        Assert.DoesNotContain("Application.Quit", Debug.Messages);
        // This press comes right after the second, within the wait, so it quits.
        TestScene.Key(KeyCode.Escape);
        Assert.Contains("Application.Quit", Debug.Messages);
    }
}
