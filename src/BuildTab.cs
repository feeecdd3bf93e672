/*
 * Holds a toggle group number, 2 by default; OnToggle is an empty handler.
 */
using UnityEngine;

public class BuildTab : MonoBehaviour
{
	public int BuildTabIconToggleGroup = 2;

	public void OnToggle()
	{
	}
}
