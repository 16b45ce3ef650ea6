/*
 * Fires the tank's cannon on request. A coroutine plays the tank animation, then flashes particles
 * and sound after 0.9 seconds. 0.1 seconds later it launches a new cannonball that is destroyed
 * after five seconds.
 */
using UnityEngine;
using System.Collections;

public class Tank : MonoBehaviour {

    public GameObject CannonballPrefab;
    public GameObject SmokePrefab;
    public Transform BallSpawn;
    public Transform BallOrigin;

    public ParticleSystem ParticleSystem;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void Fire()
    {
        StartCoroutine(FiringRoutine());
    }

    IEnumerator FiringRoutine()
    {
        // Only fire if the tank isn't busy doing something else
        if (this.animation.isPlaying)
            yield break;

        this.animation.Play();

        yield return StartCoroutine(Clk.WaitSeconds(0.9f));
            
        ParticleSystem.Play();
        GetComponent<AudioSource>().Play();

        yield return StartCoroutine(Clk.WaitSeconds(0.1f));

        GameObject ball = (GameObject)GameObject.Instantiate(CannonballPrefab);
        var destroyAfterTimeout = ball.AddComponent<DestroyAfterTimeout>();
        destroyAfterTimeout.timeout = 5;
        destroyAfterTimeout.smokeParticle = SmokePrefab;
        ball.AddComponent<TankBallScript>();

        ParticleSystem particle_sys = ball.GetComponent<ParticleSystem>();
        // The ball gets unit scale and, if it has particles, unit start size, whatever the prefab
        // held.
        ball.transform.localScale = Vector3.one;
        if (particle_sys) {
            particle_sys.startSize = 1;
        }

        ball.rigidbody.velocity = Vector3.zero;
        ball.transform.position = BallSpawn.position;
        ball.transform.rotation = BallSpawn.rotation;
        ball.rigidbody.angularVelocity = Vector3.zero;
        ball.rigidbody.velocity = Vector3.zero;
        // The impulse of 100 points along the barrel, from BallOrigin to BallSpawn.
        ball.rigidbody.AddForce((BallSpawn.position - BallOrigin.position).normalized * 100, ForceMode.Impulse);
    }
}
