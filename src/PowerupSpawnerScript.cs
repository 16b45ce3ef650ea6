using UnityEngine;
using System.Collections;

public class PowerupSpawnerScript : MonoBehaviour {
	
	public float spawnAreaWidth;
	public GameObject powerupObject;
	
	public float spawnInterval;
	
	public static int CoinsBetweenPowerups = 5; // How many coins to collect before making a powerup spawn
	public int CoinsBeforePW = 5;
	public GameObject anvilObject;
	public static PowerupSpawnerScript instance = null;
	
	GameObject powerupCoin;

	void OnEnable()
	{
		instance = this;
	}
	
	void OnDisable()
	{
		instance = null;
	}
	
	public void Start() {
		// The static copy lets other scripts read the per-scene value.
		CoinsBetweenPowerups = CoinsBeforePW;
		// Divides the interval by CoinsBeforePW+1; example: 60 s with 5 gives a spawn every 10 s.
		// Running Start twice would divide again.
		spawnInterval /= (CoinsBeforePW+1);
		StartCoroutine( spawnPowerupLoop() );
	}
	
	public void OnDrawGizmosSelected() {
		//draw green line
		Vector3 l = transform.position, r = transform.position;
		// Unlike EnemySpawnArea, the full width lies on each side, matching the Random.Range used
		// in spawnPowerupLoop.
		l.x -= spawnAreaWidth;
		r.x += spawnAreaWidth;
		
		Gizmos.color = Color.green;
		Gizmos.DrawLine( l, r );
	}
	
	IEnumerator spawnPowerupLoop() {
		
		yield return StartCoroutine( Clk.WaitSeconds(spawnInterval));
		
		while( true ) {
			Vector3 pos = transform.position;
			pos.x += Random.Range( -spawnAreaWidth, spawnAreaWidth);
			powerupCoin = (GameObject)Instantiate( powerupObject, pos, transform.rotation);
			
			//if we are on a boat, make sure to parent the coin to that boat
			if ( transform.parent.name.Contains( "boat" ) )
			{
				powerupCoin.transform.parent = transform.parent;
			}
			
			yield return StartCoroutine( Clk.WaitSeconds(spawnInterval));
		}
	}
}
