/*
 * A GroupButton whose group object is looked up at click time: the player unit named
 * MohterShipUnitName. It also overrides the zero-count hooks with empty bodies.
 */
using UnityEngine;

public class MotherShipGroupButton : GroupButton
{
    public string MohterShipUnitName;
    
	public override void click()
	{
		// Refreshing the reference on each click keeps the base click working on the current unit.
		mGroupObject = getGroupObject();
		
		base.click ();
	}
	
	protected override GameObject getGroupObject ()
	{
		return GameManager.Instance.getPlayerUnitByName(MohterShipUnitName).gameObject;
	}
	
	protected override void OnCountZero ()
	{

	}
	
	protected override void OnCountZeroOver ()
	{

	}
    
}
