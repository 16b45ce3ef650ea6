/*
 * Watches left-button drags while the game is unpaused. Once the pointer moves more than 220
 * pixels in x or y from where the press began, it blocks shooting and fires the powerup once for
 * that drag.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	bool swipe = false;
	float mouseXstart = -1;
	float mouseXend = -1;
	float mouseYstart = -1;
	float mouseYend = -1;

	void Update()
 	{
		if (PauseControl.instance.gamePaused) {
			return;
		}
		if(Input.GetMouseButtonUp(0))
		{
			swipe = false;
			mouseXstart= -1;
			mouseYstart = -1;
			GameControl.instance.blockShoot = false;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			swipe = true;
		}
		if(swipe)
		{
			// A value of -1 marks that no start point has been taken yet; it is set on the first
			// frame of a drag.
			if(mouseXstart == -1 && mouseYstart == -1)
			{
				mouseXstart = Input.mousePosition.x;
				mouseYstart = Input.mousePosition.y;
			}
			
			mouseXend = Input.mousePosition.x;
			mouseYend = Input.mousePosition.y;
			
			float difference = Mathf.Abs(mouseXend - mouseXstart);
			float verticalDifference = Mathf.Abs(mouseYend - mouseYstart);
			
			if(difference > 220.0 || verticalDifference > 220.0)
			{
				GameControl.instance.blockShoot = true;
				GameControl.instance.ShootPowerup();
				swipe = false;
			}
						
		}
 	}
}
