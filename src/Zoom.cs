/*
 * Zooms the orthographic FollowCamera with the mouse wheel or a two-finger pinch. Both inputs only
 * set the target ToOrthoSize, which is clamped between ZoomDistanceMin and ZoomDistanceMax each
 * frame. The camera then eases toward it with SmoothDamp, and StageFieldScroll.checkLimit runs
 * after each change. OnEnable seeds the target from the camera and sets the static Instance.
 */
using UnityEngine;

public class Zoom : MonoBehaviour {
	
	public static Zoom Instance = null;
	
	public FieldScroll StageFieldScroll;
	public float ZoomDistanceMin = 1f;
	public float ZoomDistanceMax = 50f;
	public Camera FollowCamera;
	public float ZoomSpeedMult = 2f;
	public float ZoomTime = 0.2f;
	
	public float minPinchSpeed = 5f;
	public float varianceInDistances = 5f;
	
	private float velocity;
	public float ToOrthoSize = 5;
	
	// 2点の初期位置
	private Vector2 mTouch1Start = new Vector2(0,0);
	private Vector2 mTouch2Start = new Vector2(0,0);	
	
	// 2点の初期間隔
	private float mBeganDistance;
	
	private float mBeganOrthoSize;
	
	/// <summary>
	/// True means the next frame with two moving touches records a new pinch baseline.
	/// </summary>
	private bool mIsBegan = true;
	
	void OnEnable(){
		ToOrthoSize = FollowCamera.orthographicSize;
		
		Instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// 以下マウスによる拡縮
		if(Input.GetAxis("Mouse ScrollWheel") > 0) {
			// Scrolling up lowers the size, which zooms in.
			ToOrthoSize -= 0.5f;
		}
		if(Input.GetAxis("Mouse ScrollWheel") < 0) {
			ToOrthoSize += 0.5f;
		}
		
		// 以下デバイスにおけるピンチイン・アウトによる拡縮
		// 両方タッチされていた時だけの動作
		if (Input.touchCount == 2 
		    && Input.GetTouch(0).phase == TouchPhase.Moved
		    && Input.GetTouch(1).phase == TouchPhase.Moved) {
			// Example: fingers that started 200 px apart at size 5 and are now 400 px apart give 5
			// * 200 / 400 = 2.5, which zooms in.
			if( mIsBegan ){
				// タッチ開始時の各タッチ座標を代入
				mTouch1Start = Input.GetTouch(0).position;
				mTouch2Start = Input.GetTouch(1).position;
				// 2点のタッチ開始時の距離を代入
				mBeganDistance = Vector2.Distance(mTouch1Start,mTouch2Start);
				//開始時の表示座標を記録
				mBeganOrthoSize = ToOrthoSize;
				mIsBegan = false;
			}
			else{
				// フレームごとの2点の距離をfingerDistanceに代入
				float fingerDistance = Vector2.Distance(Input.GetTouch(0).position,Input.GetTouch(1).position) ;
				// 初期値と現在の座標の比率により算出
				ToOrthoSize = mBeganOrthoSize * (mBeganDistance / fingerDistance);
			}
		} else {
			// Any frame without two moving touches ends the pinch.
			mIsBegan = true;
		}
		
		//範囲外への補正
		if( ToOrthoSize < ZoomDistanceMin){
			ToOrthoSize = ZoomDistanceMin;
		}

		if( ToOrthoSize > ZoomDistanceMax){
			ToOrthoSize = ZoomDistanceMax;
		}
		
		//ToOrthoSizeと実画面上の生成サイズに差異がある場合,ToOrthoSizeにする.
		if(ToOrthoSize != FollowCamera.orthographicSize){
			float nextOrthoSize  = Mathf.SmoothDamp(FollowCamera.orthographicSize, ToOrthoSize, ref velocity, ZoomTime);
			FollowCamera.orthographicSize = nextOrthoSize;
			// Snaps to the target so SmoothDamp does not keep taking tiny steps.
			if (Mathf.Abs(ToOrthoSize - FollowCamera.orthographicSize) < 0.001f) {
				FollowCamera.orthographicSize = ToOrthoSize;
			}

			StageFieldScroll.checkLimit();
		}
	}
}
