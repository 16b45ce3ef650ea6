/*
 * Makes a treasure enemy pulse its materials and, when hurt, burst out coins and award money. A
 * hurt message starts a coin burst at most once per 0.2 second window, and each burst raises the
 * reward by two.
 */
using UnityEngine;
using System.Collections;

public class TreasureEnemy : MonoBehaviour {
	public GameObject coinObject;
	public float coinForceMin;
	public float coinForceMax;
	public float coinSpinMin;
	public float coinSpinMax;
	
	public float coinOutwardsForce;
	
	public int coinsAwarded = 2;
	bool canShowAgain = true;
	
	// Use this for initialization
	void Start () {
		// Per-renderer material copies keep the _Blend pulse from changing shared material assets
		// used by other objects.
		foreach ( Renderer r in GetComponentsInChildren<Renderer>() ) {
			Material[] materials = r.sharedMaterials;
			for ( int i = 0; i < materials.Length; ++i ) {
				materials[i] = (Material)Instantiate(materials[i]);
			}
			r.materials = materials;
		}
	}

	// Update is called once per frame
	void Update () {
		// The factor sweeps from 1 to 0 and back every pi/1.5, about 2.09 seconds, and is 1 at
		// time zero.
		float blendFactor = 1.0f - Mathf.Abs( Mathf.Sin(Time.time * 1.5f ));
		foreach ( Renderer r in GetComponentsInChildren<Renderer>() ) {
			foreach ( Material m in r.materials ) {
				m.SetFloat("_Blend", blendFactor);
			}
		}
	}
	
	void MsgEnemyHurt( EnemyBase enemy ) {
		if ( canShowAgain ) {
			canShowAgain = false;
			StartCoroutine( MsgEnemyDie( enemy ) );
		}
		
		// Life is added on every hurt message, including those that arrive while no burst can
		// start.
		enemy.life++;
	}
	
	IEnumerator MsgEnemyDie( EnemyBase enemy ) {
		int coinsToShow = coinsAwarded;
		
		// The burst is capped at ten coins: with coinsAwarded at 14, ten coins appear and then 16
		// is sent to the HUD.
		if ( coinsToShow > 10 )
			coinsToShow = 10;
				
		for (int i = 0; i < coinsToShow; i++) {
			GameObject go        = (GameObject)Instantiate( coinObject, transform.position, Quaternion.AngleAxis( Random.value*360.0f, Vector3.up )  );
			
			Rigidbody rb 		    = go.rigidbody;
			
			Vector2 random_dir = Random.insideUnitCircle * coinOutwardsForce;
			rb.AddForce( new Vector3( random_dir.x, Random.Range( coinForceMin, coinForceMax ), random_dir.y), ForceMode.Impulse);
			rb.AddTorque( Vector3.up * Random.Range( coinSpinMin, coinSpinMax ), ForceMode.Impulse); //add some spin
		}
		
		coinsAwarded+=2;		
		HudController.instance.UpdateMoney(coinsAwarded);
		
		foreach ( Renderer r in GetComponentsInChildren<Renderer>() ) {
			foreach ( Material m in r.materials ) {
				m.SetFloat("_Blend", 0.0f);
			}
		}
		
		// canShowAgain stays false for 0.2 seconds, so hurt messages in that window spawn no
		// coins.
		yield return new WaitForSeconds(0.2f);
		
		canShowAgain = true;
		
	}
}
