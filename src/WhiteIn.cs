/*
 * Adds the white-in prefab as a child, then destroys it once its TweenAlpha duration has passed.
 */
using UnityEngine;
using System.Collections;

public class WhiteIn : MonoBehaviour {

	public GameObject WhiteInPrefab;
	
	IEnumerator Start () {
		GameObject white = NGUITools.AddChild(transform.gameObject, WhiteInPrefab);
		yield return new WaitForSeconds( WhiteInPrefab.GetComponent<TweenAlpha>().duration );
		Destroy (white);
	}
}
