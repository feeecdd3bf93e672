/*
 * A side-panel button that binds a group of selected ships to a group object. With a selection and
 * no group yet, click spawns a GroupTouchPanel through getGroupObject and registers this button
 * with its FlagShip. Later clicks either add the current selection to that FlagShip or, with
 * nothing selected, clear and move FieldScroll's ToMovePos to the group. setCount drives the slide
 * position, the count label and whether the button can be dragged out to reveal DismissButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupButton : MonoBehaviour {
	
	public Color 		ButtonColor = Color.white;
	
	public GameObject 	GroupPanelPrefab;
	public UILabel 		CountLabel;
	public GameObject 	DismissButton;
	
	public List<GameObject> ActiveWhenGroupSetList = new List<GameObject>();
	
	protected GameObject mGroupObject;
	
	public virtual void Start()
	{
		if(null != CountLabel)
		{
			CountLabel.text = string.Empty;
		}
		mWidth = GetComponent<UIWidget>().width;
		GetComponent<UIDragObject>().enabled = false;
		
		for(int i=0;i<ActiveWhenGroupSetList.Count; i++)
		{
			ActiveWhenGroupSetList[i].SetActive(false);
		}
	}
	
	public virtual void click()
	{
		MultiSelection.removeNoUnderCommandShip();
		
		if(null != mGroupObject)
		{
			if(MultiSelection.getSelectedUnitList().Count < 1)
			{
				MultiSelection.clear();
				FieldScroll.Instance.ToMovePos = mGroupObject.transform.position;
			}
			else
			{
				// 이미 선택되었으면, 추가.
				FlagShip t_flagShip = mGroupObject.GetComponent<FlagShip>();
				if(null != t_flagShip)
				{
					t_flagShip.addMultiSelectedUnit();
				}
			}
			
			SelectCircle.Instance.SetTarget(mGroupObject.transform);
			
			return;
		}
		else
		{
			// 전함(left) UI창에서 호출되었을 경우...
			if(MultiSelection.getSelectedUnitList().Count < 1)
			{
				MultiSelection.clear();
				return;
			}
			
			
			mGroupObject = getGroupObject();
			if(null != mGroupObject)
			{
				mGroupObject.GetComponent<FlagShip>().setGroupButton(this);
				SelectCircle.Instance.SetTarget(mGroupObject.transform);
			}
		}
	}
	
	protected virtual GameObject getGroupObject()
	{
		Vector3 t_position = MultiSelection.getPosition();
		// A zero position is taken to mean nothing is selected, so no panel is spawned.
		if( t_position == Vector3.zero )
		{
			return null;
		}
		GameObject t_groupObject = GameObject.Instantiate( GroupPanelPrefab, 
										t_position, Quaternion.identity);
		
		t_groupObject.GetComponent<GroupTouchPanel>().setColor(ButtonColor);
		
		return t_groupObject;
	}
	
	public void fleetDismiss()
	{
		// Assumes a group object carrying a FlagShip is already bound.
		mGroupObject.GetComponent<FlagShip>().removeAllUnderCommandUnit();
		
		iTween.MoveTo(this.gameObject,  iTween.Hash("x", 0, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
	}
	
	
	private int mUnitCount;
	
	public void setCount(int count)
	{
		mUnitCount = count;
		if(count < 1)
		{
			CountLabel.text = string.Empty;
			GetComponent<UIDragObject>().enabled = false;
			
			iTween.MoveTo(this.gameObject,  iTween.Hash("x", 0, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
			
			for(int i=0;i<ActiveWhenGroupSetList.Count; i++)
			{
				ActiveWhenGroupSetList[i].SetActive(false);
			}
			
			OnCountZero();
		}
		else
		{
			CountLabel.text = string.Empty+count;
			GetComponent<UIDragObject>().enabled = true;
			
			// Only pushes right when the button is left of 15, so a button already dragged further
			// out stays where it is.
			if( transform.localPosition.x < 15)
			{
				iTween.MoveTo(this.gameObject,  iTween.Hash("x", 15, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
			}
			
			for(int i=0;i<ActiveWhenGroupSetList.Count; i++)
			{
				ActiveWhenGroupSetList[i].SetActive(true);
			}
			
			OnCountZeroOver();
		}
	}
	
	public int getCount()
	{
		return mUnitCount;
	}
	
	protected virtual void OnCountZero()
	{
		Destroy( mGroupObject);
		mGroupObject = null;
		
		// Expects a GroupButtons component two levels up the hierarchy; it hides the empty
		// buttons.
		transform.parent.parent.GetComponent<GroupButtons>().OnMultiDeselection();
	}
	
	protected virtual void OnCountZeroOver()
	{
		
	}
	
	private float mWidth;
	
	private void OnPress (bool isPress)
	{
		if( isPress == false)
		{
			// On release the button snaps fully open if it was dragged past half its width, for
			// example past 50 with width 100. Otherwise it returns to 15 when it has units, or to
			// 0 without.
			if(transform.localPosition.x > mWidth*0.5f)
			{
				iTween.MoveTo(this.gameObject,  iTween.Hash("x", mWidth, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
			}
			else
			{
				if( mUnitCount > 0)
				{
					iTween.MoveTo(this.gameObject,  iTween.Hash("x", 15, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
				}
				else
				{
					iTween.MoveTo(this.gameObject,  iTween.Hash("x", 0, "easeType", "easeInQuad", "islocal", true, "time", 0.2f));
				}
			}
		}
	}
	
	void Update()
	{
		if(null == DismissButton)
		{
			return;
		}
		// The dismiss button's scale follows how far the button is pulled out: x 60 of width 100
		// gives 0.6, and anything below 0.2 (x under 20) is hidden at 0.
		float t_ratio = (transform.localPosition.x / mWidth);
		
		if(t_ratio<0.2f)
		{
			t_ratio = 0f;
		}
		
		DismissButton.transform.localScale = new Vector3(t_ratio,t_ratio,1f);
	}
}
