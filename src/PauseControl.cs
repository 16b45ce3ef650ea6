/*
 * Pauses and resumes the whole scene. PauseGame hides the HUD root, sends OnPauseGame to every
 * GameObject, then makes every Rigidbody kinematic after saving its kinematic flag and velocities.
 * UnpauseGame restores these in the same array order and then sends OnUnpauseGame. Both calls
 * return at once when already in the requested state, so a second pause cannot overwrite the saved
 * arrays.
 */
using UnityEngine;

public class PauseControl : MonoBehaviour {

	public static PauseControl instance = null;
	public Transform hideHud;
	/// <summary>
	/// Starts at Time.time in Awake and grows only while not paused, giving a game time that leaves
	/// out pauses.
	/// </summary>
	public float UnpausedTime {get; private set;}
	
	[System.NonSerialized]
	public bool gamePaused = false;
	[System.NonSerialized]
	public float pauseDuration = 0;
	
	private float pauseStartTime;
	
	private Rigidbody[] bodies;
	
	private bool[] wasKinematic;
	private Vector3[] originalVelocity;
	private Vector3[] originalAngVel;
	
	void Awake()
	{
		instance = this;
		UnpausedTime = Time.time;
	}

	void Update() {
		if(!gamePaused) UnpausedTime += Time.deltaTime;
	}

	public void TogglePause()
	{
		if(gamePaused)
			UnpauseGame();
		else
			PauseGame();
	}
	
	public void PauseGame()
	{
		if(gamePaused)
			return;
		gamePaused = true;
		hideHud.gameObject.SetActive(false);

	    GameObject[] gameObjects = GameObject.FindObjectsOfType(typeof (GameObject)) as GameObject[];
		foreach(GameObject go in gameObjects)
			go.SendMessage("OnPauseGame", SendMessageOptions.DontRequireReceiver);
		
		//freeze and store rigidbody operations
		bodies = GameObject.FindObjectsOfType(typeof (Rigidbody)) as Rigidbody[];
		wasKinematic = new bool[bodies.Length];
		originalVelocity = new Vector3[bodies.Length];
		originalAngVel = new Vector3[bodies.Length];
		for(int i = 0; i < bodies.Length; i++)
		{
			wasKinematic[i] = bodies[i].isKinematic;
			if(!bodies[i].isKinematic)
			{
				originalVelocity[i] = bodies[i].velocity;
				originalAngVel[i] = bodies[i].angularVelocity;
			}
			bodies[i].isKinematic = true;
		}
		
		pauseStartTime = Time.time;

	}

	public void UnpauseGame()
	{
		if(!gamePaused)
			return;
		gamePaused = false;
		hideHud.gameObject.SetActive(true);
		// Holds only the length of the latest pause.
		pauseDuration = Time.time - pauseStartTime;

		//unfreeze
		for(int i = 0; i < bodies.Length; i++)
		{
			// Bodies destroyed during the pause compare equal to null and are skipped.
			if(bodies[i] == null)
				continue;
			
			bodies[i].isKinematic = wasKinematic[i];
			if(!bodies[i].isKinematic)
			{
				bodies[i].velocity = originalVelocity[i];
				bodies[i].angularVelocity = originalAngVel[i];
			}
			
			bodies[i].WakeUp();
		}
		bodies = null;
		wasKinematic = null;
		originalVelocity = null;
		originalAngVel = null;
		
		GameObject[] gameObjects = GameObject.FindObjectsOfType(typeof (GameObject)) as GameObject[];
		foreach(GameObject go in gameObjects)
			go.SendMessage("OnUnpauseGame", SendMessageOptions.DontRequireReceiver);

	}
}
