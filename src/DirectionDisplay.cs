/*
 * An edge-of-screen indicator for a target. Each frame it projects the target into the game
 * camera's viewport. When the target is off screen, it shows its children and pins itself to the
 * screen edge on the line from the centre toward the target. The UI camera converts that edge
 * point back to world space. It disables itself without a target at Start and destroys itself once
 * the target is gone.
 */
using UnityEngine;

public class DirectionDisplay : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	
	Transform mTrans;

	public bool disableIfVisible = true;
	bool mIsTargetInside = true;

	void Awake()
	{
		mTrans = transform;
	}

	void Start()
	{
		if (target != null)
		{
			if (gameCamera == null)
				gameCamera = NGUITools.FindCameraForLayer(target.gameObject.layer);
			
			if (uiCamera == null)
				uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);


			// 시작부터 보이는 상태일 경우 버튼을 눌러서 SetActive가 되는 경우가 없다. 그래서 넣어줌
			SetVisible(false);
		}
		else
		{
			enabled = false;
		}
	}

	void SetVisible (bool val)
	{
		// mIsTargetInside always holds the inverse of child visibility.
		mIsTargetInside = !val;

		for (int i = 0, imax = mTrans.childCount; i < imax; ++i)
			NGUITools.SetActive(mTrans.GetChild(i).gameObject, val);
	}

	void Update ()
	{
		if (target == null)
		{
			Destroy(gameObject);
			return;
		}

		Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
		
		// Bounds are strict, so a target exactly on a viewport edge counts as outside.
		bool isInside = (pos.x > 0f && pos.x < 1f && pos.y > 0f && pos.y < 1f);
		
		if (mIsTargetInside != isInside)
			SetVisible(!isInside);


		if ( !mIsTargetInside )
		{
			Vector2 mid = new Vector2(pos.x - 0.5f, pos.y - 0.5f);

			// Example: pos (1.5, 0.75) gives mid (1.0, 0.25). x dominates, so xSign is 0.5 and
			// ySlope is 0.25 × 0.5 / 1.0 = 0.125, which places the indicator at (1.0, 0.625).
			if (Mathf.Abs(mid.x) > Mathf.Abs(mid.y))
			{
				// Left or right side
				float xSign = (mid.x > 0f) ? 0.5f : -0.5f;
				float ySlope = mid.y * xSign / mid.x;
				
				pos.x = xSign + 0.5f;
				pos.y = ySlope + 0.5f;
			}
			else
			{
				// Top or bottom
				float ySign = (mid.y > 0f) ? 0.5f : -0.5f;
				float xSlope = mid.x * ySign / mid.y;
				
				pos.x = xSlope + 0.5f;
				pos.y = ySign + 0.5f;
			}

			// Update the position
			transform.position = uiCamera.ViewportToWorldPoint(pos);

			// Snaps the local position to whole units and zeroes local z.
			pos = mTrans.localPosition;
			pos.x = Mathf.FloorToInt(pos.x);
			pos.y = Mathf.FloorToInt(pos.y);
			pos.z = 0;
			mTrans.localPosition = pos;
		}

		OnUpdate(!mIsTargetInside);
	}

	/// <summary>
	/// Hook for subclasses, called every frame with true while the indicator is shown.
	/// </summary>
	protected virtual void OnUpdate (bool isVisible) { }
}
