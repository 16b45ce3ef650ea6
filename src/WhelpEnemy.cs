using UnityEngine;
using System.Collections;

public class WhelpEnemy : MonoBehaviour 
{
	public float MinDistance;	//the closest to the player this enemy will go
	
	public float StunDuration;	//duration of the stun when colliding with the cannon and cannonballs
	public ParticleSystem StunParticles; //reference to the collision particle system
	
	public GameObject FireballPrefab;	//reference to the fireball
	public GameObject FireballInstance;	//the created instance of the fireball
	public GameObject SmokeParticle; //smoke prefab that needs to be explated when the whelp dies
	
	/// <summary>
	/// Derived each hovering frame from the idle animation time, so it is recomputed rather than
	/// accumulated.
	/// </summary>
	private float _angle; //goes from 0-2Pi, used to understand how far along in the sinusoid the Whelp currently is (read: how high up the whelp should be)
	
	private Transform _targetTransform; //the enemy's target's transform to easily get to it.
	
	
	[HideInInspector]
	public Transform Target
	{
		get
		{			
			return this._targetTransform;
		}
		
		// Assigning a target snaps position and rotation onto it at once; assigning null leaves
		// the whelp where it is.
		set
		{
			this._targetTransform = value;
			//if true, then set our position to the target's position directly (usually done only the first time Target is set)
			if (this._targetTransform != null)
			{
				this.transform.position = this._targetTransform.position;
				this.transform.rotation = this._targetTransform.rotation;
			}
		}
	}
		
	private bool _stunned;	//whether or not the whelp has collided with something and now cannot move or fire
	private float _stunStart;	//the time when the whelp first collided with something, and stun time became true
	
	public AudioSource SoundEmitter = null;
	public AudioClip[] SpawnSounds = null;
	public AudioClip[] HitSounds = null;
	public AudioClip[] AttackSounds = null;
	public AudioClip[] DeathSounds = null;
	
	// Use this for initialization
	void Start () {
		StartCoroutine( SpawnCrt() );
	}
	
	private IEnumerator SpawnCrt() {
		yield return StartCoroutine( Clk.WaitSeconds(2.0f) );

		//When appearing on the level:
		PlayRandomSound(SpawnSounds);
	}
	
	void PlayRandomSound(AudioClip[] sounds) {
		// Picks a random clip; Range with ints excludes the upper bound, so every index is valid,
		// but an empty array would fail here.
		SoundEmitter.PlayOneShot( sounds[UnityEngine.Random.Range( 0, sounds.Length )] );
	}
	
	public void DisplayTooltip()
	{
		string tipKey = "shownEnemyTip_WhelpMedieval";

		// Only records that the tip was seen; the key is stored as 1 once and left alone
		// afterwards.
		if (PlayerPrefs.GetInt(tipKey,  0) != 1)
		{
		 	PlayerPrefs.SetInt( tipKey, 1);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// While paused the whelp neither moves, hovers nor recovers from stun.
		if ( PauseControl.instance.gamePaused )
		{
			return;
		}
		
		if ( _stunned == true )
		{
			//check if we should still be stunned (duration has elapsed)
			_stunned = (Time.time - _stunStart <= StunDuration);
			
			//if we are no longer stunned, resume the movement animation
			if ( _stunned == false && animation["idle"].enabled == false )
				animation.CrossFade("idle");
		}
		
		if ( this._targetTransform != null && _stunned == false ) 
		{
			//check if we should move closer to the target (if the distance between us and our target is greater
			//than MinDistance, we should continue to move closer, otherwise remain static and attack
			if ( Vector3.Distance( this.transform.position, this._targetTransform.position) > MinDistance )
			{
				//lerp our position to our target's position
				this.transform.position = Vector3.Lerp( 	
					this.transform.position, 
					this._targetTransform.position,
					Time.deltaTime);
			}
				
			// X rotation is dropped so the whelp does not pitch with its target.
			Quaternion targetRotation = Quaternion.Euler(0, _targetTransform.rotation.eulerAngles.y, 
				_targetTransform.rotation.eulerAngles.z);
			
			//lerp our rotation to match our target's, but only allow our local y and z values to change (do not adjust x).
			this.transform.rotation = Quaternion.Lerp ( 
				this.transform.rotation,
				targetRotation,
				Time.deltaTime);
			
		
			//hover along the sinusoid only while the idle animation is playing
			if ( animation.IsPlaying("idle") == true )
			{
				//get reference to our current animation state of idle.
				AnimationState state = animation["idle"];
				
				//one hover cycle lasts half of the idle animation
				float part = state.length / 2.0f;
				
				//adjust _angle to reflect how far we are into the current hover cycle. This is used to place us in our sinusoid.
				//multiply by 2 * Pi to cover the whole sin wave
				_angle = (Mathf.Repeat( state.time , part) / part) * 2 * Mathf.PI;
				
				//move our whelp along on his y axis according to the sinusoid, but only a small part of it so we can see it hover
				//up and down.
				this.transform.position += new Vector3( 0.0f, 3, 0.4f ) * Mathf.Sin( _angle ) * Time.deltaTime;
			
			}
		
			
		}
	}
	
	void OnCollisionEnter( Collision col )
	{
		// A collision during stun neither restarts the timer nor replays effects.
		if ( _stunned == false )
		{
			_stunned = true;
			StunParticles.Play();	//play our particle system
			_stunStart = Time.time;	//get the current time. Our stun duration will be elapsed when Time.time - _stunStart >= StunDuration
			
			//go to our "stun" animation
			animation.CrossFade("stun");

			//play a hit sound
			PlayRandomSound(HitSounds);
		}
	}
	
	
	// Starts a fireball attack unless the whelp is stunned
	public void ThrowFireball()
	{
		//if this enemy has been stunned, then do not throw a fireball, as this enemy should no longer do anything
		if ( _stunned )
			return;
		
		//call our coroutine crt, move us towards the player,
		//create the fireball when we are close enough to the player, and
		//eventually fly away
		StartCoroutine( ThrowFireballCrt() );
	}
	
	IEnumerator ThrowFireballCrt()
	{
		
		// Clearing the target stops Update from steering toward it while the attack moves the
		// whelp toward the cannon.
		Transform cachedTarget = this._targetTransform;
		//make sure to remove our target, so that the enemy can move towards the cannon, instead of towards the chest.
		//we will restore our target when we are done attacking the cannon.
		this._targetTransform = null;
		
		Transform cannonTransform = GameControl.instance.cannon.transform;
		
		//get the normalized direction of the player from this whelp's current position.
		Vector3 directionToPlayer = (cannonTransform.position - this.transform.position).normalized;
		
		//time at beginning of loop
		float loopStart = Time.time;
		bool animPlayed = false;
		
		//Manually spawn the fire through the BombThrower Component
		BombThrower thrower = GetComponent<BombThrower>();
		// The bomb is created before approaching and only released after a second, so it is
		// carried during the approach.
		thrower.ManuallyCreateBomb();
		
		//move us towards the player until we are close enough and have attacked the player (a second in), even if we started close
		while ( Vector3.Distance(cannonTransform.position, this.transform.position) > 15f || !animPlayed )
		{
			// Uses the fixed step because the loop advances once per fixed frame.
			float deltaTime = Time.fixedDeltaTime;
			
			//lerp our position towards our target, which is the cannon
			this.transform.position = Vector3.Lerp( this.transform.position, cannonTransform.position, deltaTime / 5f);
			
			//make our rotation match that of the directionToPlayer vector, and lerp the transition
			this.transform.rotation = Quaternion.Lerp( 
				this.transform.rotation,
				Quaternion.LookRotation(directionToPlayer),
				deltaTime / 2f);
			
			//check if a second has elapsed, and the animation has not been played yet
			if ( Time.time - loopStart >= 1 && !animPlayed)
			{
				// Release happens at most once and only while not stunned.
				if ( _stunned == false )
				{					
					PlayRandomSound(AttackSounds);
					
					//play our attack animation
					animation.CrossFade("attack");
					
					animPlayed = true;

					//Manually release the fire through the BombThrower Component
					thrower.ManuallyReleaseBomb();
				}
			}
			// Stun is checked after each step; when stunned the bomb drops and the target is not
			// restored, since the coroutine ends here.
			yield return StartCoroutine ( Clk.WaitFixedFrame() );

			//Make sure we no longer go towards the player if we have been stunned,
			//and make the bomb fall to the ground
			if ( _stunned )
			{
				thrower.ManuallyFall();
				yield break;
			}
		}
		
		// Target is only restored when the attack reached the cannon unstunned.
		if ( _stunned == false )
		{
			//reset our target to our cached target, so that we can move towards our target
			//in the update() function again, since we can no longer attack.
			this._targetTransform = cachedTarget;
		}
		
		//wait 2 seconds to give the player a chance to hit our enemy with cannonball
		yield return StartCoroutine( Clk.WaitSeconds( 2.0f ) );
		
		//return to our idle animation, since we have stopped attacking
		animation.CrossFade("idle");
	}
	
	
	public void Disappear()
	{
		//When disapearing from the level:
		PlayRandomSound(DeathSounds);
		
		//Instantiate the smoke prefab
		Instantiate( SmokeParticle, this.transform.position + (this.transform.up * 1.8f), Quaternion.identity );
			
		//destroy our gameobject as we are fully defeated.
		Destroy(this.gameObject);
	}
}
