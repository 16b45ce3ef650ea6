/*
 * Plays a random clip from hitSounds and kills the enemy it receives.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Anvil : MonoBehaviour {

	public AudioClip[] hitSounds; // Random sound @ npc
	
	void MsgHitEnemy (EnemyBase enemy) {
		int ind = Random.Range(0,hitSounds.Length);
		audio.PlayOneShot(hitSounds[ind]);
		enemy.die();
	}
}
