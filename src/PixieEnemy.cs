/*
 * Moves a pixie enemy along a randomly chosen pixie path in short dashes. At each dash it heads
 * for the next path point at speed 10. On reaching the point it stops, calms its wings and turns
 * to face left until the next dash is due. After the last point it calls crossed, then hovers
 * facing the screen until deathTime.
 */
using UnityEngine;

public class PixieEnemy : EnemyScript {

    private PixiePathContainer _pathCtn;
    private PathContainer.EnemyPath _path;
    private int _pathIndex;

    public ParticleSystem Particles;
    public Animation WingsAnim;

    private float _dashDelta;
    private float _lastDash;

    private void Start()
    {
        base.Start();
        anim.Play("idle_ver2");
        _pathCtn = PixiePathContainer.Instance;
        _path = _pathCtn.Paths[RandFuncs.RndRange(0, _pathCtn.Paths.Length)];
        _pathIndex = 0;
        transform.position = _path.Get(_pathIndex);
        _lastDash = Time.time;
        _dashDelta = 0;
    }

    void Update()
    {
        if (PauseControl.instance.gamePaused == true)
            return;

        if (!alive) return;

        if (victory)
        {
            rigidbody.velocity = Vector3.zero;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.left + Vector3.back), 5 * Time.deltaTime);
            if (PauseControl.instance.UnpausedTime >= deathTime)
            {
                disappear(true);
            }
            return;
        }

        if (_pathIndex + 1 >= _path.Points.Length)
        {
            rigidbody.velocity = Vector3.zero;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.left), 5 * Time.deltaTime);
            crossed();
            return;
        }

        var pos = _path.Get(_pathIndex + 1);

        // _dashDelta starts at 0, so the first dash fires at once; after that the gap is
        // Clamp(Random.value, 0.6, 1) * 4, which is 2.4 to 4 seconds.
        if (Time.time - _lastDash > _dashDelta)
        {
            _dashDelta = Mathf.Clamp(Random.value, 0.6f, 1) * 4;
            _lastDash = Time.time;

            rigidbody.velocity = (pos - transform.position).normalized * 10;

            WingsAnim["Take 001"].speed = 3;
        }
        else
        {


            // Within 1.5 units the point counts as reached, and the pixie waits still until the
            // next dash, even if the dash timer has not run out.
            if (((rigidbody.transform.position - pos)).magnitude < 1.5f)
            {
                _pathIndex++;
                rigidbody.velocity = Vector3.zero;
                WingsAnim["Take 001"].speed = 1;
            }

            if (rigidbody.velocity != Vector3.zero)
            {
                // The heading is the velocity rotated 35 degrees about z, so the pixie banks while
                // flying; the high lerp rate snaps it almost instantly.
                var heading = Quaternion.Euler(0, 0, 35)*rigidbody.velocity;
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(heading), 80f * Time.deltaTime);
            }
            else
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Vector3.left), 5 * Time.deltaTime);
            }


        }
    }

    private void MsgEnemyDie()
    {
        Particles.enableEmission = false;
    }
}
