/*
 * A singleton holding four build-button tab layouts, found by child name, with one marked as
 * CurrentLayout. Switching tabs slides the current layout 1.5 units below InitPos, swaps the
 * reference and slides the new one up to InitPos over 0.5 seconds. Awake starts with the battle
 * tab and moves this object 1.5 units down.
 */
using UnityEngine;

public class BuildButtonLayout : MonoBehaviour
{
	public static BuildButtonLayout Instance;
	public Transform BattleBuildButtonLayout = null;
	public Transform TacticsBuildButtonLayout = null;
	public Transform GrandBuildButtonLayout = null;
	public Transform ResourceBuildButtonLayout = null;
	public Transform CurrentLayout = null;

	public Vector3 InitPos = Vector3.zero;

	void Awake()
	{
		Instance = this;

		BattleBuildButtonLayout = transform.Find("BattleBuildButtonLayout");
		TacticsBuildButtonLayout = transform.Find("TacticsBuildButtonLayout");
		GrandBuildButtonLayout = transform.Find("GrandBuildButtonLayout");
		ResourceBuildButtonLayout = transform.Find("ResourceBuildButtonLayout");

		// 맨 처음 보여줄 탭 구현
		CurrentLayout = BattleBuildButtonLayout;

		// InitPos is captured before the shift, so it keeps the shown position that SlideIn
		// targets.
		InitPos = transform.position;
		transform.position = new Vector3(InitPos.x,InitPos.y - 1.5f, InitPos.z);
	}

	public void SlideIn()
	{
		// Moves CurrentLayout itself, not this object, so SlideIn and SlideOut act on whichever
		// tab is current at the time of the call.
		iTween.MoveTo(CurrentLayout.gameObject, iTween.Hash(new object[]{"position", InitPos
				, "easeType","easeInOutExpo","loopType","none", "time", 0.5f}));
	}
	
	public void SlideOut()
	{
		iTween.MoveTo(CurrentLayout.gameObject, iTween.Hash(new object[]{"position", new Vector3(InitPos.x,InitPos.y - 1.5f, InitPos.z)
				, "easeType","easeInOutExpo","loopType","none", "time", 0.5f}));
	}

	public void SetBattle()
	{
		// Tapping the tab that is already shown returns early, so no slide is replayed.
		if( CurrentLayout == BattleBuildButtonLayout )
			return;

		// SlideOut must run before CurrentLayout is reassigned, or the incoming layout would be
		// the one moved down.
		SlideOut();
		CurrentLayout = BattleBuildButtonLayout;
		SlideIn();
	}

	public void SetTactics()
	{
		if( CurrentLayout == TacticsBuildButtonLayout )
			return;
		
		SlideOut();
		CurrentLayout = TacticsBuildButtonLayout;
		SlideIn();
	}

	public void SetGrand()
	{
		if( CurrentLayout == GrandBuildButtonLayout )
			return;
		
		SlideOut();
		CurrentLayout = GrandBuildButtonLayout;
		SlideIn();
	}

	public void SetResource()
	{
		if( CurrentLayout == ResourceBuildButtonLayout )
			return;

		SlideOut();
		CurrentLayout = ResourceBuildButtonLayout;
		SlideIn();
	}
}
