/*
 * Animates a cooldown bar by sliding its material's texture offset from 0 to 1 over Duration. A
 * click cancels the queued unit once, returning its unit count, tag count and resource cost, and
 * then shrinks and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class UnitCoolTimeAnimation : MonoBehaviour
{
    public float Duration = 1.0f;
    Material mMaterial;
    float mStartTime;

    string mTag = string.Empty;

    bool mIsCancel = false;

    int mUnitLimitValue;
    float mUseResource;

    // Use this for initialization
    void Start()
    {
        // Reading material gives this renderer its own instance, so offset changes do not reach
        // the shared material.
        mMaterial = GetComponent<Renderer>().material;
        mStartTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        float currentTime = Time.time - mStartTime;
        // With Duration 4, the offset at 2 s is 0.5; past 1, the offset stops being updated.
        float currentAmount = currentTime / Duration;

        if (currentAmount <= 1.0f)
        {
            mMaterial.mainTextureOffset = new Vector2(currentAmount, 0.0f);
        }
    }

    void OnClick()
    {
        // Only the first click cancels; later ones fall in the close animation.
        if (mIsCancel)
            return;

        mIsCancel = true;

        GameManager.CurrentPlayerUnitCount -= mUnitLimitValue;
        GameManager.RemoveTagForCount(mTag);
        
        ResourceManager.Instance.CurrentResource += mUseResource;
        
        StartCoroutine(closeAnimation());
    }

    IEnumerator closeAnimation()
    { 
        iTween.ScaleTo(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.15f);
        yield return new WaitForSeconds(0.15f);
        Destroy(gameObject);
    }

    public void Init(float duration, string tag, int unitLimitValue, float useResource)
    {
        // The stored Duration is double the argument, so Init(3, ...) fills the bar over 6
        // seconds.
        Duration = duration * 2.0f;
        mTag = tag;
        mUnitLimitValue = unitLimitValue;
        mUseResource = useResource;
    }

    public bool IsCancel()
    {
        return mIsCancel;
    }
}
