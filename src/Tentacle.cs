/*
 * Moves a tentacle through a state machine run by Update. Show and Hide only set a PREP state; the
 * PREP step sets the direction and switches to the matching moving state. Emerging, cycling and
 * diving then run each frame until the next change. While cycling, the tentacle slides between
 * TentacleBoundaries' Left and Right at a random speed, and OnHit queues short dives below its
 * surfaced height. All movement stops while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tentacle : MonoBehaviour 
{
	public enum MoveState 
	{
		NONE,
        HIDDEN,
        PREP_EMERGE,
        EMERGING,
        PREP_DIVE,
        DIVING,
        PREP_CYCLE,
        CYCLING
		
	}

	public GameObject		TentacleBody;
	public ParticleSystem Splash;
	public AudioClip		SplashSound;
	public AudioClip[]		HitSounds;
	public float				MaxSpeedMag;
	public float Acceleration;


	private Vector3			_velocity;
	private Vector3			_dir;
	private MoveState _state;
	private float _yDelta;
	private TentacleBoundaries _boundaries;
	private bool _ranStart;
	private bool _hideAfterStart;
	
	//microdive shit
	private Queue<float>	_microDiveEvents;

	

	void Start()
	{
		_boundaries = TentacleBoundaries.instance;
		// _dir is still the zero vector here, so the velocity starts at zero; PrepCycle sets the
		// real one.
		_velocity = _dir * UnityEngine.Random.Range(0.6f * MaxSpeedMag, MaxSpeedMag);;
		// The height above Bottom at Start is the surfaced height that emerging climbs back to.
		_yDelta = this.transform.position.y - _boundaries.Bottom.y;
		_state = MoveState.NONE;
		_ranStart = true;
		_microDiveEvents = new Queue<float>();


		// Carries out a HideImmediate that was called before Start had run.
		if ( _hideAfterStart ) 
		{
			HideImmediate();
		}
	}

	void Update()
	{
		if ( PauseControl.instance.gamePaused  )
			return;

		switch (_state)
		{
		case MoveState.HIDDEN:
			break;
		case MoveState.PREP_CYCLE: 
			this.PrepCycle();
			break;
		case MoveState.CYCLING:
			this.CycleUpdate();
			break;
		case MoveState.PREP_DIVE:
			this.PrepDive();
			break;
		case MoveState.DIVING:
			this.DivingUpdate();
			break;
		case MoveState.PREP_EMERGE:
			this.PrepEmerge();
			break;
		case MoveState.EMERGING:
			this.EmergingUpdate();
			break;
		}
	}

	void CycleUpdate()
	{
		// Turning only when past a bound and still heading outward keeps the tentacle from
		// flipping every frame while it is outside.
		if ( (transform.position.x < _boundaries.Left.x && _dir.x < 0) || 
		    (transform.position.x > _boundaries.Right.x && _dir.x > 0)	)
		{
			_dir *= -1;
			_velocity = _dir * UnityEngine.Random.Range(0.6f * MaxSpeedMag, MaxSpeedMag);
		}

		this.transform.position += _velocity * Time.deltaTime;

		if ( _microDiveEvents.Count != 0)
		{ 
			if (Time.time < _microDiveEvents.Peek() )
			{
				// A queued micro-dive sinks the tentacle at 2 units/s until its end time. Once
				// that time passes, the dive is dequeued and the next one takes over.
				this.transform.position += Time.deltaTime * Vector3.down * 2.0f;
			}
			else 
			{
				_microDiveEvents.Dequeue();
			}
		}
		else if (this.transform.position.y - _boundaries.Bottom.y <  _yDelta)
		{
			// With no dives queued, the tentacle rises back at 2 units/s toward the surfaced
			// height.
			this.transform.position += Time.deltaTime * Vector3.up * 2.0f;
		}
	}

	void DivingUpdate()
	{
		if (this.transform.position.y - _boundaries.Bottom.y > 0.0f)
		{
			// Here _velocity holds this frame's displacement at 4 units/s, not a per-second rate.
			_velocity = Vector3.down * Time.deltaTime * 4.0f ;
			this.transform.position += _velocity;
		}
		else 
		{
			_state = MoveState.HIDDEN;
			// While inactive it gets no Update, so it stays hidden until Show reactivates it.
			this.gameObject.SetActive(false);
		}
	}

	void EmergingUpdate()
	{
		if (this.transform.position.y - _boundaries.Bottom.y < _yDelta)
		{
			_velocity = Vector3.up * Time.deltaTime * 4.0f;
			this.transform.position += _velocity;
		}
		else 
		{
			_state = MoveState.PREP_CYCLE;
		}
	}
	void PrepDive()
	{
		_dir = Vector3.down;
		_state = MoveState.DIVING;
	}

	void PrepEmerge()
	{
		_dir = Vector3.up;
		_state = MoveState.EMERGING;
		
		if (!this.gameObject.activeSelf)
			this.gameObject.SetActive(true);
	}

	void PrepCycle()
	{
		_dir = (UnityEngine.Random.value > 0.5f) ? Vector3.right : Vector3.left;
		_velocity = _dir * UnityEngine.Random.Range(0.6f * MaxSpeedMag, MaxSpeedMag);
		_state = MoveState.CYCLING;

		Splash.enableEmission = true;
	}

	public void Show()
	{
		_state = MoveState.PREP_EMERGE;
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		_state = MoveState.PREP_DIVE;
	}

	public void OnHit()
	{
		// Random.Range with ints excludes the maximum, so any entry of HitSounds can be picked.
		this.GetComponent<AudioSource>().PlayOneShot(HitSounds[UnityEngine.Random.Range(0, HitSounds.Length)]);
		
		var diveStart = Time.time;
		if (_microDiveEvents.Count != 0)
		{
			// Each hit extends from the end time of the head dive. A hit at 10 s queues 11.2;
			// another at 10.5 s queues 12.4, so sinking lasts until 12.4 s.
			diveStart = _microDiveEvents.Peek();
		}
		_microDiveEvents.Enqueue( diveStart + 1.2f );

	}

	public void HideImmediate()
	{
		if (_state == MoveState.HIDDEN)
			return;

		if ( !_ranStart )
		{
			_hideAfterStart = true;
			return;
		}

		_state = MoveState.HIDDEN;
		// Drops the tentacle by the surfaced height, turns its splash off and deactivates it.
		this.transform.position += _yDelta * Vector3.down;
		this.Splash.enableEmission = false;
		this.gameObject.SetActive(false);
	}

}
