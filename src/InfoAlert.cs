/*
 * Shows a localized message for three seconds. ShowInfoAlert loads the alert prefab once from
 * Resources, stores the text in the static Contents and adds the alert under LobyUI. Each alert's
 * Start copies Contents into its label, waits, then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class InfoAlert : MonoBehaviour {
	
	private static GameObject InfoAlertPrefab;
	
	//*******
	// show alert
	//*******
	public static void ShowInfoAlert(string contents)
	{
		if(null == InfoAlertPrefab)
		{
			InfoAlertPrefab = Resources.Load<GameObject>("Prefabs/UI/InfoAlert");
		}
		Contents = Localization.Get(contents);
		NGUITools.AddChild(LobyUI.Instance.gameObject,InfoAlertPrefab);
	}
	
	// Use this for initialization
	IEnumerator Start () {
		transform.GetChild(0).GetComponentInChildren<UILabel>().text = Contents;
		yield return new WaitForSeconds(3f);
		
		Destroy(gameObject);
	}
	
	private static string Contents = string.Empty;
}
