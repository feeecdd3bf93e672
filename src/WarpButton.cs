/*
 * Lets the player spend resources to spawn a unit prefab at the clicked world position. Start
 * reads cost and build time from the prefab's UnitValue and starts the cover rotation that acts as
 * a cooldown. FixedUpdate tints the button red or white as the resource total crosses the cost. A
 * press sets mIsDown, and a release that passes the checks deducts the cost, restarts the cooldown
 * and runs the warp coroutine.
 */
using UnityEngine;
using System.Collections;

public class WarpButton : MonoBehaviour {
	public Transform Prefab;
	public Vector3 WarpPoint = Vector3.zero;
	public float WaitTime = 3f;
	public float ConsumeResource = 10;
	
	/// <summary>
	/// Optional child named "cover"; when it is missing, no cooldown check applies.
	/// </summary>
	Transform mCover;
	bool mIsDown;
	/// <summary>
	/// Starts true, so a first tick with too few resources turns the button red.
	/// </summary>
	bool mIsEnough = true;
	
	void Start () {
		mCover = transform.Find ("cover");

		// Replaces any cost and wait time set in the inspector.
		ConsumeResource = Prefab.GetComponent<UnitValue>().BuildNeedResource;
		WaitTime = Prefab.GetComponent<UnitValue>().BuildTime;

		if (mCover != null)
		{
			iTween.RotateFrom( mCover.gameObject, iTween.Hash(
				"x" , 0 , 
				"easeType", "linear", 
				"loopType", "none", 
				"time" , WaitTime,
				"islocal" , true
			)); 
		}
	}

	void FixedUpdate()
	{
		//リソースと比較
		bool isEnough = ( ResourceManager.Instance.CurrentResource >= ConsumeResource );

		// The colour tween starts only when affordability flips, not on every tick.
		if( mIsEnough != isEnough ){
			mIsEnough = isEnough;
			if( mIsEnough ){
				//グレーを解除する
				iTween.ColorTo(gameObject, iTween.Hash(
					"Color", Color.white, 		//最終的な色を指定
					"easeType","linear", 		//移動の種類
					"loopType","none",			//返り (ping pong) / ループ (loop) / 無し (none)
					"time",0.3f, 				//移動にかかる時間（秒）
					"includechildren",false	
				) );
			}
			else{
				//グレーにする
				iTween.ColorTo(gameObject, iTween.Hash(
					"Color", Color.red, 		//最終的な色を指定
					"easeType","linear", 		//移動の種類
					"loopType","none",			//返り (ping pong) / ループ (loop) / 無し (none)
					"time",0.3f, 				//移動にかかる時間（秒）
					"includechildren",false	
				) );
			}
		}
	}

	void OnMouseDown()
	{
		// Having exactly the cost is enough.
		if( ResourceManager.Instance.CurrentResource >= ConsumeResource ){
			mIsDown = true;
		}
	}

	void OnMouseUp()
	{
		//リソースと比較
		if( mCover != null && mCover.rotation.eulerAngles.x < 90f ) return;
		// A release does nothing unless the cover has turned back to at least 90 degrees, a press
		// was accepted, and resources still cover the cost.
		if( mIsDown == false ) return;
		if( mIsEnough == false ) return;

		ResourceManager.Instance.CurrentResource -= ConsumeResource;

		//ここでワープ！！
		WarpPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Puts the spawn point on the z = 0 plane.
		WarpPoint.z = 0;

		if( mCover != null )
		{
			iTween.RotateFrom( mCover.gameObject, iTween.Hash(
				"x" , 0 , 
				"easeType", "linear", 
				"loopType", "none", 
				"time" , WaitTime,
				"islocal" , true
			)); 
		}

		StartCoroutine( warp () );
	}

	IEnumerator warp()
	{
		// The effect is scaled on x and y only; z stays at 1.
		Transform warpEffect = Instantiate( Refs.Instance.WarpEffect , WarpPoint , Quaternion.identity );
		float scale = Prefab.GetComponent<UnitValue>().WarpEffectScale;
		warpEffect.localScale = new Vector3( scale , scale , 1);
		// The unit appears 0.1 seconds after its warp effect.
		yield return new WaitForSeconds( 0.1f );
	    Instantiate( Prefab , WarpPoint , Quaternion.identity );
	}
}
