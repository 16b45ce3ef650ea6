/*
 * Makes the general react to the game. Each wave change plays the orders animation and the next
 * orders clip. Each collision plays the hit animation and the next hit clip, and only cannonball
 * hits are reported to MissionsControl.
 */
using UnityEngine;

public class General : MonoBehaviour
{
    public static readonly byte HIT_COUNT_ACHIEVEMENT = 20;

    public Animation AnimatedObject;

    public AudioClip[] OrdersSounds;
    int _ordersSoundsIndex;
    public AudioClip[] HitSounds;
    int _hitSoundsIndex;

    int _lastWave;

    void Start()
    {
        // Starting at -1 lets the first frame count as a wave change for any non-negative wave.
        _lastWave = -1;
    }

    void Update()
    {
        if (_lastWave != GameControl.instance.waveController.currentWave)
        {
            _lastWave = GameControl.instance.waveController.currentWave;
            AnimatedObject.CrossFade("orders", 0.5f);
            // Idle is queued to start once the orders clip completes.
            AnimatedObject.CrossFadeQueued("idle", 0.5f, QueueMode.CompleteOthers);
            if (Camera.main != null)
            {
                AudioSource.PlayClipAtPoint(OrdersSounds[(_ordersSoundsIndex++)], Camera.main.transform.position);
            }
            // The index advances only when a clip plays and wraps by modulo: with three clips it
            // goes 0, 1, 2, then 0.
            _ordersSoundsIndex %= OrdersSounds.Length;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        AnimatedObject.CrossFade("hit", 0.5f);
        AnimatedObject.CrossFadeQueued("idle", 0.5f, QueueMode.CompleteOthers);
        if (Camera.main != null)
        {
            AudioSource.PlayClipAtPoint(HitSounds[(_hitSoundsIndex++)], Camera.main.transform.position);
        }
        _hitSoundsIndex %= HitSounds.Length;
        // Only bodies carrying CannonballScript count toward the mission.
        if (collision.rigidbody != null && collision.rigidbody.gameObject.GetComponent<CannonballScript>() != null)
        {
            MissionsControl.Instance.OnGeneralHit();
        }
    }

}
