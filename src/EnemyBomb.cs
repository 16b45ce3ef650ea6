/*
 * Shakes the cannon while it stands within blastRadius of this bomb. On the first frame in range
 * it fades the screen and plays the explosion sound once, then it shakes the cannon again each
 * time the 0.02-second cooldown runs out. A cannonball that hits the bomb is reported to the
 * missions tracker.
 */
using UnityEngine;

public class EnemyBomb : MonoBehaviour
{
    public AudioClip ExplosionSound;
    private float coolDown;
    private bool flashed;
    public float blastRadius = 3.0f;

    private GameObject cannon;

    void Start()
    {
        cannon = GameControl.instance.cannon.gameObject;
    }

    void Update()
    {
        if (PauseControl.instance.gamePaused == true)
            return;
        coolDown -= Time.deltaTime;
        // Before the first flash this early return never applies, so the distance test runs every
        // frame until the cannon comes into range.
        if (flashed && coolDown > 0.0f)
            return;
        var squareDistance = (cannon.transform.position - transform.position).sqrMagnitude;
        if (squareDistance > blastRadius * blastRadius)
            return;
        if (!flashed) {
            GameControl.instance.fade = true;
            GetComponent<AudioSource>().PlayOneShot(ExplosionSound);
            flashed = true;
        }
        if (coolDown <= 0.0f) {
            cannon.GetComponent<CannonScript>().DoShaking(20f);
            coolDown = 0.02f;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.GetComponent<CannonballScript>() != null)
        {
            MissionsControl.Instance.OnDinamineOrBombHit();
        }
    }
}
