using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's resource: builds, upgrades, skills and warps pay from CurrentResource, a cancelled
/// build pays back into it. The starting amount is set in the scene.
/// </summary>
public class ResourceManager : MonoBehaviour
{
    public static ResourceManager Instance;

    public float CurrentResource;
    public List<GameObject> GatherPointList = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }
}
