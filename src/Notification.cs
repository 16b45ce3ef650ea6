/*
 * Hides its object two seconds after each enable, giving a brief timed notice.
 */
using UnityEngine;
using System.Collections;

public class Notification : MonoBehaviour {

	private void OnEnable() {
		StartCoroutine("desactive");
	}
	
	private IEnumerator desactive()
	{
		yield return new WaitForSeconds(2.0f);
		gameObject.SetActive(false);
	}
}
