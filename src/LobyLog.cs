/*
 * Keeps a capped, newest-first list of log labels under a UITable. Older entries fade by age. The
 * entry that falls past the cap shrinks away before removeLastLog destroys it.
 */
using UnityEngine;
using System.Collections;

public class LobyLog : MonoBehaviour 
{
	private static LobyLog instance=null;

	public static LobyLog Instance
	{		get { 			return instance;          }	}

	public Transform LogPrefab;
	private ArrayList mLogList=new ArrayList();
	public int MaxLogDisplay=8;

	/// <summary>
	/// Counts down from int.MaxValue, so each new entry gets a smaller numeric name than every
	/// earlier one.
	/// </summary>
	private int mLogNumber=int.MaxValue;

	void Awake()
	{
		instance = this;
	}

	public void addLog(string log)
	{
		Transform newLog = Instantiate (LogPrefab, transform.position, Quaternion.identity);
		newLog.parent = transform;
		newLog.name = mLogNumber.ToString ();
		newLog.GetComponent<UILabel> ().text = log;	
		transform.GetComponent<UITable>().Reposition ();

		// Index 0 is always the newest entry; the cap and fade steps below rely on this order.
		mLogList.Insert(0, newLog);

		mLogNumber--;

		// Only the entry at index MaxLogDisplay is animated. When its scale tween finishes, it
		// calls removeLastLog through the delegate added here.
		if(mLogList.Count > MaxLogDisplay) 
		{
			//Animation on To be deleted
			Transform tobeDestroyed=mLogList[MaxLogDisplay] as Transform;
			
			tobeDestroyed.GetComponent<TweenScale>().from=tobeDestroyed.localScale;
			tobeDestroyed.GetComponent<TweenScale>().to=new Vector3(1.0f,0.0f,1.0f);
			EventDelegate ed = new EventDelegate(this, "removeLastLog");
			tobeDestroyed.GetComponent<TweenScale>().onFinished.Add(ed);

			tobeDestroyed.GetComponent<TweenScale>().ResetToBeginning();
			tobeDestroyed.GetComponent<TweenScale>().PlayForward();
		}

		//Other Log Aniamation (Alpha)
		for(int i=1;i<mLogList.Count;i++)
		{
			Transform anitarget=mLogList[i] as Transform;
			anitarget.GetComponent<TweenAlpha>().from=anitarget.GetComponent<UILabel>().alpha;
			// Opacity falls with age. With MaxLogDisplay 8, index 1 fades to 7/8 and index 7 to
			// 1/8. The new entry at index 0 is not tweened.
			anitarget.GetComponent<TweenAlpha>().to=(float)(MaxLogDisplay-i)/(float)MaxLogDisplay;
			anitarget.GetComponent<TweenAlpha>().ResetToBeginning();
			anitarget.GetComponent<TweenAlpha>().PlayForward();
		}

	}
	/// <summary>
	/// Called when the shrink tween finishes. It removes indices MaxLogDisplay and above from the
	/// list and destroys their objects.
	/// </summary>
	public void removeLastLog()
	{
		// Drops every entry past the limit and destroys their objects.
		if(mLogList.Count > MaxLogDisplay) 
		{
			Transform tobeDestroyed=mLogList[MaxLogDisplay] as Transform;
			for(int i=MaxLogDisplay+1;i<mLogList.Count;i++)
				Destroy((mLogList[i] as Transform).gameObject);
			mLogList.RemoveRange(MaxLogDisplay, mLogList.Count - MaxLogDisplay);
			Destroy(tobeDestroyed.gameObject);
		}
	}
}
