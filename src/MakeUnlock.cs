/*
 * On click, asks AndroidNativeUtility for the external storage path, which arrives through an
 * event. The handler removes the app's own data folder from the path and reads unlock.dat at the
 * storage root. When the file contains a fixed marker string, it unlocks every mission, fills TP
 * through the test routine and destroys this object.
 */
using UnityEngine;
using System.IO;

public class MakeUnlock : MonoBehaviour {

	public void OnClick () {
		AndroidNativeUtility.ExternalStoragePathLoaded += ExternalStoragePathLoaded;
		AndroidNativeUtility.Instance.GetExternalStoragePath();
	}

	private void ExternalStoragePathLoaded (string path) {

		// The handler unsubscribes first, so each request triggers it once.
		AndroidNativeUtility.ExternalStoragePathLoaded -= ExternalStoragePathLoaded;

		string destPath = path.Replace("Android/data/com.melvadex.starraid/files", string.Empty);

		// File.ReadAllText throws when unlock.dat is missing.
		string contents = File.ReadAllText(destPath + "unlock.dat");

		if( contents.Contains("UNLOCK_CODE_PLACEHOLDER") )
		{
			MissionTree.UnlockAllMission = true;
			SaveLoadManager.Instance.testTPFull();
			Destroy(gameObject);
		}

	}
}
