/*
 * When an enemy dies, the boat is detached from its parent, loses buoyancy force and has all
 * rigidbody constraints lifted.
 */
using UnityEngine;

public class ScubaMedieval : MonoBehaviour {

    public GameObject boat;

    private void MsgEnemyDie(EnemyBase enemy)
    {
        boat.transform.parent = null;
        boat.GetComponent<Buoyancy>().forceScale = 0;
        boat.rigidbody.constraints = RigidbodyConstraints.None;
    }
}
