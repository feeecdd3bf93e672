/*
 * Per-part inspector data: current hit points and a scale for its destroy effect.
 */
using UnityEngine;

public class BodyPart : MonoBehaviour {
    public float DestroyEffectScale = 1.0f;
    public float CurrentHP;
}
