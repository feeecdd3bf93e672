/*
 * Sets the label from Contents at start and sizes the background to the text width plus 40.
 */
using UnityEngine;

public class MissionObject : MonoBehaviour 
{
	public UILabel ContentsLabel;
	public UISprite Background;

	public string Contents;

	void Start()
	{
		ContentsLabel.text = Contents;
		Bounds b=ContentsLabel.CalculateBounds();
		Background.width = (int)b.size.x + 40;
	}
}
