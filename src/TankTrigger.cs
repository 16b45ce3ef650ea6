/*
 * Raises target triggers one at a time. Each trigger starts sunk by 5 units, and the first one to
 * start rises. A hit while fully raised fires the linked Tank, adds score and sinks the trigger,
 * which then raises a random trigger from OtherTankTriggers.
 */
using System.Linq;
using System.Collections;
using UnityEngine;

public class TankTrigger : MonoBehaviour
{
    public Tank Tank;
    public TankTrigger[] OtherTankTriggers;
    public AudioClip HitSound;

    bool _started;
    
    float _originalY;
    float _hiddenY;

    bool _readyToFire;

    public bool Started { get { return _started; } }

    void Start()
    {
        // Started is set before the others are checked, so a trigger whose Start runs later sees
        // this one and stays down.
        _started = true;
        _originalY = this.transform.position.y;
        _hiddenY = _originalY - 5f;
        this.transform.position = new Vector3(transform.position.x, _hiddenY, transform.position.z);
        _readyToFire = false;

        var anotherStarted = OtherTankTriggers.Any(otherTankTrigger => otherTankTrigger.Started);
        if (!anotherStarted)
        {
            ShowUp();   
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Hits count only while the trigger is fully raised.
        if (!_readyToFire)
        {
            return;
        }

        if (Camera.main != null)
        {
            AudioSource.PlayClipAtPoint(HitSound, Camera.main.transform.position);
        }

        Tank.Fire();
        HudController.instance.UpdateScore(10, false);
        MissionsControl.Instance.OnTankTriggerHit();

        HideDown();
    }

    void ShowUp()
    {
        StartCoroutine(ShowUpCoroutine());
    }

    void HideDown()
    {
        StartCoroutine(HideDownCoroutine());
    }

    IEnumerator ShowUpCoroutine()
    {
        while (true)
        {
            // At 5 units per second the 5-unit rise takes one second, and the clamp stops it
            // exactly at _originalY.
            var newY = this.transform.position.y + Time.deltaTime * 5;
            if (newY > _originalY)
            {
                newY = _originalY;
            }
            this.transform.position = new Vector3(transform.position.x, newY, transform.position.z);
            if (newY >= _originalY)
            {
                break;
            }
            yield return StartCoroutine(Clk.WaitFrame());
        }
        _readyToFire = true;
    }

    IEnumerator HideDownCoroutine()
    {
        // Cleared before sinking, so a second hit during the descent does nothing.
        _readyToFire = false;

        while (true)
        {
            var newY = this.transform.position.y - Time.deltaTime * 5;
            if (newY < _hiddenY)
            {
                newY = _hiddenY;
            }
            this.transform.position = new Vector3(transform.position.x, newY, transform.position.z);
            if (newY <= _hiddenY)
            {
                break;
            }
            yield return StartCoroutine(Clk.WaitFrame());
        }

        // OtherTankTriggers must not be empty, because the next target is drawn at random from it.
        var otherTrigger = OtherTankTriggers[Random.Range(0, OtherTankTriggers.Length)];
        otherTrigger.ShowUp();
    }
}
