using UnityEngine;

/// <summary>
/// The lockstep clock of a multiplayer battle: TimeTic counts fixed steps since it started, and
/// skills sent through MultiManager fire on the tick they name.
/// </summary>
public class FirstRun : MonoBehaviour {
    public static FirstRun Instance;
    public uint TimeTic;

    public static bool isInit()
    {
        return Instance != null;
    }

    void Awake()
    {
        Instance = this;
    }

    void FixedUpdate()
    {
        TimeTic++;
    }
}
