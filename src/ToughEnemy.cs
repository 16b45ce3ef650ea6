/*
 * Stuns an enemy when its life drops to exactly 1. It stops, plays the dizzy particles, sound and
 * a half-speed dizzy clip, and after dizzyDuration seconds it gets its life back to 2 and walks
 * again.
 */
using UnityEngine;

public class ToughEnemy : MonoBehaviour {
    public ParticleSystem dizzyParticles;
    public AudioClip DizzySound;
    public float dizzyDuration = 3;
    private EnemyScript enemyScript;
    private Animation anim;
    private float dizzyStartTime;
    private bool isDizzy;

    void Awake () {
        anim = GetComponentInChildren<Animation>();
        enemyScript = GetComponent<EnemyScript>();
    }
    
    void Start () {
    }
    
    void Update () {
        if (PauseControl.instance.gamePaused == true)
            return;

        if (enemyScript.alive) {
            // The check is on exactly 1, so a hit that takes life from 2 straight to 0 skips the
            // stun.
            if (isDizzy == false && enemyScript.life == 1) {
                dizzyStartTime = Time.time;
                isDizzy = true;

                //Particle explosion
                if (dizzyParticles != null)
                    dizzyParticles.Play();

                GetComponent<EnemyBase>().soundEmitter.PlayOneShot(DizzySound);

                enemyScript.speedMultiplier = 0;
                anim.CrossFade("dizzy", 1);
                anim["dizzy"].speed = 0.5f;
            }

            if (isDizzy && dizzyStartTime + dizzyDuration < Time.time) {
                isDizzy = false;
                // Resetting life to 2 means the enemy has to come down to 1 again before its next
                // stun.
                enemyScript.life = 2;
                enemyScript.speedMultiplier = 1;
                anim.CrossFade("walk", 0.5f);
            }
        }
    }

    /// <summary>
    /// Moving the start time forward by the pause length keeps the stun from running out during a
    /// pause.
    /// </summary>
    void OnUnpauseGame () {
        dizzyStartTime += PauseControl.instance.pauseDuration;
    }
}
