/*
 * Tracks damage, shields, stun and death for a unit and shows their visual effects. Hits come in
 * through applyDamage, applyNearDamage or applyRayDamage. Each one calls applyToUnit, where the
 * shield absorbs damage first and damageCalc reduces the rest by defense. Each one then spawns a
 * pooled hit effect and passes the damage to the first body part that was hit. FixedUpdate clears
 * the attacked flag, fades the hull sprites by health, regenerates the shield and ends the stun
 * effect. Whichever path first finds health at or below zero starts playDead, and mIsPlayDead
 * makes that happen once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu("StarRaid/Destroyable")]
public class Destroyable : MonoBehaviour
{
    public delegate void callback();

    /// <summary>
    /// Invoked by applyToUnit when the shield absorbs a hit completely and the unit can take
    /// damage.
    /// </summary>
    public callback OnShieldNormalHit;
    /// <summary>
    /// Invoked by applyToUnit on every hit while IsTakeDamage is false.
    /// </summary>
    public callback OnShieldHit;
    public bool IsTakeDamage = true;
    /// <summary>
    /// Chance of dodging a hit. It is checked only when UseAvoidDamage is set, and attackers lower
    /// it by hitRatePlus.
    /// </summary>
    public float AvoidRate = 0.5f;

    /// <summary>
    /// Used in playDead as a uniform local scale on the spawned DestoryEffect.
    /// </summary>
    public float DestroyEffectScale = 1f;//폭사 이펙트 사이즈 조절값.
	public Transform DestoryEffect;
	
	//Damage System
	public Transform ExposurePart;
    private Renderer mExposurePartRenderer;
	public bool UseAvoidDamage;
	
	//targeting System	countermeasures circuit
	public bool IsAttacked;
	
	public Transform AttackUnit;
	/// <summary>
	/// Seconds that IsAttacked stays set after the last applyDamage call. Each hit copies this
	/// value into mAttacekdReset.
	/// </summary>
	public float AttackedReset = 5f;
	private float mAttacekdReset = 5f;
	
	/// <summary>
	/// Fraction of max health at which the hull sprites reach zero alpha in DamagePartCheck.
	/// </summary>
	public float HullMinAlphaHP_Percent = 0.8f;
	private bool mIsPlayDead;
	public Unit unit;
	
	//Damage parts
	public Transform DamagePart;
	private Vector3 mExposureSize = Vector3.zero;

    //Hull
    public Transform Hull;
    private SpriteRenderer[] mHullSpriteRendererList;

    /// <summary>
    /// Awake fills this from the child BodyPart components and replaces any value set in the
    /// Inspector.
    /// </summary>
    public BodyPart[] BodyPartList;
    public Transform StunEffectInstance;

    private void Awake()
	{
		// A transform assigned in the Inspector is kept. Otherwise the child "exposure" is used,
		// or "hull" if there is none.
		if (ExposurePart == null)
		{
			ExposurePart = transform.Find("exposure");
			if (ExposurePart == null)
			{
				ExposurePart = transform.Find("hull");
			}
		}
		
		unit = GetComponent<Unit>();

        BodyPartList = GetComponentsInChildren<BodyPart>();

		//damage parts
		DamagePart = transform.Find("damage_parts");		
		Hull = transform.Find ("hull");
		if (Hull != null)
		{
			mHullSpriteRendererList = Hull.GetComponentsInChildren<SpriteRenderer>();
		}
	}
	
	// Use this for initialization
	private void Start () 
	{
		//Update Exposure part`s size
		//It use for showHitEffect function randomized range.
		if (ExposurePart != null)
		{
			mExposurePartRenderer = ExposurePart.GetComponent<Renderer>();
			if (mExposurePartRenderer != null)
			{
				// The size is cached once. applyDamage uses it to scatter hit effects, so later
				// changes to the renderer's size are not reflected.
				mExposureSize = mExposurePartRenderer.bounds.size;
			}
		}
		
        // A unit-specific destroy effect takes priority. Otherwise the effect is chosen by team
        // side.
        if (unit.unitValue.DestroyEffect == null)
        {
            if (unit.unitValue.Side == UnitValue.TeamSide.PLAYER)
                DestoryEffect = Refs.Instance.PlayerDestroyEffect;
            else
                DestoryEffect = Refs.Instance.EnemyDestroyEffect;
        }
        else
        {
            DestoryEffect = unit.unitValue.DestroyEffect;
        }
	}
	
	private void FixedUpdate()
	{
		if (IsAttacked)
		{
			// The countdown uses fixed time, so it clears IsAttacked AttackedReset seconds after
			// the last hit.
			mAttacekdReset -= Time.fixedDeltaTime;
			if (mAttacekdReset <= 0f)
			{
				IsAttacked = false;
			}
		}

		DamagePartCheck();
        // This catches deaths caused by paths that do not start playDead themselves. It also
        // retries a death that playDead skipped while CurrentRemainRecoverTime was positive, on
        // every tick.
        if (mIsPlayDead == false && unit.unitValue.HealthPoint <= 0f)
		{
			StartCoroutine(playDead());
		}

        if (unit.StunRemainTime <= 0f && StunEffectInstance != null)
        {
            Destroy(StunEffectInstance.gameObject);
            StunEffectInstance = null;
        }
        //shield gen
        if (unit.unitValue.MaxShieldPoint > 0f && !unit.IsHalt)
        {
            // The regeneration is a fixed amount per physics step and is not scaled by time. It is
            // capped at MaxShieldPoint and paused while the unit is halted.
            unit.unitValue.ShieldPoint += unit.unitValue.ShieldGenAmount;
            if (unit.unitValue.ShieldPoint > unit.unitValue.MaxShieldPoint)
            {
                unit.unitValue.ShieldPoint = unit.unitValue.MaxShieldPoint;
            }
        }
	}

	public void OnMouseDown()
	{
	}

	public bool isDead()
	{
		if (unit.unitValue.HealthPoint <= 0f)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

    public void applyStun(float stunDamage, Transform stunEffect)
    {
        // An active stun neither stacks nor refreshes. Stun damage is ignored until it runs out.
        if (unit.StunRemainTime > 0f)
        {
            return;
        }

        if (unit.StunRemainEndurance > 0)
        {
            unit.StunRemainEndurance -= stunDamage;
        }

        // Endurance works as a pool. For example, with 10 endurance and 4 stun damage per hit, it
        // drops to 6, then 2, then -2. On the third hit the pool refills and a stun of StunTime
        // begins.
        if (unit.StunRemainEndurance <= 0)
        {
            unit.StunRemainEndurance = unit.unitValue.StunEndurance;
            unit.StunRemainTime = unit.unitValue.StunTime;
        }

        if (unit.HPBar != null)
        {
            unit.inCombat();
        }

        // At most one stun effect exists at a time. It is parented to the unit so it follows it,
        // and FixedUpdate destroys it when the stun ends.
        if (StunEffectInstance == null && stunEffect != null)
        {
            StunEffectInstance = Instantiate(stunEffect, transform.position, Quaternion.identity);
            StunEffectInstance.parent = transform;
        }
    }

    public Transform applyDamage(float damage, Transform hitEffect, Transform attackUnit, float hitRatePlus = 0f, float Piercing = 0.0f)
	{		
        IsAttacked = true;
        mAttacekdReset = AttackedReset;

        if (unit.HPBar != null)
        {
            unit.inCombat();
        }
        // For example, with AvoidRate 0.5 and hitRatePlus 0.2, a hit is dodged 30% of the time. A
        // dodged hit still marks the unit as attacked and still spawns a hit effect.
        if (UseAvoidDamage == true && UnityEngine.Random.Range(0f, 1f) < AvoidRate - hitRatePlus)
        {
            // Damage avoided.
        }
        else
        {
            applyToUnit(damage, Piercing);
        }

        // IsAttacked was set true just above, so this branch runs only while AttackUnit is null.
        // This method therefore never replaces an attacker it has already recorded.
        if (AttackUnit == null || IsAttacked == false)
        {
            if (attackUnit != null)
            {
                AttackUnit = attackUnit;
            }

            if (unit.unitValue.IsShip)
                unit.ShowSpeechBubble("ATTACKED");
        }

        // Unlike the other damage paths, this one does not start the death coroutine on an
        // inactive object, because StartCoroutine would fail there.
        if (unit.unitValue.HealthPoint <= 0f && !mIsPlayDead && gameObject.activeSelf)
		{
			StartCoroutine(playDead());
		}
			
		if (mExposurePartRenderer != null && hitEffect != null)
		{
            // The offset stays within 80% of the exposure bounds (±40% of each side). It is then
            // rotated to match the unit's heading. At a TowardAngle of 90 the rotation is zero.
            float halfWidth = mExposureSize.x * 0.4f;
            float halfHeight = mExposureSize.y * 0.4f;
            Vector3 randomPositionOffset = new Vector3(UnityEngine.Random.Range(-halfWidth, halfWidth),
                UnityEngine.Random.Range(-halfHeight, halfHeight), 0f);
            Vector3 hitPos = Quaternion.AngleAxis(-(unit.movement.TowardAngle - 90f), new Vector3(0, 0, 1)) * randomPositionOffset + transform.position;
            Transform instance = GameManager.EffectPool.Spawn(hitEffect, hitPos, Quaternion.identity);
			BodyPartCheck(damage, hitPos);
			return instance;
		}
		else
		{
			return null;
		}
	}

    /// <summary>
    /// Applies damage at a known world position. There is no avoidance roll, no attacker tracking
    /// and no change to IsAttacked.
    /// </summary>
    public Transform applyNearDamage(float damage, Vector3 pos, Transform hitEffect, float piercing = 0f)
    {
        applyToUnit(damage, piercing);

        DamagePartCheck();

        if (unit.HPBar != null)
        {
            unit.inCombat();
        }
        if (unit.unitValue.HealthPoint <= 0f && !mIsPlayDead)
        {
            StartCoroutine(playDead());
        }

        if (mExposurePartRenderer != null && hitEffect != null)
        {
            Transform instance = GameManager.EffectPool.Spawn(hitEffect, pos, Quaternion.identity);
            BodyPartCheck(damage, pos);
            return instance;
        }
        else
        {
            return null;
        }
    }

    public Transform applyRayDamage(float damage, Ray ray, Transform hitEffect, float piercing = 0f)
    {
        applyToUnit(damage, piercing);

        DamagePartCheck();

        if (unit.HPBar != null)
        {
            unit.inCombat();
        }
        if (unit.unitValue.HealthPoint <= 0f && !mIsPlayDead)
        {
            StartCoroutine(playDead());
        }

        if (mExposurePartRenderer != null && hitEffect != null)
        {
            float distance = 0f;
            // The effect is placed past the bounds entry point by 30% of the bounds width, so it
            // lands inside the hull. The MoveTowards target caps the distance at 100 units along
            // the ray. If the ray misses, the damage is still applied but null is returned.
            if (mExposurePartRenderer.bounds.IntersectRay(ray, out distance))
            {
                Vector3 position = Vector3.MoveTowards(
                    ray.origin, ray.origin + ray.direction.normalized * 100f,
                    distance + mExposurePartRenderer.bounds.size.x * 0.3f);
                Transform instance = GameManager.EffectPool.Spawn(hitEffect, position, Quaternion.identity);
                BodyPartCheckRay(damage, ray);
                return instance;
            }
        }
        
        return null;
    }

    void DamagePartCheck()
    {
        if (Hull != null && DamagePart != null && mHullSpriteRendererList != null)
        {
            // For example, with MaxHealthPoint 100 and a fraction of 0.8, health 100 gives alpha
            // 1, 90 gives 0.5 and 80 gives 0. Below 80 the value goes negative.
            float alpha = (unit.unitValue.HealthPoint - unit.unitValue.MaxHealthPoint * HullMinAlphaHP_Percent)
                / (unit.unitValue.MaxHealthPoint - unit.unitValue.MaxHealthPoint * HullMinAlphaHP_Percent);
            foreach (var unitElement in mHullSpriteRendererList)
            {
                unitElement.color = new Color(1f, 1f, 1f, alpha);
            }
        }
    }

    void BodyPartCheck(float damage, Vector3 hitPos)
    {
        if (BodyPartList != null)
        {
            // Only the first living body part whose renderer bounds contain the hit point takes
            // the full damage. The break stops it spreading to overlapping parts.
            foreach (var bodyPart in BodyPartList)
            {
                Renderer renderer = bodyPart.transform.GetComponent<Renderer>();
                if (renderer == null)
                {
                    renderer = bodyPart.transform.GetComponentInChildren<Renderer>();
                }
                if (renderer != null && bodyPart.CurrentHP > 0)
                {
                    if (renderer.bounds.Contains(hitPos) == true)
                    {
                        bodyPart.CurrentHP -= damage;
                        // A destroyed part is hidden, not removed. Its CurrentHP is now 0 or less,
                        // so later checks skip it.
                        if (bodyPart.CurrentHP <= 0)
                        {
                            Transform DestroyInstance = GameManager.EffectPool.Spawn(DestoryEffect.transform, bodyPart.transform.position, Quaternion.identity);
                            DestroyInstance.localScale = new Vector3(bodyPart.DestroyEffectScale, bodyPart.DestroyEffectScale, bodyPart.DestroyEffectScale);
                            renderer.enabled = false;
                        }
                        break;
                    }
                }
            }
        }
    }
    void BodyPartCheckRay(float damage, Ray ray)
    {
        if (BodyPartList != null)
        {
            foreach (var bodyPart in BodyPartList)
            {
                Renderer renderer = bodyPart.transform.GetComponent<Renderer>();
                if (renderer == null)
                {
                    renderer = bodyPart.transform.GetComponentInChildren<Renderer>();
                }
                if (renderer != null && bodyPart.CurrentHP > 0)
                {
                    // This matches the point-based check, except the part is chosen by the first
                    // living renderer whose bounds the ray crosses, in list order.
                    if (renderer.bounds.IntersectRay(ray) == true)
                    {
                        bodyPart.CurrentHP -= damage;
                        if (bodyPart.CurrentHP <= 0)
                        {
                            Transform DestroyInstance = GameManager.EffectPool.Spawn(DestoryEffect.transform, bodyPart.transform.position, Quaternion.identity);
                            DestroyInstance.localScale = new Vector3(bodyPart.DestroyEffectScale, bodyPart.DestroyEffectScale, bodyPart.DestroyEffectScale);
                            renderer.enabled = false;
                        }
                        break;
                    }
                }
            }
        }
    }

	public bool isAttacked()
	{
		return IsAttacked;
	}
	
	public IEnumerator playDead()
	{
		if (mIsPlayDead)
		{
			yield break;
		}
		
		// This exits without setting mIsPlayDead, so FixedUpdate will start the coroutine again
		// until the recovery time runs out.
		if (unit.unitValue.CurrentRemainRecoverTime > 0f)
		{
			yield break;
		}

		mIsPlayDead = true;

		// Setting both the position and the destination to the current spot stops the unit from
		// moving during the death delay.
		unit.movement.setPosition(transform.position);
		unit.destination.TargetPos = transform.position;

        if (DestoryEffect != null)
        {

            Transform DestroyInstance = GameManager.EffectPool.Spawn(DestoryEffect.transform, transform.position, Quaternion.identity);
            DestroyInstance.localScale = new Vector3(DestroyEffectScale, DestroyEffectScale, DestroyEffectScale);
        }

        // The unit is removed from both lists whatever its side.
        GameManager.removeEnemyUnit(transform);

        GameManager.removePlayerUnit(transform);

		if (transform.GetComponent<TouchControl>() != null)
		{
			transform.GetComponent<TouchControl>().clear();
		}

        if (unit.unitValue.Grade == UnitValue.ShipGrade.FLAG_SHIP)
            unit.ShowSpeechBubble("FLAGSHIP_DESTROY");
        else if (unit.unitValue.IsShip)
            unit.ShowSpeechBubble("NORMALSHIP_DESTROY");

        if (unit.unitValue.DestroyDelayFromEffect > 0f)
            yield return new WaitForSeconds(unit.unitValue.DestroyDelayFromEffect);
        
        unit.ReleaseSpeechBubble();
        // The speech bubble is released before the object is destroyed, after the optional delay
        // that lets the destroy effect play.
        Destroy (gameObject);
    }

    public void applyToUnit(float damage, float piercing)
    {
        if (IsTakeDamage == false)
        {
            damage = 0f;
        }

        // Shield apply
        bool bNormalHit = false;
        // The shield absorbs raw damage before defense applies. With shield 30, a 10-damage hit
        // leaves shield 20 and counts as a normal shield hit. A 50-damage hit empties the shield
        // and passes 20 on to damageCalc. A hit of exactly 30 empties it and passes nothing
        // through.
        if (unit.unitValue.MaxShieldPoint > 0f && unit.unitValue.ShieldPoint > 0f)
        {
            if (unit.unitValue.ShieldPoint > damage)
            {
                unit.unitValue.ShieldPoint -= damage;
                unit.unitValue.showDamage(unit.unitValue.ShieldHitDamageNumberColor, damage);
                damage = 0f;

                bNormalHit = true;
            }
            else
            {
                damage -= unit.unitValue.ShieldPoint;
                unit.unitValue.ShieldPoint = 0f;
            }
        }

        // remain damage apply
        if (damage > 0f)
        {
            damage = damageCalc(damage, piercing);
            unit.unitValue.HealthPoint -= damage;
            unit.unitValue.showDamage(unit.unitValue.NormalHitDamageNumberColor, damage);
        }

        // shield hit effect
        if (IsTakeDamage == false && OnShieldHit != null)
        {
            OnShieldHit();
        }
        // shield normal hit effect
        else if (bNormalHit == true && OnShieldNormalHit != null)
        {
            OnShieldNormalHit();
        }
    }

	public float damageCalc(float damage, float piercing = 0.0f)
	{
        if (IsTakeDamage == false)
        {
            return 0f;
        }

        // Negative defense is treated as zero. Piercing in the range (0, 1] removes that share of
        // defense, and values outside it are ignored. For example, damage 20, defense 15 and
        // piercing 0.4 give a defense of 9 and a result of 11.
        float defense = unit.unitValue.GetTotalDefense();
        if (defense < 0f)
        {
            defense = 0f;
        }

        if (piercing > 0f && piercing <= 1f)
        {
            defense = defense * (1 - piercing);
        }

		float modifyDamage = damage - defense;
		// Any hit that defense would cancel still deals 1. For example, damage 5 against defense
		// 10 returns 1.
		if (modifyDamage <= 0f)
		{
			modifyDamage = 1f;
		}
		
		return modifyDamage;
	}
}
