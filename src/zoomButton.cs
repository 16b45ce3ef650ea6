/*
 * Hover scales this to 1.5; LateUpdate restores scale 1 on frames without a hover, so the hover
 * must repeat every frame.
 */
using UnityEngine;

public class zoomButton : MonoBehaviour {
	private bool zoom = false;
	
	void Start(){
		zoom = false;
	}

	void _OnMouseHover()
	{
		transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		zoom = true;
	}
	
	void LateUpdate(){
		
		if (!zoom) 
		{
			transform.localScale = new Vector3 (1, 1, 1);
		}
		zoom = false;
	}
}
