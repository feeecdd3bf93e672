/*
 * A build button that spends resources to summon a unit at a tapped position. OnClick only hands
 * this button to GameManager.OnBuildButtonTab; the build itself starts when callUnit is given a
 * position. callUnit takes the cost and queues a warp coroutine on GameManager. The static
 * DelayRecords holds the next free build time for each prefab, so every button for the same prefab
 * shares one queue. FixedUpdate keeps mIsEnough and the button's enabled state in step with the
 * current resource.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuildButton : MonoBehaviour
{
	public Transform Prefab = null;
	public BuildUnit BuildUnit = null;
	public Vector3 WarpPoint = Vector3.zero;
	public float WaitTime = 3;

	public float ConsumeResource = 10;

	private UISprite mCover; // time cover effect
	private bool mIsEnough = true;
	public float mDelayStartTime = 0;
	private UnitValue mPrefabUnitValue;

	static private Dictionary<Transform, float> DelayRecords = new Dictionary<Transform, float>();

	/// <summary>
	/// Cost and wait time are read from the prefab's UnitValue here and overwrite the inspector
	/// values. When Prefab is unset, BuildUnit must be set.
	/// </summary>
	void Start ()
	{
		if( Prefab == null )
			Prefab = BuildUnit.TargetUnitPrefab;

		mCover = transform.Find("Overlay").GetComponent<UISprite>();
		mPrefabUnitValue = Prefab.GetComponent<UnitValue>();

		ConsumeResource = mPrefabUnitValue.getBuildResource();
		WaitTime = mPrefabUnitValue.BuildTime;

		UILabel priceLabel = transform.Find("ResourcePrice").GetComponent<UILabel>();
		priceLabel.text = ConsumeResource.ToString();

		mCover.fillAmount = 0f;

		// The first button for a prefab seeds its record far in the past, so the first build waits
		// for nothing. Later buttons for the same prefab keep the existing record.
		if( !DelayRecords.ContainsKey(Prefab) )
			DelayRecords.Add(Prefab, -10000);
	}

	void FixedUpdate()
	{
		if( ResourceManager.Instance == null )
			return;

		bool isEnough = ResourceManager.Instance.CurrentResource >= ConsumeResource;

		// isEnabled is written only when affordability changes, not on every step.
		if( mIsEnough != isEnough ) {
			mIsEnough = isEnough;
			transform.GetComponent<UIButton>().isEnabled = isEnough;
		}
	}

	public void OnClick()
	{
		if( GameManager.Instance != null && !GameManager.Instance.GameControlActive )
			return;

		// mIsEnough is the value from the last FixedUpdate, so it can lag a spend made since then.
		if( mIsEnough == false )
			return;

		// 눌린 모션
		transform.Find("Selected").gameObject.SetActive(true);

		GameManager.Instance.OnBuildButtonTab( transform );
	}

	public void callUnit( Vector3 pos )
	{
		if( mIsEnough == false || !gameObject.activeSelf )
			return;

		// The unit cap applies to every grade except platforms and flag ships.
		if( mPrefabUnitValue.Grade != UnitValue.ShipGrade.PLATFORM &&
			mPrefabUnitValue.Grade != UnitValue.ShipGrade.FLAG_SHIP &&
			GameManager.CurrentPlayerUnitCount >= GameManager.Instance.PlayerUnitMaxLimit )
		{
			return;
		}

		// Queue arithmetic with WaitTime 3: a tap at t=10 resets the record to 10, so the delay is
		// 0 and the record becomes 13. A second tap at t=10.5 gets a delay of 2.5, and the record
		// moves to 16.
		if( DelayRecords[Prefab] < Time.time )
			DelayRecords[Prefab] = Time.time;

		ResourceManager.Instance.CurrentResource -= ConsumeResource;
		WarpPoint = pos;
		// Summon points are flattened onto z = 0.
		WarpPoint.z = 0;

		// The coroutine runs on GameManager, so hiding or destroying this button does not stop a
		// queued build.
		GameManager.Instance.StartCoroutine(warp( WarpPoint, DelayRecords[Prefab] - Time.time));
		DelayRecords[Prefab] += WaitTime;
	}

	/// <summary>
	/// When delay is positive, a cooldown animation is shown at the point. The unit's count and tag
	/// are reserved in GameManager during the wait, so queued builds count toward the limit. The
	/// build stops without spawning if the animation is gone or was cancelled. Otherwise the
	/// reservation is released just before the warp effect and the unit appear.
	/// </summary>
	private IEnumerator warp(Vector3 point, float delay)
	{
		GameObject waitAnimation = null;
		UnitCoolTimeAnimation coolTimeAni = null;

		if( delay > 0 )
		{
			waitAnimation = Object.Instantiate( Refs.Instance.UnitCoolTimeAnimation, point, Quaternion.identity );
			coolTimeAni = waitAnimation.GetComponent<UnitCoolTimeAnimation>();
			coolTimeAni.Init( delay, mPrefabUnitValue.TagForCount, mPrefabUnitValue.UnitLimitValue, ConsumeResource );
			iTween.ScaleFrom(waitAnimation, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
			GameManager.AddTagForCount( mPrefabUnitValue.TagForCount );
			GameManager.CurrentPlayerUnitCount += mPrefabUnitValue.UnitLimitValue;

			yield return new WaitForSeconds(delay);

			if( waitAnimation == null || coolTimeAni == null || coolTimeAni.IsCancel() )
				yield break;

			GameManager.CurrentPlayerUnitCount -= mPrefabUnitValue.UnitLimitValue;
			GameManager.RemoveTagForCount( mPrefabUnitValue.TagForCount );
			iTween.ScaleTo(waitAnimation, new Vector3(0.5f, 0.5f, 0.5f), 0.15f);
		}

		Transform warpEffect = Object.Instantiate( Refs.Instance.WarpEffect, point, Quaternion.identity );
		float scale = mPrefabUnitValue.WarpEffectScale;
		// WarpEffectScale scales the effect in x and y only, and z stays at 1.
		warpEffect.localScale = new Vector3(scale, scale, 1);
		// 잠깐 딜레이 후 유닛 소환
		yield return new WaitForSeconds(0.1f);

		if( waitAnimation != null )
			Object.Destroy(waitAnimation);

		// A set BuildUnit is spawned with its own rotation in place of Prefab.
		if( BuildUnit != null )
			Object.Instantiate( BuildUnit.transform, point, BuildUnit.transform.rotation);
		else
			Object.Instantiate( Prefab, point, Quaternion.identity );
	}
}
