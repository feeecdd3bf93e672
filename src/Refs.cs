using UnityEngine;

/// <summary>
/// Prefabs and scene objects the battle code instantiates or points at, set in the scene.
/// </summary>
public class Refs : MonoBehaviour
{
    public static Refs Instance;

    public Transform Circle;
    public Transform TargetCircle;
    public Transform TraceLine;
    public Transform FleetCircle;
    public Transform RefSelectCircle;
    public Transform WarpEffect;
    public Transform SkillPoint;
    public Transform PlayerDestroyEffect;
    public Transform EnemyDestroyEffect;
    public Transform PlayerCommentText;
    public Transform EnemyCommentText;
    public GameObject UnitCoolTimeAnimation;

    public Color TranceLineSelectedColor = Color.white;
    public Color TranceLineDefaultColor = new Color(1f, 1f, 1f, 0.3f);

    void Awake()
    {
        Instance = this;
    }
}
