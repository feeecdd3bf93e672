/*
 * Inspector-set weapon effect. ShowEffect runs a coroutine on the GameManager instance, because
 * this plain class cannot host one. The coroutine waits PrevDelay, spawns the prefab at the given
 * position with EffectScale, and optionally turns it by angle degrees around z. It then plays the
 * sound at a volume based on the effect's position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EffectForWeapon {
    public Transform EffectPrefab;
    public Vector3 EffectScale = Vector3.one;
    public float PrevDelay = 0;
    public AudioClip EffectSound;

    public bool EffectRoateToDirection = true;

    public void ShowEffect(Vector3 targetPosition, float angle) {
        GameManager.Instance.StartCoroutine(show(targetPosition, angle));
    }

    IEnumerator show(Vector3 targetPosition, float angle) {
        if (PrevDelay > 0) yield return new WaitForSeconds(PrevDelay);

        Transform effect = Object.Instantiate(EffectPrefab, targetPosition, Quaternion.identity);
        effect.localScale = new Vector3(EffectScale.x, EffectScale.y, EffectScale.z);
        if (EffectRoateToDirection) {
            effect.Rotate(new Vector3(0, 0, 1), angle);
        }

        if (EffectSound != null) {
            SoundManager.PlaySFX(EffectSound, false, 0, GameManager.getVolumeByPosition(targetPosition, 0f));
        }
    }
}
