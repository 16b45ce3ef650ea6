/*
 * Tells GameControl to kill at once when a trigger tagged alive_enemy enters.
 */
using UnityEngine;

public class Die : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
	  if(other.CompareTag("alive_enemy")){
		GameControl.instance.instantDead = true;
	  } 
	  
	}
}
