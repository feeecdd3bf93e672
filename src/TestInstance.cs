/*
 * Publishes this object's transform through a static field at Start; the last instance to start
 * wins.
 */
using UnityEngine;

public class TestInstance : MonoBehaviour {

	public static Transform Instance;

	void Start () {
		Instance = transform;
	}
}
