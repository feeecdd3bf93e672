/*
 * Waits WaitSecond, plays the optional tween forward, waits PlayWaitSecond more, then destroys the
 * whole game object.
 */
using UnityEngine;
using System.Collections;

public class DestroySelf : MonoBehaviour {
    public UIPlayTween PlayTween;
    public float WaitSecond = 3.0f;
    public float PlayWaitSecond = 3.0f;

    IEnumerator Start () {
        yield return new WaitForSeconds(WaitSecond);
        if (PlayTween != null) {
            PlayTween.enabled = true;
            PlayTween.Play(true);
        }

        yield return new WaitForSeconds(PlayWaitSecond);
        Destroy(gameObject);
    }
}
