using UnityEngine;

/// <summary>
/// Settings for one range circle placed around a ship at Bone.
/// </summary>
[System.Serializable]
public class ShipRangeCircle
{
	// Circle의 위치를 잡기위한 본
	public Transform	Bone;
	// 색상
	public Color		Color;
	// 반경
	public float		Radius;
	// 선 굵기
	public float		LineWidth;
	// 원의 선 분할의 단계( 많아저면 원이 매끈해 지는데 그만큼 느려진다.
	public int			Segments;

	[HideInInspector]
	// 생성된 원
	public Transform	Circle;
}
