/*
 * Turns NGUI press, drag and click messages on the play field into a target camera position,
 * ToMovePos, and into selection rectangles handed to MultiSelection. A press records the start
 * screen point. Each drag step adds the world-space move since the previous point to ToMovePos and
 * clamps it with checkBoundary. Release runs checkLimit. Holding left Control with the mouse, or
 * tapping with two fingers, builds a selection box instead of scrolling. This class writes
 * ToMovePos but never moves FollowCamera itself, and GroupButton sets ToMovePos through Instance.
 */
using UnityEngine;

public class FieldScroll : MonoBehaviour
{
	public float	UnderBoundLimit	= -0.1f;
	public float	OverBoundLimit 	= 0.1f;
	public float	LeftBoundLimit	= -0.1f;
	public float	RightBoundLimit	= 0.1f;
	
	public float	CameraShowTopPos = 100f;
	public float	CameraShowRightPos = 60f;
	public float	CameraWidthRatio = 0.6f;
	
	
	public Vector3	ToMovePos;
	public Vector3	TouchStartPos;
	public Vector3	TouchStartMovePos;

	public float	UnderLimit;
	public float	OverLimit;
	public float	LeftLimit;
	public float	RightLimit;
	
	public Camera 	FollowCamera;
	
	/// <summary>
	/// Finger id captured when a touch drag begins; OnDrag drops the drag if touch 0 is then a
	/// different finger.
	/// </summary>
	private int		mFingerId = -1;
	private Vector3 mMultiSelectionForPC_Start 	= Vector3.zero;
	private Vector3 mMultiSelectionForPC_End 	= Vector3.zero;
	
	public static FieldScroll Instance;
	public bool	IsTouchDown;
	
	public bool	IsIgnoreTouch;
	
	void Awake()
	{
		if(null!=Instance)
		{
			return;
		}
		
		Instance = this;
		if(null==FollowCamera)
		{
			FollowCamera = Camera.main;
		}
		
		ToMovePos = FollowCamera.transform.position;
	}
	
	public void OnPress(bool isPress)
	{
		if( IsIgnoreTouch )
		{
			return;
		}
		
		// Presses within mTapRiftDelay (0.3 s) of the last two-finger tap recorded by OnClick are
		// dropped, so that tap neither starts nor ends a scroll drag.
		if( Time.time-mPreviousTwoTapTime <= mTapRiftDelay )
		{
			return;
		}
		
		if( isPress )
		{
			dragStart();
		}
		else
		{
			dragEnd();
		}
	}
	
	private float				mPreviousTwoTapTime = 0f;
	private const float			mTapRiftDelay = 0.3f;
	private void dragStart()
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		// Left Control turns the mouse drag into a selection box: only the world start point is
		// kept and no scroll starts, and dragEnd closes the box.
		if( Input.GetKey(KeyCode.LeftControl) == true )
		{
			mMultiSelectionForPC_Start	= FollowCamera.ScreenToWorldPoint(Input.mousePosition);
			return;
		}
		
		if ( MultiSelection.isSelected() )
		{
			MultiSelection.clear();
		}
		
		IsTouchDown = false;
		
		if( Input.touchCount > 1 )
		{
			return;
		}
		
		if( Input.touchCount < 1 )
		{
			TouchStartPos = Input.mousePosition;
			IsTouchDown = true;
		}
		else if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase == TouchPhase.Began )
			{
				TouchStartPos = Input.GetTouch(0).position;
				IsTouchDown = true;
				mFingerId = Input.GetTouch(0).fingerId;
			}
		}
	}
	
	public void OnDrag(Vector2 delta)
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		if( !IsTouchDown )
		{
			return;
		}
		
		if( Input.touchCount < 1 )
		{
			TouchStartMovePos = Input.mousePosition;
		}
		else if( Input.touchCount > 0 )
		{
			if( mFingerId != Input.GetTouch(0).fingerId )
			{
				IsTouchDown = false;
				return;
			}
			
			if( Input.GetTouch(0).phase == TouchPhase.Moved )
			{
				TouchStartMovePos = Input.GetTouch(0).position;
			}
			else
			{
				return;
			}
		}
		
		Vector2 t_StartWorldPos		= FollowCamera.ScreenToWorldPoint(TouchStartPos);
		Vector2 t_CurrentWorldPos	= FollowCamera.ScreenToWorldPoint(TouchStartMovePos);
		
		// Start minus current, so ToMovePos moves opposite to the pointer and the field appears to
		// follow it; dragging 2 world units to the right shifts ToMovePos.x by -2.
		Vector2 t_dt = t_StartWorldPos-t_CurrentWorldPos;
		
		ToMovePos = new Vector3(ToMovePos.x+t_dt.x, ToMovePos.y+t_dt.y, ToMovePos.z);
		
		TouchStartPos = TouchStartMovePos;
		
		checkBoundary();
	}
	
	private void dragEnd()
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		if( Input.GetKey(KeyCode.LeftControl) )
		{
			mMultiSelectionForPC_End = FollowCamera.ScreenToWorldPoint(Input.mousePosition);
			
			Rect t_SelectRect = new Rect(	Mathf.Min(mMultiSelectionForPC_Start.x, mMultiSelectionForPC_End.x), 
											Mathf.Min(mMultiSelectionForPC_Start.y, mMultiSelectionForPC_End.y),
											Mathf.Abs(mMultiSelectionForPC_Start.x-mMultiSelectionForPC_End.x),
											Mathf.Abs(mMultiSelectionForPC_Start.y-mMultiSelectionForPC_End.y));
			
			MultiSelection.setSelect(t_SelectRect);
			return;
		}
		else if( MultiSelection.isSelected() )
		{
			MultiSelection.clear();
		}
		
		if( !IsTouchDown )
		{
			return;
		}
		
		IsTouchDown = false;
		
		// On touch devices only a canceled touch goes on to the final OnDrag and checkLimit, while
		// a normal lift returns here; mouse releases always go on.
		if( Input.touchCount > 0 )
		{
			if( Input.GetTouch(0).phase != TouchPhase.Canceled )
			{
				return;
			}
		}
		
		OnDrag(Vector2.zero);
		
		checkLimit();
		
	}
	
	
	
	private void OnClick()
	{
		if(!GameManager.Instance.GameControlActive)
		{
			return;
		}
		
		if( Input.touchCount != 2 )
		{
			if( MultiSelection.isSelected() == true )
			{
				// 아군 부대 계속 선택 되었을 때 클리어.
				if( Time.time-mPreviousTwoTapTime > mTapRiftDelay )
				{
					MultiSelection.clear();
				}
			}
			return;
		}
		
		// Recorded so that OnPress ignores the press and release belonging to this two-finger tap
		// for the next 0.3 s.
		mPreviousTwoTapTime = Time.time;
		Vector3 t_pos1 = FollowCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
		Vector3 t_pos2 = FollowCamera.ScreenToWorldPoint(Input.GetTouch(1).position);
		
		Rect t_SelectRect = new Rect(	Mathf.Min(t_pos1.x, t_pos2.x), 
										Mathf.Min(t_pos1.y, t_pos2.y),
										Mathf.Abs(t_pos1.x-t_pos2.x),
										Mathf.Abs(t_pos1.y-t_pos2.y));
		
		MultiSelection.setSelect(t_SelectRect);
	}
	
	
	/// <summary>
	/// Each limit is a fraction of the show position plus the distance the view edge sits inside
	/// it. With CameraShowTopPos 100, bounds of ±0.1 and orthographicSize 50, y is kept between
	/// -10-50 = -60 and 60. With CameraShowRightPos 60 and width ratio 0.6, x is kept between -6-30
	/// = -36 and 36. A larger orthographic size narrows the range.
	/// </summary>
	private void checkBoundary()
	{
		float t_limitUnder 	= CameraShowTopPos*UnderBoundLimit 	- (CameraShowTopPos-FollowCamera.orthographicSize);
		float t_limitOver 	= CameraShowTopPos*OverBoundLimit 	+ (CameraShowTopPos-FollowCamera.orthographicSize);
		float t_limitLeft	= CameraShowRightPos*LeftBoundLimit - (CameraShowRightPos-FollowCamera.orthographicSize*CameraWidthRatio);
		float t_limitRight	= CameraShowRightPos*RightBoundLimit + (CameraShowRightPos-FollowCamera.orthographicSize*CameraWidthRatio);
		
		if( ToMovePos.x < t_limitLeft)
		{
			ToMovePos.x = t_limitLeft;
		}
		
		if( ToMovePos.x > t_limitRight)
		{
			ToMovePos.x = t_limitRight;
		}
				
		if( ToMovePos.y < t_limitUnder)
		{
			ToMovePos.y = t_limitUnder;
		}
		
		if( ToMovePos.y > t_limitOver)
		{
			ToMovePos.y = t_limitOver;
		}
	}
	
	/// <summary>
	/// The same clamp as checkBoundary, but UnderLimit, OverLimit, LeftLimit and RightLimit are
	/// absolute edges. With all four at 0 and orthographicSize 50, y stays within ±50 and x within
	/// ±(60-30) = ±30.
	/// </summary>
	public void checkLimit()
	{
		float t_limitUnder 	= UnderLimit 	- (CameraShowTopPos-FollowCamera.orthographicSize);
		float t_limitLeft	= LeftLimit		- (CameraShowRightPos-FollowCamera.orthographicSize*CameraWidthRatio);
		
		float t_limitOver 	= OverLimit 	+ (CameraShowTopPos-FollowCamera.orthographicSize);
		float t_limitRight	= RightLimit	+ (CameraShowRightPos-FollowCamera.orthographicSize*CameraWidthRatio);
		
		if( ToMovePos.x < t_limitLeft)
		{
			ToMovePos.x = t_limitLeft;
		}
		
		if( ToMovePos.x > t_limitRight)
		{
			ToMovePos.x = t_limitRight;
		}
				
		if( ToMovePos.y < t_limitUnder)
		{
			ToMovePos.y = t_limitUnder;
		}
		
		if( ToMovePos.y > t_limitOver)
		{
			ToMovePos.y = t_limitOver;
		}
	}
}
