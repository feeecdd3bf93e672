using UnityEngine;
using System.Collections.Generic;

public class MissionLevel : MonoBehaviour 
{
	public Transform ShowingTarget;	

	//고정시켜놓고, 나올 미션들
	public List<EventIcon> StaticEventIconList=new List<EventIcon>();

	//한번 나오고 사라지는 미션
	public List<EventIcon> OneShotEventIconList=new List<EventIcon>();

	//Random하게 나오는 미션
	public List<EventIcon> RandomEventIconList=new List<EventIcon>();

	public int ShowCountRandomMission=3;
}
