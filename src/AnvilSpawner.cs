using UnityEngine;
using System.Collections;

/// <summary>
/// Drops seven anvils one interval apart along x, then replaces each with smoke and removes itself.
/// </summary>
public class AnvilSpawner : MonoBehaviour {

	public GameObject anvilPrefab;
	public GameObject smokePrefab;
	public float spawnRadius;
	public float spawnInterval;
	public float despawnDelay;
	public float downwardsForce;
	public AudioClip fallingSound;
	
	// Use this for initialization
	IEnumerator Start () {
		Transform spawnCenter = GameObject.Find("AirstrikeCenter").transform;
		// The prefab set in the inspector is always replaced by the level's anvil.
		anvilPrefab = LevelHacks.instance.anvilObject;
		Vector3 spawn_pos = spawnCenter.transform.position;
		// Spawning starts one radius left of the centre.
		spawn_pos.x = spawn_pos.x - spawnRadius;
		
		GameObject[] anvils = new GameObject[7];
		for (int i = 0; i < anvils.Length; i++) {
			if (i != 0) {
				yield return StartCoroutine(Clk.WaitSeconds(spawnInterval));
			}
			
			anvils[i] = Instantiate(anvilPrefab, spawn_pos, Quaternion.identity) as GameObject;
			anvils[i].rigidbody.AddForce(Vector3.down * downwardsForce, ForceMode.VelocityChange);
			anvils[i].audio.PlayOneShot(fallingSound, 0.3f);
			// Anvils 1 and 4 get a backward push instead of a step right, so the next anvil drops
			// at the same x; five x positions cover seven anvils: -r, -0.5r, 0, 0.5r, r.
			if (i == 1 || i == 4) {
				anvils[i].rigidbody.AddForce(Vector3.forward * -3.0f, ForceMode.VelocityChange);
			} else {
				spawn_pos.x += spawnRadius * 0.5f;
			}
		}
		
		yield return StartCoroutine(Clk.WaitSeconds(despawnDelay));
		
		for (int i = 0; i < anvils.Length; i++) {
			Instantiate(smokePrefab, anvils[i].transform.position, Quaternion.identity);
			Destroy(anvils[i]);
		}
		
		Destroy(gameObject);
	}
}
