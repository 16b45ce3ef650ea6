/*
 * Makes an enemy fall asleep once, at a random x position, for sleepDuration seconds. While it
 * sleeps, the enemy stands still, the cannon is flagged sleepy, a control slower is added, a zzz
 * effect is attached and the face material can be swapped. Update starts the sleep, and after the
 * wake time it starts the wakeup coroutine. That coroutine plays the sleep clip backwards before
 * the enemy walks again. A death while asleep undoes the cannon effects without waking the body.
 */
using UnityEngine;
using System.Collections;

public class SleepyEnemy : MonoBehaviour {
    public AudioClip SleepingSound;
    public GameObject zzzPrefab;
    
    public float sleepPositionRange = 10;
    public float sleepDuration = 5;
    private GameObject zzzInstance;
    private EnemyScript enemyScript;
    private CannonScript cannon;
    private Animation anim;
    private bool alreadySlept;
    private bool sleeping;
    private float sleepPosition;
    private float wakeTime;

    private Material _previousFaceMaterial;
    public Material SleepyFaceMaterial;

    void Awake () {
		cannon = (CannonScript)FindObjectOfType (typeof(CannonScript));
        anim = GetComponentInChildren<Animation>();
        enemyScript = GetComponent<EnemyScript>();
        // The sleep point is spread over ±sleepPositionRange, so with the default of 10 it lies
        // between x = -10 and 10.
        sleepPosition = Random.Range(-sleepPositionRange, sleepPositionRange);
    }
    
    void Update () {
        if (PauseControl.instance.gamePaused == true)
            return;

        if (!alreadySlept && enemyScript.alive) {
            // Start falling asleep if close enough to sleeping position
            if (transform.position.x < sleepPosition) {
                alreadySlept = true;

                //Cannon becomes sleepy
                cannon.isSleepy = true;
                enemyScript.speedMultiplier = 0;
                anim.CrossFade("sleep", 0.15f);

                sleeping = true;

                GetComponent<EnemyBase>().soundEmitter.PlayOneShot(SleepingSound);
                wakeTime = Time.time + sleepDuration;
				// Each sleeper adds one control slower; waking or dying asleep removes it, so the
				// count returns to zero.
				GameControl.instance.cannon.NumControlSlowers++;
				if (cannon.SleepyOverlay != null) cannon.SleepyOverlay.SetActive(true);

                zzzInstance = (GameObject)Instantiate(zzzPrefab);
                Transform zzzTransform = zzzInstance.transform;
                zzzTransform.parent = transform;
                zzzTransform.localPosition = new Vector3(0, 1.5f, 1.75f);
                if (SleepyFaceMaterial != null && GetComponent<EnemyScript>().FaceMesh != null)
                {
                    _previousFaceMaterial = GetComponent<EnemyScript>().FaceMesh.material;
                    GetComponent<EnemyScript>().FaceMesh.material = SleepyFaceMaterial;
                }
            }
        }
        // wakeup sets sleeping to false before its first yield, so this block starts the coroutine
        // only once.
        if (sleeping && Time.time >= wakeTime) {

            if (SleepyFaceMaterial != null && GetComponent<EnemyScript>().FaceMesh != null)
            {
                GetComponent<EnemyScript>().FaceMesh.material = _previousFaceMaterial;
            }

			StartCoroutine (wakeup ());
		}
    }

	IEnumerator wakeup () {
        cannon.isSleepy = false;
        print(cannon.isSleepy);
        sleeping = false;
		GameControl.instance.cannon.NumControlSlowers--;
		// Rewinding the sleep clip from its end plays the fall-asleep motion backwards; walking
		// resumes once it is 60% undone.
		anim ["sleep"].normalizedTime = 1;
		anim ["sleep"].speed = -1;
        detachZzz();
        do {
			yield return StartCoroutine (Clk.WaitFrame ());
		} while (anim ["sleep"].normalizedTime > 0.4f);
        enemyScript.speedMultiplier = 1;
		anim.CrossFade("walk", 0.5f);
	}
	
	/// <summary>
	/// The zzz effect stops emitting and is left in the world to destroy itself, so particles
	/// already emitted can finish.
	/// </summary>
	void detachZzz () {
		if (zzzInstance == null)
			return;
		zzzInstance.GetComponent<ParticleSystem>().enableEmission = false;
		zzzInstance.AddComponent<AutoDestructParticleSystem2>();
		zzzInstance.transform.parent = null;
		zzzInstance = null;
	}

	void MsgEnemyDie (EnemyBase enemy) {
		detachZzz ();
		// Only a sleeper still counted gives its slower back; it then never wakes, so the count is
		// not decremented twice and the body is not set walking.
		if (sleeping) {
			sleeping = false;
			cannon.isSleepy = false;
			GameControl.instance.cannon.NumControlSlowers--;
		}
	}
	
	/// <summary>
	/// Moving wakeTime forward by the pause length keeps sleep time from running out during a
	/// pause.
	/// </summary>
	void OnUnpauseGame () {
		wakeTime += PauseControl.instance.pauseDuration;
	}
}
