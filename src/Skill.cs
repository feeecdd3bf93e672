/*
 * Serializable settings and logic for one unit skill. A skill is usable only when CurrentDelay is
 * at or below zero and every cost it uses can be paid. A cost counts as used only when its amount
 * is positive. run dispatches by Index to a torpedo launch or an animator trigger, while warpMove
 * is called directly with a destination. Each action pays through consume and restarts the
 * cooldown from InitDelay.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Skill
{

	public enum SkillMethod
	{
		FieldTab = 0, FieldTabAndInActive, ButtonTab, None
	}

	public enum SkillIndex
	{
		/// <summary>
		/// WarpMove and None fall through run's switch and do nothing there.
		/// </summary>
		Torpedo = 0, Animator, WarpMove, None
	}

	public SkillMethod Method;
	public SkillIndex Index = SkillIndex.None;
	public Transform LaunchVehiclePrefab;
	public float InitDelay = 3.0f;
	public int MaxChargingCount = 5;
	public float RechargingPerTick = 0.05f;
	public float ConsumeChargingCount = 1.0f;
	public float CurrentDelay = 3.0f;
	public float ConsumeEnergyAmount;
	public float ConsumeResourceAmount;
	public Animator TargetAnimator;
	public string TriggerName;
	public bool PressingActive;
	public List<Transform> LaunchPointBoneList = new List<Transform>();

	public string DefaultSpriteName;
	public string OnSpriteName;
	public float CurrentChargingCount;

	// Warp Skill Member
	public float WarpRangeRadius = 5.0f;

	/// <summary>
	/// consume does no checks itself, so callers must gate it with canUseSkill or
	/// canAvailableSkill. Resource is skipped when there is no ResourceManager.
	/// </summary>
	public void consume(UnitValue unitValue)
	{
		CurrentChargingCount -= ConsumeChargingCount;
		unitValue.EnergyPoint -= ConsumeEnergyAmount;

		if (ResourceManager.Instance != null)
		{
			ResourceManager.Instance.CurrentResource -= ConsumeResourceAmount;
		}
	}

	public bool isUseChargingCount()
	{
		// A MaxChargingCount of 0 or less turns charge tracking off entirely.
		if (MaxChargingCount > 0)
			return true;

		return false;
	}

	/// <summary>
	/// A cooldown check comes first, then the cost checks.
	/// </summary>
	public bool canUseSkill(float energy)
	{
		if (CurrentDelay > 0f)
			return false;

		return canAvailableSkill(energy);
	}

	public bool canAvailableSkill(float energy)
	{
		// Example: 0.9 charges against a cost of 1 leaves -0.1 and fails, while exactly 1.0
		// passes. Energy works the same way, so 10 against 10 passes.
		if (isUseChargingCount() == true && CurrentChargingCount - ConsumeChargingCount < 0)
		{
			return false;
		}

		// Required energy but not enough
		if (isUseEnergy() == true && energy - ConsumeEnergyAmount < 0)
		{
			return false;
		}

		// Required money but not enough
		if (isUseResource() == true)
		{
			// A skill that costs resource cannot be used when no ResourceManager exists.
			if (ResourceManager.Instance == null)
			{
				return false;
			}
			else if (ResourceManager.Instance.CurrentResource < ConsumeResourceAmount)
			{
				return false;
			}
		}

		return true;
	}

	public bool isUseEnergy()
	{
		if (ConsumeEnergyAmount > 0f)
			return true;

		return false;
	}

	public bool isUseResource()
	{
		if (ConsumeResourceAmount > 0f)
			return true;

		return false;
	}

	public void run(UnitValue unitValue)
	{
		if (canUseSkill(unitValue.EnergyPoint) == false)
			return;

		switch( Index )
		{
		case SkillIndex.Torpedo:
			// Aims at a point one unit ahead of the unit along its up axis.
			torpedoLauncher(unitValue.transform.position + unitValue.transform.up, unitValue);
			break;
		case SkillIndex.Animator:
			animatorTrigger(unitValue);
			break;
		}
	}

	public void torpedoLauncher(Vector3 pos, UnitValue unitValue)
	{
		// Cost is taken before the prefab check, so with no LaunchVehiclePrefab the cost is still
		// paid but the cooldown is not restarted.
		consume(unitValue);

		if( LaunchVehiclePrefab == null )
			return;

		launchWithPos(pos, unitValue, LaunchVehiclePrefab);
		CurrentDelay = InitDelay;
	}

	/// <summary>
	/// Spawns one clone per entry in LaunchPointBoneList. With an empty list, it spawns one per
	/// direct child whose name contains "torpedo", matched case-sensitively. Each clone is turned
	/// about z to face pos. Its level comes from the unit's FlagShipPartsLevelSetter, defaulting to
	/// 1. The level goes to the clone's Weapons component, or else to a ProximityWeapon in its
	/// children.
	/// </summary>
	public void launchWithPos( Vector3 pos, UnitValue unitValue, Transform Torpedo)
	{
		if( Torpedo == null )
			return;

		if (LaunchPointBoneList != null && LaunchPointBoneList.Count > 0)
		{
			int LaunchPointBoneListCount = LaunchPointBoneList.Count;
			for (int i = 0; i < LaunchPointBoneListCount; i++)
			{
				Transform launchPoint = LaunchPointBoneList[i];

				Quaternion rot = Quaternion.AngleAxis(AttributeUtil.getAngle(launchPoint.position, pos) - 90, Vector3.forward);
				Transform clone = UnityEngine.Object.Instantiate(Torpedo, launchPoint.position, rot);

				FlagShipPartsLevelSetter levelSetter = unitValue.GetComponent<FlagShipPartsLevelSetter>();
				int level = 1;
				if( levelSetter != null )
					level = levelSetter.GetLevel();

				Weapons weapons = clone.GetComponent<Weapons>();

				if (weapons == null)
				{
					weapons = clone.GetComponentInChildren<ProximityWeapon>();
				}

				if (weapons != null)
				{
					weapons.SetLevel(level);
				}

			}
		}
		else
		{
			// With no matching child, nothing is launched, though the caller has already paid.
			for(int i = 0; i < unitValue.transform.childCount; i++)
			{
				Transform child = unitValue.transform.GetChild(i);

				if( !child.name.Contains("torpedo") )
					continue;

				Quaternion rot = Quaternion.AngleAxis(AttributeUtil.getAngle(child.position, pos) - 90, Vector3.forward);
				Transform clone = UnityEngine.Object.Instantiate(Torpedo, child.position, rot);

				FlagShipPartsLevelSetter levelSetter = unitValue.GetComponent<FlagShipPartsLevelSetter>();
				int level = 1;
				if( levelSetter != null )
					level = levelSetter.GetLevel();

				Weapons weapons = clone.GetComponent<Weapons>();

				if (weapons == null)
				{
					weapons = clone.GetComponentInChildren<ProximityWeapon>();
				}

				if (weapons != null)
				{
					weapons.SetLevel(level);
				}
			}
		}
	}

	public void animatorTrigger(UnitValue unitValue)
	{
		// The animator's object is activated before the trigger is set.
		if( !TargetAnimator.gameObject.activeSelf )
		{
			TargetAnimator.gameObject.SetActive(true);
		}

		consume(unitValue);
		TargetAnimator.SetTrigger(TriggerName);
		CurrentDelay = InitDelay;
	}

	/// <summary>
	/// Does no usability check of its own. Each ship under the flag ship keeps its offset from the
	/// leader: a ship at (3, 1), with the leader at (1, 1) and pos (10, 10), warps to (12, 10). The
	/// coroutines run on PlayerInfo.Instance.
	/// </summary>
	public void warpMove(UnitValue unitValue, Vector3 pos)
	{
		consume(unitValue);

		PlayerInfo.Instance.StartCoroutine(PlayerInfo.Instance.warpMove(unitValue.transform, pos));

		if (unitValue.unit.flagShip != null)
		{
			foreach (Transform ship in unitValue.unit.flagShip.UnderCommandUnitList)
			{
				PlayerInfo.Instance.StartCoroutine(PlayerInfo.Instance.warpMove(ship, pos + ship.position - unitValue.transform.position));
			}
		}

		CurrentDelay = InitDelay;
	}
}
