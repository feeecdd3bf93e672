/*
 * Shows and hides the group button tweens on MultiSelection's select and deselect callbacks,
 * registered in Start. Showing plays each tween forward in list order and pauses 0.3 s after each
 * empty button. Hiding walks the list in reverse and hides only empty buttons. The shared
 * IsShowing flag makes a running loop stop at its next step once the opposite one starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GroupButtons : MonoBehaviour {
	
	public List<UIPlayTween> ShowGroupList = new List<UIPlayTween>();
	bool IsShowing;
	
	// Use this for initialization
	void Start () {
		MultiSelection.addCallback(OnMultiSelection, OnMultiDeselection);
	}
	
	//*********
	// OnMultiSelection
	//*********
	public void OnMultiSelection()
	{
		StartCoroutine(ShowGroupButton());
	}
	
	IEnumerator ShowGroupButton()
	{
		IsShowing = true;
		for(int i=0;i<ShowGroupList.Count;i++)
		{
			if(!IsShowing)
			{
				break;
			}
			ShowGroupList[i].Play(true);
			if( ShowGroupList[i].GetComponentInChildren<GroupButton>().getCount() <1)
			{
				yield return new WaitForSeconds(0.3f);
			}
		}
	}
	
	
	//*********
	// OnMultiDeselection
	//*********
	public void OnMultiDeselection()
	{
		StartCoroutine(HideGroupButton());
	}
	
	
	IEnumerator HideGroupButton()
	{
		IsShowing = false;
		for(int i=ShowGroupList.Count-1;i>=0;i--)
		{
			if(IsShowing)
			{
				break;
			}
			if( ShowGroupList[i].GetComponentInChildren<GroupButton>().getCount() <1)
			{
				ShowGroupList[i].Play(false);
				if( ShowGroupList[i].transform.position.x > -100f)
				{
					yield return new WaitForSeconds(0.3f);
				}
			}
		}
	}	
}
