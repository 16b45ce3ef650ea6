using UnityEngine;

public class PowerupSparkleHelper : MonoBehaviour {
	
	public GameObject sparklesPrefab; // Attach your sparkles prefab to this variable
	public GameObject alternativeSparklesPrefab; // For coins with custom models, replace particles with this prefab
	GameObject sparkles;


	// Move emitting of the sparkles to the coin original position
	public void InitiateParticles(bool alternativeParticles = false)
	{
		sparkles = Instantiate(alternativeParticles ? alternativeSparklesPrefab : sparklesPrefab) as GameObject;
		FollowAndRotate follow = sparkles.GetComponent<FollowAndRotate>();
		if(follow == null)
		{
			sparkles.transform.parent = transform.parent;
			// Without a follow component the sparkles sit one unit beyond the coin, away from the
			// camera, and are repositioned each frame in Update.
			sparkles.transform.position = transform.position + (transform.position - Camera.main.transform.position).normalized;
		}
		else
		{
			// With a follow component that script moves the sparkles instead.
			follow.followTarget = transform;
		}
	}
	public void Update()
	{
		FollowAndRotate follow = sparkles.GetComponent<FollowAndRotate>();
		if(follow == null)
		{
			sparkles.transform.position = transform.position + (transform.position - Camera.main.transform.position).normalized;
		}
	}
	
	public void OnDestroy() {
		// Sparkles are a separate object, so they must be destroyed with the coin.
		Destroy(sparkles);
	}
	
	public void StopEmitting() {
		if ( sparkles.particleEmitter != null) {
			sparkles.particleEmitter.emit = false;
		}
	}
	
}
