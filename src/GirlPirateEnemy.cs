/*
 * Moves an enemy down a zipline rope from its last vertex toward vertex 0, then drops it to the
 * zipline's drop point, where it counts as crossed. Update runs a two-state machine. In Moving,
 * _currentSpot is the fraction travelled along the span between _currentDestination and the vertex
 * after it. In JumpingDown, the enemy eases from vertex 0 to the drop point over one second. The
 * victory and disappear handling is inherited from EnemyScript.
 */
using UnityEngine;

public class GirlPirateEnemy : EnemyScript
{
    /// <summary>
    /// Hangs the body 1.37 units below each rope vertex, so every rope position is shifted by this
    /// offset.
    /// </summary>
    private static readonly Vector3 Offset = Vector3.down * 1.37f;

    private enum State
    {
        Moving,
        JumpingDown
    }

    private Zipline _zipline;

    private int _currentDestination;
    private float _currentSpot;

    private State _state;

    private float _jumpingDownStartTime;

    private void Start()
    {
        base.Start();

        _zipline = Zipline.Instance;

        _currentSpot = 0;
        // The first span runs from the last vertex to the one before it, and _currentDestination
        // is the lower index of that span.
        _currentDestination = _zipline.RopeVertices.Length - 2;
        transform.position = _zipline.RopeVertices[_zipline.RopeVertices.Length - 1] + Offset;

        Instantiate(smokeParticle,transform.position + transform.up * 1.8f,Quaternion.identity);

        _state = State.Moving;

        animation.Play("walk");
        animation["walk"].speed = speed * speedMultiplier / 2;
    }

    private void Update()
    {
        if (PauseControl.instance.gamePaused == true)
            return;

        if (!alive) return;

        if (victory)
        {
            FaceScreen();
            if (PauseControl.instance.UnpausedTime >= deathTime) {
                disappear(true);
            }
        }
        else
        {
            if (_state == State.Moving)
            {
                var currentSpan = Vector3.Distance(_zipline.RopeVertices[_currentDestination] + Offset,
                                                   _zipline.RopeVertices[_currentDestination + 1] + Offset);
                // Progress is divided by the span length, so the speed stays constant across
                // spans; for example, speed 2 with dt 0.05 on a span of length 5 adds 0.02.
                _currentSpot += speed * speedMultiplier * Time.deltaTime / currentSpan;
                // A loop rather than an if, so a large step carries its overflow into the next
                // span; after span 0 is finished, the enemy switches to the jump.
                while (_currentSpot > 1.0f)
                {
                    _currentSpot -= 1.0f;
                    if (_currentDestination == 0)
                    {
                        _state = State.JumpingDown;
                        _jumpingDownStartTime = Time.time;
                        animation.CrossFade("victory");
                        break;
                    }
                    _currentDestination--;
                }

                if (_state == State.Moving)
                {
                    var a = _zipline.RopeVertices[_currentDestination] + Offset;
                    var b = _zipline.RopeVertices[_currentDestination + 1] + Offset;

                    // Lerp runs from b to a because the enemy travels toward lower vertex indices.
                    transform.position = Vector3.Lerp(b, a, _currentSpot);
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(a - b),
                                                         Time.deltaTime * 5.0f);
                }
            }

            if (_state == State.JumpingDown)
            {
                var percent = (Time.time - _jumpingDownStartTime) / 1;
                if (percent > 1)
                {
                    crossed();
                }
                else
                {
                    // Cosine ease-in: at 0.5 seconds, 1 - cos(π/4) gives about 0.29 of the way, so
                    // the drop starts slowly and speeds up.
                    percent = 1 - Mathf.Cos(percent * Mathf.PI / 2);
                    transform.position = Vector3.Lerp(_zipline.RopeVertices[0] + Offset, _zipline.DropPoint.position,
                                                      percent);
                    FaceScreen();
                }
            }
        }
    }
}
