/*
 * Keeps a newest-first stack of log labels built from a Resources prefab. Each new line pushes
 * older lines upward by its own height plus LineGap. Lines past MaxLogDisplay are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Log : MonoBehaviour
{
	private static Log instance=null;

	public static Log Instance
	{
		get { 
			return instance;
          }
	}

	private GameObject LogPrefab;
	private List<Transform> mLogList=new List<Transform>();
	public int MaxLogDisplay=8;

	public float LineGap=5.0f;


	void Awake()
	{
		instance = this;
		// Loads the prefab from the Resources path "Prefabs/Log".
		LogPrefab = Resources.Load ("Prefabs/Log") as GameObject;
	}

	public void addLog(string log)
	{
		Transform newLog = NGUITools.AddChild(gameObject, LogPrefab).transform;
		newLog.GetComponent<UILabel> ().text = log;	
		
		mLogList.Insert(0, newLog);

		// Drops list indices MaxLogDisplay and above but destroys only the object at
		// MaxLogDisplay.
		if(mLogList.Count > MaxLogDisplay) 
		{
			//delete lops
			Transform tobeDestroyed = mLogList[MaxLogDisplay];
			mLogList.RemoveRange(MaxLogDisplay, mLogList.Count - MaxLogDisplay);
			Destroy(tobeDestroyed.gameObject);
		}

		// For example, a label 20 units high with LineGap 5 shifts each older entry up by 25.
		float offset = newLog.GetComponent<UILabel> ().CalculateBounds ().size.y + LineGap;

		for(int i=1;i<mLogList.Count;i++)
		{
			Transform anitarget=mLogList[i];
			anitarget.localPosition = new Vector3(anitarget.localPosition.x, anitarget.localPosition.y + offset, anitarget.localPosition.z);
		}
	}

	public void addEmptyLine(float Gap)
	{
		// Starts at index 1, so the newest entry stays put while older ones move up by Gap.
		for(int i=1;i<mLogList.Count;i++)
		{
			Transform anitarget=mLogList[i];
			anitarget.localPosition = new Vector3(anitarget.localPosition.x, anitarget.localPosition.y + Gap, anitarget.localPosition.z);
		}
	}
}
