using System;
using UnityEngine;

// Shared scene builders for the tests (append-only; keep each helper small).
public static class TestScene
{
    // The battle scene's managers: a GameManager with its static unit lists emptied, Refs and PlayerInfo.
    public static GameManager Battle()
    {
        GameObject root = new GameObject("GameManager");
        GameManager gm = root.AddComponent<GameManager>();
        gm.Clear();
        root.AddComponent<Refs>();
        root.AddComponent<PlayerInfo>();
        return gm;
    }

    // A unit as a scene holds it: child bones, then UnitValue settings applied before it wakes.
    // Defaults: 1x1 exposure, seek range 5, no shield regeneration, standing still.
    public static UnitValue Unit(UnitValue.TeamSide side, float x, float y, Action<UnitValue> set = null, params string[] bones)
    {
        GameObject go = new GameObject(side + " unit");
        go.SetActive(false);
        go.transform.position = new Vector3(x, y, 0);
        foreach (string name in bones) Child(go, name).transform.localPosition = Vector3.zero;
        UnitValue uv = go.AddComponent<UnitValue>();
        uv.Side = side;
        uv.ExposureSize = new Vector3(1, 1, 0);
        uv.SeekRange = 5;
        uv.ShieldGenAmount = 0;
        uv.MoveSpeed = 0;
        if (set != null) set(uv);
        go.SetActive(true);
        return uv;
    }

    // A prefab (kept out of the scene) with the given components.
    public static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = UnityHost.CreatePrefab(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // Steps frames until the condition holds or the time runs out; returns the condition.
    public static bool RunUntil(Func<bool> done, float maxSeconds)
    {
        for (float end = Time.time + maxSeconds; !done() && Time.time < end; ) UnityHost.Step();
        return done();
    }

    // Runs PlayMaker actions as an FSM does: a PlayMakerFSM on the owner (a new GameObject when
    // null) whose first state holds them; one frame later its Start has entered the state.
    public static PlayMakerFSM RunFsm(GameObject owner, params HutongGames.PlayMaker.FsmStateAction[] actions)
    {
        PlayMakerFSM fsm = (owner ?? new GameObject("fsm")).AddComponent<PlayMakerFSM>();
        HutongGames.PlayMaker.FsmState state = new HutongGames.PlayMaker.FsmState { Name = "State" };
        state.Actions.AddRange(actions);
        fsm.States.Add(state);
        UnityHost.Step();
        return fsm;
    }

    // A UI script whose unset widget fields (UILabel, UI2DSprite, ...) get child objects of their own, as its prefab's would.
    public static T Ui<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        foreach (var f in typeof(T).GetFields())
            if (typeof(UIWidget).IsAssignableFrom(f.FieldType) && f.GetValue(c) as UIWidget == null) {
                GameObject child = new GameObject(f.Name);
                child.transform.parent = go.transform;
                f.SetValue(c, child.AddComponent(f.FieldType));
            }
        return c;
    }

    // The player's click on the object's collider through the main camera (one is made when the scene has none).
    public static void Click(GameObject target)
    {
        if (Camera.main == null) MainCamera();
        Touch(target.transform.position);
    }

    // The battle's input and selection (after Battle): a main camera with NGUI's UICamera, a field
    // collider behind the units with the field's tap source, HUDRoot, ResourceManager, the selection
    // ring, skill bar and leave-fleet button, and the marker and effect prefabs in Refs.
    public static GameObject Field()
    {
        MainCamera().AddComponent<UICamera>().eventType = UICamera.EventType.World_3D;
        new GameObject("HUD").AddComponent<HUDRoot>();
        GameManager.Instance.gameObject.AddComponent<ResourceManager>();
        Refs refs = Refs.Instance;
        refs.WarpEffect = Prefab("warp").transform;
        refs.SkillPoint = Prefab("skill point").transform;
        refs.FleetCircle = Prefab("fleet circle").transform;
        refs.Circle = Prefab("range circle", typeof(LineRenderer), typeof(Circle)).transform;
        refs.TargetCircle = Prefab("target circle", typeof(MeshRenderer), typeof(TargetCircle)).transform;
        refs.TraceLine = Prefab("trace line", typeof(LineRenderer), typeof(TraceLine)).transform;
        GameObject ring = new GameObject("select circle");
        ring.AddComponent<MeshRenderer>();
        refs.RefSelectCircle = ring.AddComponent<SelectCircle>().transform;
        new GameObject("skill bar").AddComponent<UnitSkillLayout>();
        GameObject leave = new GameObject("leave fleet");
        leave.AddComponent<LeaveFleetButton>().PlayTween = leave.AddComponent<UIPlayTween>();
        GameObject field = new GameObject("field");
        field.transform.position = new Vector3(0, 0, 1);
        field.AddComponent<BoxCollider>().size = new Vector3(100, 100, 0.1f);
        field.AddComponent<TabEventCreater>();
        return field;
    }

    // The player's finger: down at the first world point, moved through the others, lifted; a frame each.
    public static void Touch(params Vector3[] worldPath)
    {
        Vector3 screen = Vector3.zero;
        foreach (Vector3 p in worldPath) {
            screen = Camera.main.WorldToScreenPoint(p);
            screen.z = 0;
            Input.SetMouse(screen, true);
            UnityHost.Step();
        }
        Input.SetMouse(screen, false);
        UnityHost.Step();
    }

    // The orthographic main camera at (0, 0, -10).
    public static GameObject MainCamera()
    {
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        cam.AddComponent<Camera>();
        return cam;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // The unit moves at speed 2, turns at 3, speeds up and slows down at 2.
    public static void Mobile(UnitValue uv)
    {
        uv.MoveSpeed = 2;
        uv.RotateSpeed = 3;
        uv.Acceleration = uv.Deceleration = 2;
    }

    // A key pressed for one frame and released the next.
    public static void Key(KeyCode key)
    {
        Input.SetKey(key, true);
        UnityHost.Step();
        Input.SetKey(key, false);
        UnityHost.Step();
    }
}
