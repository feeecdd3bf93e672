using UnityEngine;

/// <summary>
/// The field's tap source, beside FieldScroll on the field's collider: a press released within
/// tap range is a tap (GameManager.OnFieldTab), a held press reports each frame
/// (GameManager.OnFieldPressing).
/// </summary>
public class TabEventCreater : MonoBehaviour
{
    bool mIsPress;
    Vector3 mPressMousePos;

    /// <summary>
    /// A release that moved less than 3% of the screen height from the press is a tap.
    /// </summary>
    public static bool isInTapRange(Vector3 pressScreenPos, Vector3 releaseScreenPos)
    {
        return Vector2.Distance(pressScreenPos, releaseScreenPos) <= Screen.height * 0.03f;
    }

    void OnPress(bool isPress)
    {
        mIsPress = isPress;
        if (isPress) {
            mPressMousePos = Input.mousePosition;
        } else if (isInTapRange(mPressMousePos, Input.mousePosition)) {
            GameManager.Instance.OnFieldTab(getWorldPos());
        }
    }

    void Update()
    {
        if (mIsPress) {
            GameManager.Instance.OnFieldPressing(getWorldPos());
        }
    }

    Vector3 getWorldPos()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        pos.z = 0f;
        return pos;
    }
}
