/*
 * Bobs a chest around its Start local position the same way BoatSway does, skipping steps while
 * the game is paused, and adds a dip when Dip is called. Dip emits wave particles and stamps the
 * current time. FixedUpdate then lays a 0.6 s downward pulse on top of the sway.
 */
using UnityEngine;

public class Chest : MonoBehaviour {
		
	public GameObject		AttachPoint;
	public Transform		HiddenPoint;

	public Vector3 translateRange = new Vector3(0.1f, 0.1f, 0.1f);
	public float rotateRange = 40.0f;
	public float yRotation = 0.0f;
	public float minRate = 0.1f;
	public float maxRate = 1.0f;
	public ParticleSystem WaveParticles;

	private Vector3 translatePhase;
	private float rotatePhase;
	private Vector3 translateRate;
	private float rotateRate;
	private Vector3 initialEulerAngles;
	private Vector3 initialPosition;
	private float _dipAmount;
	/// <summary>
	/// -1 means no dip is running. FixedUpdate sets it back to -1 once a dip has ended.
	/// </summary>
	private float _timeToDip = -1;
	private Vector3	_topPosition;

	void Start()
	{
		this.translatePhase = new Vector3(
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI),
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI),
			UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI));
		
		this.rotatePhase = UnityEngine.Random.Range(0.0f, 2.0f * Mathf.PI);
		
		this.translateRate = new Vector3(
			UnityEngine.Random.Range(minRate, maxRate),
			UnityEngine.Random.Range(minRate, maxRate),
			UnityEngine.Random.Range(minRate, maxRate));

		this.rotateRate = UnityEngine.Random.Range(minRate, maxRate);
		
		// The position is local, so the sway is relative to the parent and moves with it.
		initialPosition = this.transform.localPosition;


	}
	void FixedUpdate()
	{
		if ( PauseControl.instance.gamePaused )
			return;
			
		this.translatePhase.x += Time.fixedDeltaTime * this.translateRate.x;
		this.translatePhase.y += Time.fixedDeltaTime * this.translateRate.y;
		this.translatePhase.z += Time.fixedDeltaTime * this.translateRate.z;
		this.rotatePhase += Time.fixedDeltaTime * this.rotateRate;
		
		var translation = new Vector3(
			Mathf.Sin( this.translatePhase.x),
			Mathf.Sin( this.translatePhase.y),
			Mathf.Sin( this.translatePhase.z));
		translation.Scale(this.translateRange);

		
		var rotation = Mathf.Sin( this.rotatePhase) * this.rotateRange;
		
		
		if ( _timeToDip > 0 )
		{
			var dipOffset = 0.0f ;
			// The first 0.2 s drop along a quarter sine to -_dipAmount, and the next 0.4 s rise
			// back along a quarter cosine to 0. With dipAmount 0.5, at 0.1 s the offset is
			// sin(π/4)·-0.5 ≈ -0.35.
			if ( Time.time - _timeToDip < 0.2f )
			{
				dipOffset = Mathf.Sin((Time.time - _timeToDip) / 0.2f * Mathf.PI / 2.0f) * -_dipAmount;
			}
			else if ( Time.time - _timeToDip  < 0.6f )
			{
				dipOffset = Mathf.Cos((Time.time - _timeToDip - 0.2f ) / 0.4f * Mathf.PI / 2.0f)* -_dipAmount;
			}
			else 
			{
				_timeToDip = -1;
			}
			translation += new Vector3(0.0f , dipOffset , 0.0f);
		}

		this.transform.localPosition = initialPosition + translation;
		this.transform.localEulerAngles = new Vector3(0.0f, this.yRotation, rotation);
	}

	public void Dip(float dipAmount)
	{
		// Emits 64 particles per unit of dip, truncated, so dipAmount 0.5 emits 32. A new Dip
		// restarts the curve from zero.
		this.WaveParticles.Emit((int)(64.0f * dipAmount));
		this._dipAmount = dipAmount;
		_timeToDip = Time.time;
	}
}
