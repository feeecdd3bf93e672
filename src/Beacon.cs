using UnityEngine;

/// <summary>
/// Marks a player ship or platform as lighting the field around it, over Range.
/// </summary>
public class Beacon : MonoBehaviour
{
    public float Range;
}
