/*
 * For 1.5 seconds, an object floats with gravity and rotation off, is shaken by a random velocity
 * each physics step and emits shock particles; then physics is restored and this component removes
 * itself.
 */
using UnityEngine;

public class Electrified : MonoBehaviour {
    private Vector3 _originalPosition;
    private Quaternion _originalRotation;
    private float _startTime;
    private GameObject _particleSystem;
    
    public void Start()
    {
        rigidbody.useGravity = false;
        rigidbody.freezeRotation = true;
        
        _startTime = Time.time;
        // The particles are parented to the object and centred on its collider bounds when it has
        // one.
        _particleSystem = (GameObject)Instantiate(Resources.Load("tesla_set/ShockParticles", typeof(GameObject)));
        _particleSystem.transform.parent = transform;

        if (collider != null)
        {
            _particleSystem.transform.position = collider.bounds.center;
        }
        else
        {
            _particleSystem.transform.localPosition = Vector3.zero;
        }
    }
    
    public void FixedUpdate()
    {
        if (PauseControl.instance.gamePaused)
        {
            return;
        }

        if (Time.time - _startTime > 1.5f)
        {
            _particleSystem.GetComponent<ParticleSystem>().enableEmission = false;
            rigidbody.useGravity = true;
            rigidbody.freezeRotation = false;
            // Destroy(this) removes only this component; the particle object stays as a child with
            // emission off.
            Destroy(this);
        }
    	else
        {
            rigidbody.velocity = Random.insideUnitSphere * 10.0f;
        }
    }
}
