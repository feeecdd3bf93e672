/*
 * Keeps this object's Destroyable from taking damage while any object in DefendOn still exists,
 * then restores damage and removes itself once all are gone.
 */
using UnityEngine;
using System.Collections;

public class Unsearchable : MonoBehaviour {
    public GameObject[] DefendOn;
    private Destroyable mTargetDestroyable = null;

    IEnumerator Start() {
        if (DefendOn.Length < 1) {
            Object.Destroy(this);
            yield break;
        }

        // Invulnerability begins only after this wait; if every defender is gone sooner,
        // FixedUpdate removes the component first, ending this coroutine, so damage is never
        // turned off.
        yield return new WaitForSeconds(3);
        mTargetDestroyable = GetComponent<Destroyable>();
        if (mTargetDestroyable) mTargetDestroyable.IsTakeDamage = false;
    }

    void FixedUpdate() { 
        for(int i = 0 ; i < DefendOn.Length ; i++) {
            if(DefendOn[i] != null) return;
        }

        if(mTargetDestroyable) mTargetDestroyable.IsTakeDamage = true;
        Object.Destroy(this);
    }
}
