/*
 * Raises the chest group into view for waves that include a ChestJumper enemy and lowers it for
 * waves without one. On each wave start it compares the wave's enemy list with ChestsAreVisible. A
 * coroutine then slides this object over 3 s between its placed position and 3 units below it. The
 * chests' parent objects are enabled before the rise and disabled after the sink. Other code reads
 * the static Instance and ChestsAreVisible.
 */
using System.Collections;
using UnityEngine;

public class JumpingChests : MonoBehaviour {
	
	public Chest[]			chests;
	public Transform		ladderStartPoint;
	public Transform		ladderEndPoint;
	public Transform		finalPoint;
	public Transform		startingPoint;

	private bool			_chestsAreVisible;
	/// <summary>
	/// The flag changes as soon as a show or hide starts, not when the slide ends.
	/// </summary>
	public bool ChestsAreVisible { get { return _chestsAreVisible; } }
	private Vector3			_positionTop;
	private Vector3			_positionBottom;
	public static JumpingChests Instance;

	private void Awake()
	{
		Instance = this;
		GameControl.instance.OnWaveStart += OnWaveStart;

		_positionTop = this.transform.position;
		_positionBottom = this.transform.position + Vector3.down * 3;
		// The group starts lowered, with its chests inactive.
		this.HideChestsImmediate();
	}

	private void HideChestsImmediate()
	{
		this._chestsAreVisible = false;
		this.transform.position = _positionBottom;
		
		foreach(Chest c in chests)
		{
			c.transform.parent.gameObject.SetActive(false);
		}
	}
	
	void Destroy()
	{
		if (GameControl.instance != null)
		{
			GameControl.instance.OnWaveStart -= OnWaveStart;
		}
	}

	/// <summary>
	/// Returns the world position of a chest's attach point. chestIndex must be a valid index into
	/// chests.
	/// </summary>
	public Vector3 GetChestAttachPoint(int chestIndex)
	{
		return this.chests[chestIndex].AttachPoint.transform.position;
	}

	private void OnWaveStart(WaveController.WaveInfo wave)
	{
		// Enemy entries store their type as an int in gameObject, which is compared here with the
		// ChestJumper enum value.
		var findIndex = System.Array.FindIndex(wave.enemies, e => e.gameObject == (int)GameControl.EnemyTypes.ChestJumper);
		var hasPirateOnWave = findIndex != -1;

		if (!hasPirateOnWave && this._chestsAreVisible )
		{
			HideChests();
		}
		
		if (hasPirateOnWave && !this._chestsAreVisible )
		{
			ShowChests();
		}
	}

	void ShowChests()
	{
		this._chestsAreVisible = true;
	    this.StartCoroutine( ShowChestsCoroutine());
	}
	
	private IEnumerator ShowChestsCoroutine()
	{
		foreach(Chest c in this.chests)
		{
			c.transform.parent.gameObject.SetActive(true);
		}

		var t0 = Time.time;
		var initialPos = this.transform.position;
		var endPos = this._positionTop;
		while( Time.time - t0 < 3.0f ) 
		{
			// The lerp fraction grows from 0 toward 1 over 3 s, one step per frame. The line after
			// the loop snaps to the exact end, because the last fraction stays below 1.
			this.transform.position = Vector3.Lerp(initialPos,  endPos, (Time.time - t0)/ 3.0f);
			yield return new WaitForEndOfFrame();
		}
		this.transform.position = this._positionTop;
	}

	
	void HideChests()
	{
		this._chestsAreVisible = false;
	    this.StartCoroutine(HideChestsCoroutine());
	}
	
	private IEnumerator HideChestsCoroutine()
	{
		var t0 = Time.time;
		var initialPos = this.transform.position;
		var endPos = this._positionBottom;

		while( Time.time - t0 < 3.0f ) 
		{
			this.transform.position = Vector3.Lerp(initialPos,  endPos, (Time.time - t0)/ 3.0f);
			yield return new WaitForEndOfFrame();
		}
		this.transform.position = this._positionBottom;

		foreach(Chest c in this.chests)
		{
			// Chests are disabled only after the slide, so they stay visible while sinking.
			c.transform.parent.gameObject.SetActive(false);
		}
	}
}
