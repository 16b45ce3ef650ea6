/*
 * Drives an enemy along a fixed, timed route: spawn at the starting point, jump onto the first
 * chest, hop chest to chest with an idle pause on each, jump to the ladder, climb it, then leap to
 * the final point and call crossed. Update runs a state machine where each state takes its
 * duration from _stateDurations, turns elapsed time into 0–1 progress, scrubs a legacy animation
 * clip to it and interpolates between scene points from JumpingChests.Instance. A state change
 * resets the start time at the end of that frame. Once victory is set, the enemy only faces the
 * screen until deathTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChestJumperEnemy : EnemyScript
{
    public enum State
    {
        JustSpawned,
        JumpingToFirstChest,
        IdlingOnChest,
        JumpingBetweenChests,
        JumpingToLadder,
        ClimbingLadder,
        FinishingLadderClimb,
        None
    }

    /// <summary>
    /// Base duration of each state in seconds. Elapsed time is multiplied by difficultyMultiplier
    /// before the comparison, so with a multiplier of 2 the 0.8 s chest hop ends after 0.4 s of
    /// real time.
    /// </summary>
    private IDictionary<State, float> _stateDurations = new Dictionary<State, float> {
        { State.JustSpawned                  , 1.0f  },
        { State.JumpingToFirstChest          , 1.5f  },
        { State.IdlingOnChest                , 0.7f  },
        { State.JumpingBetweenChests         , 0.8f  },
        { State.JumpingToLadder              , 0.45f },
        { State.ClimbingLadder               , 0.6f  },
        { State.FinishingLadderClimb         , 0.4f  }
    };

    /// <summary>
    /// Chest the enemy is standing on or leaving; it is -1 before the first landing, so the index +
    /// 1 used while jumping to the first chest selects chest 0.
    /// </summary>
    private int _currentChestIndex;
    private State _currentState;
    private float _currentStateStartTime;
    /// <summary>
    /// Set once the landing chest has been dipped during a jump, so Dip runs once per jump; it is
    /// cleared before each new jump.
    /// </summary>
    private bool _dippedNewChest;
    /// <summary>
    /// The plank sound plays once, on the first jump, and this flag is never cleared. The jump
    /// sound flag below is cleared at each chest, so every later jump plays it once.
    /// </summary>
    private bool _playedPlankSound;
    private bool _playedJumpSound;

    public State CurrentState
    {
        get { return _currentState; }
    }

    /// <summary>
    /// True only during the airborne part of a jump, where the remapped progress is strictly
    /// between 0 and 1. Outside the jump states it is not written, so it keeps its last value.
    /// </summary>
    private bool actuallyJumping;
    public bool ActuallyJumping {
        get
        {
            return actuallyJumping;
        }
        set
        {
            actuallyJumping = value;
        }
    }

    public AudioClip JumpSound;  // On Inspector
    public AudioClip PlankSound; // On Inspector

    private void Start()
    {
        base.Start();

        anim.Play("idle");

        // Places the enemy at the starting point and spawns smoke 1.8 units above it along its up
        // axis.
        transform.position = JumpingChests.Instance.startingPoint.position;
        Instantiate(smokeParticle, transform.position + transform.up * 1.8f, Quaternion.identity);

        // Index -1 means no chest has been reached yet; the spawn timer starts now.
        _currentChestIndex    = -1;
        _currentState         = State.JustSpawned;
        _currentStateStartTime = Time.time;
    }

    private void Update()
    {
        if (PauseControl.instance.gamePaused)
        {
            return;
        }

        if (alive)
        {
            if (victory)
            {
                FaceScreen();

                if (PauseControl.instance.UnpausedTime >= deathTime)
                {
                    disappear(true);
                }
            }
            else
            {
                // Progress is measured from the state's start time and scaled by difficulty, so a
                // higher multiplier shortens every state by the same factor.
                var elapsed          = Time.time - _currentStateStartTime;
                elapsed             *= difficultyMultiplier;
                var oldState         = _currentState;
                var stateDuration    = _stateDurations[_currentState];

                switch (_currentState)
                {
                case State.JustSpawned:
                {
                    // Held at the starting point for the whole spawn delay.
                    transform.position = JumpingChests.Instance.startingPoint.position;
                        
                    if (elapsed > stateDuration)
                    {
                        _dippedNewChest = false;
                        // The jump clip is cross-faded in but frozen at speed 0, because the next
                        // state sets its time by hand from progress.
                        animation.CrossFade("plankJump");
                        animation["plankJump"].speed = 0.0f;
                        _currentState = State.JumpingToFirstChest;
                    }
                    break;
                }
                    
                    
                case State.JumpingToFirstChest:
                {
                    if (elapsed > stateDuration)
                    {
                        animation.CrossFade("idle");
                        _currentState = State.IdlingOnChest;
                        _currentChestIndex = 0;
                    }
                    else
                    {
                        // t is 0–1 progress through the state, and the clip time follows it, so
                        // the animation stays in step with the motion.
                        var t = elapsed / stateDuration;
                        animation["plankJump"].time = animation["plankJump"].length * t;

                        // Remaps progress so the body leaves at 0.3 and lands near 0.625 (0.3 +
                        // 1/3.077). For example, progress 0.5 gives (0.5 − 0.3) × 3.077 ≈ 0.62 of
                        // the way along the jump.
                        t = (t - 0.3f) * 3.077f;
                        actuallyJumping = t > 0.0f && t < 1.0f;

                        // Clamped so the position holds at the start before takeoff and on the
                        // chest after landing.
                        t = Mathf.Clamp01(t);

                        if (actuallyJumping && !_playedPlankSound)
                        {
                            soundEmitter.PlayOneShot(PlankSound);
                            _playedPlankSound = true;
                        }
                        
                        // When the body reaches the chest, the landing chest (index -1 + 1 = 0)
                        // gets its 0.25 dip, once.
                        if (t >= 1.0f && !_dippedNewChest)
                        {
                            JumpingChests.Instance.chests[_currentChestIndex + 1].Dip(0.25f);
                            _dippedNewChest = true;
                        }
                            
                        var pos  = Vector3.Lerp(JumpingChests.Instance.startingPoint.position,
                                        JumpingChests.Instance.GetChestAttachPoint(0), t);
                        // Adds a sine arc over the straight lerp: zero at both ends and 5 units
                        // high at t = 0.5.
                        pos = new Vector3(pos.x, pos.y + Mathf.Sin(t * Mathf.PI) * 5.0f, pos.z);
                        transform.position = pos;
                    }
                    break;
                }


                case State.IdlingOnChest:
                {
                    // Follows the chest's attach point every frame, so the enemy stays on it even
                    // while that point moves.
                    transform.position = JumpingChests.Instance.chests[_currentChestIndex].AttachPoint.transform.position;

                    if (elapsed > stateDuration)
                    {
                        _dippedNewChest = false;
                        _playedJumpSound = false;
                        // The chest being left gets a 0.05 dip on takeoff, smaller than the 0.25
                        // landing dip.
                        JumpingChests.Instance.chests[_currentChestIndex].Dip(0.05f);

                        // With more chests ahead, hop to the next one; on the last chest, go to
                        // the ladder. This check keeps _currentChestIndex + 1 inside the array
                        // during the hop state.
                        if (_currentChestIndex < JumpingChests.Instance.chests.Length - 1)
                        {
                            _currentState = State.JumpingBetweenChests;
                            animation.CrossFade("jump");
                        }
                        else
                        {
                            animation.CrossFade("jumpToRopes");
                            _currentState = State.JumpingToLadder;
                        }
                    }
                    break;
                }


                case State.JumpingBetweenChests:
                {
                    if (elapsed > stateDuration)
                    {
                        animation.CrossFade("idle");
                        _currentState = State.IdlingOnChest;
                        // The index advances only on landing, so during the hop it still names the
                        // chest being left.
                        _currentChestIndex++;
                    }
                    else
                    {
                        var t = elapsed / stateDuration;
                        animation["jump"].time = animation["jump"].length * t;

                        // Airborne from progress 0.2 to 0.6 (0.2 + 1/2.5); the arc here is only 1
                        // unit high.
                        t = (t - 0.2f) * 2.5f;
                        actuallyJumping = t > 0.0f && t < 1.0f;
                        
                        t = Mathf.Clamp01(t);


                        if (actuallyJumping && !_playedJumpSound)
                        {
                            soundEmitter.PlayOneShot(JumpSound);
                            _playedJumpSound = true;
                        }

                        if (t >= 1.0f && !_dippedNewChest)
                        {
                            JumpingChests.Instance.chests[_currentChestIndex + 1].Dip(0.25f);
                            _dippedNewChest = true;
                        }

                        var pos  = Vector3.Lerp(JumpingChests.Instance.GetChestAttachPoint(_currentChestIndex),
                                        JumpingChests.Instance.GetChestAttachPoint(_currentChestIndex + 1), t);
                        pos = new Vector3(pos.x, pos.y + Mathf.Sin(t * Mathf.PI) * 1.0f, pos.z);
                        transform.position = pos;
                    }
                    break;
                }


                case State.JumpingToLadder:
                {
                    if (elapsed > stateDuration)
                    {
                        animation.CrossFade("climb");
                        // Sets the climb clip's speed so that 4 seconds of clip time pass during
                        // the climb. The state lasts 0.6 / multiplier seconds at speed 4 ×
                        // multiplier / 0.6; with multiplier 1 that is speed ≈ 6.67 over 0.6 s.
                        animation["climb"].speed =
                            4.0f * difficultyMultiplier / _stateDurations[State.ClimbingLadder];
                        _currentState = State.ClimbingLadder;
                    }
                    else
                    {
                        var t = elapsed / stateDuration;
                        animation["jumpToRopes"].time = animation["jumpToRopes"].length * t;

                        // Airborne from progress 0.4 to the end of the state (0.4 + 1/1.6667 =
                        // 1.0), with a 2 unit arc.
                        t = (t - 0.4f) * 1.6666666f;
                        actuallyJumping = t > 0.0f && t < 1.0f;

                        t = Mathf.Clamp01(t);

                        if (actuallyJumping && !_playedJumpSound)
                        {
                            soundEmitter.PlayOneShot(JumpSound);
                            _playedJumpSound = true;
                        }
                        
                        var pos  = Vector3.Lerp(JumpingChests.Instance.GetChestAttachPoint(_currentChestIndex),
                                        JumpingChests.Instance.ladderStartPoint.position, t);
                        pos = new Vector3(pos.x, pos.y + Mathf.Sin(t * Mathf.PI) * 2.0f, pos.z);
                        transform.position = pos;
                    }
                    break;
                }


                case State.ClimbingLadder:
                {
                    if (elapsed > stateDuration)
                    {
                        animation.CrossFade("victory");
                        _currentState = State.FinishingLadderClimb;
                        soundEmitter.PlayOneShot(JumpSound);
                    }
                    else
                    {
                        // The climb is a straight lerp with no arc. The clip plays at its set
                        // speed here instead of being scrubbed.
                        var t = elapsed / stateDuration;

                        var pos  = Vector3.Lerp(JumpingChests.Instance.ladderStartPoint.position,
                                        JumpingChests.Instance.ladderEndPoint.position, t);
                        transform.position = pos;
                    }
                    break;
                }


                case State.FinishingLadderClimb:
                {
                    if (elapsed > stateDuration)
                    {
                        // After the final leap, crossed is called and the state becomes None,
                        // which no case in the switch handles.
                        crossed();
                        _currentState = State.None;
                    }
                    else
                    {
                        var t = elapsed / stateDuration;
                        

                        // Leaps from the top of the ladder to the final point on a 2 unit arc
                        // while the victory clip is scrubbed to the same progress.
                        var pos  = Vector3.Lerp(JumpingChests.Instance.ladderEndPoint.position,
                                        JumpingChests.Instance.finalPoint.position, t);
                        pos = new Vector3(pos.x, pos.y + Mathf.Sin(t * Mathf.PI) * 2.0f, pos.z);
                        transform.position = pos;
                        animation["victory"].time = animation["victory"].length * t;
                    }
                    break;
                }
                }

                // The timer resets only on a change, after the switch, so the new state counts
                // from zero next frame and any overshoot past the old duration is dropped.
                if (_currentState != oldState)
                {
                    _currentStateStartTime = Time.time;
                }
            }
        }
    }
}
