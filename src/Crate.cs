/*
 * A parachuting supply crate that reacts to the first object tagged cannonball that strikes it. It
 * hands its powerup to GameControl, then shows that powerup's image and localized description if a
 * slot was free, or plays a full-slots sound if not. It then releases its parachute, stops its
 * sparkles, tells the cannonball it hit a pickup, and notifies missions and the HUD. After
 * disappearDelay seconds it leaves smoke and removes itself.
 */
using UnityEngine;
using System.Collections;

public class Crate : MonoBehaviour {
	
	public GameObject pickupEffect;
	public GameObject powerupInfo;

	public AudioClip pickupSound;
	public AudioClip slotsFullSound;
	
	public GameObject sparklesPrefab;
	public GameObject smokePrefab;
		
	public GameObject ropes;
	public Transform parachute;
	public float disappearDelay = 5.0f;
	private bool hit = false;
	
	private GameObject sparkles;

	private UISprite sprite;
	private UILabel label;
	
	//Sets up everything for the crates powerups and its images
	public void Start() {
		sprite = GameControl.instance.crateImage.FindChild("Sprite").GetComponent<UISprite>();
		label = GameControl.instance.crateImage.FindChild("Description").GetComponent<UILabel>();

		sparkles = Instantiate(sparklesPrefab) as GameObject;
		FollowAndRotate follow = sparkles.GetComponent<FollowAndRotate>();
		follow.followTarget = transform;
		// The powerup is chosen once, when the crate starts.
		powerupInfo = GameControl.instance.GetRandomCratePowerup();
	}
	
	public void OnDestroy() {
		// The sparkles are a separate object that follows the crate, so they are removed with it.
		Destroy(sparkles);
	}
	
	IEnumerator disappear() {
		yield return StartCoroutine( Clk.WaitSeconds(disappearDelay) );
		
		Instantiate(smokePrefab, transform.position, Quaternion.identity);
		
		Destroy(gameObject);
	}
	
	public void OnCollisionEnter(Collision col) {
		// The hit flag lets only the first cannonball collision count.
		if(hit) {
			return;
		}
		
		if(!hit && col.gameObject.CompareTag("cannonball")) {
			hit = true;
			
			//play pickup effect
			Instantiate(pickupEffect, transform.position, Quaternion.identity);
			
			//picked up
			bool success = GameControl.instance.PowerupCollected(this.powerupInfo, this.gameObject);
			if(success) {
				GetComponent<AudioSource>().PlayOneShot(pickupSound);

				// The sprite name is the powerup's name with "Info" removed, and the label key is
				// "CRATE_IMAGE_" plus the upper-cased name.
				sprite.spriteName = powerupInfo.name.Replace("Info", string.Empty);
				label.text = Localization.Get("CRATE_IMAGE_" + powerupInfo.name.ToUpper());
			
				GameControl.instance.crateImage.gameObject.SetActive(true);
			} else {
				GetComponent<AudioSource>().PlayOneShot(slotsFullSound);
			}
			
			//Update the display

			
			HudController.instance.UpdateScore(0, true);
			
			sparkles.particleEmitter.emit = false;
		
			//release the chute
			Destroy(ropes);
			// Removing the ropes and joint and reparenting the parachute lets the chute drift off
			// on its own.
			Destroy(GetComponent<FixedJoint>());
			parachute.parent = transform.parent;
		
			StartCoroutine(disappear());
		
			//get rid of the cannonball
			col.gameObject.SendMessage("MsgHitPickup", null, SendMessageOptions.DontRequireReceiver);
			
			MissionsControl.Instance.OnCratePicked();

			HudController.instance.UpdatePowerUps();
		}
	}
}
