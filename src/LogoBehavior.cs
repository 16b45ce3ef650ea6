/*
 * Shows the frames object 1.2 seconds after this component starts.
 */
using UnityEngine;
using System.Collections;

public class LogoBehavior : MonoBehaviour {
	public GameObject frames;
	
	void Start () {
		StartCoroutine("AtivaFrames");
	}
	
	IEnumerator AtivaFrames(){
		yield return new WaitForSeconds(1.2f);
		frames.SetActive(true);
	}
}
