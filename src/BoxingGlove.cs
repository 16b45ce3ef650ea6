/*
 * Fires the glove once as soon as the component starts. The glove is reset to local z 2 and
 * frozen, then released to physics. After 1.5 seconds a fresh spring pulls it back. Once it is
 * back within local z 2.1, the whole object is destroyed, with smoke spawned at both ends.
 */
using UnityEngine;
using System.Collections;

public class BoxingGlove : MonoBehaviour {
	public GameObject glove;
	public GameObject smoke;
	
	void Start() {
		StartCoroutine(DoFiringSequence());
	}
	
	public IEnumerator DoFiringSequence() {
		Arm();
		Instantiate(smoke, glove.transform.position, Quaternion.identity);
		Shoot();
		yield return StartCoroutine(Clk.WaitSeconds(1.5f));
		PullBack();
		while (glove.transform.localPosition.z > 2.1f) {
			yield return StartCoroutine(Clk.WaitFrame());
		}
		Instantiate(smoke, glove.transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
	
	public void Arm() {
		glove.transform.localPosition = new Vector3(0, 0, 2);
		glove.rigidbody.isKinematic = true;
	}

	public void Shoot() {
		glove.rigidbody.isKinematic = false;
	}
	
	public void PullBack() {
		DestroyImmediate(glove.GetComponent<SpringJoint>());
		Vector3 oldPosition = glove.transform.localPosition;
		
		// The glove is set to its rest spot while the new joint is added and is then put back, so
		// the joint is set up from z 2.
		glove.transform.localPosition = new Vector3(0, 0, 2);
		SpringJoint joint = glove.AddComponent<SpringJoint>();
		joint.spring = 10000;
		joint.damper = 2000;
		joint.anchor = new Vector3(0, 0, -8);
		
		glove.transform.localPosition = oldPosition;	
	}
}
