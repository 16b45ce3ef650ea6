/*
 * Flies a detached jetpack prop out of control and then blows it up. Each FixedUpdate pushes it
 * along its local up axis at a random off-centre point and adds a random torque, so it tumbles. It
 * explodes after 3 seconds or on a collision after the first half second. The explosion hides the
 * mesh and destroys the object 2.1 seconds later.
 */
using UnityEngine;
using System.Collections;

public class JetpackLoose : MonoBehaviour
{
    private Vector3 _forcePoint;
    private Vector3 _torque;

    public ParticleSystem ExplosionParticles;

    private float _timeOfStart;

    private bool _exploded;

    void Start()
    {
        // The force point is fixed at start, so each prop spins and veers in its own way.
        _forcePoint = new Vector3(Random.Range(-7,7f),Random.Range(-7,7f),Random.Range(-2,2f));
        _torque = new Vector3(Random.Range(-250,250f), Random.Range(-50,50f), Random.Range(-250,250f));
        GetComponentInChildren<ParticleSystem>().enableEmission = true;
        _timeOfStart = Time.time;

        _exploded = false;

    }

    void FixedUpdate()
    {
        if(_exploded) return;

        var forward = transform.TransformDirection(0,70, 0);

        rigidbody.AddForceAtPosition(forward, _forcePoint, ForceMode.VelocityChange);
        rigidbody.AddRelativeTorque(_torque);

        if(Time.time - _timeOfStart > 3f)
        {
            Explode();
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Contacts in the first 0.5 seconds are ignored, so the prop can fly clear before any hit
        // sets it off.
        if (Time.time - _timeOfStart > 0.5f)
        {
            Explode();
        }
    }

    void Explode()
    {
        // A timeout and a collision can both call this; the flag starts only one coroutine and
        // also stops FixedUpdate from pushing.
        if(_exploded)  return;
        _exploded = true;
        StartCoroutine(ExplosionCoroutine());
    }

    IEnumerator ExplosionCoroutine()
    {
        ExplosionParticles.transform.parent = null;
        ExplosionParticles.Emit(1000);
        Destroy(gameObject.GetComponent<MeshRenderer>());
        GetComponentInChildren<ParticleSystem>().enableEmission = false;
        yield return new WaitForSeconds(2.1f);
        Destroy(ExplosionParticles.gameObject);
        Destroy(gameObject);
    }
}
