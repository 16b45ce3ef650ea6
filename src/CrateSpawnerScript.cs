/*
 * Spawns a crate every spawnInterval seconds at a random x within spawnAreaWidth of this object,
 * keeping its y, z and rotation. It draws that span as a red line in the editor.
 */
using UnityEngine;
using System.Collections;

public class CrateSpawnerScript : MonoBehaviour {
	public float spawnAreaWidth;
	public GameObject crateObject;
	public float spawnInterval;
	
	public void Start() {
		StartCoroutine(spawnPowerupLoop());
	}
	
	public void OnDrawGizmos() {
		Vector3 from = transform.position;
		Vector3 to = transform.position;
		from.x -= spawnAreaWidth;
		to.x += spawnAreaWidth;
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(from, to);
	}
	
	IEnumerator spawnPowerupLoop() {
		while(true) {
			yield return StartCoroutine( Clk.WaitSeconds(spawnInterval) );
			SpawnCrate() ;
		}
	}
	
	public GameObject SpawnCrate() {
		Vector3 position = transform.position;
		// The float overload of Random.Range can return either end, so crates fall across a span
		// twice spawnAreaWidth wide.
		position.x += Random.Range(-spawnAreaWidth, spawnAreaWidth);
		return Instantiate(crateObject, position, transform.rotation) as GameObject;
	}
}
