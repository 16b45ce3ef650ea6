/*
 * Runs a stack-based state machine for a flying enemy. Update reads the top state and runs its
 * handler, each handler pushes the next state, and nothing is popped. The BEFORE_ states are
 * one-frame setups that push the matching ongoing state. Spawn enters along path 0 with a
 * following whelp; the mage then loops random paths and sometimes stops to cast a random spell,
 * which can show, hide or move the Blackholes. A wave-based timeout or Hide leads through HIDING,
 * which closes an open portal, to HIDDEN, which deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EvilMage : EnemyBase
{
    public AudioClip[] AttackSounds;

    WhelpEnemy _whelp;
    SpellType _spell;

    public Material NormalFace;

    public GameObject MageRoot;
    public GameObject Carpet;

    public WhelpEnemy WhelpInstance
    {
        get { return _whelp; }
    }

    public PathContainer PathCtn;

    public Blackhole[] Blackholes;
    public Transform[] BlackHoleWaypoints;

    public GameObject WhelpPrefab;

    /// <summary>
    /// Only the top entry is read, and pushing is the only way the state changes.
    /// </summary>
    Stack<EvilMageState> _states;

    /// <summary>
    /// Holds world positions copied from a PathCtn path. _pathIndex is the last point reached, and
    /// movement aims at the next one.
    /// </summary>
    Vector3[] _path;
    int _pathIndex;
    float _speed;
    /// <summary>
    /// One timer serves the casting wind-up, the hiding portal delay and the stun, and each entry
    /// step resets it.
    /// </summary>
    float _spellAcc;
    bool _portalEnabled;
    /// <summary>
    /// _timeOut is the number of seconds allowed before hiding, set by SeedTime. _timeOutAcc
    /// accumulates unpaused time toward it.
    /// </summary>
    float _timeOut;
    float _timeOutAcc;

    void Awake()
    {
        base.Awake();
        _states = new Stack<EvilMageState>();
        _states.Push(EvilMageState.NONE);

        var pathContainerObj = GameObject.Find("EvilMagePaths");
        PathCtn = pathContainerObj.GetComponent<PathContainer>();

        _timeOut = _timeOutAcc = 0;

        SeedTime();
    }

    void Start()
    {
        base.Start();
        var blackholesParent = GameObject.Find("Blackholes");
        // Inactive children are included, since hidden portals are deactivated.
        Blackholes = blackholesParent.GetComponentsInChildren<Blackhole>(true);
        GameObject blackHoleWaypointsParent = GameObject.Find("BlackHoleBoundaries");
        var blackholeWaypoints = blackHoleWaypointsParent.GetComponentsInChildren<Transform>();
        // The parent's own Transform comes first in the result, so the copy starts at index 1 to
        // keep only the waypoint children.
        BlackHoleWaypoints = new Transform[blackholeWaypoints.Length - 1];
        Array.Copy(blackholeWaypoints, 1, BlackHoleWaypoints, 0, BlackHoleWaypoints.Length);
    }

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Deactivating the mage also removes its whelp and closes an open portal.
        if (_whelp != null)
        {
            _whelp.Disappear();
        }
        if (_portalEnabled)
        {
            TogglePortal();
        }
    }

    void Update()
    {
        if (PauseControl.instance.gamePaused)
        {
            return;
        }

        // The state is read before the timeout check, so a BEFORE_HIDING pushed below runs on the
        // next frame.
        var state = _states.Peek();

        _timeOutAcc += Time.deltaTime;
        // Once the timeout passes, any state outside the hiding chain is cut short.
        if (_timeOutAcc > _timeOut 
            && state != EvilMageState.BEFORE_HIDING 
            && state != EvilMageState.BEFORE_HIDDEN 
            && state != EvilMageState.HIDDEN
            && state != EvilMageState.HIDING)
        {
            PushState(EvilMageState.BEFORE_HIDING);
        }

        switch (state)
        {

            case EvilMageState.NONE:
                break;
            case EvilMageState.SPAWN:
                SpawnUpdate();
                break;
            case EvilMageState.SPAWNING:
                CyclingUpdate();
                break;
            case EvilMageState.HIDING:
                HidingUpdate();
                break;
            case EvilMageState.BEFORE_HIDING:
                BeforeHidingUpdate();
                break;
            case EvilMageState.BEFORE_HIDDEN:
                BeforeHiddenUpdate();
                break;
            case EvilMageState.HIDDEN:
                gameObject.SetActive(false);
                break;
            case EvilMageState.BEFORE_CYCLE:
                BeforeCycleUpdate();
                break;
            case EvilMageState.CYCLING:
                CyclingUpdate();
                break;
            case EvilMageState.BEFORE_CASTING:
                BeforeCastingUpdate();
                break;
            case EvilMageState.CASTING:
                CastingUpdate();
                break;
            case EvilMageState.BEFORE_STUN:
                BeforeStunUpdate();
                break;
            case EvilMageState.STUNNED:
                StunUpdate();
                break;
        }
    }

    public void SeedTime()
    {
        var wave = GameControl.instance.waveController.currentWave;
        if (wave < 6)
        {
            // The timeout grows from 25 seconds at wave 0 to 50 at wave 5 and stays 50 through
            // wave 10. It then falls to about 33.1 at wave 11 and 30 at wave 13, and is 25 from
            // wave 14.
            _timeOut = 25 + 25f * wave / 5f;
        }
        else if (wave < 11)
        {
            _timeOut = 50f;
        }
        else if (wave < 14)
        {
            _timeOut = 50f - 20f * wave / 13f;
        }
        else
        {
            _timeOut = 25f;
        }
        _timeOutAcc = 0;
    }

    public void Hit()
    {
        // Hits during the entry path or while hiding are ignored, and any other state is
        // interrupted by a stun.
        if (_states.Peek() != EvilMageState.SPAWNING && _states.Peek() != EvilMageState.HIDING)
        {
            PushState(EvilMageState.BEFORE_STUN);
        }
    }

    public void Spawn()
    {
        this.rigidbody.velocity = Vector3.zero;
        PushState(EvilMageState.SPAWN);
    }

    public void Hide()
    {
        PushState(EvilMageState.BEFORE_HIDDEN);
    }

    void BeforeHidingUpdate()
    {
        rigidbody.velocity = Vector3.zero;
        // With the portal open, hiding waits three seconds on _spellAcc before closing it, playing
        // the attack animation meanwhile.
        if (_portalEnabled)
        {
            _spellAcc = 0;
            anim.CrossFade("attack_ver2");
        }
        _speed = 12f;
        PushState(EvilMageState.HIDING);
    }

    void BeforeHiddenUpdate()
    {
        // HIDDEN is pushed before cleanup. That state deactivates the object, which triggers
        // OnDisable.
        PushState(EvilMageState.HIDDEN);
        disappear(true);
        if (_whelp != null)
        {
            _whelp.Disappear();
            _whelp = null;
        }
    }

    void BeforeCycleUpdate()
    {
        // The upper bound is exclusive, so entry path 0 is never picked and PathCtn needs at least
        // two paths.
        LoadPath(UnityEngine.Random.Range(1, PathCtn.Paths.Length));
        _pathIndex = 0;
        _speed = 4f;

        var key = "shownEnemyTip_EvilMageMedieval";
        if (PlayerPrefs.GetInt(key, 0) != 1)
        {
            PlayerPrefs.SetInt(key, 1);
        }
        // The whelp tooltip is requested on every new cycle while a whelp exists; the preference
        // key only records that it was shown.
        if (_whelp != null)
        {
            _whelp.DisplayTooltip();
        }
        PushState(EvilMageState.CYCLING);
    }

    void CyclingUpdate()
    {
        // Reaching the last point of a path starts a new random path.
        if (_pathIndex + 1 >= _path.Length)
        {
            PushState(EvilMageState.BEFORE_CYCLE);
        }
        else
        {
            var target = _path[_pathIndex + 1];

            rigidbody.velocity = (target - transform.position).normalized * _speed;

            // A point counts as reached within 1.5 units.
            if ((rigidbody.transform.position - target).magnitude < 1.5f)
            {
                _pathIndex++;
                // SPAWNING shares this handler but never casts. Only CYCLING rolls a 10% chance to
                // cast at each reached point.
                if (_states.Peek() == EvilMageState.CYCLING)
                {
                    var roll = UnityEngine.Random.Range(0f, 1f);
                    if (roll >= 0 && roll <= 0.1f)
                    {
                        PushState(EvilMageState.BEFORE_CASTING);
                    }
                }
            }

            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(rigidbody.velocity), Time.deltaTime);
        }
    }

    void CastingUpdate()
    {
        // The mage turns to face the cannon for three seconds, then casts the chosen spell and
        // resumes cycling from its current path point.
        if (_spellAcc >= 3f)
        {
            switch (_spell)
            {
                case SpellType.CHANGE_GRAVITY:
                    ChangeGravity();
                    break;
                case SpellType.MOVE_PORTAL:
                    MovePortal();
                    break;
                case SpellType.TOGGLE_CRYSTAL:
                    ToggleCrystal();
                    break;
                case SpellType.TOGGLE_PORTAL:
                    TogglePortal();
                    break;
                case SpellType.WHELP_ATTACK:
                    WhelpAttack();
                    break;
            }
            _spellAcc = 0f;
            PushState(EvilMageState.CYCLING);
        }
        else
        {
            _spellAcc += Time.deltaTime;
            var direction = (GameControl.instance.cannon.transform.position - transform.position).normalized;

            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 3f);
        }
    }

    void HidingUpdate()
    {
        // The aim point is 8 units above the cannon and 20 units toward negative z. The mage only
        // turns toward it, because BeforeHidingUpdate zeroed its velocity.
        var target = GameControl.instance.cannon.transform.position + Vector3.up * 8 + new Vector3(0, 0, -1) * 20;

        var direction = (target - transform.position).normalized;

        if (_portalEnabled)
        {
            if (_spellAcc < 3f)
            {
                _spellAcc += Time.deltaTime;
            }
            else if (_portalEnabled)
            {
                TogglePortal();
            }
        }
        else
        {
            // Once the portal is closed, hiding moves on to BEFORE_HIDDEN.
            PushState(EvilMageState.BEFORE_HIDDEN);
        }

        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime*3f);
    }

    void SpawnUpdate()
    {
        LoadPath(0);
        base.animation.CrossFade("idle_ver2");
        transform.position = _path[0];
        // Path 0 must hold at least two points: the mage starts on the first and faces the second.
        transform.rotation = Quaternion.LookRotation(_path[1] - _path[0]);
        _speed = 9f;
        // The whelp follows the mage's transform and keeps at least 5 units away.
        _whelp = ((GameObject)Instantiate(WhelpPrefab, transform.position, Quaternion.identity)).GetComponent<WhelpEnemy>();
        _whelp.Target = transform;
        _whelp.MinDistance = 5f;
        // Spawning restarts the hide timeout.
        _timeOutAcc = 0f;
        _pathIndex = 0;
        PushState(EvilMageState.SPAWNING);
    }

    void StunUpdate()
    {
        // _spellAcc is shared with casting; BeforeStunUpdate clears it, so a stun lasts six seconds.
        if (_spellAcc < 6f)
        {
            _spellAcc += Time.deltaTime;
        }
        else
        {
            PushState(EvilMageState.CYCLING);
        }
    }

    void BeforeStunUpdate()
    {
        base.animation.CrossFade("hit_ver2");
        _spellAcc = 0f;
        PushState(EvilMageState.STUNNED);
    }

    void BeforeCastingUpdate()
    {
        // Picks a spell uniformly by the number of enum names, which relies on SpellType values
        // running from 0 to count minus one.
        _spell = (SpellType)UnityEngine.Random.Range(0, Enum.GetNames(typeof(SpellType)).Length);
        _spellAcc = 0f;
        rigidbody.velocity = Vector3.zero;
        base.animation.CrossFade("attack_ver2");
        // AttackSounds must hold at least one clip.
        var attackSound = AttackSounds[UnityEngine.Random.Range(0, AttackSounds.Length)];
        soundEmitter.PlayOneShot(attackSound);
        PushState(EvilMageState.CASTING);
    }

    void PushState(EvilMageState state)
    {
        _states.Push(state);
    }

    void LoadPath(int index)
    {
        // Positions are copied at load time, so moving the path's transforms later does not change
        // the current route.
        var points = PathCtn.Paths[index].Points;

        _path = new Vector3[points.Length];
        for (int i = 0; i < _path.Length; i++)
        {
            _path[i] = points[i].position;
        }
    }

    public void HideImmediate()
    {
        PushState(EvilMageState.BEFORE_HIDDEN);
    }

    void ChangeGravity()
    {
    }

    void MovePortal()
    {
        // With the portal closed, this spell opens it instead of moving it.
        if (!_portalEnabled)
        {
            TogglePortal();
            return;
        }
        var randomIndex = UnityEngine.Random.Range(0, BlackHoleWaypoints.Length);
        var randomIndex2 = UnityEngine.Random.Range(0, BlackHoleWaypoints.Length);
        // Redraws until the two waypoints differ, which needs at least two waypoints. Only the
        // first two Blackholes are moved.
        while (randomIndex == randomIndex2)
        {
            randomIndex2 = UnityEngine.Random.Range(0, BlackHoleWaypoints.Length);
        }

        Blackholes[0].Move(BlackHoleWaypoints[randomIndex].position);
        Blackholes[1].Move(BlackHoleWaypoints[randomIndex2].position);
    }

    void ToggleCrystal()
    {
    }

    void TogglePortal()
    {
        // Each portal gets Hide or Show according to the old flag, and the flag flips after the
        // loop.
        for (int i = 0; i < Blackholes.Length; i++)
        {
            if (_portalEnabled)
            {
                Blackholes[i].Hide();
            }
            else
            {
                Blackholes[i].Show();
            }
        }
        _portalEnabled = !_portalEnabled;
    }

    void WhelpAttack()
    {
        if (_whelp != null)
        {
            _whelp.ThrowFireball();
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // Every trigger contact is reported as a mage hit.
        MissionsControl.Instance.OnMageHit();
    }

}
