/*
 * Makes an enemy stop once at a random x position and play a slowed bomb-throw animation.
 * Afterwards it walks on at 1.2 times its normal speed if it is still alive.
 */
using UnityEngine;
using System.Collections;

public class SpyEnemy : MonoBehaviour {
    public float throwPositionRange = 5;
    public float throwPositionOffset = 2;
    private EnemyScript enemyScript;
    private Animation anim;
    private bool alreadyThrewBomb;
    private float throwPosition;
    
    void Awake () {
        anim = GetComponentInChildren<Animation>();
        enemyScript = GetComponent<EnemyScript>();
        // With the default values, the throw point lies between x = -3 and 7.
        throwPosition = Random.Range(-throwPositionRange, throwPositionRange) + throwPositionOffset;
    }
    
    void Update () {
        if (PauseControl.instance.gamePaused == true)
            return;

        if (enemyScript.alive && alreadyThrewBomb == false) {
            // Throw the bomb once past the throwing position
            if (transform.position.x < throwPosition) {
                // throwBomb sets alreadyThrewBomb before its first yield, so the coroutine starts
                // only once.
                StartCoroutine(throwBomb());
            }
        }
    }

    IEnumerator throwBomb () {
        alreadyThrewBomb = true;
        enemyScript.speedMultiplier = 0;

        anim.CrossFade("throw_action", 0.15f);
        anim["throw_action"].speed = 0.5f;

        do {
            yield return StartCoroutine(Clk.WaitFrame());
        } while (anim.IsPlaying("throw_action"));

        // A spy killed during the throw is left alone, so a dead body is never set walking.
        if (enemyScript.alive) {
            enemyScript.speedMultiplier = 1.2f;
            anim.CrossFade("walk", 1);
        }
    }
}
