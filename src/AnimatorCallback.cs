/*
 * Turns a unit's shield-hit events into Animator triggers and lets other callers switch whether
 * that unit takes damage. Start subscribes and OnDestroy unsubscribes under the same null check,
 * so the handlers are removed when this component goes away.
 */
using UnityEngine;

public class AnimatorCallback : MonoBehaviour {
    public UnitValue TargetUnit;

    Animator mAnimator;

    /// <summary>
    /// These names must match trigger parameters on the Animator found in Start.
    /// </summary>
    public string ShieldHitTriggerName = "ShieldHit";
    public string ShieldNormalHitTriggerName = "ShieldNormalHit";

	// Use this for initialization
	void Start () {
	    mAnimator = GetComponent<Animator>();

        if (TargetUnit != null)
        {
            TargetUnit.unit.destroyable.OnShieldHit += ShieldHit;
            TargetUnit.unit.destroyable.OnShieldNormalHit += ShieldNormalHit;
        }
	}

    void OnDestroy()
    {
        if (TargetUnit != null)
        {
            TargetUnit.unit.destroyable.OnShieldHit -= ShieldHit;
            TargetUnit.unit.destroyable.OnShieldNormalHit -= ShieldNormalHit;
        }
    }

    public void ShieldHit()
    {
        mAnimator.SetTrigger(ShieldHitTriggerName);
    }

    public void ShieldNormalHit()
    {
        mAnimator.SetTrigger(ShieldNormalHitTriggerName);
    }

    /// <summary>
    /// Requires TargetUnit to be assigned; unlike Start there is no null check.
    /// </summary>
    public void SetDoNotTakeDamage()
    {        
        TargetUnit.unit.destroyable.IsTakeDamage = false;

    }

    public void SetTakeDamage()
    {
        TargetUnit.unit.destroyable.IsTakeDamage = true;
    }



}
