/*
 * A battle is built with TestScene.Battle, units are placed with TestScene.Unit, and frames are
 * driven until a condition holds (RunUntil, with a time cap) or for a fixed time. Unit behavior is
 * reached through uv.unit (destination, destroyable, flagShip, underShip). Results are checked on
 * UnitValue fields and on GameManager's static lists and counts, which Battle empties. Weapons are
 * added to the attack lists inside the set callback, before the unit wakes, with a "fire" bone
 * made as a child where a weapon needs it.
 */
using UnityEngine;
using Xunit;

// Issue 4: units move, find each other, fight, take damage, die, repair, get stunned, join fleets.
public class UnitTests
{
    /// <summary>
    /// Three shield points mean any weapon must empty the shield before health can drop.
    /// </summary>
    static UnitValue Enemy(float x, float y, float hp)
    {
        return TestScene.Unit(UnitValue.TeamSide.ENEMY, x, y, uv => {
            uv.ShieldPoint = uv.MaxShieldPoint = 3;
            uv.HealthPoint = uv.MaxHealthPoint = hp;
        });
    }

    /// <summary>
    /// Range 4 covers the two-unit gap used here, with the player at x 1 and the enemy at x 3.
    /// FireBone is null unless the unit was made with a "fire" bone.
    /// </summary>
    static NormalAttackInfo Gun(UnitValue uv)
    {
        return new NormalAttackInfo { FireBone = uv.transform.Find("fire"), AttackRange = 4, CanAttackTarget = UnitValue.ShipGrade.ALL, DelayBeforShot = 0.1f, DelayAfterShot = 0.1f };
    }

    [Fact]
    public void PlayerShipGivenADestinationMovesThereAndStops()
    {
        UnityHost.Reset();
        TestScene.Battle();
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 1, TestScene.Mobile);
        // One step lets the unit wake before its destination is set.
        UnityHost.Step();
        ship.unit.destination.TargetPos = new Vector3(6, 1, 0);

        Assert.True(TestScene.RunUntil(() => ship.unit.isArrival(), 10));
        Vector3 stop = ship.transform.position;
        // A further second with no drift shows that the ship stopped rather than just passing the
        // point.
        UnityHost.Run(1);

        Assert.Equal(stop, ship.transform.position);
        Assert.True(Vector2.Distance(stop, new Vector3(6, 1, 0)) <= ship.unit.destination.DistanceTolerance);
    }

    [Theory]
    [InlineData("gun")]
    [InlineData("laser")]
    [InlineData("launcher")]
    [InlineData("proximity")]
    public void EachWeaponLowersShieldThenHealthAndKillsTheEnemy(string weapon)
    {
        UnityHost.Reset();
        TestScene.Battle();
        UnitValue enemy = Enemy(3, 1, 10);
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 1, uv => {
            Transform fire = uv.transform.Find("fire");
            UnitValue.ShipGrade all = UnitValue.ShipGrade.ALL;
            if (weapon == "gun") {
                uv.NormalAttackInfoList.Add(Gun(uv));
            } else if (weapon == "laser") {
                // The laser's effect prefab carries an Animator.
                GameObject beam = TestScene.Prefab("beam", typeof(Animator));
                uv.LaserAttackInfoList.Add(new LaserAttackInfo { FireBone = fire, FireEffect = beam.transform, AttackRange = 4, CanAttackTarget = all, RechargeTime = 0.2f, DelayDamageTime = 0.1f });
            } else if (weapon == "launcher") {
                // The missile is itself a unit of LAUNCHVEHICLE grade. It moves and explodes
                // through its own proximity attack with range 1.
                GameObject missile = TestScene.Prefab("missile");
                UnitValue m = missile.AddComponent<UnitValue>();
                missile.AddComponent<MissileUnit>();
                m.Grade = UnitValue.ShipGrade.LAUNCHVEHICLE;
                m.ExposureSize = new Vector3(0.2f, 0.2f, 0);
                m.SeekRange = 1;
                TestScene.Mobile(m);
                m.ProximityAttackInfoList.Add(new ProximityAttackInfo { FireBone = missile.transform, AttackRange = 1, CanAttackTarget = all });
                uv.LauncherAttackInfoList.Add(new LauncherAttackInfo { FireBone = fire, LaunchVehicle = missile.transform, AttackRange = 4, CanAttackTarget = all, DelayBeforShot = 0.1f, DelayAfterShot = 0.5f });
            } else {
                // This is a repeating, non-self-destructing blast of 2 damage whose collision size
                // comes from the range of 2, which reaches the enemy 2 away.
                uv.ProximityAttackInfoList.Add(new ProximityAttackInfo { FireBone = fire, AttackRange = 2, CanAttackTarget = all, CollisionSizeUseAttackRange = true, IsSelfDestruction = false, Damage = 2 });
            }
        }, "fire");

        // Health falls only once the 3 shield points are gone, so the shield must read 0.
        Assert.True(TestScene.RunUntil(() => enemy.HealthPoint < 10, 10));
        Assert.Equal(0, enemy.ShieldPoint);
        Assert.Contains(enemy.transform, GameManager.EnemyUnitList);

        // The transform is kept first, because once the enemy is destroyed it can no longer be
        // read through the component.
        Transform enemyTransform = enemy.transform;
        Assert.True(TestScene.RunUntil(() => enemy == null, 10));
        Assert.DoesNotContain(enemyTransform, GameManager.EnemyUnitList);
        Assert.DoesNotContain(enemy, GameManager.UnitValueList);
    }

    [Fact]
    public void ShieldHitShowsTheDamageItAbsorbedOnTheHud()
    {
        UnityHost.Reset();
        TestScene.Battle();
        new GameObject("HUD").AddComponent<HUDRoot>();
        GameManager.TurnOnDamageNumber = true;
        GameObject number = TestScene.Prefab("DamageNumber", typeof(HUDText), typeof(UIFollowTarget));
        UnitValue enemy = TestScene.Unit(UnitValue.TeamSide.ENEMY, 3, 1, uv => {
            uv.ShieldPoint = uv.MaxShieldPoint = 10;
            uv.DamageNumberPrefab = number.transform;
        });

        // Four damage lands on a shield of 10, leaving 6, and the HUD number shows "-4".
        enemy.unit.destroyable.applyToUnit(4, 0);
        Assert.Equal(6, enemy.ShieldPoint);
        Assert.Equal("-4", enemy.DamageNumber.GetComponentInChildren<UILabel>().text);
    }

    [Fact]
    public void RepairShipRaisesADamagedAllyToItsMaximum()
    {
        UnityHost.Reset();
        TestScene.Battle();
        // Repairs of 15 take 50 to 65, 80 and 95. The fourth would reach 110 but must stop at 100,
        // which the extra second after reaching it confirms.
        UnitValue ally = TestScene.Unit(UnitValue.TeamSide.PLAYER, 3, 1, uv => uv.HealthPoint = 50);
        TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 1, uv => {
            GameObject cure = TestScene.Prefab("cure", typeof(Animator));
            uv.RepairInfoList.Add(new RepairInfo { FireBone = uv.transform.Find("fire"), CureEffect = cure.transform, AttackRange = 4, Damage = 15, RepairDelay = 0.1f, RechargeTime = 0.1f });
        }, "fire");

        Assert.True(TestScene.RunUntil(() => ally.HealthPoint >= 100, 10));
        UnityHost.Run(1);

        Assert.Equal(100, ally.HealthPoint);
    }

    [Fact]
    public void StunStopsAttacksAndMovementForItsTime()
    {
        UnityHost.Reset();
        TestScene.Battle();
        UnitValue enemy = Enemy(3, 1, 1000);
        UnitValue ship = TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 1, uv => {
            TestScene.Mobile(uv);
            // The stun of 5 meets this endurance, so it takes hold for StunTime 1. The destination
            // is set first, so movement is pending when the stun begins.
            uv.StunEndurance = 5;
            uv.StunTime = 1;
            uv.NormalAttackInfoList.Add(Gun(uv));
        }, "fire");
        Assert.True(TestScene.RunUntil(() => enemy.HealthPoint < 1000, 5));
        ship.unit.destination.TargetPos = new Vector3(1, 3, 0);

        ship.unit.destroyable.applyStun(5, null);
        float hp = enemy.HealthPoint;
        Vector3 pos = ship.transform.position;
        // After 0.9 s the stun still holds: no shots, no motion. By 1.9 s both have resumed. The
        // enemy's 1000 HP keeps it alive throughout.
        UnityHost.Run(0.9f);

        Assert.Equal(hp, enemy.HealthPoint);
        Assert.Equal(pos, ship.transform.position);
        UnityHost.Run(1);
        Assert.True(enemy.HealthPoint < hp);
        Assert.NotEqual(pos, ship.transform.position);
    }

    [Fact]
    public void UnitJoinsAFlagShipsFleetFollowsItsSlotAndLeaves()
    {
        UnityHost.Reset();
        TestScene.Battle();
        // Joining a fleet uses the FleetCircle prefab from Refs.
        Refs.Instance.FleetCircle = TestScene.Prefab("fleetCircle").transform;
        UnitValue flag = TestScene.Unit(UnitValue.TeamSide.PLAYER, 1, 1, uv => { TestScene.Mobile(uv); uv.Grade = UnitValue.ShipGrade.FLAG_SHIP; uv.ShipControlType = UnitValue.ShipType.FlagShip; });
        UnitValue member = TestScene.Unit(UnitValue.TeamSide.PLAYER, 3, 1, uv => { TestScene.Mobile(uv); uv.ShipControlType = UnitValue.ShipType.UnderCommandShip; });
        UnityHost.Step();

        flag.unit.flagShip.addUnderCommandUnit(member.transform);
        flag.unit.destination.TargetPos = new Vector3(1, 6, 0);
        UnityHost.Run(10);

        Assert.Equal(flag.transform, member.unit.underShip.ParentShip);
        // The member started 2 to the flagship's right and keeps that offset: the flagship reaches
        // (1,6), the member (3,6).
        Assert.True(Vector2.Distance(member.transform.position, new Vector3(3, 6, 0)) < 0.05f);

        flag.unit.flagShip.removeUnderCommandUnit(member.transform);
        flag.unit.destination.TargetPos = new Vector3(1, 1, 0);
        UnityHost.Run(5);

        Assert.Null(member.unit.underShip.ParentShip);
        Assert.DoesNotContain(member.transform, flag.unit.flagShip.UnderCommandUnitList);
        // Once removed, the member stays at (3,6) while the flagship goes back to (1,1).
        Assert.True(Vector2.Distance(member.transform.position, new Vector3(3, 6, 0)) < 0.05f);
    }

    [Fact]
    public void ASpeakingShipsBubbleShowsItsNextLineAfterHiding_SoItsDeathStillRemovesIt()
    {
        UnityHost.Reset();
        TestScene.Battle();
        new GameObject("HUD").AddComponent<HUDRoot>();
        GameManager.TurnOnSpeechBubble = true;
        GameObject bubble = TestScene.Prefab("bubble");
        TestScene.Child(bubble, "line").AddComponent<UILabel>();
        UnitValue enemy = TestScene.Unit(UnitValue.TeamSide.ENEMY, 3, 1, uv => {
            // With no shield, 1 damage reaches health and raises the ATTACKED line.
            uv.ShieldPoint = 0;
            SpeechBubble speech = uv.gameObject.AddComponent<SpeechBubble>();
            speech.BubblePrefab = bubble;
            speech.ShowTime = 0.5f;
        });

        enemy.unit.destroyable.applyDamage(1, null, null);
        Assert.Equal("ATTACKED", HUDRoot.go.GetComponentInChildren<UILabel>().text);
        // ShowTime is 0.5, so after 1 s the bubble's label is gone from the HUD. The lethal hit
        // that follows must still destroy the enemy.
        UnityHost.Run(1);
        Assert.Null(HUDRoot.go.GetComponentInChildren<UILabel>());

        enemy.unit.destroyable.applyDamage(1000, null, null);
        Assert.True(TestScene.RunUntil(() => enemy == null, 2));
    }

    [Fact]
    public void ASelfDestructingWeaponLeavesTheSearchListsAndUnitCountsWhenItGoes()
    {
        UnityHost.Reset();
        TestScene.Battle();
        Enemy(3, 1, 100);
        UnitValue mine = TestScene.Unit(UnitValue.TeamSide.PLAYER, 2, 1, uv => {
            // A limit value of 2 makes this one unit count as 2 in CurrentPlayerUnitCount.
            uv.UnitLimitValue = 2;
            uv.ProximityAttackInfoList.Add(new ProximityAttackInfo { FireBone = uv.transform, AttackRange = 2, CanAttackTarget = UnitValue.ShipGrade.ALL, CollisionSizeUseAttackRange = true, Damage = 2 });
        });
        Assert.Equal(2, GameManager.CurrentPlayerUnitCount);

        Assert.True(TestScene.RunUntil(() => mine == null, 5));
        Assert.Equal(0, GameManager.CurrentPlayerUnitCount);
        Assert.Empty(GameManager.PlayerSearchList);
        // Only the enemy remains registered once the mine has gone.
        Assert.Single(GameManager.UnitValueList);
    }
}
