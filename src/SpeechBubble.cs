using UnityEngine;

/// <summary>
/// Shows a unit's localized line in a bubble on the HUD that follows the unit, for ShowTime
/// seconds.
/// </summary>
public class SpeechBubble : MonoBehaviour
{
    public GameObject BubblePrefab;
    public float ShowTime = 2f;

    private GameObject mBubble;
    private float mRemainTime;

    public void Show(string textId)
    {
        if (BubblePrefab == null || HUDRoot.go == null) {
            return;
        }
        if (mBubble == null) {
            mBubble = NGUITools.AddChild(HUDRoot.go, BubblePrefab);
            mBubble.AddComponent<UIFollowTarget>().target = transform;
        }
        mBubble.SetActive(true);
        mBubble.GetComponentInChildren<UILabel>().text = Localization.Get(textId);
        mRemainTime = ShowTime;
    }

    // The unit is going away: its bubble goes with it.
    public void targetLost()
    {
        if (mBubble != null) {
            Destroy(mBubble);
        }
    }

    void Update()
    {
        if (mBubble != null && mBubble.activeSelf) {
            mRemainTime -= Time.deltaTime;
            if (mRemainTime <= 0f) {
                mBubble.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        targetLost();
    }
}
