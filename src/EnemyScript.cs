using UnityEngine;

/// <summary>
/// Walks toward each bridge segment in turn by decreasing x, then toward the target waypoint,
/// driving the rigidbody by velocity changes.
/// </summary>
public class EnemyScript : EnemyBase
{
    public float speed;
    public float acceleration;
    public float anim_speed_factor;
    public float disappearAfterVictoryTime;
    public float maxFlyingTime;

    [System.NonSerialized]
    public float speedMultiplier = 1.0f;
    [System.NonSerialized]
    public bool victory;

    protected float flyingTime = -1;
    protected int target_segment;

    /// <summary>
    /// Signed angle from dirA to dirB about axis, in degrees; positive when the cross product
    /// points along the axis.
    /// </summary>
    protected float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) {
        // Project A and B onto the plane orthogonal target axis
        dirA = dirA - Vector3.Project (dirA, axis);
        dirB = dirB - Vector3.Project (dirB, axis);
        
        // Find (positive) angle between A and B
        float angle = Vector3.Angle (dirA, dirB);
        
        // Return angle multiplied with 1 or -1
        return angle * (Vector3.Dot (axis, Vector3.Cross (dirA, dirB)) < 0 ? -1 : 1);
    }
    
    
    void Update()
    {
        if (PauseControl.instance.gamePaused == true)
            return;
        
        base.Update();

        //Set animation speed
        try {
            if (rigidbody != null) {
                var vel = rigidbody.velocity;
                vel.y = 0;
                // Only horizontal speed drives the walk animation, capped at twice normal speed.
                anim["walk"].speed = Mathf.Min(vel.magnitude * anim_speed_factor, 2);
            }
        } catch (UnityException e) {
            print (e);
        }
        
        //If too long in air. DEATH!
        if (alive && maxFlyingTime >= 0 && flyingTime > maxFlyingTime*0.7f)
        {
            die();
        }

        if (alive) {
            if (victory) {
                FaceScreen();
                if (PauseControl.instance.UnpausedTime >= deathTime) {
                    disappear(true);
                }
            } else {
                //Which segment are we heading towards?
                while (target_segment < bridge.num_segments && transform.position.x < bridge.segments[target_segment].transform.position.x) {
                    target_segment++;
                }
                
                //Find target position
                Vector3 destination;
                if (target_segment < bridge.num_segments) {
                    destination = bridge.segments [target_segment].transform.position;
                } else {
                    destination = targetWaypoint.transform.position;
                }
                
                //Calculate wanted direction
                Vector3 direction = destination - transform.position;
                // Gravity-driven enemies steer only horizontally and leave vertical motion to
                // physics.
                if (rigidbody.useGravity)
                    direction.y = 0;
                direction.Normalize ();
                
                //Calculate wanted velocity
                var wantedVelocity = direction * speed * difficultyMultiplier * speedMultiplier;
                
                //Alter velocity to move in that direction
                var velocityChange = wantedVelocity - rigidbody.velocity;
                if (rigidbody.useGravity)
                    velocityChange.y = 0;
                
                //Alter angular velocity so the character actually goes in the direction he's facing
                var angleDelta = AngleAroundAxis(transform.forward, direction, Vector3.up);
                
                //Check that we are on the bridge
                RaycastHit hit;
                // Casts a sphere down from two radii above the enemy, on layer mask 8192 only, to
                // test for bridge ground beneath.
                if(Physics.SphereCast(transform.position + 2f * collRadius * Vector3.up, collRadius, Vector3.down, out hit, 2f * collRadius, 8192 /* Bridgesegment only */))
                {
                    // A zero multiplier, as set by sleeping, dizzy or throwing enemies, stops
                    // steering entirely rather than braking to zero velocity.
                    if (difficultyMultiplier * speedMultiplier != 0) {
                        rigidbody.angularVelocity = Vector3.up * angleDelta * Time.deltaTime;
                        rigidbody.AddForce (velocityChange * acceleration * Time.deltaTime * 10, ForceMode.VelocityChange);
                    }

                    // The first landing sends MsgEnemyLanded once; afterwards flyingTime is reset
                    // to 0 on every grounded frame.
                    if (flyingTime == -1)
                    {
                        SendMessage("MsgEnemyLanded", this, SendMessageOptions.DontRequireReceiver);
                    }
                    flyingTime = 0;
                }
                else if (flyingTime != -1)
                {
                    flyingTime += Time.deltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Turns the enemy toward -Vector3.forward and damps its velocity; also resets flyingTime so a
    /// celebrating enemy never counts as flying.
    /// </summary>
    protected void FaceScreen() {
        //Calculate wanted direction
        Vector3 direction = -rigidbody.velocity;
        if (rigidbody.useGravity)
            direction.y = 0;
            
        //Alter angular velocity so the character actually goes in the direction he's facing
        var angleDelta = AngleAroundAxis(transform.forward, -Vector3.forward, Vector3.up);
        
        rigidbody.angularVelocity = Vector3.up * angleDelta * 5.0f * Time.deltaTime;
        rigidbody.AddForce (direction * acceleration * Time.deltaTime * 10, ForceMode.VelocityChange);
        
        flyingTime = 0;
    }

    void OnTriggerEnter(Collider col)
    {
        if (alive && !victory && col.gameObject.CompareTag("enemy_target")) {
            crossed ();
        }
    }
    
    /// <summary>
    /// Handles reaching the target: deducts a life if configured, plays a victory animation and
    /// sound, and schedules disappearance.
    /// </summary>
    protected void crossed() {
        if (deductsLife)
            GameControl.instance.EnemyCrossed();
        victory = true;

        // Disable all colliders
        var cols = gameObject.GetComponentsInChildren<Collider>();
        // Disabling every collider stops the ragdoll limbs from registering further hits once the
        // enemy has won.
        foreach (var col in cols)
            col.enabled = false;

        // Only main ragdoll collider is enabled
        collider.enabled = true;

        if (anim["victory"] != null) {
            anim.CrossFade("victory", 0.5f);
        } else if (GetComponent<JetpackEnemy>() == null) {  // jetpack enemies are controlled by JetpackEnemy.cs not by this
            anim.Blend("walk", 0.0f, 0.5f);
        }
        if (anim["victory_ver2"] != null) {
            anim.CrossFade("victory_ver2");
        }
        // Victory time is measured in unpaused time so a pause does not shorten the celebration.
        deathTime = PauseControl.instance.UnpausedTime + disappearAfterVictoryTime;
        var victorySoundID = Random.Range(0, victorySounds.Length);
        soundEmitter.PlayOneShot(victorySounds[victorySoundID]);
    }
}
