/*
 * Handles a store item button. A click opens the popup of the enclosing Cannons or PowerUps panel
 * for this item and hides the surrounding items. Hovering enlarges the button for that frame only.
 */
using UnityEngine;

/*
 * Trigger for Store button
 */ 
public class StoreButton : MonoBehaviour {
	
	bool zoom;

	void Start () {
		zoom = false;
	}
	
	void OnClick(){	//called in Mouse->OnClick (NGUI)
		if (transform.parent.parent.parent.name.Equals ("Cannons")) {
			transform.parent.parent.parent.GetComponent<PopUpCannons> ().OpenPopUp (this.transform);
		} else if (transform.parent.parent.parent.name.Equals ("PowerUps")) {
			transform.parent.parent.parent.GetComponent<PopUpPowerUps> ().OpenPopUp (this.transform);
		} else if (transform.parent.parent.name.Equals ("PowerUps")) {
			transform.parent.parent.GetComponent<PopUpPowerUps> ().OpenPopUp (this.transform);
			transform.parent.parent.FindChild("AllPowerUps").gameObject.SetActive(false);
			return;
		}
		// Reached after either great-grandparent match and also when nothing matches, and in all
		// those cases it hides the grandparent.
		transform.parent.parent.gameObject.SetActive(false);
	}

	void _OnMouseHover(){
		transform.localScale=new Vector3(1.5f,1.5f,1.5f);
		zoom=true;
	}

	/// <summary>
	/// The hover handler must set zoom in each frame before this runs; any frame without it puts
	/// the scale back to 1.
	/// </summary>
	void LateUpdate(){
		if(!zoom){
			transform.localScale=new Vector3(1,1,1);
		}
		zoom=false;
	}
}
