/*
 * Localizes UILabel text once at start, then removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizeForLabel : MonoBehaviour 
{
	[SerializeField]
	public List<LocalizeLabelPair> TargetList = new List<LocalizeLabelPair>();

	void Start()
	{
		// With an empty list, each UILabel on this object treats its current text as a lookup key.
		// Otherwise, each pair's ID is looked up and Addition is appended.
		if(TargetList.Count<=0)
		{
			UILabel[] labelArray = GetComponents<UILabel>();

			for(int i=0;i<labelArray.Length;i++)
			{
				labelArray[i].text = Localization.Get(labelArray[i].text);
			}
		}
		else
		{
			for(int i=0;i<TargetList.Count;i++)
			{
				if(TargetList[i].label==null)
					continue;

				TargetList[i].label.text = Localization.Get(TargetList[i].ID) + TargetList[i].Addition;
			}
		}

		// Removing the component keeps the localized text from being looked up again.
		Destroy (this);
	}
}
