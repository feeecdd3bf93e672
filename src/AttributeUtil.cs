/*
 * Static helpers that load player or enemy prefabs and UI textures from Resources by name, turn
 * the direction between two points into degrees, pick a weighted random index and return a squared
 * planar distance.
 */
using UnityEngine;

public class AttributeUtil {
	
	public enum RES_LIST {
		ATTACK = 0,
		DESTROY = 1,
		HIT = 2,
		HIT_PARTICLE = 3
	}
	
	public enum UI_LIST {
		HP = 0,
		HP_EMPTY =1
	}
	
	/// <summary>
	/// Loads only while target is still null, so a reference that is already set is reused; any
	/// object name containing "Player01" uses the player folder, every other name uses the enemy
	/// folder.
	/// </summary>
	public static void getPrefab(string objectName, ref Transform target, RES_LIST res)
	{
		if (target == null) {
			if ( objectName.Contains("Player01") ) {
				target = (Resources.Load("Prefabs/Player01/Player_" + getResName(res))as GameObject).transform;
			}
			else {
				target = (Resources.Load("Prefabs/Enemy01/Enemy_" + getResName(res))as GameObject).transform;
			}
		}
	}

	public static void getUITexture(string objectName, ref Texture2D texture, UI_LIST ui)
	{
		if (texture == null) {
			if (objectName.Contains("Player01") ) {
				texture = Resources.Load("UI/Player" + getUIName(ui)) as Texture2D;
			}
			else {
				texture = Resources.Load("UI/Enemy" + getUIName(ui)) as Texture2D;
			}
		}
	}

	private static string getResName(RES_LIST res)
	{
		switch (res) {
		case RES_LIST.ATTACK:
			return "Attack";
		case RES_LIST.HIT:
			return "Hit";
		case RES_LIST.DESTROY:
			return "Destory";
		case RES_LIST.HIT_PARTICLE:
			return "Hit_Particle";
		}
		
		return string.Empty;
	}
	
	private static string getUIName(UI_LIST ui)
	{
		switch (ui) {
		case UI_LIST.HP:
			return "HPBar";
		case UI_LIST.HP_EMPTY:
			return "HPBarEmpty";
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Degrees counterclockwise from +x in the range 0 to 360: b-a of (0,1) gives 90, and (0,-1)
	/// gives -90, which becomes 270.
	/// </summary>
	public static float getAngle(Vector3 a, Vector3 b)
	{
		float dx = b.x - a.x;
		float dy = b.y - a.y;
		
		float angle = Mathf.Atan2( dy, dx ) * 360f / (2f * Mathf.PI);

		if ( angle < 0 ){
			angle += 360;
		}
		
		return angle;
	}
	
	/// <summary>
	/// Subtracts weights until the pointer falls inside one: for {1,3} and pointer 2.5, index 0
	/// fails, the pointer drops to 1.5 and index 1 is returned; -1 comes back when no index is
	/// chosen, as for an empty array.
	/// </summary>
	public static int getRandomWeightedIndex(float[] weights)
	{
		float sumOfWeights = 0.0f;
		
		for ( int i = 0; i < weights.Length; i++ ){
			
			sumOfWeights += weights[i];
		}
		
		float pointer = Random.Range(0.0f, sumOfWeights);
		
		for ( int i = 0; i< weights.Length; i ++ ){
			if ( pointer < weights[i] ){
				return i;
				
			}else{
				pointer -= weights[i];
			}
		}
		
		return -1;
	}

	public static float XZSqrMagnitude (Vector3 a, Vector3 b) {
		float x = b.x - a.x;
		float z = b.y - a.y;
		return x * x + z * z;
	}
}
