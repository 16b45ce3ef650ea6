/*
 * Turns the cannon's small-ball mode on while the powerup lasts and off on timeout.
 */
using UnityEngine;

public class PowerupSmallBalls : PowerupBase {
	public override void onAcquire() {
		GameControl.instance.cannon.SmallBalls = true;
	}
	
	public override void onTimeout() {
		GameControl.instance.cannon.SmallBalls = false;
	}
}
