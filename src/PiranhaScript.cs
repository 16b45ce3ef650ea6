/*
 * Once the object is half a second old, the first time it falls faster than the threshold it gives
 * itself a spin impulse and pushes a bridge body found by sweeping upward.
 */
using UnityEngine;

public class PiranhaScript : MonoBehaviour {
	
	public Vector3 spinForce;
	public Vector3 bridgeImpulseForce;
	
	private Rigidbody rb;
	public float yVelocityThreshold = -0.2f;
	
	private bool alreadySpinned;
	private float startTime;
	
	private void Awake()
	{
		rb = rigidbody;
	}
	
	private void Start()
	{
		startTime = Time.time;
	}
	
	private void Update()
	{
		// The grace period and the alreadySpinned flag limit the spin to at most once per object.
		if (Time.time > startTime + 0.5f && !alreadySpinned)
		{
			if (rb.velocity.y < yVelocityThreshold)
			{
				rb.AddRelativeTorque(spinForce, ForceMode.Impulse);
				alreadySpinned = true;
				// SweepTestAll moves this rigidbody's colliders 50 units upward and returns every
				// hit, not just the nearest.
				RaycastHit[] hits = rb.SweepTestAll(Vector3.up, 50f);
				foreach (RaycastHit hit in hits)
				{
					Rigidbody hitRb = hit.rigidbody;
					// Only the first hit tagged bridge is pushed; static colliders have no rigidbody.
					if (hitRb != null && hitRb.CompareTag("bridge"))
					{
						hitRb.AddForceAtPosition(bridgeImpulseForce, hit.point, ForceMode.Impulse);
						break;
					}
				}
			}
		}
	}
}
