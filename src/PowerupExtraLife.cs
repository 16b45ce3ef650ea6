/*
 * Grants an extra life and reports the pickup to missions both when acquired and when shot;
 * shooting also reports the powerup as spent at once.
 */
using UnityEngine;

public class PowerupExtraLife: PowerupBase {
	public AudioClip pickupSound;
	
	public override void onAcquire() {
		AudioSource.PlayClipAtPoint(pickupSound, Vector3.zero);
		
		GameControl.instance.ExtraLife();
		
		MissionsControl.Instance.OnPickedLifeFromCrate();
	}
	
	public override GameObject doShoot(Vector3 pos, Quaternion dir) {
		GameControl.instance.ExtraLife();
		GameControl.instance.PowerupRanOut();

		MissionsControl.Instance.OnPickedLifeFromCrate();
		return null;
	}
}
