/*
 * Steers a cannonball toward a living enemy. Update keeps a valid target or picks the tagged enemy
 * with the lowest x. FixedUpdate turns the ball toward a point near that target, thrusts only
 * while roughly facing it and bleeds off sideways velocity.
 */
using UnityEngine;

public class HomingCannonball : MonoBehaviour
{
    EnemyBase _currentTarget;
    bool _snapRotation;
    const float MinimumTurning = .4f;
    const float TurningRate = 500;
    const float Acceleration = 60;
    const float Dampening = .05f;

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
        if (!CheckTargetValidity(_currentTarget))
        {
            _currentTarget = null;
            _snapRotation = false;
        }
        if (_currentTarget == null)
        {
            // Keeps the candidate with the smallest x; on equal x the earlier one stays.
            foreach(var enemyObject in GameObject.FindGameObjectsWithTag("alive_enemy"))
            {
                var enemyBase = enemyObject.GetComponent<EnemyBase>();
                if (!CheckTargetValidity(enemyBase))
                {
                    continue;
                }
                if (_currentTarget != null && _currentTarget.transform.position.x <= enemyObject.transform.position.x)
                {
                    continue;
                }
                _currentTarget = enemyBase;
            }
        }
    }

    bool CheckTargetValidity(EnemyBase target)
    {
        if (target == null)
        {
            return false;
        }
        if (!target.alive)
        {
            return false;
        }
        // An enemy whose EnemyScript reports victory is no longer a target.
        var script = target.GetComponent<EnemyScript>();
        if (script != null && script.victory)
        {
            return false;
        }
        return true;
    }

    // Called every fixed framerate frame
    void FixedUpdate ()
    {
        if (PauseControl.instance.gamePaused)
        {
            return;
        }
        if (_currentTarget != null)
        {
            // The aim point is 2 units above the target's position and 1 unit toward negative x.
            var direction = (_currentTarget.transform.position + Vector3.up*2 + Vector3.left - transform.position).normalized;
            var targetDot = Vector3.Dot(transform.forward, direction);
            // Snap the rotation when it's close enough
            if (targetDot >= .99)
            {
                // Once set, snapping lasts until the target becomes invalid.
                _snapRotation = true;
            }
            var directionQuat = Quaternion.LookRotation(direction);
            // Snap
            if (_snapRotation)
            {
                transform.rotation = directionQuat;
            } else {
                // Turning slows when nearly aligned but never drops below 40%. A dot of 0.9 gives
                // factor 0.4, or 200 degrees per second, and a dot of -1 gives factor 1, or 500.
                var turnFactor = Mathf.Max(1-Mathf.Clamp01(targetDot), MinimumTurning);
                transform.rotation = Quaternion.RotateTowards(transform.rotation, directionQuat, Time.deltaTime*TurningRate*turnFactor);
            }
            // Thrust is zero at a dot of 0.8 or less and full from 0.85 upward, about 32 degrees
            // off target.
            var accelFactor = Mathf.Clamp01((targetDot-.8f)*20);
            // This is the negative of the velocity's component across the aim direction, so each
            // fixed step removes 5% of sideways drift.
            var dampeningDir = Vector3.Project(rigidbody.velocity, direction) - rigidbody.velocity;
            rigidbody.AddRelativeForce(Vector3.forward * Acceleration * accelFactor, ForceMode.Acceleration);
            rigidbody.AddForce(dampeningDir*Dampening,ForceMode.VelocityChange);
        }
    }
}
