/*
 * Runs a timed construction. On start it spawns the target unit beside this builder, halted,
 * unfinished, at 1% health and with no energy or shield. Each physics step it turns elapsed time
 * over Delay into a progress value for the animator and raises the unit's health by one percent of
 * its maximum per progress point. At 100, or once the unit is destroyed early, it releases the
 * unit, reports its count tag to GameManager, and removes this builder after the closing
 * animation.
 */
using UnityEngine;
using System.Collections;

public class BuildUnit : MonoBehaviour {
    public Transform TargetUnitPrefab;
    public float Delay = 1.0f;
    public float CloseAnimationDuration = 4.0f;
    public Vector2 TargetUnitOffset = Vector2.zero;
    
    Animator mAnimator = null;
    int mProgress = -1;
    int mPrevProgress = -1;
    float mStartTime = 0;
    UnitValue mUnitValue;
    float mHealthAddAmount;
    Transform mTargetUnitInstance = null;

    void Start () {
        mAnimator = transform.GetComponent<Animator>();
        mAnimator.SetInteger("progress", -1);
        mStartTime = Time.time;

        mTargetUnitInstance = Instantiate(TargetUnitPrefab, new Vector3(transform.position.x + TargetUnitOffset.x, transform.position.y + TargetUnitOffset.y, 0), Quaternion.identity);
        mUnitValue = mTargetUnitInstance.GetComponent<UnitValue>();
        mUnitValue.unit.IsHalt = true;
        mUnitValue.IsBuildComplete = false;
        // One percent of maximum health; e.g. MaxHealthPoint 500 gives 5 per progress point.
        mHealthAddAmount = mUnitValue.MaxHealthPoint / 100;
        mUnitValue.HealthPoint = mHealthAddAmount;
        mUnitValue.EnergyPoint = 0;
        mUnitValue.ShieldPoint = 0;
    }

    void FixedUpdate () {
        if(Delay > 0) {
            if(mAnimator != null) {
                if(mProgress < 100) {
                    if(mTargetUnitInstance == null) {
                        mProgress = 100;
                        mAnimator.SetInteger("progress", mProgress);
                        StartCoroutine(destroy());
                        return;
                    }

                    float mElapsedTime = Time.time - mStartTime;
                    // E.g. Delay 2 with 0.5 s elapsed gives 25; a late frame can push this past
                    // 100, which the clamp and the final check absorb.
                    mProgress = (int)((mElapsedTime / Delay) * 100);
                    mAnimator.SetInteger("progress", mProgress);

                    if(mPrevProgress != mProgress) {
                        // Counting starts from -1, so reaching 100 adds 101 increments on top of
                        // the starting 1%, which is why health is clamped below.
                        int mIncreaseProgress = mProgress - mPrevProgress;

                        mUnitValue.HealthPoint += mHealthAddAmount * mIncreaseProgress;
                        mPrevProgress = mProgress;

                        if(mUnitValue.HealthPoint > mUnitValue.MaxHealthPoint) {
                            mUnitValue.HealthPoint = mUnitValue.MaxHealthPoint;
                        }
                    }

                    // Once progress reaches 100 the outer check skips all later steps, so destroy
                    // starts only once.
                    if(mProgress >= 100) {
                        mUnitValue.unit.IsHalt = false;
                        mUnitValue.IsBuildComplete = true;
                        StartCoroutine(destroy());
                    }
                }
            }
        }
    }

    IEnumerator destroy() {
        GameManager.checkTagCount(mUnitValue.TagForCount);
        yield return new WaitForSeconds(CloseAnimationDuration);
        Destroy(gameObject);
    }

}
