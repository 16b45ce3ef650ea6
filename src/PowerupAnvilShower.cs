/*
 * Each shot spends one use, reports running out at zero, and spawns the spawner prefab instead of
 * returning a projectile.
 */
using UnityEngine;

public class PowerupAnvilShower : PowerupBase {
	public GameObject spawnerPrefab;
	public override GameObject doShoot(Vector3 pos, Quaternion dir) {
		
		usesLeft--;
		if ( usesLeft == 0 ) {
			GameControl.instance.PowerupRanOut();
		}
		
		Instantiate(spawnerPrefab);
		return null;
	}
}
