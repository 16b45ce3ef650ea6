/*
 * Ties an enemy's scream to its removal. Once DestroyWhenDone is started, it waits until the
 * enemy's sound emitter goes quiet plus four seconds, then makes the parent enemy disappear. A
 * Screamer set up through SetCustom keeps the given audio source and ends the coroutine at once.
 */
using System.Collections;
using UnityEngine;


public class Screamer : MonoBehaviour
{
    private AudioSource _audioSource;

    private bool _running;

    private bool _settedAsCustom;

    public void SetCustom(AudioSource audioSource, AudioClip scream, Rigidbody rigidBody, float screamVelocity)
    {
        _audioSource = audioSource;
        _settedAsCustom = true;
    }

    public void Start()
    {
        if (!_settedAsCustom)
        {
            var enemy = transform.parent.GetComponent<EnemyBase>();
            _audioSource = enemy.soundEmitter;
        }
        _running = true;
        transform.localPosition = Vector3.zero;
    }

    public void Update()
    {
        if (!_running) return;
    }

    public IEnumerator DestroyWhenDone()
    {
        _running = false;

        if (_settedAsCustom)
            yield break;

        while (_audioSource.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(4);
        // The flag passed to disappear is true only while the scream object is above y = -5.
        transform.parent.GetComponent<EnemyBase>().disappear(transform.position.y > -5f);
    }
}
