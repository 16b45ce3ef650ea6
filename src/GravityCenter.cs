/*
 * A floating gravity well that pulls or pushes rigidbodies through ActOnObject. The sign of
 * ForceMultiplier picks attraction or repulsion and a matching color pair. A state machine run
 * from Update moves it: Show lifts it from the hidden depth (EMERGING), then it hovers, pulses its
 * color and spins (ACTIVE), and Hide sinks it (DIVING) until HideImmediate deactivates it
 * (HIDDEN). While active it rerolls strength and polarity at each new wave. It starts hidden with
 * zero force and stands still while the game is paused.
 */
using UnityEngine;

public class GravityCenter : MonoBehaviour 
{
	/// <summary>
	/// NONE lasts only from Start's setup until HideImmediate; Update has no case for it.
	/// </summary>
	public enum GravityCenterState
	{
		HIDDEN,
		ACTIVE,
		DIVING,
		EMERGING,
		NONE,
	}
	private static GravityCenter _instance;
	public static GravityCenter Instance { get { return _instance; } }

	public ParticleSystem					InParticles;
	public ParticleSystem					OutParticles;
	public ParticleEmitter					SmokeParticle;
	public float							ForceMultiplier = 100.0f;
	public float							DistanceDampener = 1.0f;

	private float							_startingTime;
	private float							_yDelta;
	private float							_colorPhase;
	private Color							_lowColor;
	private Color							_highColor;
	private Vector3							_floatPhase;
	private Vector3							_floatDistance;
	private Vector3							_originalPosition;
	private int								_currentWave;
	private GravityCenterState				_state;

    private void Start()
    {
		_instance = this;
		// _colorPhase is the color pulse period in seconds. Each _floatPhase axis is half that
		// axis's hover period.
		_colorPhase = UnityEngine.Random.Range(2.0f, 3.0f);
		// Zero force selects the neutral color pair and gives no pull until a wave change sets a
		// real value.
		this.ForceMultiplier = 0.0f;
		this.AdjustColor();
		
		_floatPhase = new Vector3(UnityEngine.Random.Range(2.0f , 4.0f), UnityEngine.Random.Range(3.0f, 6.0f), UnityEngine.Random.Range(2.0f , 4.0f));
		_floatDistance = new Vector3(UnityEngine.Random.Range(0.1f, 0.6f), UnityEngine.Random.Range(0.3f , 0.9f), UnityEngine.Random.Range(0.1f , 0.4f));
		_originalPosition = this.transform.position;

		//this is so we don't float other guys (see update)
		this.gameObject.renderer.material = (Material) GameObject.Instantiate(this.gameObject.renderer.material);
		_startingTime = Time.time;
		// Taking the current wave here means polarity changes only from the next wave on.
		_currentWave = GameControl.instance.waveController.currentWave;
		_state = GravityCenterState.NONE;
		// Depth below the start height where the center sits while hidden; emerging and diving
		// travel this distance.
		_yDelta = 20.0f;

		HideImmediate();
    }
	void Update()
	{
		if ( PauseControl.instance.gamePaused  )
			return;

		switch(_state)
		{
		case GravityCenterState.EMERGING:
			this.EmergingUpdate();
			break;
		case GravityCenterState.DIVING:
			this.DivingUpdate();
			break;
		case GravityCenterState.ACTIVE:
			this.ActiveUpdate();
			break;
		case GravityCenterState.HIDDEN:
			this.HiddenUpdate();
			break;
		}
	}
	public void ReversePolarity()
	{
		// Flips attraction into repulsion and back. A zero multiplier stays zero.
		this.ForceMultiplier *= -1.0f;
		this.AdjustColor();
	}
	public void AdjustColor()
	{
		if (this.ForceMultiplier > 0.0f)
		{
			//positive is magenta and attracts
			this._lowColor = new UnityEngine.Color(0.75f, 0.0f, 0.75f);
			this._highColor = new UnityEngine.Color(1.0f, 0.25f, 1.0f);
		}
		else if (this.ForceMultiplier < 0.0f)
		{
			this._lowColor = new UnityEngine.Color(0.75f, 0.75f, 0.0f);
			this._highColor = new UnityEngine.Color(0.4f, 1.0f, 0.4f);
		}
		else
		{
			this._lowColor = new UnityEngine.Color(0.06f, 0.61f, 0.62f);
			this._highColor = new UnityEngine.Color(0.42f, 0.99f, 1.0f);
		}
	}

	public void ActOnObject(UnityEngine.GameObject o)
	{
		Vector3 dir = this.transform.position - o.transform.position;
		float dist = dir.magnitude;
		dir.Normalize();
		
		// Acceleration toward the center falls off with distance raised to DistanceDampener. For
		// example, multiplier 100, distance 4 and dampener 1 give 25 toward the center. A negative
		// multiplier pushes away, and ForceMode.Acceleration ignores the body's mass.
		float forceAmount = this.ForceMultiplier / Mathf.Pow(dist, this.DistanceDampener);
		Vector3 forceVec =  dir * forceAmount;
		o.rigidbody.AddForce(forceVec, ForceMode.Acceleration);
	}
	public void Hide()
	{
		// A center that is emerging or active switches to diving. One already hidden stays hidden.
		this.StopAllCoroutines();
		if (_state != GravityCenterState.HIDDEN)
		{
			this._state = GravityCenterState.DIVING;
		}
	}

    public void Show()
    {
		// Show only starts from HIDDEN, so a call while it is rising, active or diving does
		// nothing.
		if (this._state != GravityCenterState.HIDDEN)
			return;
		
		this.gameObject.SetActive(true);
		_state = GravityCenterState.EMERGING;
    }

	public void HideImmediate()
	{
		// Keeps x and z and sinks y to _yDelta below the start height.
		this.transform.position = new Vector3(this.transform.position.x , _originalPosition.y - this._yDelta, this.transform.position.z);
		// Inactive objects get no Update, so the center stays put until Show reactivates it.
		this.gameObject.SetActive(false);
		_state = GravityCenterState.HIDDEN;
	}

    void EmergingUpdate()
    {
    	float speed = 10.0f;
		float distanceLeft = _originalPosition.y - this.transform.position.y;
		// While more than 80% of the rise is left the speed falls linearly from 10 to 8; for the
		// last 80% it is a constant 10.
		if (distanceLeft / _yDelta > 0.8f)
		{
			speed = 10.0f - ((_yDelta - distanceLeft)/_yDelta) * 10.0f;
		}
		this.transform.position += Vector3.up * speed * Time.deltaTime;
		this.transform.rotation *= Quaternion.Euler(0.0f, (-2.0f)* Time.deltaTime, 0.0f);
		
		// Resetting _startingTime starts the hover sines at zero, so the position carries on
		// smoothly from _originalPosition.
		if (_originalPosition.y - this.transform.position.y < 0.05f)
		{
			this._startingTime = Time.time;
			_state = GravityCenterState.ACTIVE;
		}
    }
    void DivingUpdate()
    {
		this.transform.position += Vector3.down * 10.0f * Time.deltaTime;
		// Spin speed and direction follow ForceMultiplier, so a repelling center spins the other
		// way.
		this.transform.rotation *= Quaternion.Euler(0.0f, Time.deltaTime* this.ForceMultiplier * 0.15f, 0.0f);
		if (_originalPosition.y - this.transform.position.y > _yDelta)
		{
			this.HideImmediate();
		}
    }
    void ActiveUpdate()
    {
		var elapsedTime = Time.time - _startingTime;

		var colorTo = elapsedTime / _colorPhase;
		// |sin| repeats every _colorPhase seconds. With 2.5, the color reaches the high color at
		// 1.25 s and is back at the low color at 2.5 s.
		colorTo = Mathf.Abs(Mathf.Sin(colorTo * Mathf.PI));
		var col = Color.Lerp(_lowColor, _highColor, colorTo);
		// Easing from the material's current color by deltaTime·2 smooths jumps when the color
		// pair changes.
		col = Color.Lerp(this.gameObject.renderer.material.GetColor("_Color"), col, 
		                 Time.deltaTime * 2.0f);
		this.gameObject.renderer.material.SetColor("_Color",col);

		var hover = new Vector3(elapsedTime / _floatPhase.x, 
		                        elapsedTime / _floatPhase.y , 
		                        elapsedTime / _floatPhase.z);
		// Each axis swings ±_floatDistance with a period of twice its _floatPhase.
		hover = new Vector3(Mathf.Sin(hover.x * Mathf.PI) , 
		                    Mathf.Sin(hover.y * Mathf.PI) , 
		                    Mathf.Sin(hover.z * Mathf.PI));

      	this.transform.position = _originalPosition + 
      		new Vector3(hover.x * _floatDistance.x, hover.y * _floatDistance.y, hover.z * _floatDistance.z);
      		
		this.transform.rotation *= Quaternion.Euler(0.0f, Time.deltaTime* this.ForceMultiplier * 0.15f, 0.0f);

		// This is the controls for changing the polarity
		if ( _currentWave != GameControl.instance.waveController.currentWave)
		{
			_currentWave = GameControl.instance.waveController.currentWave;
			// At wave 5 the magnitude range is 20 to 50. Multiplying by a random -1 to 1 then
			// picks the sign and can shrink the value toward zero, so polarity is random each
			// wave.
			ForceMultiplier = UnityEngine.Random.Range(15.0f + _currentWave * 1.0f, 
			                                           5.0f * _currentWave * 2.0f);
			ForceMultiplier *= UnityEngine.Random.Range(-1.0f , 1.0f);
			AdjustColor();
		}
    }
    void HiddenUpdate()
    {
    }
}
