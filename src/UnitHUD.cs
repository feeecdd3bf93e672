/*
 * Builds and updates a unit's shield, health and energy bars on a HUD object that follows the unit
 * on screen. UnitHUD finds the unit through its follow target, sizes each Gage once in Start from
 * the unit's maxima, and refreshes their fill every fixed step. A Gage that was never sized keeps
 * a zero maximum, so its fill is never touched.
 */
using UnityEngine;
using System;

[Serializable]
public class Gage
{
	public Transform GageEmpty;

	public UISprite GageImage;
	public float GageScale = 0.07f;

	private float mMaxPoint;

	/// <summary>
	/// Returns false and removes the empty bar when a part is missing or maxPoint is under 1, so
	/// the caller can skip its row. Both sprites are maxPoint times GageScale wide: 500 points at
	/// 0.07 gives 35.
	/// </summary>
	public bool set(float maxPoint, float alpha, Color fillColor, int yPos)
	{
		if(GageEmpty == null || GageImage == null || maxPoint < 1f){
			if(GageEmpty != null){
				GameObject.Destroy(GageEmpty.gameObject);
			}
			return false;
		}

		UISprite bar = GageEmpty.GetComponent<UISprite>();
		bar.width = (int)(maxPoint * GageScale);
		Color bColor = bar.color;
		bar.color = new Color(bColor.r, bColor.g, bColor.b, alpha);

		GageImage.width = (int)(maxPoint * GageScale);
		GageImage.color = fillColor;

		GageEmpty.GetComponent<TweenAlpha>().from = alpha;

		GageEmpty.localPosition = new Vector3(GageEmpty.localPosition.x ,  yPos, GageEmpty.localPosition.z);
		mMaxPoint = maxPoint;

		return true;
	}

	public void setGageAmount(float point)
	{
		if(mMaxPoint > 0f){
			GageImage.fillAmount = point / mMaxPoint;
		}
	}
}



public class UnitHUD : MonoBehaviour {

	[HideInInspector]
	public Transform UnitIns;
	Unit unit;

	UIFollowTarget mFollowTarget;

	public Gage HPBarGage = new Gage();
	public Gage ShieldGage = new Gage();
	public Gage EnergyGage = new Gage();


	// Use this for initialization
	void Start () {
		mFollowTarget = transform.GetComponent<UIFollowTarget>();

		if(mFollowTarget ==	 null){
			Destroy(this.gameObject);
			return;
		}
		mFollowTarget.disableIfInvisible = true;

		UnitIns = mFollowTarget.target;


		if(UnitIns == null){
			Destroy(this.gameObject);
			return;
		}

		unit = UnitIns.GetComponent<HPBarLine>().Target.GetComponent<Unit>();

		// Each gage that is shown moves the next one 10 units down, and a gage that is left out
		// takes no row. With no shield, the health bar sits at 0.
		int height = 0;
		
		if(ShieldGage.set(unit.unitValue.MaxShieldPoint, unit.unitValue.HPBarAlpha, unit.unitValue.ShieldGageFillColor, height)){
			height -= 10;
		}
		
		if(HPBarGage.set(unit.unitValue.MaxHealthPoint, unit.unitValue.HPBarAlpha, unit.unitValue.HPBarFillColor, height)){
			height -= 10;
		}
		
		EnergyGage.set(unit.unitValue.MaxEnergyPoint, unit.unitValue.HPBarAlpha, unit.unitValue.EnergyGageFillColor, height);
	}


	void FixedUpdate()
	{
		if(unit != null){
			HPBarGage.setGageAmount(unit.unitValue.HealthPoint);
			ShieldGage.setGageAmount(unit.unitValue.ShieldPoint);
			EnergyGage.setGageAmount(unit.unitValue.EnergyPoint);
		}
	}
}
