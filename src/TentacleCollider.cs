/*
 * Forwards cannonball collisions to the assigned tentacle, then notifies MissionsControl of the
 * hit.
 */
using UnityEngine;

public class TentacleCollider : MonoBehaviour {

	public Tentacle TentacleB;
	
	private void OnCollisionEnter (Collision collision)
	{
		// Colliders without a rigidbody carrying CannonballScript are ignored.
		if (collision.rigidbody != null && collision.rigidbody.gameObject.GetComponent<CannonballScript>() != null)
		{
			TentacleB.OnHit ();
			MissionsControl.Instance.OnTentacleHit ();
		}
	}
}
