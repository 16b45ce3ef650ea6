/*
 * Enables the cannon's wacky-controls mode on acquire and disables it on timeout.
 */
using UnityEngine;

public class PowerupWackyControls : PowerupBase {
	public override void onAcquire() {
		GameControl.instance.cannon.WackyControls = true;
	}
	
	public override void onTimeout() {
		GameControl.instance.cannon.WackyControls = false;
	}
}
