/*
 * Smoothly follows FieldScroll.ToMovePos in x and y, keeping its starting z. It also gives objects
 * tagged BackgroundObject a parallax offset. checkBackgroundObjects must be called first to
 * snapshot those objects and their starting positions. After that, Update places each one relative
 * to its snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraMove : MonoBehaviour
{
	public FieldScroll scroll;
	public float CameraFollowSpeed = 0.2f;
	private Vector3 velocity = Vector3.zero;

	private Vector3 mToMovePos = Vector3.zero;

	private GameObject[] mBackgroundObjects;
	private List<Vector3> mBackgroundObjectPositionList = new List<Vector3>();

	void Awake()
	{
		// Adds an NGUI UICamera in World_3D mode when none is present, so UI events are raycast
		// from this camera.
		if(transform.GetComponent<UICamera>() == null ) {
			UICamera cam = gameObject.AddComponent<UICamera>();
			cam.eventType = UICamera.EventType.World_3D;
		}

		// z is captured once, so the camera never moves in depth.
		mToMovePos.z = transform.position.z;
	}

	public void checkBackgroundObjects()
	{
		mBackgroundObjectPositionList.Clear();
		mBackgroundObjects = GameObject.FindGameObjectsWithTag("BackgroundObject");

		foreach( GameObject go in mBackgroundObjects )
		{
			mBackgroundObjectPositionList.Add( go.transform.position );
		}
	}

	void Update()
	{
		mToMovePos.x = scroll.ToMovePos.x;
		mToMovePos.y = scroll.ToMovePos.y;

		transform.position = Vector3.SmoothDamp( transform.position, mToMovePos, ref velocity, CameraFollowSpeed);

		// No parallax is applied until checkBackgroundObjects has filled the arrays.
		if( mBackgroundObjects == null )
			return;

		Vector3 moveAmount = new Vector3(transform.position.x, transform.position.y, 0);

		for( int i = 0; i < mBackgroundObjects.Length; i++ )
		{
			if( mBackgroundObjects[i] == null )
				continue;

			// Both lists were filled in the same loop, so index i matches. An object at z = 5 with
			// the camera at (10, 0) shifts by 10 × 5 × 0.1 = 5 in x. Its z stays unchanged because
			// moveAmount has z 0.
			mBackgroundObjects[i].transform.position = mBackgroundObjectPositionList[i] + moveAmount * mBackgroundObjectPositionList[i].z * 0.1f;
		}
	}
}
