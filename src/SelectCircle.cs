using UnityEngine;

/// <summary>
/// The ring under the selected unit or group. Selecting a unit shows its ranges and skill bar,
/// selecting something else hides them again; the ring hides while it has no target.
/// </summary>
public class SelectCircle : MonoBehaviour
{
    public static SelectCircle Instance;

    Transform mTarget;

    public Transform Target { get { return mTarget; } }

    void Awake()
    {
        Instance = this;
        showRing(false);
    }

    public void SetTarget(Transform target)
    {
        if (mTarget != null && mTarget != target && mTarget.GetComponent<Unit>() != null) {
            mTarget.GetComponent<Unit>().hideRange();
        }
        mTarget = target;
        if (target != null && target.GetComponent<Unit>() != null) {
            target.GetComponent<Unit>().showRange();
        }
        LateUpdate();
    }

    void LateUpdate()
    {
        showRing(mTarget != null);
        if (mTarget != null) {
            transform.position = mTarget.position;
        }
    }

    void showRing(bool show)
    {
        foreach (Renderer ren in GetComponentsInChildren<Renderer>()) {
            ren.enabled = show;
        }
    }
}
