/*
 * Each frame casts a ray from the main camera through the Crosshair object, sets lookingAt.player
 * on a hit collider's parent BotaoTesteMainMenu, and sends OnClick to a hit UIButton on left mouse
 * press. While ch is unset, it is found by name instead.
 */
using UnityEngine;

public class GlobalClickTestNewMenu : MonoBehaviour {
	public LayerMask lm;
	public Transform ch;
	
	void Update () {
		if (ch != null) {
			RaycastHit hit;
			Ray ray = new Ray(Camera.main.transform.position, ch.position-Camera.main.transform.position);
			Debug.DrawRay(ray.origin, ray.direction);
			if(Physics.Raycast(ray, out hit, Mathf.Infinity, lm)){
				if(hit.collider.transform.parent.GetComponent<BotaoTesteMainMenu>()){
					hit.collider.transform.parent.GetComponent<BotaoTesteMainMenu>().l = BotaoTesteMainMenu.lookingAt.player;
				}
				if (Input.GetKeyDown(KeyCode.Mouse0) && hit.collider.transform.GetComponent<UIButton>()) {
					hit.collider.transform.SendMessage("OnClick");
				}
			}
		} else {
			ch = GameObject.Find("Crosshair").transform;
		}
	}
}
