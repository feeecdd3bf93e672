/*
 * An on-field marker for a group that the player drags to set a destination and heading. Press,
 * drag and release set MoveTo to the pointer's world point at z 0 and LookAngle toward it. Update
 * eases the marker to MoveTo and rotates and scales it. A second finger during a press aims
 * LookAngle at that finger and sets mRotateFlag, which blocks drag moves and the move on release.
 */
using UnityEngine;

public class GroupTouchPanel : MonoBehaviour 
{
	public Vector3 MoveTo;
	public bool	IsTouchDown;
	
	public float PanelSize = 0.15f;
	
	public float LookAngle;
	
	
	private SpriteRenderer mPanelImage;
	
	public TrailRenderer Trail;
	
	void Awake()
	{
		mPanelImage = GetComponentInChildren<SpriteRenderer>();
	}
	
	void Start()
	{
		MoveTo = transform.position;
		
		mFlagShip = GetComponent<FlagShip>();
		// On spawn the current multi-selection is added to this object's FlagShip, so a FlagShip
		// component must be present.
		mFlagShip.addMultiSelectedUnit();
	}
	
	private void OnPress (bool isPress)
	{
		if(isPress)
		{
			dragStart();
		}
		else
		{
			dragEnd();
		}
	}
	
	private void dragStart()
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		MultiSelection.clear();
		
		IsTouchDown = true;
		
		SelectCircle.Instance.SetTarget(this.transform);
		
    	MoveTo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		MoveTo.z = 0f;
	}
	
	
	//************
	// onDrag
	//************
	private void OnDrag(Vector2 delta)
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		if(mRotateFlag || Input.touchCount > 1)
		{
			return;
		}
		MoveTo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		MoveTo.z = 0f;
		
		LookAngle = AttributeUtil.getAngle(transform.position, MoveTo);
	}
	
	private void dragEnd()
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		IsTouchDown = false;
		if(mRotateFlag)
		{
			mRotateFlag = false;
		}
		else
		{
			MoveTo = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			MoveTo.z = 0f;
			
			LookAngle = AttributeUtil.getAngle(transform.position, MoveTo);
		}
	}
	
	private bool mRotateFlag;
	
	private FlagShip mFlagShip;
	
	void Update()
	{
		// At 60 fps the lerp factor is about 0.17, so each frame covers about a sixth of the
		// remaining distance.
		transform.position = Vector3.Lerp(transform.position, MoveTo, Time.deltaTime * 10f);
		
		transform.localRotation = Quaternion.AngleAxis(LookAngle,Vector3.forward);
		
		// Scale tracks the camera zoom: orthographicSize 20 with PanelSize 0.15 gives scale 3 and
		// a trail from 2.7 to 1.2 wide.
		float t_ratio = Camera.main.orthographicSize * PanelSize;
		transform.localScale = new Vector3(t_ratio, t_ratio,t_ratio);
		
		if(null != Trail)
		{
			Trail.startWidth = t_ratio*0.9f;
			Trail.endWidth = t_ratio*0.4f;
		}
		
		if(IsTouchDown && Input.touchCount == 2)
		{
			LookAngle = AttributeUtil.getAngle(transform.position, Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position));
			mRotateFlag = true;
		}
		
	}
	
	
	//******
	// setColor
	//******
	public void setColor( Color color )
	{
		mPanelImage.color = color;
	}
	
	public Color getColor()
	{
		return mPanelImage.color;
	}
	
	/// <summary>
	/// Passes the target to the TouchControl of every non-null unit under this FlagShip's command.
	/// </summary>
	public void setTargetEnemy(Transform target)
	{
		
		TouchControl t_tc = null;
		
		for(int i=0; i<mFlagShip.UnderCommandUnitList.Count; i++)
		{
			if(null!=mFlagShip.UnderCommandUnitList[i])
			{
				t_tc = mFlagShip.UnderCommandUnitList[i].GetComponent<TouchControl>();
				if(null != t_tc)
				{
					t_tc.setTargetEnemy(target);
				}
			}
		}
	}
	
}
