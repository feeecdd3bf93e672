/*
 * Draws an arrow from its parent to Target, or from itself when it has no parent, and runs in edit
 * mode too. Each frame the NGUI widget's height becomes the gap between the two local positions
 * minus MarginHeight. The arrow is then turned toward the target by the AttributeUtil.getAngle
 * angle, less 90 degrees.
 */
using UnityEngine;


[ExecuteInEditMode]
public class Arrow : MonoBehaviour {
	
	[SerializeField]
	private Transform _target = null;
	public int MarginHeight = 0;
	public bool isUpdateInPlay = false;

	public Transform Target
	{
		get { return _target; }
		set { _target = value; }
	}

	void Update()
	{
		if( _target != null )
		{
			Transform arrowBody = transform;

			if( transform.parent != null )
			{
				arrowBody = transform.parent;
			}

			// Both positions are localPosition, so each is measured in its own parent's space.
			float dist = Vector3.Distance(arrowBody.localPosition, _target.localPosition);

			// The cast truncates before the margin is subtracted: a distance of 120.7 with
			// MarginHeight 20 gives a height of 100.
			transform.GetComponent<UIWidget>().height = (int)dist - MarginHeight;
			
			float degree = AttributeUtil.getAngle(arrowBody.localPosition, _target.localPosition);
			
			transform.localRotation = Quaternion.AngleAxis(degree - 90, new Vector3(0,0,1));
		}
	}
}
