/*
 * Attaches a particle effect loaded from Resources to this object and pushes its rigidbody upward
 * with a constant 140 force for the first 1.5 seconds.
 */
using UnityEngine;

public class SteampunkEffect : MonoBehaviour
{
    float _timeOfStart;
    // Use this for initialization
    void Start ()
    {
        var particle = (GameObject)Instantiate(Resources.Load("steampunk_set/SteampunkEffectParticles", typeof(GameObject)));
        particle.transform.parent = transform;
        particle.transform.position = transform.position;
        _timeOfStart = Time.time;
    }
    
    void FixedUpdate ()
    {
        if (Time.time - _timeOfStart < 1.5f)
        {
            rigidbody.AddForce(Vector3.up*140f, ForceMode.Force);
        }
    }
}
