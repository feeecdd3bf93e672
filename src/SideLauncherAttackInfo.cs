/*
 * Side launcher: after a delay it spawns a fire effect and a launch vehicle at FireBone, turned by
 * the main launch angle minus its own Angle, and plays a fire sound with volume from position.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SideLauncherAttackInfo {
	public Transform LaunchVehicle;	
	public Transform FireBone;
	public Transform FireEffect;
	public float FireEffectScale = 1;
	public AudioClip FireSound;
	public float DelayBeforShot = 0.1f;
	public float Angle;                        //slaunc角度
	
	public IEnumerator attack(float mainLaunchAngle)
	{	
		
		yield return new WaitForSeconds(DelayBeforShot);
		

		// A main angle of 90 with Angle 30 gives 60 degrees around z.
		float launchAngle = mainLaunchAngle - Angle;
				
		if (FireEffect != null && FireBone != null) {
			
			Transform fireEffInstance = GameObject.Instantiate(FireEffect, FireBone.position, Quaternion.AngleAxis(launchAngle, Vector3.forward));
			
			fireEffInstance.localScale = new Vector3( FireEffectScale, FireEffectScale, FireEffectScale);
		}

		if ( FireBone == null ) {
			yield break;
		}
		
		if(LaunchVehicle == null) {
			yield break;
		}
		
		GameObject.Instantiate(LaunchVehicle, FireBone.position, Quaternion.AngleAxis(launchAngle, Vector3.forward));
		
		// The sound plays only after a vehicle was spawned.
		if (FireSound != null) {
			SoundManager.PlaySFX(FireSound, false, 0f, GameManager.getVolumeByPosition(FireBone.position, 0f));
		}

	}
}
