/*
 * Toggles the in-game menu. Opening plays every UIPlayTween on this object forward, freezes scaled
 * time, plays a sound and pushes a back step. Closing reverses each of these.
 */
using UnityEngine;

public class MenuRoot : MonoBehaviour
{
    public GameObject MenuOn;
    public GameObject MenuOff;
    
    public UIPlaySound OnSound;
    public UIPlaySound OffSound;

	public static MenuRoot Instance;

	private bool isOpen = false;

	void Awake()
	{
		Instance=this;
	}
	
	public void KeyDown(KeyCode key)
	{
		// While closed, only Menu or Tab opens the menu; while open, any key closes it.
		if(isOpen==false)
		{
			if(key==KeyCode.Menu || key==KeyCode.Tab)
			{
				open ();
			}
		}
		else
		{
			close ();
		}
	}

	public void open()
	{
		isOpen = true;
		
		UIPlayTween[] playTweenArray = GetComponents<UIPlayTween> ();
		
		for(int i=0;i<playTweenArray.Length;i++)
		{
			playTweenArray[i].Play (true);
		}
		
		// A timeScale of 0 pauses scaled time until close sets it back to 1.
		Time.timeScale = 0.0f;

		OnSound.Play ();
		
		GameManager.Instance.addBackStep(this.gameObject);
	}
	
	public void close()
	{
		isOpen = false;
		
		UIPlayTween[] playTweenArray = GetComponents<UIPlayTween> ();
		
		for(int i=0;i<playTweenArray.Length;i++)
		{
			playTweenArray[i].Play (false);
		}
		
		Time.timeScale = 1.0f;

		OffSound.Play ();
		
		GameManager.Instance.popBackStep();
	}
}
