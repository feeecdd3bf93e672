/*
 * A resource node that registers itself with ResourceManager while alive, fades its sprite as it
 * is mined and destroys itself when empty. Workers wait in a first-in, first-out list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class GatheringPoint : MonoBehaviour {
	int mCurrentDockedShip = 0;
	public int MaxDockingCount = 5;
	
	public float MaxResourceAmount = 100000;
	private float mResourceAmount = 100000;

	private SpriteRenderer	mRenderer = null;
	private Color mPrevRendererColor = Color.white;
	
	private ArrayList mWaitWorkerList = new ArrayList();
	
	// Use this for initialization
	void Start () {
		// The field default is replaced, so every node starts full at MaxResourceAmount.
		mResourceAmount = MaxResourceAmount;
		mRenderer = GetComponent<SpriteRenderer>();
		mPrevRendererColor = mRenderer.color;
		if(ResourceManager.Instance != null) ResourceManager.Instance.GatherPointList.Add(gameObject);
	}
	
	void OnDestroy()
	{
		if(ResourceManager.Instance != null) ResourceManager.Instance.GatherPointList.Remove(gameObject);
	}
	
	public void addDockingWait(Transform worker){
		mWaitWorkerList.Add(worker);
	}
	
	/// <summary>
	/// The docked count never drops below 0, and the oldest waiting worker is removed.
	/// </summary>
	public void leave(){
		if(mCurrentDockedShip > 0) mCurrentDockedShip -- ;

		if(mWaitWorkerList.Count > 0){
			mWaitWorkerList.RemoveAt(0);
		}
	}
	
	/// <summary>
	/// A random point inside the renderer bounds, with z set to 0.
	/// </summary>
	public Vector3 getRandomWorkingPoint(){
		float harfWidth = GetComponent<Renderer>().bounds.size.x * 0.5f;
		float harfHeight = GetComponent<Renderer>().bounds.size.y * 0.5f;
		return new Vector3(transform.position.x + Random.Range(-harfWidth, harfWidth), transform.position.y + Random.Range(-harfHeight, harfHeight), 0);
	}
	
	public void gatherResource(float amount){
		mResourceAmount -= amount;
		if(mResourceAmount <= 0){
			Destroy(gameObject);
		} else{
			// Alpha follows what is left: 25000 of 100000 gives 0.25.
			float colorRate = (mResourceAmount / MaxResourceAmount);
			mPrevRendererColor.a = colorRate;
			if(mRenderer != null)
				mRenderer.color = mPrevRendererColor;
		}		
	}
}
