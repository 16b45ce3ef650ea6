/*
 * Controls an octopus that surfaces with two tentacles and later dives. On each wave start, if
 * JumpingChests shows its chests, a surfaced octopus dives and no spawn happens. Otherwise a
 * hidden octopus spawns on wave 1, or with a chance of wave/25. A spawn waits a random moment,
 * rises over 3 s and dives again 15 to 40 s later. Show and Hide move OctopusBody, play sound and
 * animation, and forward to both tentacles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Octopus : MonoBehaviour 
{
	public GameObject		OctopusBody;
	public ParticleSystem OctopusSplash;
	public Tentacle FrontTentacle;
	public Tentacle BackTentacle;
	public AudioClip		DiveSound;
	public AudioClip		SpawnSound;
	public GameObject		ObjectToAnimate;

	private bool			_hidden;
	private Vector3			_hiddenPos;
	private Vector3			_shownPos;

	private void Awake()
	{
		_hidden = true;
		_shownPos = new Vector3(this.OctopusBody.transform.position.x, 
		                        this.OctopusBody.transform.position.y,
		                        this.OctopusBody.transform.position.z);
		// The hidden position is 28 units straight below where the body is placed in the scene.
		_hiddenPos = _shownPos +  new Vector3(0.0f, -28.0f, 0.0f);
		this.HideImmediate();
		// The tentacles may not have run Start yet; Tentacle.HideImmediate defers itself in that
		// case.
		this.HideTentaclesImmediate();
		GameControl.instance.OnWaveStart += this.OnWaveStart;
	}
	void OnDestroy()
	{
		if (GameControl.instance != null)
		{
			GameControl.instance.OnWaveStart -= this.OnWaveStart;
		}
	}
	private void HideImmediate()
	{

		this.OctopusSplash.enableEmission = false;
		this.OctopusBody.transform.position = new Vector3(_hiddenPos.x , _hiddenPos.y, _hiddenPos.z);
		this.OctopusBody.SetActive(false);
	}

	private void HideTentaclesImmediate()
	{
		this.FrontTentacle.HideImmediate();
		this.BackTentacle.HideImmediate();
	}


	private void OnWaveStart(WaveController.WaveInfo wave)
	{
		// Only acts while hidden, or to send a shown octopus away from the chests; _hidden becomes
		// false only when Show finishes its rise, and true only when Hide finishes its dive.
		if (!_hidden && !JumpingChests.Instance.ChestsAreVisible)
			return;

		if (JumpingChests.Instance.ChestsAreVisible)
		{
		    if (!_hidden)
		        StartCoroutine(Hide());
		    return;
		}
		
		if (GameControl.instance.waveController.currentWave == 1)
		{
			StartCoroutine(SpawnCrt());
		}
		else if (UnityEngine.Random.Range(1, 26) <= GameControl.instance.waveController.currentWave)
		{
			StartCoroutine(SpawnCrt());
		}
	}
	
	private IEnumerator SpawnCrt()
	{
		var delay = UnityEngine.Random.Range(0.0f, 1.0f);
		yield return StartCoroutine (Clk.WaitSeconds(delay));
		
		// Show is started but not awaited, so the timeout below counts from the start of the rise,
		// including its 3 s.
		StartCoroutine(Show());

		var timeout = UnityEngine.Random.Range(15.0f, 40.0f);
		yield return StartCoroutine(TimeoutAndHide(timeout));
	}

	private IEnumerator TimeoutAndHide(float t)
	{
		yield return StartCoroutine(Clk.WaitSeconds(t));
		StartCoroutine(Hide());
	}

	private IEnumerator Hide()
	{
		this.ObjectToAnimate.animation.CrossFade("dive");
		this.GetComponent<AudioSource>().PlayOneShot(DiveSound);
		
		var t0 = Time.time;
		this.BackTentacle.Hide();
		this.FrontTentacle.Hide();
		var initialPos = this.OctopusBody.transform.position;
		
		while( Time.time - t0 < 4.0f ) 
		{
			// Vector3.Slerp treats positions as directions from the world origin and interpolates
			// both angle and length, so the path arcs rather than running straight.
			this.OctopusBody.transform.position =  Vector3.Slerp(initialPos, _hiddenPos, (Time.time - t0)/ 4.0f);
			yield return new WaitForEndOfFrame();
		}
		this.OctopusBody.transform.position = _hiddenPos;
		this.OctopusBody.SetActive(false);
		this.OctopusSplash.enableEmission = false;
		// Set only once the dive is over, so a wave starting during the dive starts no new spawn.
		_hidden = true;
	}

	public IEnumerator Show()
	{
		this.OctopusBody.SetActive(true);
		this.OctopusSplash.enableEmission = true;
	    
		this.ObjectToAnimate.animation.Play("idle");
		this.GetComponent<AudioSource>().PlayOneShot(SpawnSound);

		var t0 = Time.time;

		BackTentacle.Show();
		FrontTentacle.Show();
		var startingPos = this.OctopusBody.transform.position;
		while( Time.time - t0 < 3.0f ) 
		{
			this.OctopusBody.transform.position =  Vector3.Slerp(startingPos, _shownPos, (Time.time - t0)/ 3.0f);
			// Steps once per physics step rather than once per frame.
			yield return new WaitForFixedUpdate();
		}
		// Stores shownEnemyTip_OctopusPirate as 1 in PlayerPrefs once a rise has finished.
		if ( PlayerPrefs.GetInt("shownEnemyTip_OctopusPirate" , 0) != 1)
			{
			PlayerPrefs.SetInt("shownEnemyTip_OctopusPirate" , 1);
		}
		_hidden = false;
	}

	private void Move(Vector3 to, float tf)
	{
		this.OctopusBody.transform.position = Vector3.Lerp( this.OctopusBody.transform.position, to, tf);
	}
}
