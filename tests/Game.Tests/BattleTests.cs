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

    static void Mobile(UnitValue uv)
    {
        Tappable(uv);
        uv.MoveSpeed = 2;
        uv.RotateSpeed = 3;
        uv.Acceleration = uv.Deceleration = 2;
    }

    // A build button for a 10-resource ship built in 2 s by a 1 s builder, and a warp region of
    // radius 2 at (3, 0).
    static BuildButton BuildScene(float resource)
    {
        UnityHost.Reset();
        WarpRegion.RegionList.Clear();
        TestScene.Battle();
        TestScene.Field();
        ResourceManager.Instance.CurrentResource = resource;
        Refs.Instance.UnitCoolTimeAnimation = TestScene.Prefab("cool time", typeof(MeshRenderer), typeof(BoxCollider), typeof(UnitCoolTimeAnimation));

        UnitValue ship = TestScene.Prefab("ship").AddComponent<UnitValue>();
        ship.UnitName = "ship";
        ship.BuildNeedResource = 10;
        ship.BuildTime = 2;
        BuildUnit builder = TestScene.Prefab("builder", typeof(Animator)).AddComponent<BuildUnit>();
        builder.TargetUnitPrefab = ship.transform;

        GameObject region = new GameObject("region");
        region.transform.position = new Vector3(3, 0, 0);
        WarpRegion warpRegion = region.AddComponent<WarpRegion>();
        warpRegion.Radius = 2;
        warpRegion.WarpZonePrefab = TestScene.Prefab("zone");

        GameObject go = new GameObject("build button");
        go.AddComponent<BoxCollider>();
        go.AddComponent<UIButton>();
        go.transform.position = new Vector3(-6, -4, 0);
        foreach (string child in new[] { "Overlay", "ResourcePrice", "Selected" }) {
            GameObject c = new GameObject(child);
            c.transform.parent = go.transform;
        }
        go.transform.Find("Overlay").gameObject.AddComponent<UISprite>();
        go.transform.Find("ResourcePrice").gameObject.AddComponent<UILabel>();
        go.transform.Find("Selected").gameObject.SetActive(false);
        BuildButton button = go.AddComponent<BuildButton>();
        button.BuildUnit = builder;
        UnityHost.Step();
        return button;
    }

    [Fact]
    public void BuildButtonThenFieldTapInWarpRegionPaysWarpsAndBuildsTheUnit()
    {
        BuildButton button = BuildScene(25);

        TestScene.Click(button.gameObject);
        Assert.Equal(button.transform, GameManager.Instance.SelectedBuildButton);
        TestScene.Touch(new Vector3(3.5f, 0.5f, 0));

        Assert.Equal(15, ResourceManager.Instance.CurrentResource);
        Assert.NotNull(GameObject.Find("warp(Clone)"));
        Assert.True(TestScene.RunUntil(() => GameManager.PlayerUnitList.Count > 0, 0.5f));
        UnitValue built = GameManager.PlayerUnitList[0].GetComponent<UnitValue>();
        Assert.True(new Vector3(3.5f, 0.5f, 0) == built.transform.position);
        Assert.True(built.unit.IsHalt);
        Assert.True(built.HealthPoint < 50);

        Assert.True(TestScene.RunUntil(() => built.IsBuildComplete, 2));
        Assert.Equal(built.MaxHealthPoint, built.HealthPoint);
        Assert.False(built.unit.IsHalt);
    }

    [Fact]
    public void BuildWithinTheCoolTimeWaitsDisablesThePoorButtonAndCancellingRefunds()
    {
        BuildButton button = BuildScene(25);
        TestScene.Click(button.gameObject);
        TestScene.Touch(new Vector3(3, 1, 0));
        TestScene.Touch(new Vector3(3, -1, 0));

        Console.WriteLine("DBG res " + ResourceManager.Instance.CurrentResource + " sel " + GameManager.Instance.SelectedBuildButton + " t " + Time.time);
        UnitCoolTimeAnimation wait = UnityEngine.Object.FindObjectOfType<UnitCoolTimeAnimation>();
        Assert.True(new Vector3(3, -1, 0) == wait.transform.position);
        Assert.Equal(5, ResourceManager.Instance.CurrentResource);
        Assert.False(button.GetComponent<UIButton>().isEnabled);
        // A tap outside every region builds nothing and costs nothing.
        TestScene.Touch(new Vector3(-3, 0, 0));
        Assert.Equal(5, ResourceManager.Instance.CurrentResource);

        UnityHost.Run(0.5f);
        TestScene.Touch(wait.transform.position);
        Assert.Equal(15, ResourceManager.Instance.CurrentResource);
        Assert.True(button.GetComponent<UIButton>().isEnabled);
        UnityHost.Run(3);
        Assert.Single(GameManager.PlayerUnitList);
    }
}
