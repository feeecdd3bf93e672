/*
 * On click, runs the SaveLoadManager test erase routines chosen by the two flags; both can run,
 * clear data first.
 */
using UnityEngine;

public class CallTestFunction : MonoBehaviour
{
	public bool EraseClearData;
	public bool ErasePartsSet;

	public void OnClick()
	{
		if( EraseClearData )
			SaveLoadManager.Instance.testRemoveClearData();

		if( ErasePartsSet )
			SaveLoadManager.Instance.testRemovePartsSet();
	}
}
