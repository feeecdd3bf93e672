/*
 * A singleton that also runs in edit mode and asks AdmobManager to load a video at Start. It holds
 * static game-wide settings, such as RewardTPRate, which EventIcon uses to scale mission rewards.
 */
using UnityEngine;
using GoogleFu;

[ExecuteInEditMode]
public class DefaultGameModule : MonoBehaviour {

	private static DefaultGameModule instance;

	private bool mIsExistPlayMakerGUI = true;

	public static DefaultGameModule Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	void Start() {
		AdmobManager.LoadVideo();
	}



    [ContextMenu("Remove All google Data")]
    public void RemoveAllGoogleData()
    {
        // DestroyImmediate with true allows asset destruction, so this also removes these
        // components when run on a prefab asset.
        GoogleFuComponentBase[] destroyComps = GetComponents<GoogleFuComponentBase>();
        for (int i = 0; i < destroyComps.Length; i++)
        {
            DestroyImmediate(destroyComps[i], true);
        }
    }



	public static float RewardTPRate = 1f;

	public static bool IsFreeVersion = false;

	// Update is called once per frame
	void Update() {

		// Restores the static instance whenever it is null, including in edit mode.
		if( instance == null ) {
			instance = this;
		}

	}
}
