/*
 * Detaches from its parent unit but keeps the same world offset, following the unit each frame. It
 * registers a UnitComment as the unit's HUD and destroys itself once the unit is gone or inactive.
 * For enemy units it shows or hides the unit's HPBar by exposure and stops following while hidden.
 */
using UnityEngine;

public class HPBarLine : MonoBehaviour {
	public Transform Target;
	
	private Vector3	 mLocalPosition = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		Target = transform.parent;
		transform.parent = null;
		mLocalPosition = transform.position-Target.position;
		
		UnitComment unitComment = gameObject.AddComponent<UnitComment>();
		mTargetUnit = Target.GetComponent<Unit>();
		unitComment.IsPlayer = !(mTargetUnit.unitValue.Side == UnitValue.TeamSide.ENEMY);
		mTargetUnit.UnitHUD = unitComment;
	}
	
	private Unit mTargetUnit;
	// Update is called once per frame
	void Update () {
		if(null == Camera.main)
		{
			return;
		}
		
		if(null == Target || !Target.gameObject.activeSelf)
		{
			Destroy(gameObject);
			return;
		}
		
		if(mTargetUnit.unitValue.IsEnemySide)
		{
			if( !mTargetUnit.search.isExposed() )
			{
				mTargetUnit.HPBar.gameObject.SetActive(false);
				return;
			}
			else
			{
				mTargetUnit.HPBar.gameObject.SetActive(true);
			}
		}
		
		transform.position = Target.position+mLocalPosition;
	}
}
