/*
 * A GroupButton bound to the player's flagship from GameManager instead of a spawned group panel.
 * Start, click and the flagship over/not-over callbacks fetch it again and register this button
 * with its FlagShip component.
 */
using UnityEngine;

public class FlagshipGroupButton : GroupButton 
{
	public UILabel FlagshipLabel;
	
	public override void Start()
	{
		base.Start();
		
		checkFlagShip();
	}
	
	public void checkFlagShip()
	{
		mGroupObject = getGroupObject();
		if(null!=mGroupObject)
		{
			mGroupObject.GetComponent<FlagShip>().setGroupButton(this);
		}
	}
	
	public void OnFlagShipOver()
	{
		checkFlagShip();
	}
	
	public void OnFlagShipNotOver()
	{
		checkFlagShip();
	}
	
	public override void click ()
	{
		mGroupObject = getGroupObject();
		
		base.click();
	}
	
	protected override GameObject getGroupObject()
	{
		Transform t = GameManager.Instance.getPlayerFlagShip();
		if(null!=t)
		{
			return t.gameObject;
		}
		return null;
	}
	
	/// <summary>
	/// Overrides the base without calling it, so the flagship object is never destroyed; only the
	/// label slides to y 0.
	/// </summary>
	protected override void OnCountZero ()
	{
		iTween.MoveTo(FlagshipLabel.gameObject, iTween.Hash("y", 0, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
	}
	
	protected override void OnCountZeroOver ()
	{
		iTween.MoveTo(FlagshipLabel.gameObject, iTween.Hash("y", 20, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
	}
}
