/*
 * Turns this object a little each frame toward the direction pointing away from the player;
 * rotSpeed sets how fast it turns.
 */
using UnityEngine;

public class BotaoTesteMainMenu : MonoBehaviour {
	public enum lookingAt{
		target,
		player
	}
	public Transform player;
	public float rotSpeed;
	public lookingAt l;
	
	void Start () {
	
	}
	
	void Update () {
		// LookRotation of own position minus player position faces away from the player; Slerp by
		// deltaTime*rotSpeed closes part of the remaining gap each frame.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(-player.transform.position + transform.position), Time.deltaTime * rotSpeed);
		
	}
}
