/*
 * Holds lobby UI references for other code. It passes mission acceptance and the control-lock flag
 * through to GameManager.
 */
using UnityEngine;

public class LobyUI : MonoBehaviour 
{
	public static LobyUI Instance = null;
	
	public Transform UpgradeButton;
	public GameObject WhiteIn;

	public Talkbox TalkBox;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// WhiteIn is optional; when set, it is switched on at start.
		if(WhiteIn!=null)
			WhiteIn.SetActive (true);
	}

	public void MissionAccept()
	{
		GameManager.Instance.LoadNextScene();
	}

	public void GameControlActive()
	{
		GameManager.Instance.GameControlActive = true;
	}

	public void GameControlDeActive()
	{
		GameManager.Instance.GameControlActive = false;
	}
}
