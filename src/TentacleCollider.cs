using UnityEngine;

public class TentacleCollider : MonoBehaviour {

	public Tentacle TentacleB;
	
	private void OnCollisionEnter (Collision co)
	{
		// Only collisions whose rigidbody carries CannonballScript count as hits; others are
		// ignored.
		if (co.rigidbody != null && co.rigidbody.gameObject.GetComponent<CannonballScript>() != null)
		{
			TentacleB.OnHit ();
			MissionsControl.Instance.OnTentacleHit ();
		}
	}
}
