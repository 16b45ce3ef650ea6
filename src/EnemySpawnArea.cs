/*
 * Describes a horizontal spawn strip centred on the object, giving random points and x bounds
 * along world x and drawing the strip in the editor.
 */
using UnityEngine;

public class EnemySpawnArea : MonoBehaviour {
	public float spawnAreaWidth;
		
	public Vector3 GetRandomPoint() {
		// Random.value minus 0.5 lies in [-0.5, 0.5], so a width of 10 puts points within 5 units
		// of the centre.
		return transform.position + (Random.value-0.5f)*spawnAreaWidth*Vector3.right;
	}
	
	public float MinX() {
		return transform.position.x - spawnAreaWidth/2.0f;
	}
	
	public float MaxX() {
		return transform.position.x + spawnAreaWidth/2.0f;
	}
	
	public void OnDrawGizmos() {
		//draw black line
		Vector3 l = transform.position, r = transform.position;
		l.x -= spawnAreaWidth/2.0f;
		r.x += spawnAreaWidth/2.0f;
		
		Gizmos.color = Color.black;
		Gizmos.DrawLine( l, r );
	}
}
