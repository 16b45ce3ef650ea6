/*
 * Hovers a powerup coin at a target height with spring-like forces until a timer or a cannonball
 * hit lets it fall. A hit hands the powerup info to the game, plays a pickup or slots-full sound,
 * then after a delay swaps the coin for smoke. The alive flag gates the hover forces, and the hit
 * flag makes the pickup happen once.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class PowerupScript : MonoBehaviour {
	public float target_y;
	public GameObject pickup_effect;
	public float duration;
	public GameObject powerupInfo;
	public float spinSpeed;
	public float disappearDelay;
	
	public AudioClip pickupSound;
	public AudioClip slotsFullSound;
	
	public GameObject smokePrefab;

	public Mesh DefaultMesh;
	
	bool hit;
	bool alive = true;
	
	public void Start() {
		rigidbody.AddTorque(Vector3.up * spinSpeed, ForceMode.VelocityChange);
		// The configured height is offset by the bridge height, so target_y is relative to the
		// bridge.
		target_y += BridgeCreator.bridgeHeight;
		// After duration seconds, dropDown clears alive and the constraints, ending the hover so
		// the coin falls freely.
		Clk.Invoke( this, dropDown, duration );
	}
	
	void dropDown() {
		alive = false;
		rigidbody.constraints = RigidbodyConstraints.None;
	}
	
	public void FixedUpdate() {
		if ( !alive ) { return; }
		float diff = target_y - transform.position.y;
		// Within one unit of the target, upward acceleration is proportional to the gap: 0.5 below
		// gives 1000 times deltaTime. Farther away, it steers vertical velocity toward +10 or -10
		// with a gain of 300.
		if (Mathf.Abs( diff ) <= 1f) {
			float springForce = diff * 2000.0f;
			rigidbody.AddForce(Vector3.up * Time.deltaTime * springForce, ForceMode.Acceleration);
		} else {
			float speedDiff = 10 - rigidbody.velocity.y;
			if ( diff < 0 ) {
				speedDiff = -10 - rigidbody.velocity.y;
			}
			rigidbody.AddForce( Vector3.up * Time.deltaTime * speedDiff * 300.0f, ForceMode.Acceleration);
		}
		
		//if we have a parent and it is a boat, maintain the same x and z position.
		if ( transform.parent != null && transform.parent.name.Contains("boat") )
		{
			// Zeroing local x and z keeps the coin centred on its boat parent, so only its height
			// changes.
			transform.localPosition = new Vector3( 0, transform.localPosition.y, 0 );
		}
	}
	
	IEnumerator disappear() {
		yield return StartCoroutine( Clk.WaitSeconds(disappearDelay) );
		
		Instantiate(smokePrefab, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	
	public void OnCollisionEnter( Collision col ) {
		if ( !hit && col.gameObject.CompareTag("cannonball") ) {
			alive = false;
			hit = true;
			Instantiate( pickup_effect, transform.position, Quaternion.identity );

			// Play pick up sounds
			if (GameControl.instance.PowerupCollected( powerupInfo, gameObject))
			{
				GetComponent<AudioSource>().PlayOneShot(pickupSound);
				MissionsControl.Instance.OnPowerupPicked(powerupInfo.GetComponent<PowerupBase>().id);
			}
			else
			{
				GetComponent<AudioSource>().PlayOneShot(slotsFullSound);
			}
			
			HudController.instance.UpdateScore(0f, true);
			// With its constraints freed, the hit coin tumbles while disappear waits
			// disappearDelay before smoke and destruction.
			rigidbody.constraints = RigidbodyConstraints.None;

			PowerupSparkleHelper helper = GetComponent<PowerupSparkleHelper>();
			if ( helper != null) {
				helper.StopEmitting();	
			}
			
			StartCoroutine( disappear() );

			col.gameObject.SendMessage("MsgHitPickup", null, SendMessageOptions.DontRequireReceiver);
		}
		// This runs on every collision, not only on cannonball hits.
		HudController.instance.UpdatePowerUps();
	}
	
}
