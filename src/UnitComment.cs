/*
 * Spawns a comment text under the HUD root that follows this object on screen, and destroys that
 * text again when this component is destroyed.
 */
using UnityEngine;

public class UnitComment : MonoBehaviour {
	
	public GameObject prefab;

	GameObject mChild;

	public bool IsPlayer = true;

	// Use this for initialization
	void Start () {
		if(HUDRoot.go == null){
			Destroy(this);
			return;
		}
		
		if(prefab == null){
			if(IsPlayer){
				prefab = Refs.Instance.PlayerCommentText.gameObject;
			}else{
				prefab = Refs.Instance.EnemyCommentText.gameObject;
			}
		}

		mChild = NGUITools.AddChild(HUDRoot.go, prefab);
		
		// The unit is reached through the HPBarLine on this object, and its HPBar field is pointed
		// at the spawned text.
		Unit unit =  transform.GetComponent<HPBarLine>().Target.GetComponent<Unit>(); 
		
		unit.HPBar = mChild.transform;
		UIFollowTarget fTarget = mChild.AddComponent<UIFollowTarget>();
		fTarget.gameCamera = Camera.main;
		fTarget.target = this.transform;
	}

	void OnDestroy()
	{
		if(mChild != null){
			Destroy(mChild);
		}
	}
	

}
