/*
 * Flies a jetpack enemy along a path chosen at random from the scene's JetpackPaths container.
 * Update steers straight at the next path point and advances the index within 1.5 units. After the
 * last point it calls crossed and disappears 3 seconds later. On death the jetpack prop is
 * detached and handed to JetpackLoose.
 */
using UnityEngine;

public class JetpackEnemy : EnemyScript {
    private PathContainer.EnemyPath _path;
    private int _pathIndex;
    public PathContainer PathCtn;

    public ParticleSystem JetpackParticles;
    public GameObject JetpackProp;
    public ParticleSystem ExplosionParticles;

    public AudioClip JetpackOutOfControlSound;

    private float _victoryTime;

    private void Start ()
    {
        base.Start();

	    anim.Play("idle");

        GameObject pathCtnObj = GameObject.Find("JetpackPaths");
       
        PathCtn = pathCtnObj.GetComponent<PathContainer>();

        _path = PathCtn.Paths[Random.Range(0,PathCtn.Paths.Length)];
        _pathIndex = 0;
        transform.position = _path.Get(_pathIndex);

        Instantiate(smokeParticle, transform.position + transform.up * 1.8f, Quaternion.identity);
	}



    /// <summary>
    /// Turns the prop into a free physics object: collider on, non-kinematic, inheriting 0.5 to 1.5
    /// times the body's velocity, and driven from here on by JetpackLoose.
    /// </summary>
    void MsgEnemyDie()
    {
        JetpackParticles.enableEmission = false;
        JetpackProp.layer = 18;
        JetpackProp.AddComponent<Splasher>().splashingSound = GetComponentInChildren<Splasher>().splashingSound;
        JetpackProp.transform.parent = transform.parent;

        JetpackProp.collider.enabled = true;
        JetpackProp.rigidbody.isKinematic = false;
        JetpackProp.rigidbody.velocity = rigidbody.velocity*(Random.value+0.5f);
        JetpackProp.AddComponent<JetpackLoose>().ExplosionParticles = ExplosionParticles;
        JetpackProp.GetComponent<AudioSource>().PlayOneShot(JetpackOutOfControlSound);

    }
	
    void Update () {
        if (PauseControl.instance.gamePaused == true)
            return;

        if(!alive) return;

        if(victory)
        {
            FaceScreen();
            // The delay is measured with Time.time from _victoryTime, which is set when crossed
            // runs.
            if(Time.time - _victoryTime > 3)
            {
                disappear(true);
            }
            return;
        }

        // Reaching the final point counts as crossing; this check comes before Get so that index +
        // 1 never goes past the points.
        if (_pathIndex + 1 >= _path.Points.Length)
        {
            crossed();
            _victoryTime = Time.time;
            return;
        }

        var nextPos = _path.Get(_pathIndex + 1);

        // Velocity is set directly each frame rather than through forces, so the enemy flies in a
        // straight line at constant speed toward the next point.
        rigidbody.velocity = (nextPos - transform.position).normalized * speed * speedMultiplier;

        if (((rigidbody.transform.position - nextPos)).magnitude < 1.5f)
        {
            _pathIndex++;

            // Leaving the first point starts the action pose, and arriving at the second-to-last
            // point returns to idle.
            if(_pathIndex == 1)
            {
                anim.CrossFade("action",0.5f);
            }

            if(_pathIndex == _path.Points.Length-2)
            {
                anim.CrossFade("idle",0.2f);
            }
        }
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(rigidbody.velocity), Time.deltaTime);
	}


}
