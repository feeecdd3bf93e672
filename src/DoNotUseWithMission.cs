/*
 * Deactivates this object at Awake when the active scene's name matches any entry in
 * DoNotUseMissionList, with CompareTo returning 0 for a match.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoNotUseWithMission : MonoBehaviour
{

	public List<string> DoNotUseMissionList = new List<string>();

	void Awake()
	{
		string currentMission = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

		foreach( string missionName in DoNotUseMissionList )
		{
			if( currentMission.CompareTo(missionName) == 0 )
			{
				gameObject.SetActive(false);
				break;
			}
		}
	}
}
