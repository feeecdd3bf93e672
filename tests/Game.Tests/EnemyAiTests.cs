/*
 * Drives the enemy AI, wave data, scoring and multiplayer code through a stepped Unity host and
 * checks what each one visibly produces. Each test starts with UnityHost.Reset and
 * TestScene.Battle and then builds units through Ship or TestScene.Unit. MainAI brings the AI up
 * with its settings already applied, and WaitGrid keeps stepping the host in real time until the
 * AI's background grid pass shows results. The multiplayer tests share Match, which runs the
 * match-finding FSM actions and checks the player number before and after them. The skill test
 * then times firing against FirstRun's tick counter.
 */
using System;
using System.Linq;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

// Issue 7: the enemy's grid, production, waves and score; the multiplayer match and lockstep skills.
public class EnemyAiTests
{
    /// <summary>
    /// Wraps TestScene.Unit and sets power and grade in its setup callback. Grade defaults to
    /// STANDARD_SHIP, so only platforms need to pass it.
    /// </summary>
    static UnitValue Ship(UnitValue.TeamSide side, float x, float y, int power, UnitValue.ShipGrade grade = UnitValue.ShipGrade.STANDARD_SHIP)
    {
        return TestScene.Unit(side, x, y, uv => { uv.TotalPower = power; uv.Grade = grade; });
    }

    // The main AI as a scene holds it: settings applied before it wakes, no debug tiles.
    static EnemyMainAI MainAI(Action<EnemyMainAI> set = null)
    {
        GameObject go = new GameObject("EnemyMainAI");
        // The object is inactive when the component is added, so the component's wake-up code
        // waits until set has run and the object is reactivated at the end.
        go.SetActive(false);
        EnemyMainAI ai = go.AddComponent<EnemyMainAI>();
        ai.IsDebug = false;
        // set is optional; without it only IsDebug differs from the component's defaults.
        if (set != null) set(ai);
        go.SetActive(true);
        return ai;
    }

    // The grid is rebuilt on a thread that waits a real second: steps until a pass is published.
    static bool WaitGrid(Func<bool> done)
    {
        // Each round checks done, steps the host once and sleeps 20 ms of wall-clock time, for at
        // most 5 seconds. The sleeps give the background rebuild real time, because host steps
        // alone do not advance it.
        for (DateTime end = DateTime.Now.AddSeconds(5); !done() && DateTime.Now < end; System.Threading.Thread.Sleep(20))
            UnityHost.Step();
        // Checked once more so the caller learns whether the pass arrived or the deadline ran out.
        return done();
    }

    [Fact]
    public void GridNumbersStrongestPlayerCellsAndSendsNewEnemyShipsToAPlatform()
    {
        UnityHost.Reset();
        TestScene.Battle();
        EnemyMainAI ai = MainAI();
        Ship(UnitValue.TeamSide.PLAYER, 0, 10, 30);
        Ship(UnitValue.TeamSide.PLAYER, 1, 11, 30);
        Ship(UnitValue.TeamSide.PLAYER, 10, 10, 5);     // weak neighbour: joins the strong cell's target
        Ship(UnitValue.TeamSide.PLAYER, 30, -50, 20);   // a second target
        Ship(UnitValue.TeamSide.PLAYER, -40, -90, 5);   // weak and alone: no target
        UnitValue platform = Ship(UnitValue.TeamSide.ENEMY, 0, 60, 50, UnitValue.ShipGrade.PLATFORM);

        // Target number 0 stays zero until a grid pass has been published, so a non-zero value
        // means results are readable.
        Assert.True(WaitGrid(() => ai.getTargetNumber(0) != 0));

        // Targets are numbered from 1, strongest first: the two 30-power ships around (0, 10) make
        // target 1 at that cell's position, and the 20-power ship makes target 2.
        Assert.Equal(new Vector3(0, 10, 0), ai.getTargetPosition(1));
        Assert.Equal(new Vector3(30, -50, 0), ai.getTargetPosition(2));
        // Target 1's power adds the weak neighbour at (10, 10) to its own cell: 30 + 30 + 5 = 65.
        Assert.Equal(65, ai.getPlayerTotalPower(1));
        // The lone 5-power ship makes no target, so slot 3 reads the unused value (0, 0, -100).
        Assert.Equal(new Vector3(0, 0, -100), ai.getTargetPosition(3));
        Assert.Equal(2, ai.getTargetNumber(2));
        // The only enemy platform is the one picked at random, compared by transform.
        Assert.Same(platform.transform, ai.getRandomEnemyPlatform().OwnTransform);

        // An enemy ship created once the grid exists is queued in WaitingUnitList and sent towards
        // the platform at (0, 60). Its destination falls within x -4..3 and y 56..63.
        UnitValue ship = Ship(UnitValue.TeamSide.ENEMY, 40, -90, 10);
        Assert.Contains(ship.unit, ai.WaitingUnitList);
        Vector3 to = ship.unit.destination.TargetPos;
        Assert.InRange(to.x, -4, 3);
        Assert.InRange(to.y, 56, 63);
    }

    [Fact]
    public void EnemyBuildsTheShortUnitTypeAtASpawnerAndPlacesBuildingsBesideItsPlatform()
    {
        UnityHost.Reset();
        TestScene.Battle();
        // Both spawner lists are static, so they are cleared to drop spawners left over from
        // earlier tests.
        EnemySpwaner.SpwanerList.Clear();
        EnemySpwaner.AvailableSpwanUnitList.Clear();
        UnitValue early = Ship(UnitValue.TeamSide.ENEMY, 20, 40, 10, UnitValue.ShipGrade.PLATFORM);
        // With this component the platform is not registered straight away. It joins
        // WaitingUnitList on the first step after the AI exists, and the component then removes
        // itself.
        early.gameObject.AddComponent<EnemyUnitDelayedRegister>();
        Ship(UnitValue.TeamSide.ENEMY, 10, 40, 10, UnitValue.ShipGrade.PLATFORM);   // its building cells overlap early's
        UnityHost.Step();

        GameObject frigate = TestScene.Prefab("frigate", typeof(UnitValue));
        frigate.GetComponent<UnitValue>().UnitName = "Frigate";
        GameObject cruiser = TestScene.Prefab("cruiser", typeof(UnitValue));
        cruiser.GetComponent<UnitValue>().UnitName = "Cruiser";
        GameObject egg = TestScene.Prefab("egg", typeof(UnitValue), typeof(PlayMakerFSM));
        UnitValue eggValue = egg.GetComponent<UnitValue>();
        eggValue.UnitName = "EGG";
        eggValue.Side = UnitValue.TeamSide.ENEMY;
        eggValue.IsStartWithEgg = true;
        // The egg is an enemy unit that starts as an egg. Its FSM holds a game-object variable set
        // to the cruiser prefab, which is how a cruiser request can be met by spawning the egg.
        egg.GetComponent<PlayMakerFSM>().FsmVariables.Variables.Add(new FsmGameObject { Name = "생성할 유닛", Value = cruiser });

        GameObject spawnerObject = new GameObject("spawner");
        // Kept inactive until both prefabs are in UnitPrefabList, so the spawner wakes with its
        // full list.
        spawnerObject.SetActive(false);
        spawnerObject.transform.position = new Vector3(20, 80, 0);
        EnemySpwaner spawner = spawnerObject.AddComponent<EnemySpwaner>();
        spawner.UnitPrefabList.Add(frigate);
        spawner.UnitPrefabList.Add(egg);
        spawnerObject.SetActive(true);
        // A second spawner of frigates goes off: the first still offers them.
        GameObject second = new GameObject("second spawner");
        // Activated and then at once deactivated, so this spawner is out of service by the time
        // the AI is asked for units.
        second.SetActive(false);
        second.AddComponent<EnemySpwaner>().UnitPrefabList.Add(frigate);
        second.SetActive(true);
        second.SetActive(false);

        // Four frigates already in the field, named to match the frigate prefab's UnitName so they
        // count against its rate.
        for (int i = 0; i < 4; i++) TestScene.Unit(UnitValue.TeamSide.ENEMY, -40 + i, 80, uv => uv.UnitName = "Frigate");
        // Rates of 2 for frigates and 1 for cruisers. The FSM variable "building" is where
        // createBuilding writes what it places.
        EnemyMainAI ai = MainAI(a => {
            a.SpwanRate.Add(new UnitSpwanRate { UnitPrefab = frigate, Rate = 2 });
            a.SpwanRate.Add(new UnitSpwanRate { UnitPrefab = cruiser, Rate = 1 });
            a.gameObject.AddComponent<PlayMakerFSM>().FsmVariables.Variables.Add(new FsmGameObject { Name = "building" });
        });
        Assert.NotNull(early.GetComponent<EnemyUnitDelayedRegister>());
        UnityHost.Step();
        Assert.Contains(early.unit, ai.WaitingUnitList);
        Assert.Null(early.GetComponent<EnemyUnitDelayedRegister>());

        // With four frigates fielded, rates 2:1 give expected counts of 4 and 2. Frigates have
        // reached their share and no cruiser exists yet, so the cruiser is chosen.
        Assert.Same(cruiser, ai.getRandomSpwanUnit());
        Assert.Equal(new[] { 4, 2 }, ai.SpwanRate.Select(r => r.ExpectCount));
        // Succeeds for the cruiser, which the spawner offers through the egg, and fails for a
        // prefab that neither the spawner nor its egg carries.
        Assert.True(ai.spwanUnit(cruiser));
        Assert.False(ai.spwanUnit(TestScene.Prefab("other", typeof(UnitValue))));
        // The cruiser appears as the egg within 6 units of the spawner, yet Statistics counts it
        // under "Cruiser".
        UnitValue born = UnityEngine.Object.FindObjectsOfType<UnitValue>().Single(u => u.UnitName == "EGG");
        Assert.True(Vector3.Distance(born.transform.position, spawnerObject.transform.position) < 6);
        Assert.Equal(1, Statistics.Instance.getAboutUnit("Cruiser").CurrentCount);

        GameObject turret = TestScene.Prefab("turret");
        // createBuilding is retried inside the wait because a placement made before the grid pass
        // lands at the default position, which FindBuilding treats as not found.
        Assert.True(WaitGrid(() => { ai.createBuilding("building", turret); return FindBuilding(ai) != null; }));
        // Over 100 placements every building lands on a 10-unit lattice around the two platforms
        // (x -10 to 30, y 30 to 50). It never lands on a platform's own cell, even where the two
        // platforms' cells overlap.
        for (int i = 0; i < 100; i++) {
            ai.createBuilding("building", turret);
            Vector3 at = FindBuilding(ai).transform.position;
            Assert.Contains(at.x, new float[] { -10, 0, 10, 20, 30 });
            Assert.Contains(at.y, new float[] { 30, 40, 50 });
            Assert.DoesNotContain(at, new[] { new Vector3(20, 40, 0), new Vector3(10, 40, 0) });
        }
    }

    // The building createBuilding wrote to the FSM variable, when placed from the grid (not the no-grid default).
    static GameObject FindBuilding(EnemyMainAI ai)
    {
        // Reads the game object that createBuilding last stored in the AI's FSM variable.
        GameObject b = ai.GetComponent<PlayMakerFSM>().FsmVariables.FindFsmGameObject("building").Value;
        return b != null && b.transform.position != new Vector3(0, 60, 0) ? b : null;
    }

    [Fact]
    public void WavesAreReadAndClearedEnemiesScoreInTheRewardText()
    {
        UnityHost.Reset();
        TestScene.Battle();
        DefenceWaveData waves = new GameObject("waves").AddComponent<DefenceWaveData>();
        waves.WaveDataList.Add(new WaveData { EnemyLevel = 1, Delay = 5, TP = 10 });
        waves.WaveDataList.Add(new WaveData { EnemyLevel = 3, Delay = 8, TP = 30 });
        // WaveIndex counts from 0: index 1 reads the second entry (level 3, delay 8, TP 30). Index
        // 2 is past the end, so that action sets IsGet to false and leaves Reward at 0.
        var wave = new GetWaveData { WaveIndex = 1, IsGet = false, Reward = 0, Delay = 0, EnemyLevel = 0 };
        var past = new GetWaveData { WaveIndex = 2, IsGet = true, Reward = 0, Delay = 0, EnemyLevel = 0 };
        TestScene.RunFsm(waves.gameObject, wave, past);
        Assert.True(wave.IsGet.Value);
        Assert.Equal(new object[] { 30, 8f, 3 }, new object[] { wave.Reward.Value, wave.Delay.Value, wave.EnemyLevel.Value });
        Assert.False(past.IsGet.Value);
        Assert.Equal(0, past.Reward.Value);

        // Two enemies worth 7 points each. After a second of play the clear cheat drops both to
        // zero health, and they must be destroyed within ten seconds for their 7 + 7 = 14 to reach
        // the score.
        UnitValue[] enemies = { Ship(UnitValue.TeamSide.ENEMY, 0, 50, 10), Ship(UnitValue.TeamSide.ENEMY, 5, 50, 10) };
        foreach (UnitValue e in enemies) e.ScorePoint = 7;
        UnityHost.Run(1);
        new GameObject("cheat").AddComponent<TestEnemyClear>().EnemyClear();
        Assert.All(enemies, e => Assert.Equal(0f, e.HealthPoint));
        Assert.True(TestScene.RunUntil(() => enemies.All(e => e == null), 10));

        // The reward text has three lines: the play time, then the score, then AdditionalContents
        // unchanged. The play time must be at least the one second run above.
        var reward = new MakeRewardContentsForDefence { AdditionalContents = "TP 30" };
        TestScene.RunFsm(null, reward);
        string[] lines = GameManager.RewardContents.Split('\n');
        Assert.InRange(float.Parse(lines[0].Replace("Play Time : ", "")), 1, Time.timeSinceLevelLoad);
        Assert.Equal(new[] { "Score : 14", "TP 30" }, lines.Skip(1));
    }

    // A multiplayer battle: the match is found through the FSM actions, then FirstRun ticks.
    static MultiManager Match()
    {
        GameObject go = new GameObject("Multi");
        MultiManager multi = go.AddComponent<MultiManager>();
        // Two reader actions wrap FindMatch: the one before it reads 0, the one after reads 1 or 2
        // according to the side the manager was given.
        var before = new GetMultiPlayerNumber { MultiNumber = -1 };
        var after = new GetMultiPlayerNumber { MultiNumber = -1 };
        TestScene.RunFsm(go, before, new FindMatch(), after);
        Assert.Equal(0, before.MultiNumber.Value);
        Assert.Equal(multi.MultiSide == UnitValue.TeamSide.MULTI_PLAYER1 ? 1 : 2, after.MultiNumber.Value);
        Assert.NotEqual(0, after.MultiNumber.Value);
        return multi;
    }

    [Fact]
    public void MatchGivesEachSideAPlayerNumberAndUnitsShowTheirOwnersName()
    {
        UnityHost.Reset();
        TestScene.Battle();
        MultiManager multi = Match();
        // The opposing side, used to build a unit that belongs to the other participant.
        UnitValue.TeamSide other = multi.MultiSide == UnitValue.TeamSide.MULTI_PLAYER1 ? UnitValue.TeamSide.MULTI_PLAYER2 : UnitValue.TeamSide.MULTI_PLAYER1;

        // Snapshot of the static player-unit count. The two named units together must add exactly
        // one, because only the own side's ship counts.
        int count = UnitValue.PlayerUnitCount;
        Assert.Equal(multi.getMyParticipant().DisplayName, NamedUnit(multi.MultiSide).text);
        TextMesh others = NamedUnit(other);
        Assert.Equal(multi.getOtherParticipant().DisplayName, others.text);
        Assert.NotEqual(multi.getMyParticipant().DisplayName, multi.getOtherParticipant().DisplayName);
        // Only the own ship counts as the player's, also once the other's goes.
        Assert.Equal(count + 1, UnitValue.PlayerUnitCount);
        // Destroying the other participant's ship leaves the count unchanged, so that ship was
        // never counted.
        UnityEngine.Object.Destroy(others.transform.parent.gameObject);
        UnityHost.Step();
        Assert.Equal(count + 1, UnitValue.PlayerUnitCount);
    }

    static TextMesh NamedUnit(UnitValue.TeamSide side)
    {
        TextMesh mesh = null;
        // Creates a unit of the given side whose child "name" holds a TextMesh, captured from the
        // setup callback. The unit is expected to write its owner's display name into it.
        TestScene.Unit(side, 0, 0, uv => mesh = TestScene.Child(uv.gameObject, "name").AddComponent<TextMesh>());
        return mesh;
    }

    [Fact]
    public void SkillTappedInAMultiplayerBattleFiresOnItsTick()
    {
        UnityHost.Reset();
        GameManager gm = TestScene.Battle();
        MultiManager multi = Match();
        FirstRun clock = new GameObject("FirstRun").AddComponent<FirstRun>();
        Animator animator = null;
        Skill skill = null;
        // The skill fires at once when ready: no delays, no recharge, five charges, triggering the
        // Animator's "Fire" on a field tap.
        UnitValue ship = TestScene.Unit(multi.MultiSide, 0, 0, uv => {
            animator = uv.gameObject.AddComponent<Animator>();
            skill = new Skill { Index = Skill.SkillIndex.Animator, Method = Skill.SkillMethod.FieldTab, TargetAnimator = animator, TriggerName = "Fire", CurrentDelay = 0, InitDelay = 0, CurrentChargingCount = 5, RechargingPerTick = 0 };
            uv.SkillList.Add(skill);
        });
        // Read back from the unit's list, so the charge check at the end follows the instance the
        // unit holds.
        skill = ship.SkillList[0];
        UnityHost.Step();
        // The tapped unit and its current skill index decide which skill OnFieldTab uses.
        gm.TapTargetUnit = ship.transform;
        ship.unit.CurrentSkillIndex = 0;

        // The tap does not fire at once; the skill is due SkillTicDelay ticks after the tick
        // current at the tap.
        gm.OnFieldTab(new Vector3(2, 3, 0));
        uint fireTic = clock.TimeTic + multi.SkillTicDelay;
        // Up to three ticks before the due tick the trigger is still unset. It then sets within a
        // second, on the due tick or at most two ticks after it.
        Assert.True(TestScene.RunUntil(() => clock.TimeTic >= fireTic - 3, 5));
        Assert.False(animator.GetBool("Fire"));
        Assert.True(TestScene.RunUntil(() => animator.GetBool("Fire"), 1));
        Assert.InRange(clock.TimeTic, fireTic, fireTic + 2);
        // Firing spends one charge, 5 becomes 4, and RechargingPerTick 0 adds none back.
        UnityHost.Run(1);
        Assert.Equal(4, skill.CurrentChargingCount);
    }
}
