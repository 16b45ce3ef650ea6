/*
 * Sets the game's small-enemies flag for the powerup's duration and rescales each enemy alive at
 * that moment, with a smoke puff on each.
 */
using UnityEngine;

public class PowerupSmallEnemies : PowerupBase {
	public GameObject smokePrefab;
	public override void onAcquire() {
		GameControl.instance.smallEnemies = true;
		changeExistingEnemies(true);
	}
	
	public override void onTimeout() {
		GameControl.instance.smallEnemies = false;
		changeExistingEnemies(false);
	}
	
	private void changeExistingEnemies( bool small ) {
		// The scale is set outright to 0.65 or 1, replacing any other scale an enemy had.
		float scaleTo = small ? 0.65f : 1.0f;
		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("alive_enemy");
		
		foreach( GameObject enemy in enemies ) {
			
			//resize enemy
			enemy.transform.localScale = Vector3.one * scaleTo;
			
			//poof!
			Instantiate(smokePrefab, enemy.transform.position, Quaternion.identity );
		}	
	}
}
